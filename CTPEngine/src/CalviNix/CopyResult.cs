namespace CalviNix
{
    /// <summary>
    /// Result of copying a source store into the target store.
    /// </summary>
    public class CopyResult
    {
        /// <summary>
        /// How the copy ended.
        /// </summary>
        public OperationResultCode Code { get; set; }
    }
}
