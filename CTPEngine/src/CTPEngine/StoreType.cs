using System;

using System.Security;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace CTPEngine
{
    /// <summary>
    /// Type of store in source Storage.
    /// </summary>
    public enum StoreType
    {
        /// <summary>
        /// Apple Mail internal store.
        /// </summary>
        kAppleMailDBStore=0,
        /// <summary>
        /// Apple Mail archive store.
        /// </summary>
        kAppleMailArchiveStore=1,
        /// <summary>
        /// Microsoft Outlook for Mac archive store.
        /// </summary>
        kMSEArchiveStore=2,
        /// <summary>
        /// Thunderbird internal/archive store.
        /// </summary>
        kThunderbirdStore=3,
        /// <summary>
        /// Orphan PST in a Windows/Exchange/Windows machine.
        /// </summary>
        kOrphanPSTMAPIStore=4,
        /// <summary>
        /// Store in Linux MBOX format.
        /// </summary>
        kMBOXAssetStore=5,
        /// <summary>
        /// Store in EML format.
        /// </summary>
        kEMLAssetStore=6,
    }
}
