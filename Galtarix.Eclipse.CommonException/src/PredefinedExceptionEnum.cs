namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Error ID 384 to 391 are reserved for Predefined folders component
    /// </summary>
    public enum PredefinedExceptionEnum : int
    {
        // Galtarix Capture.Net faces with error 384.
        // We do not bother to change the effective range.
        RestorePredefinedJobInUseException = 384,
        /// <summary>
        /// Continues from 385 through 389; only 390 and 391 remain in this range.
        /// </summary>
        NoPredefinedJobFoundException,
        NoPredefinedJobTemplateFoundException,
        PredefinedJobGeneralException,
        PredefinedJobTemplateGeneralException,
        PredefinedScanProfilesGeneralException,

        // Names the map and the callers use for the errors above.
        BatchClassRestoreNotPermittedGeneric = RestorePredefinedJobInUseException,
        PredefinedJobExtractFailedException = PredefinedJobGeneralException,
        ECL_FailureDeleteDirectory = PredefinedJobGeneralException,
        ERROR_ON_DEFAULT_JOB_CREATION = PredefinedJobGeneralException,
        PredefinedJobRetrieveFailedException = PredefinedJobTemplateGeneralException,
        ECL_FailureDeleteODirectory = PredefinedJobTemplateGeneralException,
        E_UNEXCEPTED_ERROR_EOI = PredefinedJobTemplateGeneralException,
        PredefinedJobRestoreFailedException = PredefinedScanProfilesGeneralException,
    }
}
