namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Contains error parameter IDs for Release exceptions.
    /// </summary>
    public enum ReleaseExceptionParamEnum
    {
        ///<summary>
        /// The error message contains Inner Exception parameter
        /// </summary>
        InnerException,
        ///<summary>
        /// The error message contains Batch Name parameter
        /// </summary>
        BatchName,
        ///<summary>
        /// The error message contains Job Name parameter
        /// </summary>
        JobName,
        /// <summary>
        /// The error message contains Galtarix Export Connector Name parameter
        /// </summary>
        ConnectorName,

        // Names the callers use for the parameters above.
        eErrParamErrorMessage = InnerException,
        Batch = JobName,
        Name = ConnectorName,
        eErrParamMethodOrScriptName = ConnectorName,
    }
}
