using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;

using DevExpress.XtraBars;


namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// Defines a common key name.
    /// </summary>
    public enum EclipseKeysAction
    {
        /// <summary>
        /// None is zero, so a default or unassigned action means no key action.
        /// </summary>
        None = 0,
        Test,
        // App wide
        RotateRight_ImageViewer,
        RotateLeft_ImageViewer,
        Rotate180_ImageViewer,
        /// <summary>
        /// The _2 members give a second key binding for the same action as the member before them.
        /// </summary>
        Rotate180_2_ImageViewer,
        SwitchToColor_ImageViewer,
        SwitchToGrayscale_ImageViewer,
        SwitchToBW_ImageViewer,
        Goto_ImageViewer,
        Delete_ImageViewer,
        Cut_ImageViewer,
        Copy_ImageViewer,
        Paste_ImageViewer,
        EscapeCommand_ImageViewer,
        EscapeCommand_BatchesList,
        Delete_BatchesList,
        EscapeCommand_KFI,
        GotoPreviousPage_KFI,
        GotoNextPage_KFI,
        CopyToClipBoard_Performance,
        OptionsDialog,
        KeyFromImage,
        ReleaseBatch,
        Print,
        Properties,
        Help,
        // Batch Manager
        NewBatch,
        NextBatch,
        CloseBatch,
        SuspendBatch,
        // Batch Viewer
        RotateRight,
        RotateLeft,
        Rotate180,
        Rotate180_2,
        CropTool,
        CropSubmit,
        CropCancel,
        NewDocument,
        Undo,
        Redo,
        // Scan Setup dialog (Perform item)
        OpenJob,
        CloseJob,
        NewJob,
        SaveJobAs,
        SaveJobAsTemplate,
        SaveScanProfile,
        SaveScanProfileAs,
        NewScanProfile,
        PublishScanProfiles,
        PublishScanProfile,
        PublishJob,
        PublishJobAsTemplate,
        Rescan,
        RescanMultifeed,
        RescanInsert,
        ScanOne,
        ScanAll,
        StopScanning,
        PageFit,
        HorizontalFit,
        VerticalFit,
        FullSize,
        ZoomOnRectangle,
        PanTool,
        DrawOCRZone,
        RemoveOCRZone,
        ThumbnailViewer,
        CompactThumbnailViewer,
        SingleImageViewer,
        ZoomIn,
        ZoomIn_2,
        ZoomOut,
        ZoomOut_2,
        SplitDocument,
        EditItemCurrentScanProfile,
        ButtonItemScannerDriverSetup,
        RenameScanProfile,
        DeleteScanProfile,
        GotoTopOfBatch,
        GotoPreviousPage,
        GotoNextPage,
        GotoBottomOfBatch,
        GotoPreviousDocument,
        GotoNextDocument,
        GotoDocument,
        GotoBeginOfDocument,
        GotoEndOfDocument,
        OneWindowDown,
        OneWindowUp,
        NextRow,
        PrevRow,
        ContextHelp,
        Rename,
        ExitVrsCorrections,
        SwitchToColor,
        SwitchToGrayscale,
        SwitchToBW,
        ExitKFI,
        NextInvalidIndexField,
        NextField,
        PreviousField,
        ExitVrsScanSettings,
        ToggleLeftPanel,
        SelectAll,
        EscapeCommand,
        Goto,
        RefreshViewer,
        SwapFrontAndBackSide,
        SelectProfile1,
        SelectProfile2,
        SelectProfile3,
        SelectProfile4,
        SelectProfile5,
        SelectProfile6,
        SelectProfile7,
        SelectProfile8,
        SelectProfile9,
        /// <summary>
        /// Profiles 1 to 9 each have a second binding listed here, following the same _2 pattern.
        /// </summary>
        SelectProfile1_2,
        SelectProfile2_2,
        SelectProfile3_2,
        SelectProfile4_2,
        SelectProfile5_2,
        SelectProfile6_2,
        SelectProfile7_2,
        SelectProfile8_2,
        SelectProfile9_2,
        AppsKeyMenu,

        // Values that only other parts name.
        ActAlphType,
        ActEmptyValue,
        ActNumType,
        ActSeePri,
        ActSeeSec,
        ActSepType,
        ClearTypingLog,
        Export,
        GotoTyping,
        NextQueryId,
        PasteKeys,
        PrevQueryId,
        Protect,
        ReRun,
        SetEmptyValue,
        Unprotect,
        ViewTyping,

        // Names other parts use for the values above.
        BatchThumbnailViewer_Copy = Copy_ImageViewer,
        BatchThumbnailViewer_Cut = Cut_ImageViewer,
        BatchThumbnailViewer_Delete = Delete_ImageViewer,
        BatchThumbnailViewer_Help = Help,
        BatchThumbnailViewer_Paste = Paste_ImageViewer,
        BatchThumbnailViewer_Rotate180A = Rotate180,
        BatchThumbnailViewer_Rotate180B = Rotate180_2,
        BatchThumbnailViewer_RotateLeft = RotateLeft,
        BatchThumbnailViewer_RotateRight = RotateRight,
        BatchThumbnailViewer_SwitchToBW = SwitchToBW,
        BatchThumbnailViewer_SwitchToColor = SwitchToColor,
        BatchThumbnailViewer_SwitchToGrayscale = SwitchToGrayscale,
        BlackWhiteMode = SwitchToBW_ImageViewer,
        ColorMode = SwitchToColor_ImageViewer,
        Copy = Copy_ImageViewer,
        Cut = Cut_ImageViewer,
        Delete = Delete_ImageViewer,
        EditCopy = Copy_ImageViewer,
        EditCut = Cut_ImageViewer,
        EditDelete = Delete_ImageViewer,
        EditPaste = Paste_ImageViewer,
        GoToBeginningOfDocument = GotoBeginOfDocument,
        GoToBottom = GotoBottomOfBatch,
        GoToEndOfDocument = GotoEndOfDocument,
        GoToForm = Goto_ImageViewer,
        GoToNextDocument = GotoNextDocument,
        GoToNextPage = GotoNextPage,
        GoToPreviousDocument = GotoPreviousDocument,
        GoToPreviousPage = GotoPreviousPage,
        GoToTop = GotoTopOfBatch,
        GrayMode = SwitchToGrayscale_ImageViewer,
        Main_Insert = RescanInsert,
        Main_KFI = KeyFromImage,
        Main_Rescan = Rescan,
        Main_RescanMultifeed = RescanMultifeed,
        Main_Split = SplitDocument,
        NextWindowDown = OneWindowDown,
        NextWindowUp = OneWindowUp,
        PageDown = NextRow,
        PageKeyFromImage = KeyFromImage,
        PageUp = PrevRow,
        Paste = Paste_ImageViewer,
        Rotate270 = RotateLeft_ImageViewer,
        Rotate90 = RotateRight_ImageViewer,
        RotateUpsideDown = Rotate180_2_ImageViewer,
        ShowMiniToolbar = AppsKeyMenu,
        Undefined = None
    }

    /// <summary>
    /// Defines the controls where a key is available.
    /// </summary>
    public enum EclipseKeysActionScope
    {
        /// <summary>
        /// Global comes first and is the default value of this enum.
        /// </summary>
        Global,
        ThumbnailViewer, SingleViewer, ImageViewer,
        BatchesListViewer, PerformanceViewer,
        KeyFromImageViewer,

        // Names other parts use for the values above.
        BatchExplorer = ThumbnailViewer,
        BatchThumbnailViewer = ThumbnailViewer,
        Common = ImageViewer,
        MainForm = Global,
        MainFormGeneral = Global,
        MainFormPageStrategies = Global,
        MainWindowViewer = Global,
        SingleImageViewer = SingleViewer
    }

    /// <summary>
    /// Defines the Eclipse image view modes.
    /// </summary>
    public enum EclipseImageViewModes
    {
        /// <summary>
        /// None is zero, so a fresh viewer starts with no mouse mode.
        /// </summary>
        None = 0,
        /// <summary>Inter-page navigation mode.</summary>
        Pan,
        /// <summary>Zoom on zone with mouse tool.</summary>
        ZoomOnRectangle,
        /// <summary>Zone drawing mode.</summary>
        DrawZone,
        /// <summary>Zone resizing mode.</summary>
        ResizeZone,
        /// <summary>Click the zone mode.</summary>
        ClickZone,
        /// <summary>Automatic cropping mode.</summary>
        Crop,

        // Values that only other parts name.
        PanInActualViewMode,
        ZoomOnRectangleInActualViewMode,

        // Names other parts use for the values above.
        ZoomOut = ZoomOnRectangle
    }

    public enum EclipsePopupID
    {
        Undo,
        Redo,
        IndexSetupFields
    }
    public enum EclipseQATID
    {
        // constant set by designer IDs (do not change them)
        Default = 0,
        /// <summary>
        /// These numbers are fixed by the designer and stored by value; changing them breaks saved
        /// toolbar positions.
        /// </summary>
        Above = 1,
        Below = 2,
        Hidden = 3,

        // Names other parts use for the values above.
        AboveRibbon = Above,
        BelowRibbon = Below,
        HiddenRibbon = Hidden
    }

    // Define the list of controls that will be localized
    public enum EclipseControlID
    {
        RibbonQuickAccessToolbar,
        dragDropListIndexSetupFields,
        checkedListBoxOCRLanguages,
        menuVRSScanSettingsDeleteBlank,
        batchesListUI,
        popupControlContainerChoiceDefaultItems,

        // Names other parts use for the values above.
        EclipseControlID_BatchesListUI = batchesListUI,
        EclipseControlID_IndexingUI_IndexSetupFields_DragDropList = dragDropListIndexSetupFields,
        EclipseControlID_RibbonForm_Toolbar = RibbonQuickAccessToolbar,
        EclipseControlID_SettingsUI_Deleteblank_ContextMenu = menuVRSScanSettingsDeleteBlank,
        EclipseControlID_SettingsUI_OCRLanguages_CheckedListBox = checkedListBoxOCRLanguages
    };

    /// <summary>
    /// Defines the Eclipse image viewer identifiers.
    /// </summary>
    public enum EclipseImageViewerID
    {
        /// <summary>
        /// None is the default value, meaning no viewer selected.
        /// </summary>
        None, 
        /// <summary>Thumbnail viewer.</summary>
        BatchThumbnail, 
        /// <summary>Compact thumbnail viewer.</summary>
        CompactBatchThumbnail, 
        /// <summary>Single image viewer.</summary>
        SingleImage, 
        /// <summary>Dual image viewer.</summary>
        DualImage,

        // Names other parts use for the values above.
        BatchThumbnailViewer = BatchThumbnail,
        ExpressScanThumbViewer = CompactBatchThumbnail,
        FAIL_SAFETY = None,
        FULL_IMAGE_VIEWER = SingleImage,
        SingleImageViewer = SingleImage,
        StatusToolThumbViewer = BatchThumbnail,
        ToolImageViewer = SingleImage 
    }

    /// <summary>
    /// Defines list of controls and their positions that will be localized
    /// </summary>
    public enum EclipseDockPanelID
    {
        ExplorerBar,       // e.g. Properties
        KeyFromImage,      // Key from image
        LookAndFeel,

        // Names other parts use for the values above.
        SideBar = ExplorerBar

    }

    /// Eclipse Performance list of controls to localize.
    public enum EclipsePerformanceItemID
    {
        btnPerformanceTitle
    };

    /// Eclipse Image Viewer Document Minibar list of controls to localize.
    public enum EclipseBatchViewerDocumentMinitoolbarItemID
    {
        KFI, NewDocBefore,
        MergeWithPrev, MergeWithNext, MergeSelected,
        Insert, Save,
        Delete, Copy, Cut, Paste
    }

    /// Eclipse Image Viewer Page Minibar list of controls to localize.
    public enum EclipseBatchViewerPageMinitoolbarItemID
    {
        VRS, RotateLeft, RotateRight, RotateUpsideDown, AutoRotate, Swap, Copy, Cut, Delete, Rescan, RescanMultifeed, Insert, SwitchToBW, SwitchToGrayscale, SwitchToColor, SplitDocument, DeleteEndOfDoc, Save
    }

    /// Eclipse common definitions for control types
    public enum EclipseRibbonGroupType
    {
        None,
        StandardScanSettings,
        VrsScanSettings,
        VrsScanColorSettings,
        VrsCorrectionSettings,
        VrsCorrectionColorSettings,

        // Names other parts use for the values above.
        CorrectionsVRSColorSettings = VrsCorrectionColorSettings,
        CorrectionsVRSSettings = VrsCorrectionSettings,
        ScanSettings = StandardScanSettings,
        ScanVRSColorSettings = VrsScanColorSettings,
        ScanVRSSettings = VrsScanSettings,
        VrsColorCorrections = VrsCorrectionColorSettings,
        VrsStandardCorrections = VrsCorrectionSettings
    }

    /// Eclipse common definitions for ribbon items
    public enum EclipseBatchesListItemID
    {
        btnBatchesListTitle,
        imagesTreeView
    };

    /// Eclipse MainForm items
    public enum EclipseMainFormItemID
    {
        buttonApplicationMenuOptions,
        buttonApplicationMenuExit,

        // Names other parts use for the values above.
        RibbonApplicationMenuExit = buttonApplicationMenuExit,
        RibbonApplicationMenuSetup = buttonApplicationMenuOptions
    };

    /// Eclipse theme color elements
    /// 
    public enum DevExColors
    {
        /// <summary>
        /// None is the default entry, meaning no theme color is assigned.
        /// </summary>
        None,
        Control, ControlText,
        DisabledControl, DisabledText,
        HideSelection, Highlight, HighlightText,
        Info, InfoText,
        Menu, MenuText,
        ReadOnly,
        Window, WindowText
    };

    //////////////////////////
    /// BATCH DB
    //////////////////////////

    public enum BatchState
    {
        /// <summary>
        /// All is listed last and serves as a filter across every state, not as a state a batch
        /// holds.
        /// </summary>
        Scan, Index, Export, Exported, Error, All
    }

    public enum DataType
    {
        /// <summary>
        /// The numbers are set explicitly and are not contiguous (VARCHAR is 12); keep them as they
        /// are when adding members.
        /// </summary>
        UNKNOWN_TYPE = 0,
        CHAR = 1,
        NUMERIC = 2,
        DECIMAL = 3,
        INTEGER = 4,
        SMALLINT = 5,
        FLOAT = 6,
        REAL = 7,
        DOUBLE = 8,
        DATETIME = 9,
        VARCHAR = 12,

        // Names other parts use for the values above.
        Number = INTEGER,
        String = VARCHAR
    }
}
