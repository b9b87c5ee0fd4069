namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Error ID 1 to 127 are reserved for Job component 
    /// </summary>
    public enum JobExceptionEnum : int
    {
        // Galtarix Capture.Net faces with error 1.
        // We do not bother to change the effective range.
        JobNameEmptyException = 1,
        /// <summary>
        /// The following members number 2 onward, ending at 16 with
        /// JobCreationCancelledFailedToReservedScanner.
        /// </summary>
        JobNameNullException,
        JobNameInvalidException,
        JobNameTooLongException,
        JobExistsException,
        JobOpenningException,
        JobCreatingException,
        JobNotOpenedException,
        JobNotFoundException,
        JobNotEmptyException,
        JobContainsBatchesCannotBeDeletedException,
        JobContainsBatchesCannotBeRenamedException,
        JobOpenedCannotBeDeletedException,
        JobOpenedCannotBeRenamedException,
        JobCreationCancelledNoScannerSelected,
        /// <summary>
        /// Append new codes after this member so existing numbers keep their meaning.
        /// </summary>
        JobCreationCancelledFailedToReservedScanner
    }
}
