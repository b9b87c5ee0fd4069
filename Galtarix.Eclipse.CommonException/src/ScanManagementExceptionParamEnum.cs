namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Contains error parameter IDs for Scan Management exceptions.
    /// </summary>
    public enum ScanManagementExceptionParamEnum
    {
        /// <summary>
        /// The error message contains Error Message parameter
        /// </summary>
        ErrorMessage,

        // Name the callers use for the parameter above.
        SCAN_MANAGEMENT_INVALIDARGUMENT_PARAM1 = ErrorMessage,
    }
}
