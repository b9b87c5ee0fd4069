namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Contains error parameter IDs for UI exceptions.
    /// </summary>
    public enum UIExceptionParamEnum
    {
        /// <summary>
        /// The error message contains Failure Message parameter
        /// </summary>
        FailureMessage,

        // Name the callers use for the parameter above.
        Message = FailureMessage,
    }
}
