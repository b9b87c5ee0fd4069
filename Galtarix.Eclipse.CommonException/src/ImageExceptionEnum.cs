namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Error ID 256 to 383 are reserved for Image Processing
    /// </summary>
    public enum ImageExceptionEnum : int
    {
        // Galtarix Capture.Net faces with error 256.
        // We do not bother to change the effective range.
        PageNotFoundException = 256,
        /// <summary>
        /// Continues from 257; ThumbnailLoadFailedException ends at 265, inside the reserved 256 to
        /// 383.
        /// </summary>
        FileSavingFailedException,
        PageNumberTooSmallException,
        PageSaveException,
        ImageImportException,
        PageSeqNumberTooLargeException,
        SaveSheetFailedException,
        SheetNumberTooLargeException,
        ThumbnailCreateFailedException,
        ThumbnailLoadFailedException,
        PageSequenceNumberInvalidException,
        // Read by the main form's import: the files of a document were not found.
        DocumentContainingFilesNotFound,

        // Names the map and the callers use for the errors above.
        Image_SyncBatchDataFail = PageNotFoundException,
        FileSaveException = FileSavingFailedException,
        ERR_FAIL_TO_EXPORT_JPE = FileSavingFailedException,
        PageNumberTooLargeException = PageNumberTooSmallException,
        SVC_IMAGE_COULD_NOT_SAVE_OUTPUT_EXCP = PageSaveException,
        PageSequenceNumberTooLargeException = PageSeqNumberTooLargeException,
        ImageExceptionInvalidMaxPageSeqNumber = PageSeqNumberTooLargeException,
        SheetSaveException = SaveSheetFailedException,
        ImageExceptionInvalidMaxSheetNumber = SheetNumberTooLargeException,
        ThumbnailCreateException = ThumbnailCreateFailedException,
        ThumbnailLoadException = ThumbnailLoadFailedException,
    }
}
