using System.Windows.Controls;

namespace ZensaTec.Wizard
{
    /// <summary>
    /// A step of the wizard.
    /// </summary>
    public interface IWizardSubviewController
    {
        /// <summary>
        /// Returns UserControl Object.
        /// </summary>
        UserControl View { get; }

        /// <summary>
        /// Preparation before showing view control.
        /// </summary>
        void PreloadView(WizardDirection dir);

        /// <summary>
        /// Preparation after showing view control.
        /// </summary>
        void PostloadView(WizardDirection dir);
    }
}
