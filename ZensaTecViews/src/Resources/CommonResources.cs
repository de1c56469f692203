/*
 * Holds the texts the wizard shows as compile-time constants: six store-type hints written as RTF
 * documents, and plain strings for labels, messages and titles. Each hint concatenates the shared
 * RtfStart header with a bold heading, a body and a closing brace, all folded into one literal at
 * compile time.
 */
using System;

namespace ZensaTec.Resources
{
    /// <summary>
    /// Texts the wizard shows. The hints are RTF documents.
    /// </summary>
    public static class CommonResources
    {
        /// <summary>
        /// Opens the RTF document with a one-entry font table that makes Segoe UI font 0; \fs20
        /// counts half-points, so the text is 10 point. The outer brace opened here is closed by
        /// the \par} that ends every hint.
        /// </summary>
        private const String RtfStart = @"{\rtf1\ansi{\fonttbl{\f0 Segoe UI;}}\f0\fs20 ";

        /// <summary>
        /// In these verbatim strings \\ stays two characters, which RTF reads as an escaped
        /// backslash, so the reader sees Library\Mail.
        /// </summary>
        public const String AppleMailDBHint = RtfStart
            + @"{\b Apple Mail internal store}\par "
            + @"Apple Mail keeps its mail in the folder Library\\Mail of the user's home folder on the Mac. "
            + @"Copy that Mail folder to this computer and choose it below.\par}";

        public const String AppleArchiveHint = RtfStart
            + @"{\b Apple Mail archive store}\par "
            + @"An Apple Mail archive is a folder of .mbox mailboxes exported from Apple Mail. "
            + @"Copy that folder to this computer and choose it below.\par}";

        public const String EntourageArchiveHint = RtfStart
            + @"{\b Microsoft Outlook for Mac archive store}\par "
            + @"Outlook for Mac writes its archive as a file where the user exported it on the Mac. "
            + @"Copy the folder that holds the archive to this computer and choose it below.\par}";

        public const String ThunderbirdDBHint = RtfStart
            + @"{\b Thunderbird internal/archive store}\par "
            + @"Thunderbird keeps its mail in the Mail folder of its profile, under Thunderbird\\Profiles in the roaming application data folder. "
            + @"Choose that Mail folder below, or click Locate Thunderbird to find it.\par}";

        public const String EMLHint = RtfStart
            + @"{\b Store in EML format}\par "
            + @"EML messages are single files ending in .eml. Choose the folder that holds them below.\par}";

        public const String MBOXHint = RtfStart
            + @"{\b Store in MBOX format}\par "
            + @"An MBOX mailbox is one file that holds many messages. Choose the folder that holds the MBOX files below.\par}";

        /// <summary>
        /// From here on the texts are plain strings, not RTF, so they take neither the header nor
        /// the closing brace.
        /// </summary>
        public const String TBLocateFailedLabel = "No Thunderbird profile with a Mail folder was found. Please choose the folder yourself.";
        public const String InvalidEmailSourceMessage = "This folder does not exist:";
        public const String SelectSourceLabel = "Select the folder of the mail store";
        public const String OutputPSTFileLabel = "PST file: ";
        public const String OutputReportLabel = "Report: ";
        public const String ConversionSuccessLabel = "The conversion finished.";
        public const String ConversionAbortLabel = "The conversion was stopped.";
        public const String ConversionFailureLabel = "The conversion failed.";
        public const String LogFileOpenFailure = "The report file could not be opened.";
        public const String LogErrorTitle = "Report";
        public const String RegistrationRefusedMessage = "The licence server refused this key.";
    }
}
