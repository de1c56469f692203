/*
 * Names under which MainWindow registers the wizard's steps; a step moves on by storing one of
 * them under the next-state key and calling SetNextState.
 */
using System;

namespace ZensaTec
{
    /// <summary>
    /// Names under which the wizard's steps are registered.
    /// </summary>
    public static class CTPWizardSubViews
    {
        public const String KNRWelcomeViewName = "KNRWelcomeViewName";
        public const String KNRHintViewName = "KNRHintViewName";
        public const String KNRStoreContentViewName = "KNRStoreContentViewName";
        public const String KNRReportViewName = "KNRReportViewName";
        public const String KNRFeedbackViewName = "KNRFeedbackViewName";
        public const String KNRPromotionViewName = "KNRPromotionViewName";
    }
}
