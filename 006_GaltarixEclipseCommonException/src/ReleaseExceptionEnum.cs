namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Error ID 336 to 359 are reserved for Release Component
    /// </summary>
    public enum ReleaseExceptionEnum : int
    {
        // Galtarix Capture.Net faces with error 336.
        // We do not bother to change the effective range.
        ReleaseScriptNotFoundException = 336,
        /// <summary>
        /// Implicit values from 337 up to KCECSetupOpenSetupScriptException at 345.
        /// </summary>
        ReleaseException,
        ReleaseBatchContainsInvalidImagesException,
        KCECConnectorNotFoundException,
        KCECRegisterFailedException,
        KCECUnRegInUseConnectorException,
        KCECRegDiffVersionException,
        KCECRegKCIsRunningException,
        KCECRegKXPIsRunningException,
        KCECSetupOpenSetupScriptException,
        /// <summary>
        /// This is 345 + 7 = 352, so 346 to 351 are unassigned. The members after it run 353 to
        /// 359, the top of the range.
        /// </summary>
        KCECSetupRunUIException = KCECSetupOpenSetupScriptException + 7,
        KCECSetupCloseException,
        KCECSetupNotifyException,
        KCECSetupLoadException,
        KCECReleaseOpenScriptException,
        KCECReleaseCloseScriptException,
        KCECReleaseRunScriptException,
        KCECReleaseNoSetupDataException,
    }
}
