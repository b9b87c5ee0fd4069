/*
 * Numbers the release errors from 336, and each name without a value follows the previous one by
 * one. The jump at KCECSetupRunUIException skips 346 to 351, and of those only 346 is named
 * afterwards. The primary names end at 359. The aliases reuse these numbers, so a check on any
 * alias also matches its primary code.
 */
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
        ReleaseException,
        ReleaseBatchContainsInvalidImagesException,
        /// <summary>
        /// This is 339. The KCEC register codes run from 340 to 344, and the setup codes start at
        /// 345.
        /// </summary>
        KCECConnectorNotFoundException,
        KCECRegisterFailedException,
        KCECUnRegInUseConnectorException,
        KCECRegDiffVersionException,
        KCECRegKCIsRunningException,
        KCECRegKXPIsRunningException,
        KCECSetupOpenSetupScriptException,
        /// <summary>
        /// 345 + 7 = 352, so KCECSetupCloseException is 353 and KCECSetupLoadException is 355.
        /// </summary>
        KCECSetupRunUIException = KCECSetupOpenSetupScriptException + 7,
        KCECSetupCloseException,
        KCECSetupNotifyException,
        KCECSetupLoadException,
        KCECReleaseOpenScriptException,
        KCECReleaseCloseScriptException,
        KCECReleaseRunScriptException,
        /// <summary>
        /// This is 359, the top of the reserved range. An implicit member added right after
        /// ExportRequiresConfirmation would get 347, not 360.
        /// </summary>
        KCECReleaseNoSetupDataException,
        /// <summary>
        /// 346, in the gap below KCECSetupRunUIException: an automatic export met a step that
        /// needs the user's confirmation.
        /// </summary>
        ExportRequiresConfirmation = KCECSetupOpenSetupScriptException + 1,

        // Names the map and the callers use for the errors above.
        NotAvailableReleaseScript = ReleaseScriptNotFoundException,
        ERROR_NO_EXPORTER_SELECTED = ReleaseScriptNotFoundException,
        ReleaseExecuteFailedException = ReleaseException,
        KCECUnregisterInUseConnectorFailedException = KCECUnRegInUseConnectorException,
        /// <summary>
        /// This is 340, the register-failure code, and not 337, the generic ReleaseException.
        /// </summary>
        eException_Script_GenericFailure = KCECRegisterFailedException,
        KCECRegisterDifferentKCECVersionFailedException = KCECRegDiffVersionException,
        KCECRegisterKCIsRunningFailedException = KCECRegKCIsRunningException,
        KCECRegisterKXpressIsRunningFailedException = KCECRegKXPIsRunningException,
        KCECReleaseSetupDataOpenException = KCECSetupOpenSetupScriptException,
        KCECReleaseSetupDataRunCustomUIException = KCECSetupRunUIException,
        KCECReleaseSetupDataCloseException = KCECSetupCloseException,
        KCECReleaseSetupDataNotifyKxpressException = KCECSetupNotifyException,
        KCECReleaseSetupDataLoadException = KCECSetupLoadException,
        KCECReleaseDatabaseConnectionOpenException = KCECReleaseOpenScriptException,
        OpenReleaseScriptException = KCECReleaseOpenScriptException,
        KCECReleaseDatabaseConnectionCloseException = KCECReleaseCloseScriptException,
        CloseReleaseScriptException = KCECReleaseCloseScriptException,
        KCECReleaseRunReleaseScriptFailedException = KCECReleaseRunScriptException,
        /// <summary>
        /// This is 358, so both run-script names resolve to the same code and a caller cannot tell
        /// them apart by number.
        /// </summary>
        ReleaseDocumentException = KCECReleaseRunScriptException,
        KCECVerifySetupDataFailedException = KCECReleaseNoSetupDataException,
        SetupProcessException = KCECReleaseNoSetupDataException,
    }
}
