namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Contains error parameter IDs for Validation Script exceptions.
    /// </summary>
    public enum ValidationScriptExceptionParamEnum
    {
        /// <summary>
        /// The error message contains Failure Message parameter
        /// </summary>
        FailureMessage,

        // Names the callers use for the parameter above.
        InnerExceptionMessage = FailureMessage,
        EXTENDED_INFO = FailureMessage,
    }
}
