namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Contains error parameter IDs for Predefined folders exceptions.
    /// </summary>
    public enum PredefinedExceptionParamEnum
    {
        ///<summary>
        /// The error message contains Job Name parameter
        /// </summary>
        JobName,
        ///<summary>
        /// The error message contains Path Name parameter
        /// </summary>
        PathName,
        ///<summary>
        /// The error message contains New Line parameter
        /// </summary>
        NewLine,
        /// <summary>
        /// The error message contains Failure Message parameter
        /// </summary>
        FailureMessage,

        // Names the callers use for the parameters above.
        BCName = JobName,
        Message = FailureMessage,
        ADVANCED_INFORMATION = FailureMessage,
        P_ERROR_MSG = FailureMessage,
    }
}
