namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Contains error parameter IDs for Indexing exceptions.
    /// </summary>
    public enum IndexingExceptionParamEnum
    {
        ///<summary>
        /// The error message contains Minimum Length parameter
        /// </summary>
        MinimumLength,
        ///<summary>
        /// The error message contains Format parameter
        /// </summary>
        Format,
        ///<summary>
        /// The error message contains Field Label parameter
        /// </summary>
        FieldLabel,
        ///<summary>
        /// The error message contains Field Value parameter
        /// </summary>
        FieldValue,
        ///<summary>
        /// The error message contains Item Count parameter
        /// </summary>
        ItemCount,
        ///<summary>
        /// The error message contains Index Field Id parameter
        /// </summary>
        Id,
        ///<summary>
        /// The error message contains Index Field Label parameter
        /// </summary>
        Label,
        ///<summary>
        /// The error message contains Index Field Format Mask parameter
        /// </summary>
        FormatMask,
        ///<summary>
        /// The error message contains Maximum Index field count parameter
        /// </summary>
        MaximumIndexFieldCount,

        // Names the callers use for the parameters above.
        IndexFieldMinimumLength = MinimumLength,
        IndexFieldFormat = Format,
        IndexFieldLabel = FieldLabel,
        IndexFieldValue = FieldValue,
        NotInChoiceList = FieldValue,
        NoMatchingRow = FieldValue,
        Count = ItemCount,
        LIMIT = ItemCount,
        WrongIndexFieldGuid = Id,
        INDEX_NAME = Label,
        IndexFormat = FormatMask,
        InvalidParam = FormatMask,
    }
}
