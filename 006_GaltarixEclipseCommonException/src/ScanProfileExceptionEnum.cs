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
    }
}
