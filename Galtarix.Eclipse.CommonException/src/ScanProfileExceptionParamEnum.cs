namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Contains error parameter IDs for Scan Profile exceptions.
    /// </summary>
    public enum ScanProfileExceptionParamEnum
    {
        ///<summary>
        /// The error message contains Invalid Char parameter
        /// </summary>
        InvalidChar,
        ///<summary>
        /// The error message contains Scan Profile Name parameter
        /// </summary>
        ScanProfileName,

        // Names the callers use for the parameters above.
        CHAR = InvalidChar,
        PROFILE_NAME = ScanProfileName,
    }
}
