namespace Galtarix.EclipseModule {
    /// <summary>
    /// Explicit values split the members into two ranges, 1–2 and 100–106. Reordering or inserting
    /// members therefore never shifts an existing value. Casting an int outside these, such as 3 or
    /// 99, still compiles, but Enum.IsDefined returns false for it.
    /// </summary>
    public enum ApplicationEnum : int {
        
        Validation = 1,
        
        Verification = 2,
        
        /// <summary>
        /// The second range starts here at 100, leaving a gap after Verification's 2.
        /// </summary>
        ExpressNone = 100,
        
        ExpressScanner = 101,
        
        ExpressIndexer = 102,
        
        ExpressExporter = 103,
        
        ExpressOperator = 104,
        
        ExpressAdministrator = 105,
        
        ExpressStandalone = 106,
    }

    /// <summary>
    /// Only a contract, with no behaviour. Members typed as Page, Document or IndexField link to
    /// the other interfaces here. Many collection-like members are plain object, so callers must
    /// cast them at runtime. Read-only members come first, then methods and settable members.
    /// </summary>
    public interface Batch {
        
        string ClassName {
            get;
        }
        
        System.DateTime CreateTime {
            get;
        }
        
        string Name {
            get;
        }
        
        System.DateTime PublishTime {
            get;
        }
        
        /// <summary>
        /// Batch-level page reachable without going through any Document.
        /// </summary>
        Page ActiveLoosePage {
            get;
        }
        
        object BatchClass {
            get;
        }
        
        object BatchFields {
            get;
        }
        
        int ClassID {
            get;
        }
        
        object DocumentClasses {
            get;
        }
        
        int DocumentCount {
            get;
        }
        
        object Documents {
            get;
        }
        
        object ExpectedBatchTotals {
            get;
        }
        
        int ExternalID {
            get;
        }
        
        object FolderClasses {
            get;
        }
        
        int FolderCount {
            get;
        }
        
        object Folders {
            get;
        }
        
        object FormTypes {
            get;
        }
        
        int LoosePageCount {
            get;
        }
        
        object LoosePages {
            get;
        }
        
        string RowSeparator {
            get;
        }
        
        bool SupportsAutomaticSeparationAndFormID {
            get;
        }
        
        bool SupportsSingleDocProcessing {
            get;
        }
        
        /// <summary>
        /// The argument is passed by ref, so an implementation may reassign the caller's variable.
        /// C# also requires an assignable variable here, not a property or an expression such as
        /// ActiveDocument.
        /// </summary>
        Document CreateDocument(
                    ref Document oNextDocument);
        
        object CreateFolder();
        
        /// <summary>
        /// Like the other Delete methods, this needs a local variable. To delete ActiveDocument,
        /// copy it into a local first, because properties cannot be passed by ref.
        /// </summary>
        void DeleteDocument(
                    ref Document oDocument);
        
        void DeleteFolder(
                    ref object oFolder);
        
        void DeletePage(
                    ref Page oPage);
        
        /// <summary>
        /// Unlike Document.ActivePage and Document.ActiveIndexField, which only have getters, the
        /// active items here can also be assigned.
        /// </summary>
        Document ActiveDocument {
            get;
            set;
        }
        
        object ActiveFolder {
            get;
            set;
        }
        
        IndexField ActiveIndexField {
            get;
            set;
        }
        
        Page ActivePage {
            get;
            set;
        }
        
        bool AutomaticSeparationAndFormID {
            get;
            set;
        }
        
        int BatchEndorsingNumber {
            get;
            set;
        }
        
        /// <summary>
        /// This is a method taking a ref string, not an indexer or property. A literal name cannot
        /// be passed directly: store it in a local string and pass that with ref.
        /// </summary>
        string CustomStorageString(
                    ref string strName);
        
        string Description {
            get;
            set;
        }
        
        int DocumentsPerBatch {
            get;
            set;
        }
        
        int PagesPerBatch {
            get;
            set;
        }
        
        int PagesPerDoc {
            get;
            set;
        }
        
        int Priority {
            get;
            set;
        }
        
        bool SingleDocProcessing {
            get;
            set;
        }
        
        /// <summary>
        /// Returns object, so the caller casts the result to whatever type it expects.
        /// </summary>
        object ImportFile(
                    string strFileName);
        
        /// <summary>
        /// Takes a short. A constant such as 1 converts implicitly, but an int variable needs an
        /// explicit (short) cast.
        /// </summary>
        void SetReserved01(
                    short nValue);
    }
    
    /// <summary>
    /// A Document points back to its owning Batch and exposes its fields through the typed
    /// IndexFields collection. Pages, Tables and Folder stay untyped objects. Read-only identity
    /// and counts come first, then settable state flags.
    /// </summary>
    public interface Document {
        
        string ClassName {
            get;
        }
        
        /// <summary>
        /// This count can be read without enumerating IndexFields.
        /// </summary>
        int IndexFieldCount {
            get;
        }
        
        IndexFields IndexFields {
            get;
        }
        
        IndexField ActiveIndexField {
            get;
        }
        
        Page ActivePage {
            get;
        }
        
        object AsnReleaseScripts {
            get;
        }
        
        Batch Batch {
            get;
        }
        
        int ClassID {
            get;
        }
        
        object CustomProperties {
            get;
        }
        
        int CustomPropertyCount {
            get;
        }
        
        object Folder {
            get;
        }
        
        int FormIDConfidence {
            get;
        }
        
        int FormIDDifference {
            get;
        }
        
        string FormName {
            get;
        }
        
        int ID {
            get;
        }
        
        int OrderNumber {
            get;
        }
        
        int PageCount {
            get;
        }
        
        object Pages {
            get;
        }
        
        object Tables {
            get;
        }
        
        int UniqueID {
            get;
        }
        
        object ApiInterface {
            get;
            set;
        }
        
        bool AutoIndexed {
            get;
            set;
        }
        
        /// <summary>
        /// This has the same ref-string shape as Batch.CustomStorageString, so it also needs a
        /// local variable for the name.
        /// </summary>
        string CustomStorageString(
                    ref string strName);
        
        object FormType {
            get;
            set;
        }
        
        string Note {
            get;
            set;
        }
        
        bool Rejected {
            get;
            set;
        }
        
        bool Validated {
            get;
            set;
        }
        
        bool Verified {
            get;
            set;
        }
        
        /// <summary>
        /// Both move methods take their targets by ref, so every argument must be a variable.
        /// </summary>
        void MoveToBatch(
                    ref Document oNextDocument);
        
        /// <summary>
        /// The folder is typed object, matching the untyped Batch.ActiveFolder and the Folder
        /// properties.
        /// </summary>
        void MoveToFolder(
                    ref object oFolder,
                    ref Document oNextDocument);
        
        /// <summary>
        /// Unlike the other methods here, both arguments are passed by value, so literals can be
        /// passed directly.
        /// </summary>
        string RunValidationPlugin(
                    string strName,
                    string strParam);
    }
    
    /// <summary>
    /// A field can reach its Batch, Document and Page directly. Value is always a string, even when
    /// Numeric is true. Callers parse it using NumericPrecision and NumericScale as needed.
    /// </summary>
    public interface IndexField {
        
        Batch Batch {
            get;
        }
        
        string DefaultValue {
            get;
        }
        
        Document Document {
            get;
        }
        
        int Length {
            get;
        }
        
        string Name {
            get;
        }
        
        bool Numeric {
            get;
        }
        
        int NumericPrecision {
            get;
        }
        
        int NumericScale {
            get;
        }
        
        bool Required {
            get;
        }
        
        int SqlType {
            get;
        }
        
        bool Sticky {
            get;
        }
        
        int SuggestedValueCount {
            get;
        }
        
        SuggestedValues SuggestedValues {
            get;
        }
        
        /// <summary>
        /// Confidence and Value are settable, while the schema-like members above, such as Length
        /// and Required, are read-only.
        /// </summary>
        int Confidence {
            get;
            set;
        }
        
        string DisplayLabel {
            get;
            set;
        }
        
        bool ReadOnly {
            get;
            set;
        }
        
        string Value {
            get;
            set;
        }
        
        string Description {
            get;
        }
        
        object Folder {
            get;
        }
        
        bool Hidden {
            get;
        }
        
        int OrderNumber {
            get;
        }
        
        Page Page {
            get;
        }
        
        object Table {
            get;
        }
        
        bool Total {
            get;
        }
        
        string TypeName {
            get;
        }
        
        /// <summary>
        /// The four zone members are separate ints for top, left, width and height.
        /// </summary>
        int ZoneHeight {
            get;
        }
        
        int ZoneLeft {
            get;
        }
        
        int ZoneTop {
            get;
        }
        
        int ZoneWidth {
            get;
        }
        
        object ApiInterface {
            get;
            set;
        }
        
        /// <summary>
        /// Two separate storage lookups share the same ref-string pattern, both needing a local
        /// variable for the name.
        /// </summary>
        string CustomStorageString(
                    ref string strName);
        
        bool SuggestedValuesForceMatch {
            get;
            set;
        }
        
        bool SuggestedValuesForceMatchCaseSensitive {
            get;
            set;
        }
        
        string TypeCustomStorageString(
                    ref string strName);
    }
    
    /// <summary>
    /// This enumeration is non-generic. In a foreach declared as IndexField, each element is cast
    /// at runtime, and an InvalidCastException is thrown for any element that is not one.
    /// </summary>
    public interface IndexFields : System.Collections.IEnumerable {
        
        int Count {
            get;
        }

        /// <summary>
        /// The key is object, so both an int and a string compile. How each is matched is left to
        /// the implementation.
        /// </summary>
        IndexField this[object vntIndexKey] { 
            get;
        }
        
        Page Add(
                    object Item, 
                    object Key, 
                    object Before, 
                    object After);
        
        /// <summary>
        /// Remove takes the same object key type as the indexer.
        /// </summary>
        void Remove(object vntIndexKey);
    }
    
    /// <summary>
    /// A Page points back to its Document. Moving it uses ref arguments, so the caller passes
    /// variables that the implementation may reassign.
    /// </summary>
    public interface Page {
        
        Document Document {
            get;
        }
        
        string EndorsingString {
            get;
        }
        
        string Extension {
            get;
        }
        
        string FileName {
            get;
        }
        
        int ID {
            get;
        }
        
        string ImageAddress {
            get;
        }
        
        int ImportOrderNumber {
            get;
        }
        
        int OrderNumber {
            get;
        }
        
        int RegistrationConfidence {
            get;
        }
        
        int RollNumber {
            get;
        }
        
        string CustomStorageString(
                    ref string strName);
        
        string Note {
            get;
            set;
        }
        
        string OriginalFileName {
            get;
            set;
        }
        
        bool Rejected {
            get;
            set;
        }
        
        /// <summary>
        /// Both the target document and oNextPage must be assignable variables.
        /// </summary>
        void MoveToDocument(
                    ref Document oDocument, 
                    ref Page oNextPage);
        
        /// <summary>
        /// This is the counterpart of MoveToDocument, taking only the ref page argument.
        /// </summary>
        void MoveToLoose(
                    ref Page oNextPage);
    }
    
    /// <summary>
    /// An order number paired with a settable string value.
    /// </summary>
    public interface SuggestedValue {
        
        int OrderNumber {
            get;
        }
        
        string Value {
            get;
            set;
        }
    }
    
    /// <summary>
    /// Like IndexFields, this is non-generic, so foreach casts each element to SuggestedValue.
    /// </summary>
    public interface SuggestedValues : System.Collections.IEnumerable {
        
        int Count {
            get;
        }

        SuggestedValue this[object vntIndexKey] { 
            get;
        }
        
        /// <summary>
        /// Add takes an object item and returns the typed SuggestedValue.
        /// </summary>
        SuggestedValue Add(object Item);
        
        void Remove(object vntIndexKey);
        
        /// <summary>
        /// RemoveAll clears the collection in one call, while Remove takes a single key.
        /// </summary>
        void RemoveAll();
    }
}
