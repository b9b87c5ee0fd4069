namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Contains error parameter IDs for Image Processing exceptions.
    /// </summary>
    public enum ImageExceptionParamEnum
    {
        ///<summary>
        /// The error message contains Page Number parameter
        /// </summary>
        PageNumber,
        ///<summary>
        /// The error message contains Document Number parameter
        /// </summary>
        DocumentNumber,
        ///<summary>
        /// The error message contains File Name parameter
        /// </summary>
        FileName,
        ///<summary>
        /// The error message contains Page Number With Minimum Number parameter
        /// </summary>
        MinimumPageNumber,
        ///<summary>
        /// The error message contains Listing of Failed Image Import parameter
        /// </summary>
        FailedImportImages,
        ///<summary>
        /// The error message contains Image sequence parameter
        /// </summary>
        UncuttableImages,
        /// <summary>
        /// The error message contains Error message parameter
        /// </summary>
        ErrorMessage,
        /// <summary>
        /// The error message contains Inner exception parameter
        /// </summary>
        InnerException,
        /// <summary>
        /// The error message contains sheet number parameter
        /// </summary>
        SheetNumber,
        /// <summary>
        /// The error message contains last app error
        /// </summary>
        LastError,
        /// <summary>
        /// The error message contains maximum sheet number
        /// </summary>
        MaximumSheetNumber,
        /// <summary>
        /// The lists an image import reports: the imported files, the incompatible ones, the
        /// compatible ones, the missing ones and the document they belong to.
        /// </summary>
        Table,
        IncompatibleImages,
        CompatibleImages,
        ImportFileNames,
        MissingFileNames,
        DocumentDisplayName,

        // Names the callers use for the parameters above.
        ERR_FILE_NAME = FileName,
        ERR_CODE = ErrorMessage,
        ErrorDesc = ErrorMessage,
        ImageExceptionParamCountMax = MaximumSheetNumber,
    }
}
