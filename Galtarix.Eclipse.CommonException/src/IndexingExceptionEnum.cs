/*
 * Defines the indexing error codes as an int enum: the primary members number up by one from 128
 * to 149, inside the reserved 128 to 255. The aliases that follow reuse those values, so an alias
 * and its primary compare equal. Enum.ToString on a value shared by several names may return any
 * of them, so code should compare values, not names.
 */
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
        /// <summary>
        /// 130; each member below adds one to the one before.
        /// </summary>
        IndexValueRequiredException,
        IndexValueNotFoundException,
        IndexValueNotMatchException,
        MaximumItemExceededException,
        IndexFieldNotFoundException,
        IndexFieldExistsException,
        IndexFieldLabelEmptyException,
        /// <summary>
        /// 137.
        /// </summary>
        IndexFieldCountTooLargeException,
        IndexFieldFormatInvalidException,
        IndexFieldDefaultValueInvalidException,
        IndexFieldOnPageDisabledException,
        IndexFieldStickyDisabledException,
        IndexFieldRequiredDisabledException,
        IndexFieldFormatDisabledException,
        /// <summary>
        /// 144. The minimum-length checks run 144 to 146.
        /// </summary>
        IndexFieldMinimumLengthDisabledException,
        IndexFieldNegativeMinimumLengthException,
        IndexFieldMinimumLengthTooLongException,
        IndexFieldOnPageInvalidException,
        /// <summary>
        /// 148, the last member before the barcode conflict at 149.
        /// </summary>
        BarCodeValidationMaskInvalidException,
        /// <summary>
        /// Adding a member before this one shifts its value and every value after it.
        /// </summary>
        DSBarcodeConflictWithIndexingBarcodes,

        // Names the map and the callers use for the errors above.
        IndexValidateShorterThanMin = IndexValueLengthTooShortException,
        /// <summary>
        /// An alias adds no new code. A switch with case labels for two names of the same value
        /// will not compile, because the labels duplicate.
        /// </summary>
        IndexValidateInvalidValueRegex = IndexValueInvalidException,
        IndexValidateRequiredEmpty = IndexValueRequiredException,
        /// <summary>
        /// This alias and the next both equal 131, so a check for either also matches a choice-list
        /// miss or a database-lookup miss.
        /// </summary>
        ChoiceListSetting_NotInChoiceList = IndexValueNotFoundException,
        DbLookupSetting_NoMatchingRow = IndexValueNotFoundException,
        IndexValidateInvalidChoiceListValue = IndexValueNotMatchException,
        IndexValidateInvalidDBLookupValue = IndexValueNotMatchException,
        /// <summary>
        /// These three aliases all equal 133, so a caller cannot tell them apart by code.
        /// </summary>
        DataSourceNotSupportedException = MaximumItemExceededException,
        DatabaseError = MaximumItemExceededException,
        IDX_CANNOT_DISPLAY_ITEMS = MaximumItemExceededException,
        IndexFieldGuidWrong = IndexFieldNotFoundException,
        IndexFieldAlreadyExistsException = IndexFieldExistsException,
        E_INDEX_FIELD_ALREADY_EXISTS = IndexFieldExistsException,
        IndexFieldLabelEmpty = IndexFieldLabelEmptyException,
        IndexFieldCountLargerThanMaximumException = IndexFieldCountTooLargeException,
        IndexFieldInvalidFormatRegex = IndexFieldFormatInvalidException,
        Indexing_Parse_Format_Failed = IndexFieldFormatInvalidException,
        /// <summary>
        /// Each primary code from 140 to 147 has one or two aliases here, grouped by the value they
        /// share.
        /// </summary>
        IndexFieldDataEntryOnPageEnabledException = IndexFieldOnPageDisabledException,
        IndexFieldOnPageNotEnable = IndexFieldOnPageDisabledException,
        IndexFieldDataEntryStickyEnabledException = IndexFieldStickyDisabledException,
        IndexFieldStickyNotAvailable = IndexFieldStickyDisabledException,
        IndexFieldDataEntryRequiredEnabledException = IndexFieldRequiredDisabledException,
        IndexFieldRequiredNotEnable = IndexFieldRequiredDisabledException,
        IndexFieldDataEntryFormatEnabledException = IndexFieldFormatDisabledException,
        IndexFieldMinimumLengthEnabledException = IndexFieldMinimumLengthDisabledException,
        IndexFieldMinLengthNotEnable = IndexFieldMinimumLengthDisabledException,
        IndexFieldMinimumLengthNegativeException = IndexFieldNegativeMinimumLengthException,
        IndexFieldNegativeMinLength = IndexFieldNegativeMinimumLengthException,
        IndexFieldMinimumLengthTooLargeException = IndexFieldMinimumLengthTooLongException,
        IndexFieldInvalidMinLength = IndexFieldMinimumLengthTooLongException,
        IndexFieldDataEntryOnPageInvalidException = IndexFieldOnPageInvalidException,
        IndexFieldInvalidOnPage = IndexFieldOnPageInvalidException,
        /// <summary>
        /// These three aliases all equal 149. They move with DSBarcodeConflictWithIndexingBarcodes
        /// if members are inserted above it.
        /// </summary>
        DevTimeAndFilterBarcodesOverlappedException = DSBarcodeConflictWithIndexingBarcodes,
        DocumentSeparation_Error = DSBarcodeConflictWithIndexingBarcodes,
        EcIndxNoProvider = DSBarcodeConflictWithIndexingBarcodes,
    }
}
