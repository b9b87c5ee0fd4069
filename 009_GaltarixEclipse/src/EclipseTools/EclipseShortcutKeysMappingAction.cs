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

        PerformanceUI_Copy,
        PerformanceUI_AppsKeyMenu,

        #endregion

        #region KeyFromImage Viewer
        KeyFromImageViewer_ClosePanel,
        KeyFromImageViewer_GotoPreviousField,
        KeyFromImageViewer_GotoNextField,
        KeyFromImageViewer_GotoNextInvalidField,
        #endregion

        #region Help

        ContextHelp,
        Help,
        #endregion
    }

}//end of namespace
