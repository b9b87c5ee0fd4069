namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Error ID 392 to 401 are reserved for UI component
    /// </summary>
    public enum UIExceptionEnum : int
    {
        // Galtarix Capture.Net faces with error 392.
        // We do not bother to change the effective range.
        UIFailureException = 392,

        /// <summary>
        /// Item not found in a collection or list.
        /// </summary>
        ItemNotFoundException = UIFailureException + 8,
        /// <summary>
        /// 401, the last id of the UI range. ItemNotFoundException above is 392 + 8 = 400.
        /// </summary>
        OperationNotSupported,

        // Names the map and the callers use for the errors above.
        GeneralEclipseUIException = UIFailureException,
        InitNotValidRibbonItem = UIFailureException,
        GeneralDragEventWpfException = ItemNotFoundException,
        GeneralServerItemViewManagementException = OperationNotSupported,
        SingleImageViewerManager_ShowPackedLayout_IsNotSupported = OperationNotSupported,
    }
}
