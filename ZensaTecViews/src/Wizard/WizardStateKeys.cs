using System;

namespace ZensaTec.Wizard
{
    /// <summary>
    /// Keys of the wizard's own entries in its state data.
    /// </summary>
    public static class WizardStateKeys
    {
        /// <summary>
        /// Name of the step shown when moving forward.
        /// </summary>
        public const String KNRNextStateKey = "KNRNextStateKey";
        /// <summary>
        /// Name of the step shown when moving backward.
        /// </summary>
        public const String KNRPreviousStateKey = "KNRPreviousStateKey";
    }
}
