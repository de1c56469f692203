using System;

namespace ZensaTec
{
    /// <summary>
    /// Keys of the conversion's entries in the wizard's state data.
    /// </summary>
    public static class CTPWizardDataKeys
    {
        /// <summary>
        /// Folder of the source mail store.
        /// </summary>
        public const String KNRSourceStoreDiskPathKey = "KNRSourceStoreDiskPathKey";
        /// <summary>
        /// Type of the source mail store, a CTPEngine.StoreType.
        /// </summary>
        public const String KNRSourceStoreTypeKey = "KNRSourceStoreTypeKey";
        /// <summary>
        /// Short text report of the conversion.
        /// </summary>
        public const String KNRBriefReportKey = "KNRBriefReportKey";
        /// <summary>
        /// Path of the resultant PST file.
        /// </summary>
        public const String KNRTargetStoreDiskPath = "KNRTargetStoreDiskPath";
        /// <summary>
        /// Path of the detailed report file.
        /// </summary>
        public const String KNRLogReportPathKey = "KNRLogReportPathKey";
        /// <summary>
        /// Result of the conversion, a CalviNix.CopyResult.
        /// </summary>
        public const String KNRExportResultKey = "KNRExportResultKey";
    }
}
