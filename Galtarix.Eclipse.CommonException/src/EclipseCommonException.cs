/*
 * Defines an exception that carries an integer error code and builds its message by looking that
 * code up in a static table. Each table entry is either a fixed text or a string array. In an
 * array, the first element is a composite format and the rest are names of keys in the exception's
 * Data dictionary. Depending on the overload, the constructors store the code and then copy caller
 * parameters into Data, pass an inner exception to the base class, or keep an explicit message.
 * CreateMessage overrides the base hook: it resolves the code against the table and fills the
 * format from Data, so parameters must be in Data before the message is built.
 */
using System.Collections;
using System.Collections.Generic;
using System;
// The map below names the general, drag-and-drop and server item view codes by these enums.
using EclipseCommonExceptionEnum = Galtarix.Eclipse.CommonException.GeneralExceptionEnum;
using DragEventWpfExceptionEnum = Galtarix.Eclipse.CommonException.UIExceptionEnum;
using ServerItemViewManagementExceptionEnum = Galtarix.Eclipse.CommonException.UIExceptionEnum;

namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// The exception of common data.
    /// 
    /// </summary>   
    public class EclipseCommonException : EclipseException, IEclipseCommonException
    {
        /// <summary>
        /// Constructor of CommonTypeException.
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        public EclipseCommonException(int errorCode)
        {
            // ErrorCode has a private setter and is assigned only in the constructors, so it stays
            // fixed for the life of the exception. It is the key CreateMessage looks up in
            // ErrorMaps, and a code with no entry yields an empty message rather than an error.
            // Callers pass an enum member cast to int; for example,
            // (int)BatchExceptionEnum.BatchNotFoundException is 50, which has a map entry.
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// Constructor of CommonTypeException.
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        /// <param name="data">Paremters of the exception</param>
        public EclipseCommonException(int errorCode, IDictionary data)
            : this(errorCode)
        {
            // Runs after the chained constructor has stored the code. Iterating a non-generic
            // IDictionary yields one DictionaryEntry per key. The entries are copied into this
            // exception's own Data rather than keeping the caller's dictionary, so later changes
            // to that dictionary do not add or remove entries here. A null data argument makes the
            // foreach throw NullReferenceException, so the exception is never constructed.
            foreach (DictionaryEntry i in data)
            {
                // Keys must be the same strings the ErrorMaps arrays hold, which come from
                // ToString on the parameter enum values. A key added as the boxed enum value
                // itself is not equal to a string and would not be found by CreateMessage's
                // lookup. Values may be of any type, because CreateMessage calls ToString on each
                // value it uses.
                this.Data.Add(i.Key, i.Value);
            }
        }

        /// <summary>
        /// Constructor of CommonTypeException.
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        /// <param name="innerException">Error message.</param>
        public EclipseCommonException(int errorCode, Exception innerException)
            : base(innerException)
        {
            // This overload chains to the base constructor that takes the inner exception, not to
            // the single-argument constructor, so it must store the code itself. It adds nothing
            // to Data. For codes whose map entry is a string array, such as JobCreateException
            // with its InnerException key, the caller must add the needed entries to Data after
            // construction and before the message is built.
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// Constructor of CommonTypeException.
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        /// <param name="message">Error message.</param>
        public EclipseCommonException(int errorCode, string message)
        {
            // Like the inner-exception overload, this one does not chain to the single-argument
            // constructor, so the code is set here directly.
            this.ErrorCode = errorCode;
            // The text is kept in the inherited m_message field. CreateMessage in this class never
            // reads that field and still builds its result only from ErrorCode and Data, so the
            // effect of a supplied message is decided by the base class.
            this.m_message = message;
        }

        /// <summary>
        /// Mapping table
        /// 
        /// </summary>  
        /// <remarks>
        /// Mapping table of error code and string. The string with parameter is expressed in string order.
        /// string [0] ==> Format string with format symbol "{0}".
        /// string [1]~[count] ==> Parameters of format string.
        /// </remarks>    
        private static readonly Dictionary<int,object> ErrorMaps = new Dictionary<int,object>
        {
              { 0, string.Empty},

              // General error

              { (int)EclipseCommonExceptionEnum.FileDoesNotExistException, new string[]{ Properties.ExceptionResources.Ex_FileDoesNotExist,GeneralExceptionParamEnum.FileName.ToString() } },
              { (int)EclipseCommonExceptionEnum.FileExistsException, new string[]{ Properties.ExceptionResources.Ex_FileExists,GeneralExceptionParamEnum.FileName.ToString()}},
              { (int)EclipseCommonExceptionEnum.PathInvalidException, new string[]{ Properties.ExceptionResources.Ex_PathInvalid,GeneralExceptionParamEnum.PathName.ToString()}},
              { (int)EclipseCommonExceptionEnum.InssuficientServerDiskSpaceException, new string[]{ Properties.ExceptionResources.Ex_InssuficientServerDiskSpace,GeneralExceptionParamEnum.DriverName_1.ToString(),GeneralExceptionParamEnum.DriverName_2.ToString()}},
              { (int)EclipseCommonExceptionEnum.RoleFileNotFoundException, new string[]{ Properties.ExceptionResources.Ex_RoleNotFound, GeneralExceptionParamEnum.RoleFileName.ToString()}},
              { (int)EclipseCommonExceptionEnum.IncompatibleVersion, new string[] { Properties.ExceptionResources.Ex_IncompatibleVersion, GeneralExceptionParamEnum.ServerVersion.ToString(), GeneralExceptionParamEnum.ClientVersion.ToString() } },

              // Job operating error

              { (int)JobExceptionEnum.JobNameNullException,Properties.ExceptionResources.Ex_JobNameEmpty},
              { (int)JobExceptionEnum.JobNameEmptyException,Properties.ExceptionResources.Ex_JobNameEmpty},
              { (int)JobExceptionEnum.JobNameInvalidException, new string[]{ Properties.ExceptionResources.Ex_JobNameInvalidChar,JobExceptionParamEnum.JobName.ToString(),JobExceptionParamEnum.InvalidChar.ToString()}},
              { (int)JobExceptionEnum.JobNameTooLongException, Properties.ExceptionResources.Ex_JobNameTooLong},
              { (int)JobExceptionEnum.JobExistsException, new string[]{ Properties.ExceptionResources.Ex_JobAlreadyExists,JobExceptionParamEnum.JobName.ToString()}},
              { (int)JobExceptionEnum.JobCreateException, new string[]{ "{0}" ,JobExceptionParamEnum.InnerException.ToString()}},
              { (int)JobExceptionEnum.JobCreatingException, Properties.ExceptionResources.Ex_JobCreatingException},
              { (int)JobExceptionEnum.JobNotOpenException, Properties.ExceptionResources.Ex_JobNotOpened},
              { (int)JobExceptionEnum.JobNotFoundException, new string[]{ Properties.ExceptionResources.Ex_JobNotFound,JobExceptionParamEnum.JobName.ToString()}},
              { (int)JobExceptionEnum.JobNotEmptyException, new string[]{ Properties.ExceptionResources.Ex_JobNotEmpty,JobExceptionParamEnum.JobName.ToString()}},
              { (int)JobExceptionEnum.JobContainsBatchesCannotBeDeletedException, Properties.ExceptionResources.Ex_JobContainsBatchesCannotBeDeleted},
              { (int)JobExceptionEnum.JobContainBatchesCannotBeRenamedException, Properties.ExceptionResources.Ex_JobContainsBatchesCannotBeRenamed},
              { (int)JobExceptionEnum.JobIsOpenedCannotBeDeletedException, Properties.ExceptionResources.Ex_JobOpenedCannotBeDeleted},
              { (int)JobExceptionEnum.JobIsOpenedCannotBeRenamedException, Properties.ExceptionResources.Ex_JobOpenedCannotBeRenamed},
              { (int)JobExceptionEnum.JobCreationCancelledException_NoScannerSelected, Properties.ExceptionResources.Ex_JobCreationCancelled_NoScannerSelected},
              { (int)JobExceptionEnum.JobCreationCancelledException_FailedToReservedScanner, Properties.ExceptionResources.Ex_JobCreationCancelled_FailedToReservedScanner},

              // Batch operating error

              { (int)BatchExceptionEnum.BatchMetadataFileNotFoundException,new string[]{ Properties.ExceptionResources.Ex_BatchMetadataNotFound,BatchExceptionParamEnum.BatchName.ToString(), BatchExceptionParamEnum.MetaDataFileName.ToString(), BatchExceptionParamEnum.JobName.ToString()}},
              { (int)BatchExceptionEnum.BatchNameNullException,Properties.ExceptionResources.Ex_BatchNameEmpty},
              { (int)BatchExceptionEnum.BatchNameEmptyException,Properties.ExceptionResources.Ex_BatchNameEmpty},
              { (int)BatchExceptionEnum.BatchNameInvalidException, new string[]{ Properties.ExceptionResources.Ex_BatchNameInvalidChar,BatchExceptionParamEnum.BatchName.ToString(),BatchExceptionParamEnum.InvalidChar.ToString()}},
              { (int)BatchExceptionEnum.BatchPathTooLongException, Properties.ExceptionResources.Ex_BatchPathTooLong},
              { (int)BatchExceptionEnum.BatchNameTooLongException, Properties.ExceptionResources.Ex_BatchNameTooLong},
              { (int)BatchExceptionEnum.BatchInUseException, new string[] { Properties.ExceptionResources.Ex_BatchInUse, BatchExceptionParamEnum.BatchName.ToString(), BatchExceptionParamEnum.JobName.ToString(), BatchExceptionParamEnum.UserName.ToString(), BatchExceptionParamEnum.StationName.ToString() } },
              { (int)BatchExceptionEnum.NoBatchAvailableException, Properties.ExceptionResources.Ex_BatchNoneAvailable},
              { (int)BatchExceptionEnum.BatchExistsException, new string[]{ Properties.ExceptionResources.Ex_BatchAlreadyExists, BatchExceptionParamEnum.BatchName.ToString()}},
              { (int)BatchExceptionEnum.BatchNeedsRepairException, new string[]{ Properties.ExceptionResources.Ex_BatchNeedsRepair, BatchExceptionParamEnum.BatchName.ToString(),BatchExceptionParamEnum.JobName.ToString()}},
       
              { (int)BatchExceptionEnum.BatchNotOpenException, new string[] { Properties.ExceptionResources.Ex_BatchNotOpen, BatchExceptionParamEnum.BatchName .ToString(),  BatchExceptionParamEnum.JobName.ToString()} },
              { (int)BatchExceptionEnum.BatchIndexValidationFailedException, Properties.ExceptionResources.Ex_BatchIndexValidationFailed},
              { (int)BatchExceptionEnum.BatchNotFoundException, new string[]{ Properties.ExceptionResources.Ex_BatchNotFound, BatchExceptionParamEnum.BatchName.ToString(), BatchExceptionParamEnum.JobName.ToString() } },
              { (int)BatchExceptionEnum.BatchEmptyException,Properties.ExceptionResources.Ex_BatchEmpty},
              { (int)BatchExceptionEnum.DemoLimitExceededException,new string[]{ Properties.ExceptionResources.Ex_DemoLimitExceeded,BatchExceptionParamEnum.MaximumDemoDocuments.ToString(),BatchExceptionParamEnum.MaximumDemoPages.ToString()}},
              { (int)BatchExceptionEnum.BatchOpenningException,new string[]{Properties.ExceptionResources.Ex_BatchOpenning,BatchExceptionParamEnum.InnerException.ToString()}},
              { (int)BatchExceptionEnum.BatchSizeWarningLevelException,new string[]{Properties.ExceptionResources.Ex_BatchSize_WarningLevel, BatchExceptionParamEnum.BatchSizeWarningLevel.ToString(),BatchExceptionParamEnum.BatchSizeStopLevel.ToString()}},
              { (int)BatchExceptionEnum.BatchSizeStopLevelException,new string[]{Properties.ExceptionResources.Ex_BatchSize_StopLevel, BatchExceptionParamEnum.BatchSizeStopLevel.ToString() } },
              { (int)BatchExceptionEnum.BatchNameMissesNumberException,new string[]{ Properties.ExceptionResources.Ex_BatchNameMissesNumber,BatchExceptionParamEnum.BatchName.ToString()}},
              { (int)BatchExceptionEnum.NoBatchOpenedException, Properties.ExceptionResources.Ex_BatchNoneOpened},
              { (int)BatchExceptionEnum.BatchIndexConsistencyLostException,new string[]{ Properties.ExceptionResources.Ex_BatchIndexConsistencyLost,BatchExceptionParamEnum.BatchName.ToString(),BatchExceptionParamEnum.JobName.ToString()}},
              { (int)BatchExceptionEnum.BatchNoIndexFieldsException,Properties.ExceptionResources.Ex_BatchNoIndexFields},
              { (int)BatchExceptionEnum.CannotReleaseInvalidBatch, Properties.ExceptionResources.Ex_BatchIndexValidationFailed},
         

              // Scan Profile operating error

              { (int)ScanProfileExceptionEnum.ScanProfileNameEmptyException,Properties.ExceptionResources.Ex_ScanProfileNameEmpty},
              { (int)ScanProfileExceptionEnum.ScanProfileNameTooLongException,Properties.ExceptionResources.Ex_ScanProfileNameTooLong},
              { (int)ScanProfileExceptionEnum.ScanProfileNameInvalidException,new string[]{Properties.ExceptionResources.Ex_ScanProfileNameInvalidChar,ScanProfileExceptionParamEnum.ScanProfileName.ToString(),ScanProfileExceptionParamEnum.InvalidChar.ToString()}},
              { (int)ScanProfileExceptionEnum.ScanProfileNameAlreadyExistsException,new string[]{Properties.ExceptionResources.Ex_ScanProfileNameAlreadyExists,ScanProfileExceptionParamEnum.ScanProfileName.ToString()}},
              { (int)ScanProfileExceptionEnum.ScanProfileNameNotFoundException,new string[]{Properties.ExceptionResources.Ex_ScanProfileNameNotFound,ScanProfileExceptionParamEnum.ScanProfileName.ToString()}},
              { (int)ScanProfileExceptionEnum.ScanProfileEmptyException,Properties.ExceptionResources.Ex_ScanProfileNameEmpty},
               
              // Indexing error          

              { (int)IndexingExceptionEnum.IndexValueLengthTooShortException, new string[]{Properties.ExceptionResources.Ex_IndexValueLengthTooShort,IndexingExceptionParamEnum.MinimumLength.ToString()}},
              { (int)IndexingExceptionEnum.IndexValueInvalidException, new string[]{Properties.ExceptionResources.Ex_IndexValueInvalid,IndexingExceptionParamEnum.FieldValue.ToString(),IndexingExceptionParamEnum.Format.ToString()}},
              { (int)IndexingExceptionEnum.IndexValueRequiredException, new string[] { Properties.ExceptionResources.Ex_IndexValueRequired, IndexingExceptionParamEnum.FieldLabel.ToString() } },
              { (int)IndexingExceptionEnum.IndexValueNotFoundException, new string[]{Properties.ExceptionResources.Ex_IndexValueNotFound,IndexingExceptionParamEnum.FieldValue.ToString()}},
              { (int)IndexingExceptionEnum.IndexValueNotMatchException, new string[] { Properties.ExceptionResources.Ex_IndexValueNotMatch, IndexingExceptionParamEnum.FieldValue.ToString() } },
              { (int) IndexingExceptionEnum.DataSourceNotSupportedException, new string[] {"{0}", IndexingExceptionParamEnum.ItemCount.ToString() } },
              { (int)IndexingExceptionEnum.IndexFieldNotFoundException, new string[]{Properties.ExceptionResources.Ex_IndexFieldNotFound,IndexingExceptionParamEnum.Id.ToString()}},
              { (int)IndexingExceptionEnum.IndexFieldAlreadyExistsException, new string[]{Properties.ExceptionResources.Ex_IndexFieldAlreadyExists,IndexingExceptionParamEnum.Label.ToString()}},
              { (int)IndexingExceptionEnum.IndexFieldLabelEmptyException, Properties.ExceptionResources.Ex_IndexFieldLabelEmpty},
              { (int)IndexingExceptionEnum.IndexFieldCountLargerThanMaximumException, new string[]{Properties.ExceptionResources.Ex_IndexFieldCountTooLarge,IndexingExceptionParamEnum.MaximumIndexFieldCount.ToString()}},
              { (int)IndexingExceptionEnum.IndexFieldFormatInvalidException, new string[]{Properties.ExceptionResources.Ex_IndexFieldFormatInvalid,IndexingExceptionParamEnum.FormatMask.ToString()}},
              { (int)IndexingExceptionEnum.IndexFieldDefaultValueInvalidException, new string[]{Properties.ExceptionResources.Ex_IndexFieldDefaultValueInvalid,IndexingExceptionParamEnum.FormatMask.ToString()}},
              { (int)IndexingExceptionEnum.IndexFieldDataEntryOnPageEnabledException, Properties.ExceptionResources.Ex_IndexFieldOnPageDisabled},
              { (int)IndexingExceptionEnum.IndexFieldDataEntryStickyEnabledException, Properties.ExceptionResources.Ex_IndexFieldStickyDisabled},
              { (int)IndexingExceptionEnum.IndexFieldDataEntryRequiredEnabledException, Properties.ExceptionResources.Ex_IndexFieldRequiredDisabled},
              { (int)IndexingExceptionEnum.IndexFieldDataEntryFormatEnabledException, Properties.ExceptionResources.Ex_IndexFieldFormatDisabled},
              { (int)IndexingExceptionEnum.IndexFieldMinimumLengthEnabledException, Properties.ExceptionResources.Ex_IndexFieldMinimumLengthDisabled},
              { (int)IndexingExceptionEnum.IndexFieldMinimumLengthNegativeException, Properties.ExceptionResources.Ex_IndexFieldNegativeMinimumLength},
              { (int)IndexingExceptionEnum.IndexFieldMinimumLengthTooLargeException, Properties.ExceptionResources.Ex_IndexFieldMinimumLengthTooLong},
              { (int)IndexingExceptionEnum.IndexFieldDataEntryOnPageInvalidException, Properties.ExceptionResources.Ex_IndexFieldOnPageInvalid},
              { (int)IndexingExceptionEnum.BarCodeValidationMaskInvalidException, new string[]{Properties.ExceptionResources.Ex_BarCodeValidationMaskInvalid, IndexingExceptionParamEnum.FormatMask.ToString()}},
              { (int)IndexingExceptionEnum.DevTimeAndFilterBarcodesOverlappedException, Properties.ExceptionResources.Ex_DSBarcodeConflictWithIndexingBarcodes},

              // Image operating error
              { (int)ImageExceptionEnum.PageNotFoundException,new string[]{Properties.ExceptionResources.Ex_PageNotFound,ImageExceptionParamEnum.PageNumber.ToString(), ImageExceptionParamEnum.DocumentNumber.ToString()}},
              { (int)ImageExceptionEnum.FileSaveException,new string[]{Properties.ExceptionResources.Error_FileSaveFailed,ImageExceptionParamEnum.FileName.ToString(),ImageExceptionParamEnum.ErrorMessage.ToString()}},
              { (int)ImageExceptionEnum.PageNumberTooLargeException,new string[]{Properties.ExceptionResources.Ex_PageNumberTooSmall, ImageExceptionParamEnum.MinimumPageNumber.ToString()}},
              { (int)ImageExceptionEnum.PageSaveException,new string[]{Properties.ExceptionResources.Ex_PageSaveFailed,ImageExceptionParamEnum.PageNumber.ToString(),ImageExceptionParamEnum.DocumentNumber.ToString(),ImageExceptionParamEnum.ErrorMessage.ToString()}},
              { (int)ImageExceptionEnum.PageSequenceNumberInvalidException, string.Empty},
              { (int)ImageExceptionEnum.PageSequenceNumberTooLargeException, Properties.ExceptionResources.Ex_PageSeqNumberTooLarge},
              { (int)ImageExceptionEnum.SheetSaveException,new string[]{Properties.ExceptionResources.Ex_SaveSheetFailed, ImageExceptionParamEnum.InnerException.ToString()}},
              { (int)ImageExceptionEnum.SheetNumberTooLargeException,new string[]{Properties.ExceptionResources.Ex_SheetNumberTooLarge, ImageExceptionParamEnum.SheetNumber.ToString(), ImageExceptionParamEnum.MaximumSheetNumber.ToString()}},
              { (int)ImageExceptionEnum.ThumbnailCreateException,new string[]{Properties.ExceptionResources.Ex_ThumbnailCreateFailed,ImageExceptionParamEnum.LastError.ToString()}},
              { (int)ImageExceptionEnum.ThumbnailLoadException,new string[]{Properties.ExceptionResources.Ex_ThumbnailLoadFailed,ImageExceptionParamEnum.LastError.ToString()}},

              // Connection in operating error
              { (int)ConnectionExceptionEnum.InvalidConnectionID, string.Empty},
              { (int)ConnectionExceptionEnum.ConnectionLost, Properties.ExceptionResources.Ex_ConnectionLost},
              { (int)ConnectionExceptionEnum.ConnectionTimeOut, Properties.ExceptionResources.Ex_ConnectionTimeOut},

              // Document operating error
              
              { (int)DocumentExceptionEnum.DocumentNumberEmptyException, Properties.ExceptionResources.Ex_DocumentNumberEmpty},
              { (int)DocumentExceptionEnum.NoCurrentDocumentException, Properties.ExceptionResources.Ex_DocumentNoCurrent},
              { (int)DocumentExceptionEnum.DocumentExistsException,new string[]{Properties.ExceptionResources.Ex_DocumentAlreadyExists, DocumentExceptionParamEnum.DocumentNumber.ToString()}},
              { (int)DocumentExceptionEnum.DocumentNumberInvalidException,new string[]{Properties.ExceptionResources.Ex_DocumentNumberInvalid, DocumentExceptionParamEnum.DocumentNumber.ToString()}},
              { (int)DocumentExceptionEnum.DocumentNotFoundException,new string[]{Properties.ExceptionResources.Ex_DocumentNotFound, DocumentExceptionParamEnum.DocumentNumber.ToString()}},
              { (int)DocumentExceptionEnum.DocumentNumberOverflowException,new string[]{Properties.ExceptionResources.Ex_DocumentNumberOverflow,DocumentExceptionParamEnum.DocumentNumber.ToString()}},
              { (int)DocumentExceptionEnum.DocumentSaveException,new string[]{Properties.ExceptionResources.Ex_DocumentSaveFailed,DocumentExceptionParamEnum.DocumentNumber.ToString(),DocumentExceptionParamEnum.InnerException.ToString()}},

              { (int)ReleaseExceptionEnum.ReleaseExecuteFailedException, new string[] { Properties.ExceptionResources.Ex_ReleaseException, ReleaseExceptionParamEnum.InnerException.ToString() } },
              { (int)ReleaseExceptionEnum.ReleaseScriptNotFoundException, Properties.ExceptionResources.Ex_ReleaseScriptNotFound },
              { (int)ReleaseExceptionEnum.ReleaseBatchContainsInvalidImagesException, new string[] { Properties.ExceptionResources.Ex_ReleaseBatchContainsInvalidImages, ReleaseExceptionParamEnum.BatchName.ToString(), ReleaseExceptionParamEnum.JobName.ToString() } },
              
              // KCEC

              { (int) ReleaseExceptionEnum.KCECConnectorNotFoundException,new string[]{Properties.ExceptionResources.Ex_KCECConnectorNotFound,ReleaseExceptionParamEnum.ConnectorName.ToString()}},
              { (int) ReleaseExceptionEnum.KCECRegisterFailedException, new string[]{Properties.ExceptionResources.Ex_KCECRegisterFailed,ReleaseExceptionParamEnum.ConnectorName.ToString(),ReleaseExceptionParamEnum.InnerException.ToString()}},
              { (int) ReleaseExceptionEnum.KCECUnregisterInUseConnectorFailedException , new string[]{Properties.ExceptionResources.Ex_KCEC_UnRegFailed_InUseConnector,ReleaseExceptionParamEnum.JobName.ToString()}},
              { (int) ReleaseExceptionEnum.KCECRegisterDifferentKCECVersionFailedException , new string[]{Properties.ExceptionResources.Ex_KCEC_RegFailed_DiffVersion,ReleaseExceptionParamEnum.JobName.ToString()}},
              { (int) ReleaseExceptionEnum.KCECRegisterKCIsRunningFailedException, Properties.ExceptionResources.Ex_KCECRegKCIsRunning},
              { (int) ReleaseExceptionEnum.KCECRegisterKXpressIsRunningFailedException, Properties.ExceptionResources.Ex_KCECRegKXPIsRunning},
              { (int) ReleaseExceptionEnum.KCECReleaseSetupDataOpenException , new string[] { Properties.ExceptionResources.Ex_KCECSetupOpenFailed, ReleaseExceptionParamEnum.ConnectorName.ToString(), ReleaseExceptionParamEnum.JobName.ToString() } },
              { (int) ReleaseExceptionEnum.KCECReleaseSetupDataRunCustomUIException , new string[]{Properties.ExceptionResources.Ex_KCECSetupRunUIFailed,ReleaseExceptionParamEnum.ConnectorName.ToString(),ReleaseExceptionParamEnum.JobName.ToString()}},
              { (int) ReleaseExceptionEnum.KCECReleaseSetupDataCloseException , new string[]{Properties.ExceptionResources.Ex_KCECSetupCloseFailed,ReleaseExceptionParamEnum.ConnectorName.ToString(),ReleaseExceptionParamEnum.JobName.ToString()}},
              { (int) ReleaseExceptionEnum.KCECReleaseSetupDataNotifyKxpressException , new string[]{Properties.ExceptionResources.Ex_KCECSetupNotifyFailed,ReleaseExceptionParamEnum.ConnectorName.ToString(),ReleaseExceptionParamEnum.JobName.ToString()}},
              { (int) ReleaseExceptionEnum.KCECReleaseSetupDataLoadException , new string[]{Properties.ExceptionResources.Ex_KCECSetupLoadFailed,ReleaseExceptionParamEnum.ConnectorName.ToString(),ReleaseExceptionParamEnum.JobName.ToString()}},
              { (int) ReleaseExceptionEnum.KCECReleaseDatabaseConnectionOpenException,new string[]{Properties.ExceptionResources.Ex_KCECReleaseOpenFailed,ReleaseExceptionParamEnum.ConnectorName.ToString(),ReleaseExceptionParamEnum.JobName.ToString()}},
              { (int) ReleaseExceptionEnum.KCECReleaseRunReleaseScriptFailedException,new string[]{Properties.ExceptionResources.Ex_KCECReleaseRunReleaseScriptFailed,ReleaseExceptionParamEnum.ConnectorName.ToString(),ReleaseExceptionParamEnum.JobName.ToString()}},
              { (int) ReleaseExceptionEnum.KCECReleaseDatabaseConnectionCloseException,new string[]{Properties.ExceptionResources.Ex_KCECReleaseCloseFailed,ReleaseExceptionParamEnum.ConnectorName.ToString(),ReleaseExceptionParamEnum.JobName.ToString()}},
              { (int) ReleaseExceptionEnum.KCECVerifySetupDataFailedException,new string[]{Properties.ExceptionResources.Ex_KCECReleaseVerifySetupDataFailed,ReleaseExceptionParamEnum.ConnectorName.ToString(),ReleaseExceptionParamEnum.JobName.ToString()}},

              //ScanManagement
              {(int) ScanManagementExceptionEnum.MustProvideLoginException,new string[]{"{0}",ScanManagementExceptionParamEnum.ErrorMessage.ToString()}},
              { (int) ScanManagementExceptionEnum.SettingValueIsNotCapablelException,Properties.ExceptionResources.Ex_SettingValueIsNotCapable},

              // Predefined Job
              { (int) PredefinedExceptionEnum.RestorePredefinedJobInUseException,new string[]{Properties.ExceptionResources.Ex_RestorePredefinedJobInUse, PredefinedExceptionParamEnum.JobName.ToString() } },
              { (int) PredefinedExceptionEnum.NoPredefinedJobFoundException,new string[]{Properties.ExceptionResources.Ex_NoPredefinedJobFound, PredefinedExceptionParamEnum.PathName.ToString()}},
              { (int) PredefinedExceptionEnum.NoPredefinedJobTemplateFoundException,new string[]{Properties.ExceptionResources.Ex_NoPredefinedJobTemplateFound,PredefinedExceptionParamEnum.NewLine.ToString(), PredefinedExceptionParamEnum.PathName.ToString()}},
              { (int) PredefinedExceptionEnum.PredefinedJobExtractFailedException, new string[]{"{0}", PredefinedExceptionParamEnum.FailureMessage.ToString()}},
              { (int) PredefinedExceptionEnum.PredefinedJobRetrieveFailedException, new string[]{"{0}", PredefinedExceptionParamEnum.FailureMessage.ToString()}},
              { (int) PredefinedExceptionEnum.PredefinedJobRestoreFailedException, new string[]{"{0}", PredefinedExceptionParamEnum.FailureMessage.ToString()}},


              // User interface exception 
              { (int) UIExceptionEnum.GeneralEclipseUIException, new string[]{"{0}",UIExceptionParamEnum.FailureMessage.ToString()}},

              { (int) DragEventWpfExceptionEnum.GeneralDragEventWpfException, Properties.ExceptionResources.DragDropList_TheItemIsNotFound},
              { (int) ServerItemViewManagementExceptionEnum.GeneralServerItemViewManagementException, Properties.ExceptionResources.SIVM_OperationNotSupported},


              // KC script 
              { (int) ValidationScriptExceptionEnum.CanNotCreate, new string[]{ Properties.ExceptionResources.Ex_CannotCreateValidationScriptException,ValidationScriptExceptionParamEnum.FailureMessage.ToString()}},

              { (int) ValidationScriptExceptionEnum.CanNotDelete,new string[]{ Properties.ExceptionResources.Ex_CannotDeleteValidationScriptException,ValidationScriptExceptionParamEnum.FailureMessage.ToString()}},

              { (int) ValidationScriptExceptionEnum.CanNotOpenForEdit,new string[]{Properties.ExceptionResources.Ex_CannotEditValidationScriptException,ValidationScriptExceptionParamEnum.FailureMessage.ToString()}},
              { (int) ValidationScriptExceptionEnum.CanNotSave,new string[]{ Properties.ExceptionResources.Ex_CannotSaveValidationScriptException,ValidationScriptExceptionParamEnum.FailureMessage.ToString()}},
              { (int) ValidationScriptExceptionEnum.CanNotUpdate,new string[]{ Properties.ExceptionResources.Ex_CannotUpdateValidationScriptException,ValidationScriptExceptionParamEnum.FailureMessage.ToString()}},
              { (int) ValidationScriptExceptionEnum.CanNotCompile, string.Empty},
              { (int) ValidationScriptExceptionEnum.DevelopmentToolNotFound, string.Empty},
              { (int) ValidationScriptExceptionEnum.DevelopmentToolRequired, Properties.ExceptionResources.Ex_ValidationScriptDevelopmentToolRequiredException}
        };
        #region IEclipseCommonException Members
        /// <summary>
        /// Gets the error code.
        /// 
        /// </summary>    
        /// <value> The error code.  </value>   
        public int ErrorCode { get; private set; }

        /// <summary>
        /// Gets parms of the exception.
        /// 
        /// </summary>   
        /// <value>Parms of the exception.</value>    
        public System.Collections.IDictionary Data
        {
            // Exposes the base class's Data dictionary through the IEclipseCommonException
            // contract. The constructor's copy loop, callers adding parameters later, and
            // CreateMessage all read and write this one collection. The property is get-only: the
            // dictionary instance cannot be replaced, only its entries changed.
            get { return base.Data; }
        }

        #endregion

        #region IEclipseException Members
        /// <summary>
        /// Create error message.
        /// 
        /// </summary>  
        /// <returns>The string of error message.</returns> 
        protected override string CreateMessage() 
        {
            // ErrorMaps is a static readonly dictionary built by a collection initializer that
            // calls Add for each entry. Two entries with the same int key would therefore make the
            // class's static initialization throw before any message is built. Codes from every
            // enum share this one key space, and the enums shown start at separate values (32 for
            // batch, 289 for connection, 304 for document). A new code must stay distinct from all
            // existing values, including values reached through alias names.
            if(!ErrorMaps.ContainsKey(ErrorCode))
            {
                // An unmapped code gives an empty message instead of throwing. Examples are
                // CantCreateValidBatchName and Batch_DeserializationVersionMismatch, which have no
                // entry. Code 0 and entries such as PageSequenceNumberInvalidException or
                // InvalidConnectionID map to string.Empty, so callers see the same result for
                // them.
                return string.Empty;
            }

            // Entries come in two shapes. A string array means a parameterised message; anything
            // else, such as a single resource text or string.Empty, is returned as it is by the
            // last line. The type test decides the path, not the element count, so a message
            // without parameters can be stored either as a plain string or as a one-element array.
            if(ErrorMaps[ErrorCode] is string[])
            {
                // The as cast repeats the type test to get the typed array. Its elements are only
                // read here, and the array object is shared by every exception raised with this
                // code, so it must not be modified.
                var errorParams = ErrorMaps[ErrorCode] as string[];
                if (errorParams != null)
                {
                    // Index 0 is a composite format with placeholders {0}, {1} and so on. Some
                    // entries use the bare "{0}", so the whole message is the text of one Data
                    // value; for example, JobCreateException or the predefined-job failures show
                    // only what is stored under their single key.
                    string format = errorParams[0];
                    // Creates one slot per parameter name after the format. For
                    // BatchNotFoundException the array is the format plus the names of BatchName
                    // and JobName, length 3, so two slots are created. Every array in the map has
                    // the format as its first element, so a one-element array would give zero
                    // parameters.
                    object[] param = new object[errorParams.Length - 1];
                    // Starts at 1 to skip the format, so the name at errorParams[i] fills param[i
                    // - 1], which serves placeholder {i - 1}. In the example, i = 1 fills param[0]
                    // for {0} from the BatchName key, and i = 2 fills param[1] for {1} from the
                    // JobName key. The placeholder order in the resource text, not the array
                    // order, decides where each value appears.
                    for (int i = 1; i < errorParams.Length; i++)
                    {
                        // Each name is looked up as a key in Data, and the value is converted with
                        // ToString before formatting. If an Exception object is stored as a value,
                        // its full ToString text is used, not only its Message. If the lookup
                        // yields null because the caller never added that key, the ToString call
                        // throws NullReferenceException while the message is being built. Every
                        // name listed for a code must therefore be present in Data.
                        param[i - 1] = Data[errorParams[i]].ToString();
                    }

                    // String.Format substitutes the params by placeholder index. A format that
                    // refers to an index at or beyond param.Length throws FormatException, so each
                    // array must list enough names to cover the highest placeholder in its
                    // resource text. Extra parameters are ignored. Formatting uses the current
                    // culture.
                    var formedMessage = String.Format(format, param);
                    return formedMessage;
                }
                return string.Empty;
            }

            // For plain entries, the stored object is returned through ToString, which for a
            // string is the string itself. Several codes share one text this way:
            // JobNameNullException and JobNameEmptyException give the same message.
            // CannotReleaseInvalidBatch reuses the text of BatchIndexValidationFailedException.
            return ErrorMaps[ErrorCode].ToString();
        }

        #endregion
    }
}
