namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Contains error parameter IDs for General exceptions.
    /// </summary>
    public enum GeneralExceptionParamEnum
    {
        ///<summary>
        /// The error message contains FileName parameter
        /// </summary>
        RoleFileName,
        /// <summary>
        /// Values are implicit and positional, starting at 0 with RoleFileName, so inserting or
        /// reordering members shifts every later id.
        /// </summary>
        FileName,
        PathName,
        DriverName_1,
        DriverName_2,
        ClientVersion,
        ServerVersion,

        // Names the callers use for the parameters above.
        ROLE_FILE_PATH = RoleFileName,
        IMAGE_PATH = FileName,
        TARGET = PathName,
        Drive = DriverName_1,
        DriveName = DriverName_2,
    }
}
