namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Contains error parameter IDs for Job exceptions.
    /// </summary>
    public enum JobExceptionParamEnum
    {
        ///<summary>
        /// The error message contains Job Name parameter
        /// </summary>
        JobName,
        ///<summary>
        /// The error message contains Invalid Char parameter
        /// </summary>
        InvalidChar,
        /// <summary>
        /// The error message contains Inner Exception parameter
        /// </summary>
        InnerException,

        // Names the callers use for the parameters above.
        Name = JobName,
        NAME = JobName,
        JOB_NAME = JobName,
        TemplateName = JobName,
        CHARACTER = InvalidChar,
    }
}
