using System;
using System.Security;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Resources;
using Galtarix.Eclipse.EclipseTools;

using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;

namespace Galtarix.Eclipse.EclipseTools
{
	#region Zoom enum & interface

	/// <summary>
	/// NotAvailable is 0, so an enum field left at its default reads as having no zoom mode, not a
	/// real one.
	/// </summary>
	public enum EclipseZoomMode
    {
        NotAvailable = 0,
        FullSize = 1,
        PageFit = 2,
        HorizontalFit = 3,
        VerticalFit = 4,
        UseZoomScale = 5,

        // Names other parts use for the values above.
        ActualSize = FullSize,
        FitAll = PageFit,
        FitHeight = VerticalFit,
        FitToHeight = VerticalFit,
        FitToPage = PageFit,
        FitToWidth = HorizontalFit,
        FitWidth = HorizontalFit,
        FitWindow = PageFit,
        None = NotAvailable,
        UserDefinedZoomScale = UseZoomScale,
        ZoomToFitScreen = PageFit,
        // 031's name for the user's own scale (menu, slider, zoom band).
        FromIndexFields = UseZoomScale
    }

    /// <summary>
    /// Uses EclipseZoomMode as the generic zoom manager's mode type. The two events let the manager
    /// ask the UI to refresh the mode display and the scale display separately.
    /// </summary>
    public interface IEclipseZoomManager : Galtarix.VRS.UI.Common.Tools.IZoomManager<EclipseZoomMode>
	{
		event EventHandler<EventArgs> RequestUpdateZoomModeUI;
		event EventHandler<EventArgs> RequestUpdateZoomScaleUI;
	}
    #endregion

    #region Views Enum

    /// <summary>
    /// No member has an explicit value, so each number follows declaration order. Inserting or
    /// reordering a member shifts every later value and breaks any stored or mapped number.
    /// </summary>
    public enum EclipseSingleViewerPageMinitoolbarItemID
    {
        MiniToolbarVRS,
        MiniToolbarRotateLeft,
        MiniToolbarRotateRight,
        MiniToolbarRotate180,
        MiniToolbarRescanPage,      //require SCAN LICENSE
        MiniToolbarBW,
        MiniToolbarGray,
        MiniToolbarColor,
        MiniToolbarSave,            //require VRS LICENSE
        MiniToolbarRemoveCurrentZone,
        MiniToolbarDrawZone,
        MiniToolbarOCRSetup,
        MiniToolbarCropTool,        //require VRS CROP TOOL LICENSE
        MiniToolbarCrop,            //require VRS CROP TOOL LICENSE
        MiniToolbarCancel,          //cancel rescan

        // Names other parts use for the values above.
        BW = MiniToolbarBW,
        BWImage = MiniToolbarBW,
        Cancel = MiniToolbarCancel,
        Color = MiniToolbarColor,
        ColorImage = MiniToolbarColor,
        Crop = MiniToolbarCrop,
        CropTool = MiniToolbarCropTool,
        DrawZone = MiniToolbarDrawZone,
        Gray = MiniToolbarGray,
        GrayImage = MiniToolbarGray,
        OCRSetup = MiniToolbarOCRSetup,
        RemoveCurrentZone = MiniToolbarRemoveCurrentZone,
        RescanPage = MiniToolbarRescanPage,
        Rotate090 = MiniToolbarRotateRight,
        Rotate180 = MiniToolbarRotate180,
        Rotate270 = MiniToolbarRotateLeft,
        RotateLeft = MiniToolbarRotateLeft,
        RotateRight = MiniToolbarRotateRight,
        SavePage = MiniToolbarSave,
        VRS = MiniToolbarVRS
    }

    public enum EclipseVrsViewMode
    {
        None = 0,
        VrsScanSettings = 1,
        VrsCorrections = 2,

        // Names other parts use for the values above.
        ActualView = None,
        HybridView = VrsScanSettings,
        NormalScannedImages = None,
        SingleCorrectionImages = VrsCorrections,
        SinglePreviewImages = VrsScanSettings,
        VrsView = VrsCorrections
    }
    #endregion

    #region ids
    public enum EclipseViewerID
    {
        None = 0,
        KeyFormImage = 1,
        SingleImage = 2,
        DualImage = 3,
        BatchThumbnail = 4,
        Ribbonbar = 5,

        // Names other parts use for the values above.
        IndexingPanel = KeyFormImage
    }

    /// <summary>
    /// Values follow declaration order, so new commands should only be appended.
    /// </summary>
    public enum EclipseViewerCommand
	{
		cmdZoomOnRectangle,
		cmdPan,
		cmdDrawZone,
		cmdDrawCropRectangle,

		// Names other parts use for the values above.
		CroppingNone = cmdDrawCropRectangle,
		CroppingZoomOut = cmdZoomOnRectangle,
		DrawZone = cmdDrawZone,
		Panning = cmdPan
	}
    #endregion

    #region User related constants

    /// <summary>
    /// Values follow declaration order. Add topics at the end so existing numeric IDs keep their
    /// meaning.
    /// </summary>
    public enum HelpID
    {
        HomeTab,
        ScanSettingsTab,
        DocumentTab,
        RescanTab,
        VRSCorrectionsTab,
        JobSetupTab,
        BarCodeSetupTab,
        IndexSetupTab,
        HelpTab,
        OptionsDialog,
        MultipageRelease,
        GaltarixCaptureRelease,
        SharePoint2007Release,
        SinglePageRelease,
        HelpTabIndex,
        HelpTabSearch,
        Welcome,
        Activation,
        Deactivation,
        Register,
        LicenseCode,
        ProductID,
        SelectingAScanner,
        PDFSetupCompression,
        PDFSetupOCR,
        ZonalRecognitionSetup,
        BatchThumbnailViewer,
        DocMiniToolbar,
        /// <summary>
        /// The help file itself, at its contents.
        /// </summary>
        UserManual,

        // Names other parts use for the topics above.
        HELP_FILE = UserManual,
        ExportAdvancedReleaseSetup = SinglePageRelease,
        ReleaseSetupForm = GaltarixCaptureRelease,
        SP2007_SetupWindow = SharePoint2007Release
    }
    #endregion

    #region Result

    /// <summary>
    /// Explicit values. FullSize to ZoomScale share numbers 1 to 5 with EclipseZoomMode, where
    /// WidthFit and HeightFit sit at the places of HorizontalFit and VerticalFit. Keep both enums
    /// in step if either is renumbered.
    /// </summary>
    public enum EclipseViewParameters
    {
        None = 0,
        FullSize = 1,
        PageFit = 2,
        WidthFit = 3,
        HeightFit = 4,
        ZoomScale = 5,
        Offset = 6,
        DrawZone = 7,

        // Values that only other parts name.
        Size
    }

    #endregion

    #region EclipseWorkingMode

    /// <summary>
    /// NoJob is 0, so the default value of this enum means no job is loaded.
    /// </summary>
    public enum EclipseWorkingMode
    {
        NoJob = 0,

        Normal = 1,             //normal working mode
        Releasing = 2,
        KeyFromImage = 3,
        Scanning = 4,

        // Values that only other parts name.
        HIGHWAY_TOLL_CAPTURE,
        ImgProc,
        LockedWait,
        OCRProofreading,
        QA,
        Quality,
        Revision,
        Review,                 // looking at a batch without changing it; a session may start in it

        // Names other parts use for the values above.
        Indexing = KeyFromImage,
        Main = Normal,
        None = NoJob,
        NONE = NoJob,
        Scan = Scanning,
        SCANNED_DOCUMENTS = Normal,
        SCANNING = Scanning,
        Session = Normal,
        Unknown = NoJob
    }

    /// <summary>
    /// Last is 0, so a default value selects the last state, not the current one.
    /// </summary>
    public enum EclipseWorkingModeStateID
    {
        Last = 0,           //last state
        Current = 1,

        // Names other parts use for the values above.
        Main = Current,
        Normal = Current
    }

    #endregion

    #region URL
    /// <summary>
    /// Values follow declaration order, so new IDs should only be appended.
    /// </summary>
    public enum URLId
    {
        CheckforUpdates,
        TechnicalSupport,
        Tutorial
    }
    #endregion
}
