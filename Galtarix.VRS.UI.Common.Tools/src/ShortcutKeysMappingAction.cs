namespace Galtarix.VRS.UI.Common.Tools
{
    /// <summary>
    /// Enum defining actions that can be mapped to shortcut keys
    /// </summary>
    public enum ShortcutKeysMappingAction
    {
        /// <summary>
        /// The numeric values are explicit, so stored shortcut mappings keep their meaning when
        /// members are added.
        /// </summary>
        None = 0,
        /// <summary>
        /// Actions prefixed SingleViewer_ apply only to the single image viewer.
        /// </summary>
        SingleViewer_GotoTopOfCurrentDocument = 1,
        SingleViewer_GotoBottomOfCurrentDocument = 2,
        SingleViewer_GotoPageOfDocument = 3,
        SingleViewer_GotoTopOfBatch = 4,
        SingleViewer_GotoBottomOfBatch = 5,
        SingleViewer_GotoNextDocument = 6,
        SingleViewer_GotoPreviousDocument = 7,
        SingleViewer_GotoNextPage = 8,
        SingleViewer_GotoPreviousPage = 9,
        SingleViewer_NextRow = 10,
        SingleViewer_PrevRow = 11,
        SingleViewer_OneWindowUp = 12,
        SingleViewer_OneWindowDown = 13,
        /// <summary>
        /// Zooming stays within the viewer actions, which end at ZoomOut.
        /// </summary>
        ZoomIn = 14,
        ZoomOut = 15,
        /// <summary>
        /// ContextHelp and Help are not tied to a viewer.
        /// </summary>
        ContextHelp = 16,
        Help = 17
    }
}
