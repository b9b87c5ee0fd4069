using System;

namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Error ID 128 to 255 are reserved for Index Processing
    /// </summary>
    public enum IndexingExceptionEnum : int
    {
        // Galtarix Capture.Net faces with error 128.
        // We do not bother to change the effective range.
        IndexValueLengthTooShortException = 128,
        /// <summary>
        /// Implicit numbering continues from 129. DSBarcodeConflictWithIndexingBarcodes ends at
        /// 148, so new members must stay at or below 255.
        /// </summary>
        IndexValueInvalidException,
        IndexValueRequiredException,
        IndexValueNotFoundException,
        IndexValueNotMatchException,
        MaximumItemExceededException,
        IndexFieldNotFoundException,
        IndexFieldExistsException,
        IndexFieldLabelEmptyException,
        IndexFieldCountTooLargeException,
        IndexFieldFormatInvalidException,
        IndexFieldDefaultValueInvalidException,
        IndexFieldOnPageDisabledException,
        IndexFieldStickyDisabledException,
        IndexFieldRequiredDisabledException,
        IndexFieldFormatDisabledException,
        IndexFieldMinimumLengthDisabledException,
        IndexFieldNegativeMinimumLengthException,
        IndexFieldMinimumLengthTooLongException,
        IndexFieldOnPageInvalidException,
        BarCodeValidationMaskInvalidException,
        /// <summary>
        /// Adding a member before this one shifts its value and every value after it.
        /// </summary>
        DSBarcodeConflictWithIndexingBarcodes,
    }
}
