namespace ZensaTec.Wizard
{
    /// <summary>
    /// Direction in which the wizard moves to its next step.
    /// </summary>
    public enum WizardDirection
    {
        kWizardDirectionForward,
        kWizardDirectionBackward,
    }
}
