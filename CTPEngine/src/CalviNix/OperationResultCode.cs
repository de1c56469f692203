namespace CalviNix
{
    /// <summary>
    /// Outcome of an engine operation.
    /// </summary>
    public enum OperationResultCode
    {
        /// <summary>
        /// The operation ran to its end.
        /// </summary>
        kKNROperationSucceeded,
        /// <summary>
        /// The user stopped the operation.
        /// </summary>
        kKNROperationAborted,
        /// <summary>
        /// The operation stopped on an error.
        /// </summary>
        kKNROperationFailed,
    }
}
