using System;

namespace Galtarix.VRS.UI.Common.Tools
{
    #region public enum InitStatus

    /// <summary>
    /// Enum defining InitStatus
    /// </summary>
    public enum InitStatus
    {
        /// <summary>
        /// No status
        /// </summary>
        None,
        /// <summary>
        /// Initializing
        /// </summary>
        Initializing,
        /// <summary>
        /// InitializeFailure
        /// </summary>
        InitializeFailure,
        /// <summary>
        /// Initialized
        /// </summary>
        Initialized,
        /// <summary>
        /// Exiting
        /// </summary>
        Exiting,
        /// <summary>
        /// ExitFailure
        /// </summary>
        ExitFailure,
        /// <summary>
        /// Exited
        /// </summary>
        Exited,

        // The names the main form uses, as second names of the states above.
        Maximized = None,
        InitializingModules = Initializing,
        InitializingCompleted = Initialized, INITIALIZED = Initialized, IS_RUNNING = Initialized, Ready = Initialized,
        Error = ExitFailure
    }
    # endregion

    #region public enum WorkingMode

    /// <summary>
    /// Enum defining SetupDialog WorkingMode
    /// </summary>
    public enum WorkingMode
    {
        /// <summary>
        /// NoJob
        /// </summary>
        NoJob,
        /// <summary>
        /// Normal
        /// </summary>
        Normal,
        /// <summary>
        /// Releasing
        /// </summary>
        Releasing,
        /// <summary>
        /// KeyFromImage
        /// </summary>
        KeyFromImage,
        /// <summary>
        /// Scanning
        /// </summary>
        Scanning,
        /// <summary>
        /// No mode: the mode when no job is open (second name of NoJob)
        /// </summary>
        NoMode = NoJob,
        /// <summary>
        /// Scan preview (second name of Scanning)
        /// </summary>
        eScanPreview = Scanning,
        /// <summary>
        /// Input review (second name of KeyFromImage)
        /// </summary>
        eInputReview = KeyFromImage
    };

    # endregion

    #region public enum ScanMode

    /// <summary>
    /// Enum defining SetupDialog ScanMode
    /// </summary>
    public enum ScanMode
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// Page
        /// </summary>
        Page,
        /// <summary>
        /// Batch
        /// </summary>
        Batch,
        /// <summary>
        /// RescanMultifeed
        /// </summary>
        RescanMultifeed,
        /// <summary>
        /// Rescan
        /// </summary>
        Rescan,
        /// <summary>
        /// RescanInsert
        /// </summary>
        RescanInsert,
        /// <summary>
        /// Scan whose sides are sent as if the back side were scanned
        /// </summary>
        SinglesideScanWithForceSendBackSide = 6,
        /// <summary>
        /// Scanner setup dialogs
        /// </summary>
        SETUP = 7,
        SETUP4TWAIN = 8,
        SETUP4ISIS = 9,

        // The names the scanning parts use, as second names of the modes above.
        Normal = None, Idle = None, No = None, SM_UNKNOWN = None, PostScan = None,
        AtomicScan = Batch,
        RescanOnline = Rescan,
        Insert = RescanInsert
    }

    # endregion

    #region public enum RibbonGroupType

    /// <summary>
    /// The group type of the ribbon group. It is supposed to be shorter than individual group names.
    /// It is needed mostly in VRS 4.1 in Settings tab.
    /// </summary>
    public enum RibbonGroupType
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// VRS profile custom ribbon group
        /// </summary>
        VrsScanSettings,
        /// <summary>
        /// VRS profile background related settings custom ribbon group
        /// </summary>
        VrsScanColorSettings
    }

    #endregion

    #region public enum VrsViewMode

    /// <summary>
    /// Enum defining VRS view
    /// </summary>
    public enum VrsViewMode
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// VRS profile settings
        /// </summary>
        VrsScanSettings,
        /// <summary>
        /// VRS corrections
        /// </summary>
        VrsCorrections,
        /// <summary>
        /// Normal: no VRS view (second name of None)
        /// </summary>
        Normal = None
    };
    # endregion

    #region public enum WorkingModeStateID

    /// <summary>
    /// Enum defining SetupDialog current and last WorkingMode
    /// </summary>
    public enum WorkingModeStateID
    {
        /// <summary>
        /// Last
        /// </summary>
        Last,
        /// <summary>
        /// Current
        /// </summary>
        Current
    };

    #endregion
}
