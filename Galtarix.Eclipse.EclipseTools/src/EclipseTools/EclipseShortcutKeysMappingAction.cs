/*
 * Gives each shortcut-key action one numeric value, grouped by the part of the UI that handles it:
 * the single viewer, the batch list, the performance UI, the key-from-image viewer and help. A
 * group of unprefixed actions follows. Aliases at the end give other names to values that already
 * exist.
 */
using System.Collections.Generic;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// None is 0 and the first action is fixed at 1. Every later member takes the next number in
    /// declaration order, so adding an action anywhere but the end renumbers all the actions after
    /// it.
    /// </summary>
    public enum EclipseShortcutKeysMappingAction
    {
        None = 0,

        #region Single Viewer

        /// <summary>
        /// The single viewer actions take the values 1 to 25 in order, so
        /// SingleViewer_GotoBottomOfBatch is 5 and SingleViewer_AppsKeyMenu is 25.
        /// </summary>
        SingleViewer_GotoTopOfCurrentDocument = 1,
        SingleViewer_GotoBottomOfCurrentDocument,
        SingleViewer_GotoPageOfDocument,
        SingleViewer_GotoTopOfBatch,
        SingleViewer_GotoBottomOfBatch,
        SingleViewer_GotoNextDocument,
        SingleViewer_GotoPreviousDocument,
        SingleViewer_GotoNextPage,
        SingleViewer_GotoPreviousPage,
        SingleViewer_NextRow,
        SingleViewer_PrevRow,
        SingleViewer_OneWindowUp,
        SingleViewer_OneWindowDown,
        SingleViewer_SwitchToColor,
        SingleViewer_SwitchToGrayscale,
        SingleViewer_SwitchToBW,
        SingleViewer_Rotate180,
        /// <summary>
        /// Rotate180_2 has its own value, 18, apart from Rotate180 at 17, so code that checks only
        /// one of them will not match the other.
        /// </summary>
        SingleViewer_Rotate180_2,
        SingleViewer_RotateLeft,
        SingleViewer_RotateRight,
        SingleViewer_Delete,
        SingleViewer_Cut,
        SingleViewer_Copy,
        SingleViewer_Paste,
        SingleViewer_AppsKeyMenu,

        #endregion

        #region Batch List Viewer

        /// <summary>
        /// Batch list actions continue from 26 (Delete) to 38 (AppsKeyMenu).
        /// </summary>
        BatchesListViewer_Delete,
        BatchesListViewer_ShowEditor,       //like F2
        BatchesListViewer_CancelEditing,
        BatchesListViewer_FocusOnNextBatch,
        BatchesListViewer_FocusOnPreviousBatch,
        BatchesListViewer_GotoFirstBatch,
        BatchesListViewer_GotoLastBatch,
        BatchesListViewer_Refresh,
        BatchesListViewer_AllJobs,
        BatchesListViewer_AllUsers,
        BatchesListViewer_FilterByState,
        BatchesListViewer_ColumnMode,
        BatchesListViewer_AppsKeyMenu,

        #endregion

        #region Performance UI

        /// <summary>
        /// The performance UI actions take 39 and 40.
        /// </summary>
        PerformanceUI_Copy,
        PerformanceUI_AppsKeyMenu,

        #endregion

        #region KeyFromImage Viewer
        /// <summary>
        /// The key-from-image viewer actions take 41 to 44.
        /// </summary>
        KeyFromImageViewer_ClosePanel,
        KeyFromImageViewer_GotoPreviousField,
        KeyFromImageViewer_GotoNextField,
        KeyFromImageViewer_GotoNextInvalidField,
        #endregion

        #region Help

        /// <summary>
        /// ContextHelp is 45 and Help is 46; UserManual below only names 46 again.
        /// </summary>
        ContextHelp,
        Help,
        #endregion

        // Values that only other parts name.
        FirstPage,
        /// <summary>
        /// This block keeps counting on from FirstPage at 47, so Group1Next is 48 and ZoomOut is
        /// 71.
        /// </summary>
        Group1Next,
        Group1Previous,
        Group2Next,
        Group2Previous,
        Group3Next,
        Group3Previous,
        LastPage,
        NextPage,
        NextZone,
        PageDown,
        PageUp,
        PanArrowDown,
        PanArrowLeft,
        PanArrowRight,
        PanArrowUp,
        PanDown,
        PanLeft,
        PanRight,
        PanUp,
        PreviousPage,
        PreviousZone,
        ShowQAMiniToolbar,
        ZoomIn,
        ZoomOut,

        // Names other parts use for the values above.
        GoToBeginningofDocument = SingleViewer_GotoTopOfCurrentDocument,
        /// <summary>
        /// An alias takes the value of the member it names and uses up no number. For example,
        /// GoToBottom is 5. Enum.ToString on such a value may return either name.
        /// </summary>
        GoToBottom = SingleViewer_GotoBottomOfBatch,
        GoToEndofDocument = SingleViewer_GotoBottomOfCurrentDocument,
        GoToForm = SingleViewer_GotoPageOfDocument,
        GoToNextDoc = SingleViewer_GotoNextDocument,
        GoToNextPage = SingleViewer_GotoNextPage,
        GoToNextWindowDown = SingleViewer_OneWindowDown,
        GoToNextWindowUp = SingleViewer_OneWindowUp,
        GoToPageDown = SingleViewer_NextRow,
        GoToPageUp = SingleViewer_PrevRow,
        GoToPrevDoc = SingleViewer_GotoPreviousDocument,
        GoToPrevPage = SingleViewer_GotoPreviousPage,
        GoToTop = SingleViewer_GotoTopOfBatch,
        ShowMiniToolbar = SingleViewer_AppsKeyMenu,
        SingleImageViewer_BW = SingleViewer_SwitchToBW,
        SingleImageViewer_Color = SingleViewer_SwitchToColor,
        SingleImageViewer_Copy = SingleViewer_Copy,
        SingleImageViewer_Cut = SingleViewer_Cut,
        SingleImageViewer_Delete = SingleViewer_Delete,
        SingleImageViewer_Gray = SingleViewer_SwitchToGrayscale,
        SingleImageViewer_Paste = SingleViewer_Paste,
        SingleImageViewer_Rotate180 = SingleViewer_Rotate180,
        /// <summary>
        /// Rotate270 shares 19 with RotateLeft, and Rotate90 shares 20 with RotateRight.
        /// </summary>
        SingleImageViewer_Rotate270 = SingleViewer_RotateLeft,
        SingleImageViewer_Rotate90 = SingleViewer_RotateRight,
        SingleImageViewer_RotateUpsideDown = SingleViewer_Rotate180_2,
        UserManual = Help
    }

}//end of namespace
