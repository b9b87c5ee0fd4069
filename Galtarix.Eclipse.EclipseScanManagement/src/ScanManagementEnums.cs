/*
 * Declares four enumerations: identifiers for three managers, statuses for scanner discovery,
 * reservation and scanning, license button actions, and actions for loading profiles or previous
 * settings.
 */
namespace Galtarix.Eclipse.EclipseScanManagement
{
    #region Enum

    public enum ECGMIDs
    {
        EScanSettingsManager,
        ECorrectionsManager,
        EBackgroundCorrectionsManager
    }

    public enum EclipseScanStatus
    {
        /// <summary>
        /// Values count from 0 in declaration order, so FindingScanner is 0 and CapabilitiesChanged
        /// is 17; inserting a member renumbers those after it.
        /// </summary>
        FindingScanner,
        ScannersFound,
        SelectingScanner,
        ScannerSelectionCanceled,
        ScannerSelected,
        ReservingScanner,
        ReserveScannerFailed,
        ScannerReserved,
        ScannerUnreserved,
        ScanStarting,
        ScanStarted,
        ScanFailed,
        ScanStopping,
        ScanStopped,
        SheetAvailable,
        AutoResolveStarted,
        AutoResolveFinished,
        CapabilitiesChanged
    }

    public enum LicenseButtonID
    {
        Active,
        Deactive,
        Register
    }

    public enum LoadActionID
    {
        ApplyDefaultJobsSettings,
        ApplyJobsTemplate,
        ApplyPredefineScanProfile,
        CheckToUsePredefineScanProfile,
        CheckToLoadLastScanSettings
    }

    #endregion
}
