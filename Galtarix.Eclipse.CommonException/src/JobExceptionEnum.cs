/*
 * Numbers the job errors from 1, and each member without a value takes the previous one plus one,
 * so the primary names run from 1 to 18. The alias block gives more names to those same numbers.
 * Its last two names take their numbers from the batch enum, so a check against this enum can also
 * match those two batch codes. Because several names share one value, turning a number back into a
 * name may give any of them.
 */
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
        /// This is 2. Inserting a primary name above any member shifts every later code by one, so
        /// new primary names belong after Job_BatchPathInvalid.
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
        JobCreationCancelledFailedToReservedScanner,
        JobCreateException,
        /// <summary>
        /// This is 18, the last implicit value. A member added inside the alias block without a
        /// value would take its predecessor's value plus one: after JobSettingsNotLoaded it would
        /// get 17, the same as JobCreateException.
        /// </summary>
        Job_BatchPathInvalid,

        // Names the map and the callers use for the errors above.
        JOB_EMPTY_NAME = JobNameEmptyException,
        /// <summary>
        /// This maps to 2, the null-name code, and not to 3, the invalid-name code.
        /// </summary>
        JOB_NAME_INCORRECT = JobNameNullException,
        JobNameMissing = JobNameNullException,
        SVC_JOB_NAME_NULL_EXCP = JobNameNullException,
        JOB_CONTAINS_NOT_FILE_NAME_CHAR = JobNameInvalidException,
        JOB_MAX_PATH = JobNameTooLongException,
        JOB_EXISTS = JobExistsException,
        JobAlreadyExists = JobExistsException,
        Job_AlreadyExists = JobExistsException,
        ExceptionJobTemplateAlreadyExists = JobExistsException,
        JobNotOpenException = JobNotOpenedException,
        JobNotFound = JobNotFoundException,
        Job_DoesNotExist = JobNotFoundException,
        ExceptionJobNotFound = JobNotFoundException,
        JOB_NOT_EXIST = JobNotFoundException,
        NotFoundExists = JobNotFoundException,
        DoesNotExist = JobNotFoundException,
        ERROR_NOT_FOUND = JobNotFoundException,
        /// <summary>
        /// This is 9, like the other not-found names above it.
        /// </summary>
        DISK_COULD_NOT_FIND_JOB_TEMPLATE_IN_XML = JobNotFoundException,
        ExceptionJobIsNotEmpty = JobNotEmptyException,
        Job_BatchesNotEmpty = JobNotEmptyException,
        DeleteNonEmptyJob = JobContainsBatchesCannotBeDeletedException,
        JobContainBatchesCannotBeRenamedException = JobContainsBatchesCannotBeRenamedException,
        RenameNonEmptyJob = JobContainsBatchesCannotBeRenamedException,
        JobIsOpenedCannotBeDeletedException = JobOpenedCannotBeDeletedException,
        DeleteActiveJob = JobOpenedCannotBeDeletedException,
        JobIsOpenedCannotBeRenamedException = JobOpenedCannotBeRenamedException,
        RenameActiveJob = JobOpenedCannotBeRenamedException,
        JobCreationCancelledException_NoScannerSelected = JobCreationCancelledNoScannerSelected,
        NoScannerSelected = JobCreationCancelledNoScannerSelected,
        JobCreationCancelledException_FailedToReservedScanner = JobCreationCancelledFailedToReservedScanner,
        /// <summary>
        /// This is 16, the failed scanner reservation code.
        /// </summary>
        JobSettingsNotLoaded = JobCreationCancelledFailedToReservedScanner,
        // Batch errors that the job manager checks on faults from the server.
        ERROR_BATCH_NOT_FOUND = BatchExceptionEnum.BatchNotFoundException,
        ERROR_INVALID_OWNER = BatchExceptionEnum.BatchInUseException,
    }
}
