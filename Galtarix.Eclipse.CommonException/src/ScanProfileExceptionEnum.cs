namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Error ID 64 to 127 are reserved for ScanProfile component
    /// </summary>
    public enum ScanProfileExceptionEnum : int
    {
        // Galtarix Capture.Net faces with error 64.
        // We do not bother to change the effective range.
        ScanProfileNameEmptyException = 64,
        /// <summary>
        /// Continues from 65 up to ScanProfileNameNullException at 69.
        /// </summary>
        ScanProfileNameTooLongException,
        ScanProfileNameInvalidException,
        ScanProfileNameExistsException,
        ScanProfileNameNotFoundException,
        ScanProfileNameNullException,

        // Names the map and the callers use for the errors above.
        EMPTY_PROFILE_NAME = ScanProfileNameEmptyException,
        PROFILE_NAME_TOO_LONG = ScanProfileNameTooLongException,
        INVALID_CHAR_PROFILE_NAME = ScanProfileNameInvalidException,
        ScanProfileNameAlreadyExistsException = ScanProfileNameExistsException,
        ScanProfileNameAlreadyExist = ScanProfileNameExistsException,
        CREATEPROFILE_SCAN_PROFILE_ALREADY_PRESENT = ScanProfileNameExistsException,
        EDITPROFILE_SCAN_PROFILE_NOT_PRESENT = ScanProfileNameNotFoundException,
        ScanProfileEmptyException = ScanProfileNameNullException,
        PROFILES_SHOULDNT_BE_NULL_OR_EMPTY = ScanProfileNameNullException,
    }
}
