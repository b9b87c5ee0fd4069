namespace Galtarix.Eclipse.CommonException
{
    using System;

    /// <summary>
    /// Exception enumeration of batch operating.
    /// 
    /// </summary>   
    public enum BatchExceptionEnum
    {
        /// <summary> The batch meta data file is not found. </summary> 
        BatchMetadataFileNotFoundException = 32,
        /// <summary> The batch name is null. </summary>       
        BatchNameNullException = 33,
        /// <summary> The name of batch is empty. </summary>      
        BatchNameEmptyException = 34,
        /// <summary> The name of batch is invalid. </summary>      
        BatchNameInvalidException = 35,
        /// <summary> The path of batch is too long. </summary>      
        BatchPathTooLongException = 36,
        /// <summary> The name of batch is too long. </summary> 
        BatchNameTooLongException = 37,
        /// <summary> The batch is already in use. </summary>   
        BatchInUseException = 38,
        /// <summary>   There are no batches available.</summary>   
        NoBatchAvailableException = 39,
        /// <summary> The name of batch is already exists. </summary>  
        BatchExistsException = 40,
        /// <summary>   The batch needs repairing.    </summary>       
        BatchNeedsRepairException = 41,

        /// <summary>   Warning on batch index validation (timestamp mismatch)   </summary>       
        BatchIndexValidationFailedException = 42,
        /// <summary> The batch is not open .  </summary>  
        BatchNotOpenException = 43,
        /// <summary>  The batch is empty. </summary>  
        BatchEmptyException = 44,

        /// <summary> The demo version limits were exceeded. </summary>   
        DemoLimitExceededException = 45,

        /// <summary>   Cannot open batch    </summary>   
        BatchOpenningException = 46,

        /// <summary>   Warning level for unreleased batches. </summary>   
        BatchSizeWarningLevelException = 47,

        /// <summary>   Maximum size (Stop level) for batches in scan system has been reached.  </summary>   
        BatchSizeStopLevelException = 48,

        /// <summary>   Could not detect a batch number suffix    </summary>   
        BatchNameMissesNumberException = 49,

        /// <summary> The batch is not found. </summary> 
        BatchNotFoundException = 50,

        /// <summary> No batch is opened. </summary>
        NoBatchOpenedException = 51,

        /// <summary>
        /// Its map entry expects BatchName and JobName in Data, so throwing this code without both
        /// of them fails while the message is being built.
        /// </summary>
        BatchIndexConsistencyLostException = 52,

        /// <summary>
        /// The map entry is a plain resource string, so this code needs no entries in Data.
        /// </summary>
        BatchNoIndexFieldsException = 53,

        CannotReleaseInvalidBatch = 54,
        CantCreateValidBatchName = 55,
        Batch_DeserializationVersionMismatch = 56,

        // Names the callers use for the errors above.
        Batch_BatchMetaDataCorrupt = BatchMetadataFileNotFoundException,
        Batch_BatchNameNull = BatchNameNullException,
        Batch_BatchNameEmpty = BatchNameEmptyException,
        DEFAULTEXPORT_BATCH_NOT_EXIST = BatchNameEmptyException,
        Batch_BatchNameContainsInvalidCharacters = BatchNameInvalidException,
        BATCH_NAME_ERROR = BatchNameInvalidException,
        Batch_PathTooLong = BatchPathTooLongException,
        Batch_BatchNameTooLong = BatchNameTooLongException,
        Batch_BatchInUse = BatchInUseException,
        BatchDataAccessExceptionBatchLockedByOtherUser = BatchInUseException,
        Batch_BatchAlreadyExists = BatchExistsException,
        BATCH_ALREADY_EXISTS = BatchExistsException,
        Firts_CreateOrAppendNewBatch = BatchExistsException,
        Batch_BatchLocked = BatchNeedsRepairException,
        OpIndIndexViolation = BatchIndexValidationFailedException,
        BatchDataAccessExceptionNotLocked = BatchNotOpenException,
        BatchHasZeroPages = BatchEmptyException,
        ExceedsMaxLimit = DemoLimitExceededException,
        Batch_ExceedingMaximumDocumentSizeWarning = BatchSizeWarningLevelException,
        Batch_WarnDocumentSizeExceeds = BatchSizeStopLevelException,
        Bacth_DoesNotExist = BatchNotFoundException,
        DoesNotExist = BatchNotFoundException,
        NotExistsWithName = BatchNotFoundException,
        OPEN_INVALID_BATCH = BatchNotFoundException,
        BatchCannotBeNull = NoBatchOpenedException,
        OpIndInconsistent = BatchIndexConsistencyLostException,
    }

    /// <summary>
    /// Parameter enumeration of batch exceptions
    /// 
    /// </summary>
    public enum BatchExceptionParamEnum
    {
        /// <summary> The name of batch </summary>
        BatchName,
        
        /// <summary> The name of job </summary>
        JobName,
        
        /// <summary> The invalid character </summary>
        InvalidChar,

        // <summary> The user name </summary>
        UserName,

        // <summary> The station name </summary>
        StationName,

        /// <summary> The file name of meta data </summary>
        MetaDataFileName,

        /// <summary> The backup date </summary>
        BackupDate,

        /// <summary> Indicates if the batch works with index databases and supports a backup </summary>
        BackupAvailable,

        /// <summary> Indicates the amount of batches where a warning is shown</summary>
        BatchSizeWarningLevel,

        /// <summary> Indicates the amount of batches where scanning not will be possible</summary>
        BatchSizeStopLevel,

        /// <summary> Indicates an internal exception</summary>
        /// <remarks>
        /// Used where an additional inner exception is given without specifically handling it
        /// </remarks>
        InnerException,

        /// <summary> The maximum number of documents when the demo version limits were exceeded. </summary>
        MaximumDemoDocuments,

        /// <summary> The maximum number of pages when the demo version limits were exceeded. </summary>
        MaximumDemoPages,

        Batch_DeserializationVersionMismatch_ClassName,

        // Names the callers use for the parameters above.
        Name = BatchName,
        NAME = BatchName,
        Job = JobName,
        JOB_NAME = JobName,
        User = UserName,
        BatchOwner = UserName,
        Workstation = StationName,
        WorkstationName = StationName,
        File = MetaDataFileName,
        OpenSinceDateTime = BackupDate,
        IsBackupValid = BackupAvailable,
        FileDocumentMaximumWarning = BatchSizeWarningLevel,
        FileDocumentMaximumSizeToConfirm = BatchSizeStopLevel,
        BatchLimitDocument = MaximumDemoDocuments,
        BatchLimitPage = MaximumDemoPages,
    }


    /// <summary>
    /// Exception enumeration of connection.
    /// 
    /// </summary>   
    public enum ConnectionExceptionEnum
    {
        /// <summary> Invalid Connection id </summary>  
        InvalidConnectionID = 289,

        /// <summary>   Connection Lost.   </summary>   
        ConnectionLost,

        /// <summary>   Connection TimeOut.  </summary>    
        ConnectionTimeOut,

        // Names the callers use for the errors above.
        ConnectionDataMissingConnection = InvalidConnectionID,
        SERVICE_NOT_AVAILABLE = ConnectionLost,
        /// <summary> The server refused the client's version; the server reports it as GeneralExceptionEnum.IncompatibleVersion. </summary>
        EXPRESSSERVER_NOT_COMPATIBLE = (int)GeneralExceptionEnum.IncompatibleVersion,
    }


    /// <summary>
    /// Exception enumeration of document
    /// 
    /// </summary>   
    public enum DocumentExceptionEnum
    {
        /// <summary> Document number is empty. </summary>  
        DocumentNumberEmptyException = 304,
        /// <summary>  There is no current document. </summary>  
        NoCurrentDocumentException,
        /// <summary>  Document is already exist. </summary>  
        DocumentExistsException,
        /// <summary>  Document number invalid . </summary>  
        DocumentNumberInvalidException,
        /// <summary>  Document is not found. </summary>  
        DocumentNotFoundException,
        /// <summary>  The document number is too large. </summary>  
        DocumentNumberOverflowException,
        /// <summary>  Document is save failed </summary>    
        DocumentSaveException,

        // Names the callers use for the errors above.
        Document_NumberIsAbsent = DocumentNumberEmptyException,
        CanNotInsertNullDocument = NoCurrentDocumentException,
        eDocumentOperation = NoCurrentDocumentException,
        Document_NumberAlreadyExists = DocumentExistsException,
        Document_InvalidNumber = DocumentNumberInvalidException,
        Document_NumberIsNotANumber = DocumentNumberInvalidException,
        Document_InvalidNumber_NotFound = DocumentNotFoundException,
        DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP = DocumentNotFoundException,
        E_COULD_NOT_SAVE_DOCUMENT = DocumentSaveException,
    }

    /// <summary>
    ///  Parameter enumeration of document exceptions
    ///  
    /// </summary>
    public enum DocumentExceptionParamEnum
    { 
        /// <summary> The name of document </summary>
        DocumentNumber ,
        /// <summary> The invalid character </summary>
        InvalidChar ,
        /// <summary> The exception object of inner </summary>
        InnerException,

        // Names the callers use for the parameters above.
        Document_Number = DocumentNumber,
        DOCUMENT_NUMBER = DocumentNumber,
        ERROR_MESSAGE = InnerException,
    }
}
