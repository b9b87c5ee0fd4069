/*
 * Describes the XML tree of an import session as classes that XmlSerializer maps directly. A
 * session holds batches, a batch holds batch fields, expected totals and documents, and a document
 * holds index fields and pages. Each string property becomes an XML attribute named after the
 * property and is left out when null. Each array property becomes a wrapper element named after
 * the property, with one child element per entry. NewDataSet carries several sessions in one
 * document, and none of the classes do more than store values.
 */
using System.Xml.Serialization;

namespace Galtarix.Eclipse.AscentCaptureRelease
{
    /// <summary>
    /// With no XmlRoot attribute, the root element written for this class is named ImportSession.
    /// </summary>
    [System.SerializableAttribute()]
    public class ImportSession 
    {
        
        private ImportSessionBatchesBatch[] batchesField;
        
        private string userIDField;
        
        private string passwordField;
        
        private string deleteBatchOnErrorField;
        
        private string logFileNameField;

		private string lastErrorCodeField;

		private string lastErrorMessageField;

        /// <summary>
        /// Written as a Batches element containing one Batch element per entry. A null array writes
        /// no Batches element at all.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Batch", typeof(ImportSessionBatchesBatch))]
        public ImportSessionBatchesBatch[] Batches
        {
            get
            {
                return this.batchesField;
            }
            set
            {
                this.batchesField = value;
            }
        }
        
        /// <summary>
        /// Written as the UserID attribute of the root element and omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UserID
        {
            get
            {
                return this.userIDField;
            }
            set
            {
                this.userIDField = value;
            }
        }
        
        /// <summary>
        /// Held and written as an ordinary string attribute, the same as every other string on the
        /// root element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }
        
        /// <summary>
        /// Kept as a string, so AscentCaptureConnector's "1" is written verbatim rather than as a
        /// boolean.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DeleteBatchOnError
        {
            get
            {
                return this.deleteBatchOnErrorField;
            }
            set
            {
                this.deleteBatchOnErrorField = value;
            }
        }
        
        /// <summary>
        /// Written as the LogFileName attribute on the root and omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LogFileName
        {
            get
            {
                return this.logFileNameField;
            }
            set
            {
                this.logFileNameField = value;
            }
        }

		/// <summary>
		/// Like LastErrorMessage, this is read and written as an ordinary attribute. Deserializing
		/// a file that carries it fills this property.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string LastErrorCode
		{
			get
			{
				return this.lastErrorCodeField;
			}
			set
			{
				this.lastErrorCodeField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string LastErrorMessage
		{
			get
			{
				return this.lastErrorMessageField;
			}
			set
			{
				this.lastErrorMessageField = value;
			}
		}
    }

    /// <summary>
    /// Each instance becomes one Batch element under Batches. CreateXMLAIBatchSettings sets only
    /// Name, BatchClassName and Documents, so the other attributes stay null and are absent from
    /// the XML unless set elsewhere.
    /// </summary>
    [System.SerializableAttribute()]
	public class ImportSessionBatchesBatch
    {
        
        private ImportSessionBatchesBatchBatchFieldsBatchField[] batchFieldsField;
        
        private ImportSessionBatchesBatchExpectedBatchTotalsExpectedBatchTotal[] expectedBatchTotalsField;
        
        private ImportSessionBatchesBatchDocumentsDocument[] documentsField;
        
        private string nameField;
        
        private string batchClassNameField;
        
        private string descriptionField;
        
        private string priorityField;
        
        private string enableAutomaticSeparationAndFormIDField;
        
        private string enableSingleDocBatchProcessingField;
        
        private string relativeImageFilePathField;
        
        private string processedField;
        
        private string errorCodeField;
        
        private string errorMessageField;
        
        /// <summary>
        /// Form=Unqualified writes each BatchField child without a namespace prefix.
        /// IsNullable=false skips null entries instead of writing nil elements.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("BatchField", typeof(ImportSessionBatchesBatchBatchFieldsBatchField), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public ImportSessionBatchesBatchBatchFieldsBatchField[] BatchFields
        {
            get
            {
                return this.batchFieldsField;
            }
            set
            {
                this.batchFieldsField = value;
            }
        }
        
        /// <summary>
        /// Same rules as BatchFields: unqualified ExpectedBatchTotal children, with null entries
        /// skipped.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("ExpectedBatchTotal", typeof(ImportSessionBatchesBatchExpectedBatchTotalsExpectedBatchTotal), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public ImportSessionBatchesBatchExpectedBatchTotalsExpectedBatchTotal[] ExpectedBatchTotals
        {
            get
            {
                return this.expectedBatchTotalsField;
            }
            set
            {
                this.expectedBatchTotalsField = value;
            }
        }
        
        /// <summary>
        /// IsNullable=false skips null slots. A Documents array sized up front but only partly
        /// filled therefore writes only the documents actually placed in it.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Document", typeof(ImportSessionBatchesBatchDocumentsDocument), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public ImportSessionBatchesBatchDocumentsDocument[] Documents
        {
            get
            {
                return this.documentsField;
            }
            set
            {
                this.documentsField = value;
            }
        }
        
        /// <summary>
        /// Set from the batchName argument of CreateXMLAIBatchSettings.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        
        /// <summary>
        /// Set from the batchClassName argument of CreateXMLAIBatchSettings, which
        /// ReleaseSettings.BatchClassName can supply.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BatchClassName
        {
            get
            {
                return this.batchClassNameField;
            }
            set
            {
                this.batchClassNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
        
        /// <summary>
        /// Kept as a string, so any number or text passes through unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Priority
        {
            get
            {
                return this.priorityField;
            }
            set
            {
                this.priorityField = value;
            }
        }
        
        /// <summary>
        /// A flag held as text, like DeleteBatchOnError on the session.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EnableAutomaticSeparationAndFormID
        {
            get
            {
                return this.enableAutomaticSeparationAndFormIDField;
            }
            set
            {
                this.enableAutomaticSeparationAndFormIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EnableSingleDocBatchProcessing
        {
            get
            {
                return this.enableSingleDocBatchProcessingField;
            }
            set
            {
                this.enableSingleDocBatchProcessingField = value;
            }
        }
        
        /// <summary>
        /// A path written as given. Nothing in this class joins it with the page file names.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RelativeImageFilePath
        {
            get
            {
                return this.relativeImageFilePathField;
            }
            set
            {
                this.relativeImageFilePathField = value;
            }
        }
        
        /// <summary>
        /// Round-trips like the error attributes: a deserialized file fills it, and serializing
        /// writes it back when not null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Processed
        {
            get
            {
                return this.processedField;
            }
            set
            {
                this.processedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ErrorCode
        {
            get
            {
                return this.errorCodeField;
            }
            set
            {
                this.errorCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ErrorMessage
        {
            get
            {
                return this.errorMessageField;
            }
            set
            {
                this.errorMessageField = value;
            }
        }
    }
    
    /// <summary>
    /// A name/value pair written as a BatchField element with Name and Value attributes.
    /// </summary>
    [System.SerializableAttribute()]
	public class ImportSessionBatchesBatchBatchFieldsBatchField
    {
        
        private string nameField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
    
    /// <summary>
    /// Same name/value shape as the batch field type, written as an ExpectedBatchTotal element.
    /// </summary>
    [System.SerializableAttribute()]
	public class ImportSessionBatchesBatchExpectedBatchTotalsExpectedBatchTotal
    {
        
        private string nameField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
    
	/// <summary>
	/// One Document element under Documents. CreateXMLAIDocumentSettings fills FormTypeName, Pages
	/// and IndexFields.
	/// </summary>
	[System.SerializableAttribute()]
	public class ImportSessionBatchesBatchDocumentsDocument
    {
        
        private ImportSessionBatchesBatchDocumentsDocumentIndexFieldsIndexField[] indexFieldsField;
        
        private ImportSessionBatchesBatchDocumentsDocumentPagesPage[] pagesField;
        
        private string formTypeNameField;
        
        private string errorCodeField;
        
        private string errorMessageField;
        
        /// <summary>
        /// Null entries are skipped on write. A null array, as the connector leaves for documents
        /// with no index data, writes no IndexFields element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("IndexField", typeof(ImportSessionBatchesBatchDocumentsDocumentIndexFieldsIndexField), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public ImportSessionBatchesBatchDocumentsDocumentIndexFieldsIndexField[] IndexFields
        {
            get
            {
                return this.indexFieldsField;
            }
            set
            {
                this.indexFieldsField = value;
            }
        }
        
        /// <summary>
        /// The connector always places exactly one page here.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Page", typeof(ImportSessionBatchesBatchDocumentsDocumentPagesPage), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public ImportSessionBatchesBatchDocumentsDocumentPagesPage[] Pages
        {
            get
            {
                return this.pagesField;
            }
            set
            {
                this.pagesField = value;
            }
        }
        
        /// <summary>
        /// Left null, and so omitted from the XML, when DocumentFormTypeOption is neither 1 nor 2.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FormTypeName
        {
            get
            {
                return this.formTypeNameField;
            }
            set
            {
                this.formTypeNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ErrorCode
        {
            get
            {
                return this.errorCodeField;
            }
            set
            {
                this.errorCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ErrorMessage
        {
            get
            {
                return this.errorMessageField;
            }
            set
            {
                this.errorMessageField = value;
            }
        }
    }
    
	/// <summary>
	/// The connector fills Name with the index data label and Value with its text, mapping null to
	/// empty. Value is therefore written as an empty attribute rather than omitted.
	/// </summary>
	[System.SerializableAttribute()]
	public class ImportSessionBatchesBatchDocumentsDocumentIndexFieldsIndexField
    {
        
        private string nameField;
        
        private string valueField;
        
        private string errorCodeField;
        
        private string errorMessageField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ErrorCode
        {
            get
            {
                return this.errorCodeField;
            }
            set
            {
                this.errorCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ErrorMessage
        {
            get
            {
                return this.errorMessageField;
            }
            set
            {
                this.errorMessageField = value;
            }
        }
    }
    
	/// <summary>
	/// One Page element under Pages, naming the image file to import.
	/// </summary>
	[System.SerializableAttribute()]
	public class ImportSessionBatchesBatchDocumentsDocumentPagesPage
    {
        
        private string importFileNameField;
        
        private string errorCodeField;
        
        private string errorMessageField;

        private string originalFileNameField;

        /// <summary>
        /// Set by the connector to the full image file name it receives.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ImportFileName
        {
            get
            {
                return this.importFileNameField;
            }
            set
            {
                this.importFileNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ErrorCode
        {
            get
            {
                return this.errorCodeField;
            }
            set
            {
                this.errorCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ErrorMessage
        {
            get
            {
                return this.errorMessageField;
            }
            set
            {
                this.errorMessageField = value;
            }
        }

        /// <summary>
        /// Never set by AscentCaptureConnector, so it stays absent from XML the connector builds.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OriginalFileName
        {
            get
            {
                return this.originalFileNameField;
            }
            set
            {
                this.originalFileNameField = value;
            }
        }
	}
	
	/// <summary>
	/// Wraps several sessions. XmlElement("ImportSession") writes each entry as an ImportSession
	/// element directly under the NewDataSet root, with no wrapper element, unlike the XmlArrayItem
	/// arrays above.
	/// </summary>
	[System.SerializableAttribute()]
	public class NewDataSet
	{
		private ImportSession[] itemsField;

		[System.Xml.Serialization.XmlElementAttribute("ImportSession")]
		public ImportSession[] Items
		{
			get
			{
				return this.itemsField;
			}
			set
			{
				this.itemsField = value;
			}
		}
	}
}
