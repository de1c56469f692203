/*
 * Wraps a native CkEmail pointer as an EML email asset; both conversion overrides return false,
 * and disposal runs chd before the base cleanup.
 */
namespace CalviNix
{
    using System.Runtime;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    internal partial class EMLEmailAsset : EmailAssetBase
    {
        protected unsafe CkEmail* _emailP;

        /// <summary>
        /// U1 marshals the bool result as a single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool ConvertToMBOX(std.u* mboxStream)
        {
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool ConvertToEML(std.u* emlStream)
        {
            return false;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // The finally ensures base.Dispose(true) still runs if chd throws.
                try
                {
                    this.chd();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // On the finalizer path chd is skipped and only the base class cleans up.
                base.Dispose(false);
            }
        }
    }
}
