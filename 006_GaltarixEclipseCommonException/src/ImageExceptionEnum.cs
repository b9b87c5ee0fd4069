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
    }
}
