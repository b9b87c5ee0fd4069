/*
 * Models one batch of scanned documents kept in disk storage. A batch has a header (name, counts,
 * state, lock), a profile (counters, saved position, selection totals) and an ordered list of
 * DiskDocument guarded by a lock. Static loaders and Open read these parts as metadata streams
 * from the disk batch storage. Close and the Save methods write them back, and Save sends header,
 * profile and document list in one transaction. Document and page edits (insert, delete and
 * undelete, merge and split, move, copy, rotate, recolour) keep the header page count, colour
 * counters, selection totals and sheet total in step. They return maps that callers keep so they
 * can undo the edit. Positions can also be flattened to an extended index in which an empty
 * document takes one slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.CommonException;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.Common.IOCR;
using Galtarix.VRS.UI.Common.JobBaseManager;

using Galtarix.Eclipse.Toolkit.Pages;

namespace Galtarix.Eclipse.JobsManagement
{
  /// <summary>
  /// Derives from MarshalByRefObject so callers in another application domain use the instance by
  /// reference. It is the disk implementation behind IBatch/IBatchEx, and also implements the
  /// module Batch interface, of which only a few members work.
  /// </summary>
  public class DiskBatch : MarshalByRefObject, IBatchEx, IBatch, Galtarix.EclipseModule.Batch
  {
    #region MessageBoxWithTimeout API

    /// <summary>
    /// Native user32 message box that closes itself after the given number of milliseconds;
    /// ShowMessageBoxTimeout is its only caller and ValidatePageCount asks it for 5000.
    /// </summary>
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    private static extern UInt32 MessageBoxTimeoutW(IntPtr hwnd,
      [MarshalAs(UnmanagedType.LPTStr)]StringBuilder lpMsg,
      [MarshalAs(UnmanagedType.LPTStr)]StringBuilder lpCaption,
      UInt32 types, Int16 wLanguageId, Int32 miliseconds);

    #endregion

    #region IBatch Members

    /// <summary>
    /// Forwards to the current Header object; Open, Close, OpenForExport and SaveBatchHeader
    /// replace Header wholesale, so the value is read from whichever header was last assigned.
    /// </summary>
    public DateTime CreationDateTime
    {
      get { return Header.CreationDateTime; }
      set { Header.CreationDateTime = value; }
    }

    #endregion

    #region IBatchEx Members

    /// <summary>
    /// Starts as an empty header so properties work before loading; storage.New, storage.Open,
    /// storage.Close and the loaders replace it.
    /// </summary>
    private BatchHeader _header = new BatchHeader();
    public BatchHeader Header
    {
      get { return _header; }
      set { _header = value; }
    }

    /// <summary>
    /// Starts as an empty profile; Load and Open replace it with the one deserialized from the
    /// Profile metadata stream.
    /// </summary>
    private BatchProfile _profile = new BatchProfile();
    public BatchProfile Profile
    {
      get { return _profile; }
      set { _profile = value; }
    }

    /// <summary>
    /// The name lives in the header, so it is persisted with the header and replaced when the
    /// header object is replaced; Rename sets it after the storage rename succeeds.
    /// </summary>
    public string Name
    { 
      get { return Header.BatchName; }
      set { Header.BatchName = value; }
    }

    /// <summary>
    /// Kept up to date step by step by SelectDocuments, SelectAllDocuments, DeleteDocuments and
    /// UndeleteDocuments rather than recomputed from the documents' Selected flags.
    /// </summary>
    public int SelectedDocumentCount
    {
      get { return Profile.SelectedDocumentCount; }
      set { Profile.SelectedDocumentCount = value; }
    }

    /// <summary>
    /// Adjusted by SelectPages, SelectWholeSheets, SelectAllPages and the page and document
    /// delete/undelete methods; never recounted from the pages themselves.
    /// </summary>
    public int SelectedPageCount
    {
      get { return Profile.SelectedPageCount; }
      set { Profile.SelectedPageCount = value; }
    }

    /// <summary>
    /// Written by RefreshInvalidImageCount as the sum of each document's GetInvalidImageCount.
    /// </summary>
    public int InvalidImageCount
    {
      get { return Profile.InvalidImageCount; }
      set { Profile.InvalidImageCount = value; }
    }

    /// <summary>
    /// Walks documents in list order and returns the first whose DocumentInfo carries a non-empty
    /// ErrorMessage, or null when there is none or the batch is empty.
    /// </summary>
    public DiskDocument GetFirstInvalidDocument()
    {
      foreach (DiskDocument doc in this.Documents)
      {
        if (!string.IsNullOrEmpty(doc.DocumentInfo.ErrorMessage))
        {
          return doc;
        }
      }

      return null;
    }

    public BatchHeaderState State
    {
      get { return Header.State; }
      set { Header.State = value; }
    }

    /// <summary>
    /// Owning job; its Name is the first argument of every storage call in this class and its
    /// IndexFields back the index field members, so a batch without a job cannot read or write
    /// storage.
    /// </summary>
    private DiskJob _ofJob = null;
    public DiskJob OfJob
    {
      get { return _ofJob; }
      internal set { _ofJob = value; }
    }

    /// <summary>
    /// Reflects the Opened flag of the header most recently returned by storage, not a flag kept by
    /// this object.
    /// </summary>
    public bool IsOpened
    {
      get { return Header.Opened; }
    }

    /// <summary>
    /// Locked comes from storage.Open/Close, and OpenForExport sets it explicitly in server mode.
    /// </summary>
    public bool IsLocked
    {
      get { return Header.Locked; }
    }

    /// <summary>
    /// Set together with _currentPage by SetCurrent; null when the requested document number is not
    /// in the list.
    /// </summary>
    private DiskDocument _currentDocument = null;
    public DiskDocument CurrentDocument
    {
      get { return _currentDocument; }
    }

    /// <summary>
    /// 0 means no current document; Close stores this value in the profile so the next Open can
    /// restore the position.
    /// </summary>
    public int CurrentDocumentNumber
    {
      get { return _currentDocument != null ? _currentDocument.Number : 0; }
    }

    /// <summary>
    /// Empty string means no scanning document; SetScanningDocument validates the value before
    /// storing it.
    /// </summary>
    public string ScanningDocument
    {
      get { return Profile.ScanningDocument; }
    }

    private DiskPage _currentPage = null;
    public DiskPage CurrentPage
    {
      get { return _currentPage; }
    }

    public int CurrentPageNumber
    {
      get { return _currentPage != null ? _currentPage.Number : 0; }
    }

    /// <summary>
    /// Read under the list lock; 0 for an empty batch. DeleteDocuments captures it before removing
    /// anything so renumbering restarts from the same first number.
    /// </summary>
    public int FirstDocumentNumber
    {
      get
      {
        lock (m_DocumentsListLock)
        {
          return _documents.Count > 0 ? _documents[0].Number : 0;
        }
      }
    }

    /// <summary>
    /// NewDocument uses this to demand that a new document number is exactly one past the last one.
    /// </summary>
    public int LastDocumentNumber
    {
      get
      {
        lock (m_DocumentsListLock)
        {
          return _documents.Count > 0 ? _documents[_documents.Count - 1].Number : 0;
        }
      }
    }

    public int VRSDeletedPagesCount
    {
      get { return Profile.VRSDeletedPagesCount; }
      internal set { Profile.VRSDeletedPagesCount = value; }
    }

    /// <summary>
    /// Raised by the page or document delete methods when isManualDelete is true and lowered by the
    /// matching undelete calls.
    /// </summary>
    public int ManuallyDeletedPagesCount
    {
      get { return Profile.ManuallyDeletedPagesCount; }
      internal set { Profile.ManuallyDeletedPagesCount = value; }
    }

    /// <summary>
    /// The three colour counters change only through RecountPagesAfterInsert,
    /// RecountPagesBeforeDelete and RecountPagesAfterChangeOutputColor; pages whose output colour
    /// mode is none of BW, Color or Grayscale are in PageCount but in no colour counter.
    /// </summary>
    public int ColorImagesCount
    {
      get { return Profile.ColorImagesCount; }
      internal set { Profile.ColorImagesCount = value; }
    }

    public int BitonalImagesCount
    {
      get { return Profile.BitonalImagesCount; }
      internal set { Profile.BitonalImagesCount = value; }
    }

    public int GrayscaleImagesCount
    {
      get { return Profile.GrayscaleImagesCount; }
      internal set { Profile.GrayscaleImagesCount = value; }
    }

    /// <summary>
    /// Each read recomputes the value with RecountSheet, so it counts distinct sheets rather than
    /// images: one document whose pages lie on sheets 1, 1, 2 contributes 2.
    /// </summary>
    public int TotalPagesCount
    {
      get { RecountSheet(); return Profile.TotalPagesCount; }
    }

    /// <summary>
    /// Every stored image is one page in the header count, so this equals PageCount.
    /// </summary>
    public int TotalImagesCount
    {
      get { return PageCount; }
    }

    /// <summary>
    /// The document list in batch order. SetDocuments replaces the whole instance, which is why the
    /// CollectionChanged handler has to be moved across. Every direct index into the list is taken
    /// under m_DocumentsListLock.
    /// </summary>
    private ObservableList<DiskDocument> _documents = new ObservableList<DiskDocument>();
    private object m_DocumentsListLock = new object();
    /// <summary>
    /// The lock is held only while the read-only wrapper is created; callers enumerate it after the
    /// lock is released.
    /// </summary>
    public ReadOnlyCollection<DiskDocument> Documents
    {
      get 
      {
        lock (m_DocumentsListLock)
        {
          return _documents.AsReadOnly();
        }
      }
    }

    /// <summary>
    /// Read from the header rather than the list; insert, delete, undelete,
    /// SynchronizeBatchMetadata and Close copy the list count into it, and
    /// GetPreviousDocument/GetNextDocument use it as their loop bound.
    /// </summary>
    public int DocumentCount
    {
      get { return Header.DocumentCount; }
      internal set { Header.DocumentCount = value; }
    }

    /// <summary>
    /// Dropping to or below a configured level rearms the matching notification in
    /// ValidatePageCount. Example: with a stop level of 1000, a batch that was warned at 1001 is
    /// warned again once a delete has brought it to 1000 and it later grows past 1000.
    /// </summary>
    public int PageCount
    {
      get { return Header.PageCount; }
      internal set
      {
        Header.PageCount = value;
        if (Header.PageCount <= AppSettingsManager.GetInstance().BatchSize_StopLevel)
          _ignoreBatchSizeStopLevel = false;
        if (Header.PageCount <= AppSettingsManager.GetInstance().BatchSize_WarningLevel)
          _ignoreBatchSizeWarningLevel = false;
      }
    }

    /// <summary>
    /// Built by Paths.GetBatchPath from the batches folder and batch name; Rename replaces it with
    /// the path returned by storage.
    /// </summary>
    private string _batchPath = string.Empty;
    public string BatchPath
    {
      get { return _batchPath; }
      internal set { _batchPath = value; }
    }

    /// <summary>
    /// Persisted in the profile so the thumbnail list can come back at the same scroll position.
    /// </summary>
    public double ThumbVScrollPosition
    {
      get { return Profile.ThumbVScrollPosition; }
      set { Profile.ThumbVScrollPosition = value; }
    }

    public BatchPerformance Performance
    {
      get { return Profile.Performance; }
    }

    /// <summary>
    /// A value above the MaximumSheetNumber setting throws with both the maximum and the rejected
    /// value; a value equal to the maximum is stored.
    /// </summary>
    public int SheetNumber
    {
      get { return this.Profile.SheetNumber; }
      internal set
      {
        if (value > AppSettingsManager.GetInstance().MaximumSheetNumber)
        {
          throw ExceptionFactory.CreateException(ImageExceptionEnum.ImageExceptionInvalidMaxSheetNumber,
            new Dictionary<ImageExceptionParamEnum, object> 
            { {ImageExceptionParamEnum.ImageExceptionParamCountMax, 
              AppSettingsManager.GetInstance().MaximumSheetNumber},
              {ImageExceptionParamEnum.SheetNumber, value} });
        }

        this.Profile.SheetNumber = value;
      }
    }

    /// <summary>
    /// A value above Paths.MaximumPageSeqNumber throws before the profile is touched.
    /// </summary>
    public int PageSeqNumber
    {
      get { return Profile.PageSeqNumber; }
      internal set
      {
        if (value > Paths.MaximumPageSeqNumber)
        {
          throw ExceptionFactory.CreateException(ImageExceptionEnum.ImageExceptionInvalidMaxPageSeqNumber);
        }

        Profile.PageSeqNumber = value;
      }
    }

    /// <summary>
    /// Passing true makes UnregisterBatchChangedEvents detach only the document-list handler and
    /// leave the scan manager singletons alone; any exception is swallowed before the references
    /// are cleared.
    /// </summary>
    ~DiskBatch()
    {
      try {UnregisterBatchChangedEvents(true);} catch {} // make sure we do not throw exception from destructor

      _header = null;
      _profile = null; 
      _ofJob = null;
      _currentDocument = null;
      _currentPage = null;
    }

    #endregion

    /// <summary>
    /// Creates a brand-new batch: the header comes from storage.New for the job, batches folder and
    /// name, and the profile and document list stay empty.
    /// </summary>
    public DiskBatch(DiskJob ofJob, string batchesPath, string batchName)
    {
      // Set batch parameters
      _ofJob = ofJob;
      _batchPath = Paths.GetBatchPath(batchesPath, batchName);
      this.Name = batchName;

      // Create batch header
      IBatchStorage storage = Galtarix.Eclipse.EclipseStorage.Storage.GetBatch(StorageMode.Disk);
      this.Header = storage.New(ofJob.Name, batchesPath, batchName);
    }

    /// <summary>
    /// Returns only the header, without building a DiskBatch; null when the disk storage is
    /// unavailable or the batch does not exist under the job's batches path.
    /// </summary>
    internal static BatchHeader LoadBatchHeader(DiskJob ofJob, string batchName)
    {
      BatchHeader header = null;

      IBatchStorage storage = Galtarix.Eclipse.EclipseStorage.Storage.GetBatch(StorageMode.Disk);
      if ((storage != null) && storage.BatchExists(ofJob.Name, ((DiskJob)ofJob).JobBatchesPath(), batchName))
      {
        using (Stream batchFileStream = storage.GetBatchMetaData(ofJob.Name, Paths.GetBatchPath(((DiskJob)ofJob).JobBatchesPath(), batchName), BatchMetaData.BatchHeader))
          header = Galtarix.Eclipse.DataContract.BatchHeader.Load(ofJob.Name, batchName, batchFileStream);
      }

      return header;
    }

    /// <summary>
    /// Reads the header stream without first checking that the batch exists, so storage errors
    /// reach the caller, then wraps the header in a DiskBatch with no profile or documents loaded.
    /// </summary>
    internal static DiskBatch LoadBatchHeader(DiskJob ofJob, string batchesPath, string batchName)
    {
      IBatchStorage storage = Galtarix.Eclipse.EclipseStorage.Storage.GetBatch(StorageMode.Disk);
      string batchPath = Paths.GetBatchPath(batchesPath, batchName);
      BatchHeader header = null;
      using (Stream fileStream = storage.GetBatchMetaData(ofJob.Name, batchPath, BatchMetaData.BatchHeader))
        header = Galtarix.Eclipse.DataContract.BatchHeader.Load(ofJob.Name, batchName, fileStream);

      return LoadBatchHeader(ofJob, header, batchPath);
    }

    /// <summary>
    /// Uses the parameterless constructor and sets the fields directly, so the result has the
    /// default profile, an empty document list and no registered events.
    /// </summary>
    internal static DiskBatch LoadBatchHeader(DiskJob ofJob, Galtarix.Eclipse.DataContract.BatchHeader header, string batchPath)
    {
      DiskBatch diskBatch = new DiskBatch();
      diskBatch._ofJob = ofJob;
      diskBatch._batchPath = batchPath;
      diskBatch.Header = header;

      return diskBatch;
    }

    /// <summary>
    /// Loads header, profile and documents without opening the batch through storage.Open and
    /// without registering change events. Version mismatches while reading become a batch-specific
    /// exception.
    /// </summary>
    internal static DiskBatch Load(DiskJob ofJob, string batchesPath, string batchName)
    {
      DiskBatch diskBatch = LoadBatchHeader(ofJob, batchesPath, batchName);
      try
      {
        string batchPath = Paths.GetBatchPath(batchesPath, batchName);
        IBatchStorage storage = Storage.GetBatch(StorageMode.Disk);
        using (Stream batchFileStream = storage.GetBatchMetaData(ofJob.Name, batchPath, BatchMetaData.Profile))
          diskBatch.Profile = BatchProfile.Load(batchFileStream);
        // Passing true to SetDocuments skips event registration, so edits to this loaded copy do
        // not mark it Changed through the collection handler.
        using (Stream documentFileStream = storage.GetBatchMetaData(ofJob.Name, batchPath, BatchMetaData.DocumentsProfile))
          diskBatch.SetDocuments(new ObservableList<DocumentInfo>(BinaryDeserializer.ReadStream<DocumentList>(documentFileStream, "DocumentList").Documents), true);

        // force to re-convert the outputImage.vrsCmdSetting and outputImage.vrsResults
        foreach (DiskDocument diskDoc in diskBatch.Documents)
        {
          foreach (DiskPage diskPage in diskDoc.Pages)
          {
            diskPage.PageInfo.Page.VrsCmdSettings = null;
            diskPage.PageInfo.Page.VrsResults = null;
            diskPage.PageInfo.Page.OriginalVrsCmdSettings = null;
          }
        }
      }
      catch (Toolkit.ToolkitException ex)
      {
        // Only a ToolkitException wrapping DeserializationVersionMismatchException is translated,
        // and it carries the inner message; any other toolkit failure is rethrown as is.
        if (ex.InnerException is DeserializationVersionMismatchException)
        {
          throw ExceptionFactory.CreateException(BatchExceptionEnum.Batch_DeserializationVersionMismatch,
            new Dictionary<BatchExceptionParamEnum, object>
              {
                {BatchExceptionParamEnum.Batch_DeserializationVersionMismatch_ClassName, ((DeserializationVersionMismatchException)ex.InnerException).Message}
              });
        }
        throw;
      }

      // Runs outside the try, so failures here reach the caller untranslated, unlike Open which
      // wraps them in EclipseExceptionEx.
      foreach (DiskDocument diskDoc in diskBatch.Documents)
      {
        diskDoc.InitAfterDeserialize(diskBatch, null, null);
      }

      ImageUtility.ClearThumbnails();

      return diskBatch;
    }

    /// <summary>
    /// Opens the batch for the given user and station. In server mode the header is marked Locked
    /// and written back at once with the default transaction so other stations see the lock.
    /// </summary>
    public BatchHeader OpenForExport(string userName)
    {
      IBatchStorage storage = Galtarix.Eclipse.EclipseStorage.Storage.GetBatch(StorageMode.Disk);
      this.Header = storage.Open(this.OfJob.Name, _batchPath, userName, Galtarix.VRS.UI.Common.Tools.Utilities.GetStationID());
      
      if (Storage.AppMode == AppMode.Server)
      {
        Header.Locked = true;
        using (Stream headerStream = Header.ServerStorageStream)
          storage.SaveBatchMetaData(OfJob.Name, _batchPath, headerStream, BatchMetaData.BatchHeader, TransactionInfo.Default);
      }

      return this.Header;
    }

    /// <summary>
    /// Closes only when the caller is the header's owner and the header is locked; otherwise the
    /// current header is returned unchanged. The lock is not kept (false). A null userName throws
    /// NullReferenceException from Equals.
    /// </summary>
    public BatchHeader CloseAfterExport(string userName)
    {
      if (userName.Equals(Header.Owner) && Header.Locked)
      {
        // close batch
        IBatchStorage storage = Galtarix.Eclipse.EclipseStorage.Storage.GetBatch(StorageMode.Disk);
        Header = storage.Close(this.OfJob.Name, _batchPath, false);
      }
      return Header;
    }

    /// <summary>
    /// Editing session start. The storage Open result refreshes the header, then profile and
    /// document list are read with events registered, documents are initialised, header counts are
    /// rebuilt and saved, the saved position is restored and the batch is attached to the thumbnail
    /// database. OnBatchLoaded is raised in finally, so it pairs with OnBatchLoading even when
    /// loading fails.
    /// </summary>
    public void Open(string userName, bool cleanup, bool checkRawImages)
    {
      JobsManager.GetInstance().OnBatchLoading(this.OfJob.Name, this.Name, this.PageCount);
      IBatchStorage storage = Galtarix.Eclipse.EclipseStorage.Storage.GetBatch(StorageMode.Disk);
      try
      {
        // Synchronize the batch
        Header = storage.Open(this.OfJob.Name, _batchPath, userName, Galtarix.VRS.UI.Common.Tools.Utilities.GetStationID());
        try
        {
          // Load the batch profile
          using (Stream batchFileStream = storage.GetBatchMetaData(this.OfJob.Name, _batchPath, BatchMetaData.Profile))
            Profile = BatchProfile.Load(batchFileStream);

          // Load the document profiles
          using (Stream documentFileStream = storage.GetBatchMetaData(this.OfJob.Name, _batchPath, BatchMetaData.DocumentsProfile))
            SetDocuments(new ObservableList<DocumentInfo>(BinaryDeserializer.ReadStream<DocumentList>(documentFileStream, "DocumentList").Documents), false);
        }
        catch (Toolkit.ToolkitException ex)
        {
          if (ex.InnerException is DeserializationVersionMismatchException)
          {
            throw ExceptionFactory.CreateException(BatchExceptionEnum.Batch_DeserializationVersionMismatch,
              new Dictionary<BatchExceptionParamEnum, object>
              {
                {BatchExceptionParamEnum.Batch_DeserializationVersionMismatch_ClassName, ((DeserializationVersionMismatchException)ex.InnerException).Message}
              });
          }
          throw;
        }
        try
        {
          foreach (DiskDocument diskDoc in this.Documents)
            diskDoc.InitAfterDeserialize(this, null, null);

          SynchronizeBatchMetadata();

          // Uses the position Close stored in the profile; if that document or page no longer
          // exists the current document or page becomes null.
          this.SetCurrent(Profile.CurrentDocumentNumber, Profile.CurrentPageNumber);
          ThumbDbManager.Instance.Batch = this;
          ImageUtility.ClearThumbnails();
        }
        catch (Toolkit.ToolkitException ex)
        {
          throw new Galtarix.Eclipse.CommonException.EclipseExceptionEx(ex.InnerException.Message);
        }
        // When cleanup is requested, storage reconciles the batch's data on disk, optionally
        // checking raw images.
        if (cleanup)
        {
          storage.SyncData(this.OfJob.Name, _batchPath, checkRawImages);
        }
      }
      finally
      {
        JobsManager.GetInstance().OnBatchLoaded();
      }
    }

    /// <summary>
    /// Lets the next ValidatePageCount above the stop level notify and fail again even though the
    /// page count never dropped below it.
    /// </summary>
    public void StopIgnoringBatchingSizeStopLevel()
    {
      _ignoreBatchSizeStopLevel = false;
    }

    /// <summary>
    /// Session end. The order matters: the position is recorded before Save so it is persisted,
    /// documents are deinitialised after saving, and events are removed before storage.Close.
    /// OnBatchClosed is raised in finally with whatever header is current, even if saving or
    /// closing threw.
    /// </summary>
    public void Close(bool saveChanges, bool resetCurrentInfo, bool bKeepLocked)
    {
      ThumbDbManager.Instance.Batch = null;
      if (!resetCurrentInfo)
      {
        // we need to save the currently current document and page in the profile so next time we open the batch, we continue where we left off
        Profile.CurrentDocumentNumber = CurrentDocumentNumber;
        Profile.CurrentPageNumber = CurrentPageNumber;
      }

      // when closing the batch we reset the flag so the next time we load a batch we ignore the notification again
      _ignoreBatchSizeStopLevel = false;
      _ignoreBatchSizeWarningLevel = false;

      JobsManager.GetInstance().OnBatchClosing(this.OfJob.Name, this.Name, this.PageCount);
      try
      {
        // The header count is refreshed from the live list before Save so the written header
        // matches the document list written with it.
        Header.DocumentCount = this.Documents.Count;
        if (saveChanges)
          this.Save();
        try
        {
          JobsManager.GetInstance().OnDocumentThumbnailImagesSaved(OfJob.Name, Name);
          foreach (DiskDocument doc in this.Documents)
            doc.DeinitAfterSerialize();

        }
        catch (Toolkit.ToolkitException ex)
        {
          throw new Galtarix.Eclipse.CommonException.EclipseExceptionEx(ex.InnerException.Message); 
        }
        UnregisterBatchChangedEvents(false);
        IBatchStorage storage = Galtarix.Eclipse.EclipseStorage.Storage.GetBatch(StorageMode.Disk);
        // keep the current header when storage.Close returns none
        Header = storage.Close(this.OfJob.Name, _batchPath, bKeepLocked) ?? Header;

      }
      finally
      {
        JobsManager.GetInstance().OnBatchClosed(new BatchClosedEventArgs(Header));
      }
    }

    public void Save()
    {
      Save(false);
    }

    /// <summary>
    /// Writes header, profile and document list in one TransactionInfo: the header goes first with
    /// the transaction as constructed, the profile with IsBegin cleared, and the document list with
    /// IsCommit set so the last write commits. EclipseException is logged and swallowed, so callers
    /// are not told of a failed save.
    /// </summary>
    public void Save(bool atCreation)
    {
      try
      {
        try
        {
          IBatchStorage storage = Galtarix.Eclipse.EclipseStorage.Storage.GetBatch(StorageMode.Disk);
          TransactionInfo trx = new TransactionInfo();

          // Stamped before the header write so the stored header carries the save time;
          // PublishTime reports this value.
          Header.LastWriteTime = DateTime.Now;

          SaveBatchHeader(Header, trx);

          trx.IsBegin = false;	// set it to false to indicate that it is not a new batch or ITA

          using (Stream batchFileStream = this.ProfileData)
              storage.SaveBatchMetaData(this.OfJob.Name, _batchPath, batchFileStream, BatchMetaData.Profile, trx);

          trx.IsCommit = true;	// set it to true to commit the batch header

          using (Stream documentFileStream = this.DocumentsProfileData)
            storage.SaveBatchMetaData(OfJob.Name, _batchPath, documentFileStream, BatchMetaData.DocumentsProfile, trx);
        }
        catch (Toolkit.ToolkitException ex)
        {
          throw new Galtarix.Eclipse.CommonException.EclipseExceptionEx(ex.InnerException.Message);
        }

        // Reached only when every write succeeded. The auto-save counter keeps the pages scanned
        // past a full period, otherwise restarts. Example: with a setting of 50, a counter of 120
        // becomes 20, while a counter of 30 becomes 0.
        this.Changed = false;
        if (JobsManager.GetInstance().m_CounterForAutoSaveBatchPerScanningPages >= AppSettingsManager.GetInstance().AutoSaveBatchPerScanningPages)
        {
          JobsManager.GetInstance().m_CounterForAutoSaveBatchPerScanningPages %= AppSettingsManager.GetInstance().AutoSaveBatchPerScanningPages;
        }
        else
        {
          JobsManager.GetInstance().m_CounterForAutoSaveBatchPerScanningPages = 0;
        }
      }
      catch (EclipseException caught)
      {
        // Log exception and continue
        LogManager.GetInstance().Log(this, caught, LogLevel2.Error);
      }
    }

    /// <summary>
    /// Writes only header and profile; the document list is not written, Changed is not cleared and
    /// the auto-save counter is untouched. IsCommit is set before the profile write, so that write
    /// commits the transaction.
    /// </summary>
    public void SaveWithoutThumbnails()
    {
      try
      {
        try
        {
          IBatchStorage storage = Galtarix.Eclipse.EclipseStorage.Storage.GetBatch(StorageMode.Disk);
          TransactionInfo trx = new TransactionInfo();

          Header.LastWriteTime = DateTime.Now;

          SaveBatchHeader(Header, trx);

          trx.IsBegin = false;	// set it to false to indicate that it is not a new batch or ITA
          trx.IsCommit = true;	// set it to true to commit the batch header
          using (Stream batchFileStream = this.ProfileData)
            storage.SaveBatchMetaData(this.OfJob.Name, _batchPath, batchFileStream, BatchMetaData.Profile, trx);

          foreach (DiskDocument doc in this.Documents)
            doc.DeinitAfterSerialize();
        }
        catch (Toolkit.ToolkitException ex)
        {
          throw new Galtarix.Eclipse.CommonException.EclipseExceptionEx(ex.InnerException.Message);
        }
      }
      catch (EclipseException caught)
      {
        // Log exception and continue
        LogManager.GetInstance().Log(this, caught, LogLevel2.Error);
      }
    }

    /// <summary>
    /// Header is replaced before writing, so a failed write still leaves the new header in memory.
    /// The server mode writes StorageStream, other modes FullStream. EclipseException is logged and
    /// swallowed.
    /// </summary>
    internal void SaveBatchHeader(BatchHeader newHeader, TransactionInfo trx)
    {
      try
      {
        Header = newHeader;
        IBatchStorage storage = Storage.GetBatch(StorageMode.Disk);
        if (Storage.AppMode == AppMode.Server)
        {
          using (Stream batchFileStream = Header.StorageStream)
            storage.SaveBatchMetaData(OfJob.Name, _batchPath, batchFileStream, BatchMetaData.BatchHeader, trx);
        }
        else
          using (Stream batchFileStream = Header.FullStream)
            storage.SaveBatchMetaData(OfJob.Name, _batchPath, batchFileStream, BatchMetaData.BatchHeader, trx);
      }
      catch (EclipseException caught)
      {
        // Log exception and continue
        LogManager.GetInstance().Log(this, caught, LogLevel2.Error);
      }
    }

    /// <summary>
    /// Storage performs the move and returns the new path; Name is changed only after that call
    /// returns, so a failing rename leaves both path and name as they were.
    /// </summary>
    internal void Rename(string newBatchesPath, string newName)
    {
      IBatchStorage storage = Galtarix.Eclipse.EclipseStorage.Storage.GetBatch(StorageMode.Disk);
      _batchPath = storage.Rename(OfJob.Name, this.Name, _batchPath, newBatchesPath, newName);
      this.Name = newName;
    }
    
    /// <summary>
    /// Removes the batch from storage only; the in-memory object and its documents are left as they
    /// are.
    /// </summary>
    public void Delete()
    {
      IBatchStorage storage = Galtarix.Eclipse.EclipseStorage.Storage.GetBatch(StorageMode.Disk);
      storage.Delete(OfJob.Name, _batchPath);
    }

    /// <summary>
    /// File-system failures (access denied, missing directory, other IO errors) are rethrown as
    /// EclipseExceptionEx with the original message and that exception's own inner exception; any
    /// other exception propagates unchanged.
    /// </summary>
    public void TryRestore()
    {
      try
      {
        IBatchStorage storage = Galtarix.Eclipse.EclipseStorage.Storage.GetBatch(StorageMode.Disk);
        storage.Restore(OfJob.Name, _batchPath);
      }
      catch (Exception ex)
      {
        if (ex is UnauthorizedAccessException || ex is DirectoryNotFoundException || ex is IOException)
          throw new Galtarix.Eclipse.CommonException.EclipseExceptionEx(ex.Message, ex.InnerException);
        else throw;
      }
    }

    /// <summary>
    /// Rebuilds the header counts from the documents just loaded and saves the header. Example:
    /// documents with 3, 0 and 2 pages give DocumentCount 3 and PageCount 5. Setting
    /// Header.PageCount directly bypasses the PageCount setter, so the ignore flags are not touched
    /// here.
    /// </summary>
    private void SynchronizeBatchMetadata()
    {
      // This method must be called right after loading the batch.
      //
      Header.DocumentCount = this.Documents.Count;
      Header.PageCount = 0;
      foreach (DiskDocument doc in this.Documents)
        Header.PageCount += doc.AllPages().Count;

      this.SaveBatchHeader(Header, TransactionInfo.Default);
    }

    /// <summary>
    /// Copies each document's current pages into its DocumentInfo before collecting it, so the
    /// serialized list reflects the live pages; the DocumentInfo objects are changed in place.
    /// </summary>
    private List<DocumentInfo> GetDocumentsInfo(List<DiskDocument> diskDocuments)
    {
      List<DocumentInfo> documentsInfo = new List<DocumentInfo>();
      foreach (DiskDocument doc in diskDocuments)
      {
        doc.DocumentInfo.Pages = doc.GetPagesInfo(doc.Pages);
        documentsInfo.Add(doc.DocumentInfo);
      }
      return documentsInfo;
    }

    /// <summary>
    /// Linear search by number under the list lock; returns the first match or null.
    /// </summary>
    public DiskDocument GetDocument(int documentNumber)
    {
      lock (m_DocumentsListLock)
      {
        foreach (DiskDocument doc in _documents)
        {
          if (doc.Number == documentNumber)
            return doc;
        }
        return null;
      }
    }

    #region IBatch Members

    IDocument IBatch.GetDocument(int documentNumber)
    {
      return this.GetDocument(documentNumber);
    }

    #endregion

    #region IIndexFields Members

    /// <summary>
    /// Counts and positions come from the owning job's IndexFields array; the batch keeps no fields
    /// of its own.
    /// </summary>
    public int IndexFieldCount
    {
      get { return _ofJob.IndexFields.Length; }
    }

    /// <summary>
    /// Out-of-range positions, including negatives, return null instead of throwing.
    /// </summary>
    public IIndexField GetIndexField(int position)
    {
      if (position < 0 || position >= _ofJob.IndexFields.Length)
      {
        return null;
      }
      return _ofJob.IndexFields[position];
    }

    #endregion

    #region Documents

    /// <summary>
    /// Scans from the end; when nothing matches the loop runs down to -1, which is the not-found
    /// result. Example: numbers [5, 6, 7] give 1 for 6 and -1 for 9.
    /// </summary>
    public int GetDocumentIndex(int documentNumber)
    {
      lock (m_DocumentsListLock)
      {
        int docpos = _documents.Count - 1;
        for (; docpos >= 0; docpos--)
        {
          if (_documents[docpos].Number == documentNumber)
            break;
        }

        return docpos;
      }
    }

    /// <summary>
    /// Bounds-checked list access; returns null outside 0..Count-1.
    /// </summary>
    public DiskDocument GetDocumentByIndex(int documentIndex)
    {
      lock (m_DocumentsListLock)
      {
        return 0 <= documentIndex && documentIndex < _documents.Count ? _documents[documentIndex] : null;
      }
    }

    /// <summary>
    /// Neighbour by list position: the loop starts at index 1, so the first document has no
    /// previous one and an unknown number also gives null.
    /// </summary>
    public DiskDocument GetPreviousDocument(int documentNumber)
    {
      lock (m_DocumentsListLock)
      {
        for (int docpos = 1; docpos < this.DocumentCount; docpos++)
        {
          if (_documents[docpos].Number == documentNumber)
            return _documents[docpos - 1];
        }
        
        return null;
      }
    }

    /// <summary>
    /// The loop stops one before the end, so the last document has no next one and gets null.
    /// </summary>
    public DiskDocument GetNextDocument(int documentNumber)
    {
      lock (m_DocumentsListLock)
      {
        for (int docpos = 0; docpos < this.DocumentCount - 1; docpos++)
        {
          if (_documents[docpos].Number == documentNumber)
            return _documents[docpos + 1];
        }

        return null;
      }
    }

    /// <summary>
    /// Starts at the next number and steps past each taken number met while walking the list, which
    /// works in a single pass because renumbering keeps numbers ascending. Example: documents 1..5
    /// and input 3 give 4 (taken), 5 (taken), result 6.
    /// </summary>
    public int GetNextDocumentNumberAvailable(int documentNumber)
    {
      documentNumber++;
      foreach (DiskDocument doc in this.Documents)
      {
        if (doc.Number == documentNumber)
          documentNumber++;
      }

      return documentNumber;
    }

    /// <summary>
    /// Size of the extended index space: each document contributes its page count and an empty
    /// document contributes 1. Example: page counts 3, 0, 2 give 6. An empty batch (by header
    /// count) gives -1.
    /// </summary>
    public int GetExtendedIndexRange()
    {
      if (DocumentCount == 0)
        return -1;

      int extendedIndexRange = 0;
      foreach (DiskDocument doc in Documents)
      {
        extendedIndexRange += (doc.PageCount <= 0) ? 1 : doc.PageCount;
      }

      return extendedIndexRange;
    }

    /// <summary>
    /// Same sum, but it stops after the given document has been added; an unknown number yields the
    /// full range.
    /// </summary>
    internal int GetExtendedIndexRange(int documentNumber)
    {
      if (DocumentCount == 0)
        return -1;

      int extendedIndexRange = 0;
      foreach (DiskDocument doc in this.Documents)
      {
        extendedIndexRange += (doc.PageCount <= 0) ? 1 : doc.PageCount;
        if (doc.Number == documentNumber)
          break;
      }

      return extendedIndexRange;
    }
    
    /// <summary>
    /// Zero-based flat position of a page. Example: documents 1 (3 pages), 2 (empty), 3 (2 pages);
    /// page (3, 2) gives 3 + 1 + 2 - 1 = 5, and any page of empty document 2 gives 3. An unknown
    /// document gives -1.
    /// </summary>
    public int GetExtendedIndex(PageID pageID)
    {
      int extendedIndex = 0;
      foreach (DiskDocument doc in this.Documents)
      {
        if (doc.Number != pageID.DocumentNumber)
          extendedIndex += (doc.PageCount <= 0) ? 1 : doc.PageCount;
        else
          // we have found doc with given #
          return extendedIndex + ((doc.PageCount <= 0) ? 1 : pageID.PageNumber) - 1;
      }

      return -1; // indicate invalid extended index
    }

    /// <summary>
    /// Inverse of GetExtendedIndex. Example with the same documents and index 5: running totals 3
    /// and 4 are not above 5, 6 is, so the page is 5 - (6 - 2) + 1 = 2 of document 3. Empty
    /// documents map to page 0. An index past the end asserts in debug builds and returns a default
    /// PageID.
    /// </summary>
    public PageID GetPageID(int extendedIndex)
    {
      int extendedIndexCount = 0;
      foreach (DiskDocument doc in this.Documents)
      {
        extendedIndexCount += (doc.PageCount <= 0) ? 1 : doc.PageCount;
        if (extendedIndexCount > extendedIndex)
        {
          return new PageID(doc.Number, (doc.PageCount <= 0) ? 0 : extendedIndex - (extendedIndexCount - doc.PageCount) + 1);
        }
      }
      
      // if we get here it means that extended index value is wrong 
      Debug.Assert(false);
      return new PageID();
    }

    /// <summary>
    /// The page is looked up only inside the found document; when the document is missing both
    /// current references become null.
    /// </summary>
    internal void SetCurrent(int documentNumber, int pageNumber)
    {
      _currentDocument = GetDocument(documentNumber);
      _currentPage = _currentDocument != null ? _currentDocument.GetPage(pageNumber) : null;
    }

    /// <summary>
    /// Null or empty clears the scanning document. A non-empty value must be all digits. With no
    /// documents, "0" is stored as empty and any other number is kept as given; otherwise the
    /// document must exist. Example: "7" in an empty batch is stored as "7", but in a batch without
    /// document 7 it throws NotFound.
    /// </summary>
    internal void SetScanningDocument(string scanningDoc)
    {
      if (!string.IsNullOrEmpty(scanningDoc))
      {
        DiskBatch.ValidateDocumentNumber(scanningDoc);

        int docNum = int.Parse(scanningDoc);
        if (this.Documents.Count == 0)
        {
          if (docNum < 0)
          {
            throw ExceptionFactory.CreateException(DocumentExceptionEnum.Document_InvalidNumber,
              new Dictionary<DocumentExceptionParamEnum, object> { { DocumentExceptionParamEnum.Document_Number, docNum } });
          }
          
          if (docNum == 0)
            scanningDoc = string.Empty;
        }
        else if (GetDocument(docNum) == null)
        {
          throw ExceptionFactory.CreateException(DocumentExceptionEnum.Document_InvalidNumber_NotFound,
            new Dictionary<DocumentExceptionParamEnum, object> { { DocumentExceptionParamEnum.Document_Number, docNum } });

        }
      }

      Profile.ScanningDocument = scanningDoc ?? string.Empty;
    }
    
    /// <summary>
    /// Only documents whose state actually flips change the counter, so selecting an already
    /// selected document or an unknown number leaves SelectedDocumentCount unchanged.
    /// </summary>
    internal void SelectDocuments(List<int> documentNumbers, bool select)
    {
      foreach (int docNumber in documentNumbers)
      {
        DiskDocument doc = this.GetDocument(docNumber);
        if ((doc != null) && (doc.Selected != select))
        {
            doc.Selected = select;
            SelectedDocumentCount += select ? 1 : -1;
        }
      }
    }

    /// <summary>
    /// Sets the counter outright instead of adjusting it, so it is correct whatever the earlier
    /// selection was.
    /// </summary>
    internal void SelectAllDocuments(bool select)
    {
      foreach (DiskDocument doc in this.Documents)
        doc.Selected = select;
      
      SelectedDocumentCount = select ? this.Documents.Count : 0;
    }
    
    /// <summary>
    /// Numbers are returned in batch order, which ParseSegments relies on to find runs.
    /// </summary>
    public List<int> SelectedDocuments()
    {
      List<int> selectedDocs = new List<int>();
      
      foreach (DiskDocument doc in this.Documents)
      {
        if (doc.Selected) 
          selectedDocs.Add(doc.Number);
      }

      return selectedDocs;
    }

    public List<int> AllDocuments()
    {
      List<int> docs = new List<int>();

      foreach (DiskDocument doc in this.Documents)
        docs.Add(doc.Number);

      return docs;
    }
    
    /// <summary>
    /// Empty gives NumberIsAbsent and any non-digit character, such as a sign or space, gives
    /// NumberIsNotANumber with that character. Digits that do not fit an int, such as
    /// "99999999999", fail TryParse and reach the InvalidNumber branch.
    /// </summary>
    public static void ValidateDocumentNumber(string documentNumberString)
    {
      if (string.IsNullOrEmpty(documentNumberString))
        throw ExceptionFactory.CreateException(DocumentExceptionEnum.Document_NumberIsAbsent);

      // First, quickly check string contents
      foreach (char c in documentNumberString)
      {
        if (!Char.IsDigit(c))
          throw ExceptionFactory.CreateException(DocumentExceptionEnum.Document_NumberIsNotANumber,
            new Dictionary<DocumentExceptionParamEnum, object> { { DocumentExceptionParamEnum.Document_Number, c } });
      }

      int docNum;
      if (int.TryParse(documentNumberString, out docNum))
        ValidateDocumentNumber(docNum);
      else
        // This seems to be impossible, but...
        throw ExceptionFactory.CreateException(DocumentExceptionEnum.Document_InvalidNumber,
            new Dictionary<DocumentExceptionParamEnum, object> { { DocumentExceptionParamEnum.Document_Number, documentNumberString } });
    }

    public static void ValidateDocumentNumber(int documentNumber)
    {
    }

    public bool ValidateDocumentCount(int documentCount)
    {
      return true;
    }

    /// <summary>
    /// Returns false only the first time the count passes the stop level. Example with warning 800
    /// and stop 1000: 900 shows the warning and returns true, 950 stays silent, 1001 shows the stop
    /// message and returns false, and 1002 returns true silently until the count falls back or
    /// StopIgnoringBatchingSizeStopLevel is called. When one call passes both levels, the warning
    /// exception replaces the stop one, so the warning text is shown while false is returned.
    /// </summary>
    public bool ValidatePageCount(int pageCount)
    {
      // if the batch was passed StopLevel just once, and the amount of pages didn't go below the StopLevel value, return true
      if (_ignoreBatchSizeStopLevel)
        return true;

      EclipseCommonException ex = null;
      bool dontPass = true;
      
      if (pageCount > AppSettingsManager.GetInstance().BatchSize_StopLevel)
      {
        dontPass = false;
        ex = ExceptionFactory.CreateException(BatchExceptionEnum.Batch_WarnDocumentSizeExceeds,
          new Dictionary<BatchExceptionParamEnum, object> 
           { { BatchExceptionParamEnum.FileDocumentMaximumSizeToConfirm,
               AppSettingsManager.GetInstance().BatchSize_StopLevel} });

        _ignoreBatchSizeStopLevel = true;   // when a batch passed StopLevel once, we don't want this notification showing up again
        LogManager.GetInstance().Log(this, ex, LogLevel2.Error);
      }

      if (!_ignoreBatchSizeWarningLevel)
      {
        if (pageCount > AppSettingsManager.GetInstance().BatchSize_WarningLevel)
        {
          ex = ExceptionFactory.CreateException(BatchExceptionEnum.Batch_ExceedingMaximumDocumentSizeWarning,
            new Dictionary<BatchExceptionParamEnum, object> 
            { 
              { BatchExceptionParamEnum.FileDocumentMaximumWarning, AppSettingsManager.GetInstance().BatchSize_WarningLevel },
              { BatchExceptionParamEnum.FileDocumentMaximumSizeToConfirm, AppSettingsManager.GetInstance().BatchSize_StopLevel}});

          _ignoreBatchSizeWarningLevel = true;  // when a batch passed WarningLevel once, we don't want this notification showing up again
          LogManager.GetInstance().Log(this, ex, LogLevel2.Warning);
        }
      }

      // On Windows NT 6 and later both kinds of notice use the timed native box, closing after 5
      // seconds. Older systems choose a warning or error box by the exception's error code. The
      // caption is the main form's text when one is available.
      if (ex != null)
      {
        // we need to get current form that invoked ValidatePageCount, so we could set it as owner to cover an issue where the message box 
        // would show behind its owner window on Windows XP (Windows Vista, 7, and 2008 server r2 handle it correctly)
        var tool = Galtarix.Eclipse.EclipseTools.EclipseToolsManager.GetInstance();
        var form = tool.MainForm == null ? null : tool.MainForm.GetMainForm();
        string strCaption = form != null ? form.Text : "Can't get main form";

        System.OperatingSystem os = Environment.OSVersion;

        // for Windows Vista and above, we use MessageBoxTimeout win API instead of MessageOX.Show using .NET. 
        // It seems to work OK without an issue with updating bitmap in background
        if (os.Platform == PlatformID.Win32NT && os.Version.Major >= 6 && os.Version.Minor >= 0)
          ShowMessageBoxTimeout(ex.Message, strCaption, 5000);
        else if (ex.ErrorCode == (int)BatchExceptionEnum.Batch_ExceedingMaximumDocumentSizeWarning)
          EclipseMessageBox.ShowMessage(ex.Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
        else
          EclipseMessageBox.ShowError(ex.Message);
      }
      
      return dontPass;
    }


    /// <summary>
    /// The owner is the main form's handle when available, otherwise no owner. The flags ask for a
    /// single OK button with an exclamation icon, language 0 is passed through, and the native
    /// return value is handed back unchanged.
    /// </summary>
    private UInt32 ShowMessageBoxTimeout(string strMsg, string strCaption, int miliseconds)
    {
      Galtarix.VRS.UI.Common.Tools.IMainForm form = Galtarix.VRS.UI.Common.Tools.EclipseToolsManager.GetInstance().MainForm;
      IntPtr formHandle = (form != null && form.GetMainForm() != null) ? form.GetMainForm().Handle : IntPtr.Zero;
      StringBuilder msg = new StringBuilder();
      msg.Append(strMsg);
      StringBuilder caption = new StringBuilder();
      caption.Append(strCaption);
      const int MB_OK = 0x00000000;
      const int MB_ICONEXCLAMATION = 0x00000030;
      UInt32 returnValue = MessageBoxTimeoutW(formHandle,
        msg,
        caption,
        MB_OK | MB_ICONEXCLAMATION,
        0, miliseconds);
      return returnValue;
    }

    public bool DocumentExists(int documentNumber)
    {
      return this.GetDocument(documentNumber) != null;
    }

    /// <summary>
    /// Documents can only be appended: the number must not exist yet and, once the batch has
    /// documents, must equal the last number plus one (last 4 allows only 5). For an empty batch
    /// any number is accepted here.
    /// </summary>
    internal DiskDocument NewDocument(int documentNumber)
    {
      ValidateDocumentNumber(documentNumber);
      ValidateDocumentCount(Documents.Count + 1);

      foreach (DiskDocument existingDoc in _documents)
      {
        if (existingDoc.Number == documentNumber)
          throw ExceptionFactory.CreateException(DocumentExceptionEnum.Document_NumberAlreadyExists,
            new Dictionary<DocumentExceptionParamEnum, object>() { { DocumentExceptionParamEnum.Document_Number, documentNumber } });
      }
      
      if (((this.Documents.Count > 0) && (documentNumber != LastDocumentNumber + 1)))
        throw ExceptionFactory.CreateException(DocumentExceptionEnum.Document_InvalidNumber,
          new Dictionary<DocumentExceptionParamEnum, object>() { { DocumentExceptionParamEnum.Document_Number, documentNumber } });
      
      DiskDocument doc = new DiskDocument(this, documentNumber);

      lock (m_DocumentsListLock)
      {
        _documents.Add(doc);
        Header.DocumentCount = _documents.Count;
      }
      
      return doc;
    }


    /// <summary>
    /// The new document temporarily shares the anchor's number and goes right after it; the public
    /// overloads renumber afterwards to clear the duplicate. An unknown anchor throws NotFound
    /// before anything is inserted.
    /// </summary>
    private DiskDocument InsertDocumentAfter(int docNumber)
    {
      int pos = GetDocumentIndex(docNumber);
      if (pos < 0)
        throw ExceptionFactory.CreateException(DocumentExceptionEnum.Document_InvalidNumber_NotFound,
          new Dictionary<DocumentExceptionParamEnum, object>() { { DocumentExceptionParamEnum.Document_Number, docNumber } });

      DiskDocument doc = new DiskDocument(this, docNumber);

      lock (m_DocumentsListLock)
      {
        _documents.Insert(pos + 1, doc);
        Header.DocumentCount = _documents.Count;
      }
      
      return doc;
    }

    /// <summary>
    /// Inserting at the anchor's own position pushes the anchor one place down.
    /// </summary>
    private DiskDocument InsertDocumentBefore(int docNumber)
    {
      int pos = GetDocumentIndex(docNumber);
      if (pos < 0)
        throw ExceptionFactory.CreateException(DocumentExceptionEnum.Document_InvalidNumber_NotFound,
          new Dictionary<DocumentExceptionParamEnum, object>() { { DocumentExceptionParamEnum.Document_Number, docNumber } });
      
      DiskDocument doc = new DiskDocument(this, docNumber);

      lock (m_DocumentsListLock)
      {
        _documents.Insert(pos, doc);
        Header.DocumentCount = _documents.Count;
      }
      
      return doc;
    }

    /// <summary>
    /// Renumbering from 0 keeps the current first number. Example: [1, 2, 3] with a new document
    /// before 2 becomes new 2, old 2 to 3, old 3 to 4, and renumberedDocs is {2: 3, 3: 4}, keyed by
    /// old numbers.
    /// </summary>
    internal DiskDocument InsertDocumentBefore(int docNumber, out SortedList<int, int> renumberedDocs)
    {
      ValidateDocumentNumber(this.DocumentCount + 1);
      ValidateDocumentCount(this.DocumentCount + 1);
      DiskDocument doc = InsertDocumentBefore(docNumber);
      renumberedDocs = RenumberDocuments(0);
      return doc;
    }
    
    /// <summary>
    /// Example: [1, 2, 3] with a new document after 2. Here it is the new document that moves from
    /// 2 to 3, so renumberedDocs is {2: 3, 3: 4}, with key 2 describing the new document rather
    /// than the original one.
    /// </summary>
    internal DiskDocument InsertDocumentAfter(int docNumber, out SortedList<int, int> renumberedDocs)
    {
      ValidateDocumentNumber(this.DocumentCount + 1);
      ValidateDocumentCount(this.DocumentCount + 1);
      DiskDocument doc = InsertDocumentAfter(docNumber);
      renumberedDocs = RenumberDocuments(0);
      return doc;
    }

    internal List<DiskDocument> CopyDocuments(List<int> documentNumbers)
    {
      return CopyDocuments(null, documentNumbers);
    }

    /// <summary>
    /// Numbers are turned into list positions, unknown and repeated ones are dropped, and the
    /// positions are sorted, so clones come out in batch order whatever the input order. Clones are
    /// returned but not added to the batch. The callback sees a task counter starting at 1;
    /// returning false stops the loop and keeps the clones made so far.
    /// </summary>
    internal List<DiskDocument> CopyDocuments(JobsManager.ActionCallBack<ICallbackResult> actionCallBack, List<int> documentNumbers)
    {
      WaitingDialogInfo waitingInfo = new WaitingDialogInfo(string.Empty, string.Empty, null, null, string.Empty, null, null, null);
      
      // put document indexes in ascending order
      List<int> docPositions = new List<int>();
      foreach (int docNumber in documentNumbers)
      {
        int docPos = GetDocumentIndex(docNumber);
        if (docPos >= 0 
            && !docPositions.Contains(docPos))
          docPositions.Add(docPos);
      }

      docPositions.Sort();

      List<DiskDocument> copiedDocs = new List<DiskDocument>();
      
      lock (m_DocumentsListLock)
      {
        foreach (int docPos in docPositions)
        {
          waitingInfo.TotalTasksProcessed = waitingInfo.TotalTasksProcessed == null
                                              ? 1
                                              : waitingInfo.TotalTasksProcessed + 1;
          waitingInfo.TotalItemsProcessedOfCurrentTask = 0;
          if (actionCallBack != null && !actionCallBack.Invoke(waitingInfo))
            break;

          DiskDocument srcDoc = _documents[docPos];
          DiskDocument newDoc = srcDoc.Clone(actionCallBack);
          copiedDocs.Add(newDoc);
        }
      }
      return copiedDocs;
    }

    /// <summary>
    /// All positions are looked up before anything is removed, so they refer to the original list.
    /// Page and colour counters are lowered per page. Documents are not disposed or closed, so they
    /// can be undeleted. Example: deleting 2 and 4 from 1..5 removes positions 1 and 3, and
    /// renumbering from 1 gives renumberedDocs {3: 2, 5: 3}.
    /// </summary>
    internal SortedList<int, DiskDocument> DeleteDocuments(List<int> documentNumbers, out SortedList<int, int> renumberedDocs, bool isManualDelete)
    {
      int firstDocNumber = this.FirstDocumentNumber;
      SortedList<int, DiskDocument> deletedDocs = new SortedList<int, DiskDocument>();

      lock (m_DocumentsListLock)
      {
        foreach (int docNumber in documentNumbers)
        {
          int docpos = this.GetDocumentIndex(docNumber);
          if (docpos >= 0)
          {
            DiskDocument doc = _documents[docpos];
            deletedDocs.Add(docpos, doc);
            foreach (DiskPage page in doc.Pages)
            {
              RecountPagesBeforeDelete(page);
            }
            if (isManualDelete)
            {
              ManuallyDeletedPagesCount += doc.PageCount;
            }
            // We do not call neither doc.Dispose nor doc.Close here, so the document data
            //   will become available in an Undelete operation.
          }
        }

        // Removing from the highest position downwards keeps the lower stored positions valid
        // while items are taken out.
        for (int i = deletedDocs.Count - 1; i >= 0; i--)
        {
          if (deletedDocs.Values[i].Selected)
            this.SelectedDocumentCount--;
          this.SelectedPageCount -= deletedDocs.Values[i].SelectedPages().Count;
          _documents.RemoveAt(deletedDocs.Keys[i]);
          Header.DocumentCount = _documents.Count;
        }
      }

      renumberedDocs = RenumberDocuments(firstDocNumber);
      this.RecountSheet();

      return deletedDocs;
    }

    /// <summary>
    /// Reinserts at the stored positions in ascending order, so each position is right once the
    /// earlier documents are back. Example: [1, 2, 3] after deleting 2 is [1, 2]; undelete puts the
    /// old 2 at position 1, renumbering gives 1, 2, 3 with renumberedDocs {2: 3}, and the method
    /// returns [2].
    /// </summary>
    internal List<int> UndeleteDocuments(SortedList<int, DiskDocument> docs, out SortedList<int, int> renumberedDocs, bool isManualDelete)
    {
      ValidateDocumentCount(Documents.Count + docs.Count);

      List<int> undeletedDocNumbers;

      lock (m_DocumentsListLock)
      {
        foreach (KeyValuePair<int, DiskDocument> pair in docs)
        {
          // We do not call doc.Open here, so we use the data form the deleted doc.
          if (pair.Value.Selected)
            SelectedDocumentCount++;
          SelectedPageCount += pair.Value.SelectedPages().Count;
          // A deleted document may be undone into this batch, so its owner reference is reset
          // before its pages are counted.
          pair.Value.OfBatch = this;
          _documents.Insert(pair.Key, pair.Value);
          Header.DocumentCount = _documents.Count;
          foreach (DiskPage page in pair.Value.Pages)
          {
            RecountPagesAfterInsert(page);
          }
          if (isManualDelete)
          {
            ManuallyDeletedPagesCount -= pair.Value.PageCount;
          }
        }
      }

      renumberedDocs = RenumberDocuments(0);
      this.RecountSheet();

      undeletedDocNumbers = new List<int>();
      foreach (KeyValuePair<int, DiskDocument> pair in docs)
      {
        undeletedDocNumbers.Add(pair.Value.Number);
      }

      return undeletedDocNumbers;
    }

    /// <summary>
    /// Missing source numbers are ignored but the destination must exist. The destination absorbs
    /// the others through MergeFrom, which returns the page map UnmergeDocuments needs. The other
    /// documents are then deleted as a non-manual delete, so the manual counter is untouched.
    /// </summary>
    internal SortedList<int, int> MergeDocuments(List<int> docNumbers, int dest, out List<int> deletedDocNumbers, out SortedList<int, DiskDocument> deletedDocs, out SortedList<int, int> renumberedDocs)
    {
      SortedList<int, DiskDocument> mergingDocs = new SortedList<int, DiskDocument>();
      DiskDocument doc;
      foreach (int docNumber in docNumbers)
      {
        doc = GetDocument(docNumber);
        if (doc != null)
          mergingDocs.Add(docNumber, doc);
      }

      doc = GetDocument(dest);

      if (doc == null)
        throw ExceptionFactory.CreateException(DocumentExceptionEnum.Document_InvalidNumber_NotFound,
          new Dictionary<DocumentExceptionParamEnum, object> { { DocumentExceptionParamEnum.Document_Number, dest } });

      SortedList<int, int> pageMap = doc.MergeFrom(mergingDocs);

      // Delete the merged documents, except the destination one
      deletedDocNumbers = new List<int>(docNumbers);
      // The destination is taken out of the delete list, so it survives even when it is also
      // listed as a source.
      deletedDocNumbers.Remove(dest);
      deletedDocs = DeleteDocuments(deletedDocNumbers, out renumberedDocs, false);

      return pageMap;
    }

    /// <summary>
    /// Undeletes first so every document that took part exists again, then splits the source's
    /// pages back into them with the saved page map; any missing number throws NotFound.
    /// </summary>
    internal void UnmergeDocuments(int source, SortedList<int, int> pageMap, List<int> docNumbers, SortedList<int, DiskDocument> deletedDocs, out List<int> undeletedDocNumbers, out SortedList<int, int> renumberedDocs)
    {
      undeletedDocNumbers = UndeleteDocuments(deletedDocs, out renumberedDocs, false);

      SortedList<int, DiskDocument> unmergingDocs = new SortedList<int, DiskDocument>();
      DiskDocument doc;
      foreach (int docNumber in docNumbers)
      {
        doc = GetDocument(docNumber);
        if (doc == null)
          throw ExceptionFactory.CreateException(DocumentExceptionEnum.Document_InvalidNumber_NotFound,
            new Dictionary<DocumentExceptionParamEnum, object> { { DocumentExceptionParamEnum.Document_Number, docNumber } });

        unmergingDocs.Add(docNumber, doc);
      }

      doc = GetDocument(source);

      if (doc == null)
        throw ExceptionFactory.CreateException(DocumentExceptionEnum.Document_InvalidNumber_NotFound,
          new Dictionary<DocumentExceptionParamEnum, object> { { DocumentExceptionParamEnum.Document_Number, source } });

      doc.SplitTo(pageMap, unmergingDocs);
    }
    
    /// <summary>
    /// Creates the next document and moves the tail pages into it. If the page before the split
    /// point is on the same sheet, the split moves back one page so a sheet is not divided.
    /// Example: pages on sheets 1, 1, 2, 2 split at page 4; page 3 shares sheet 2, so the split
    /// becomes page 3.
    /// </summary>
    internal void SplitDocument(int docNumber, int pageNumber, out SortedList<int, int> renumberedDocs)
    {
      ValidateDocumentNumber(this.DocumentCount + 1);
      ValidateDocumentCount(this.DocumentCount + 1);
      int splitPageNumber = pageNumber;
      DiskDocument doc = this.GetDocument(docNumber);
      if (splitPageNumber > 1)
      {
        if (doc.GetPage(splitPageNumber - 1).SheetNumber == doc.GetPage(splitPageNumber).SheetNumber)
        {
          // If the before-split page is in the first document, we must move the split position to the end of such document.
          splitPageNumber--;
        }
      }
      
      DiskDocument newDoc = this.InsertDocumentAfter(docNumber);
      renumberedDocs = RenumberDocuments(0);
      // After inserting after docNumber, the entry keyed docNumber describes the new document
      // moving to docNumber + 1, not the original, so it is dropped from the renumber map.
      renumberedDocs.Remove(docNumber);

      // Values are split - 1 for the original and PageCount - split + 1 for the new document,
      // which add up to the page count; in the example above that is 2 and 2.
      SortedList<int, int> pageMap = new SortedList<int, int>();
      pageMap.Add(docNumber, splitPageNumber - 1);
      pageMap.Add(docNumber + 1, doc.PageCount - splitPageNumber + 1);

      List<int> docs = new List<int>();
      docs.Add(docNumber);
      docs.Add(docNumber + 1);

      SortedList<int, DiskDocument> docsBeforeSplit = new SortedList<int, DiskDocument>();
      docsBeforeSplit.Add(docNumber, doc);
      docsBeforeSplit.Add(docNumber + 1, this.GetDocument(docNumber + 1));
      
      doc.SplitTo(pageMap, docsBeforeSplit);
    }

    /// <summary>
    /// PageCount is raised through its setter, so the stop and warning rearm checks run on every
    /// insert as well.
    /// </summary>
    internal void RecountPagesAfterInsert(DiskPage newDiskPage)
    {
      lock (m_DocumentsListLock)
      {
        this.PageCount++;

        switch (newDiskPage.OutputImageColorMode)
        {
          case ColorMode.BW:
            this.BitonalImagesCount++;
            break;
          case ColorMode.Color:
            this.ColorImagesCount++;
            break;
          case ColorMode.Grayscale:
            this.GrayscaleImagesCount++;
            break;
        }
      }
    }

    /// <summary>
    /// Decrementing through the setter is what rearms the size notifications once the count falls
    /// to or below a level.
    /// </summary>
    internal void RecountPagesBeforeDelete(DiskPage deletedDiskPage)
    {
      lock (m_DocumentsListLock)
      {
        this.PageCount--;

        switch (deletedDiskPage.OutputImageColorMode)
        {
          case ColorMode.BW:
            this.BitonalImagesCount--;
            break;
          case ColorMode.Color:
            this.ColorImagesCount--;
            break;
          case ColorMode.Grayscale:
            this.GrayscaleImagesCount--;
            break;
        }
      }
    }

    /// <summary>
    /// Moves one page from the old colour counter to the new one; the same mode on both sides
    /// leaves the counters unchanged.
    /// </summary>
    internal void RecountPagesAfterChangeOutputColor(ColorMode newColorMode, ColorMode oldColorMode)
    {
      lock (m_DocumentsListLock)
      {
        switch (oldColorMode)
        {
          case ColorMode.BW:
            this.BitonalImagesCount--;
            break;
          case ColorMode.Color:
            this.ColorImagesCount--;
            break;
          case ColorMode.Grayscale:
            this.GrayscaleImagesCount--;
            break;
        }

        switch (newColorMode)
        {
          case ColorMode.BW:
            this.BitonalImagesCount++;
            break;
          case ColorMode.Color:
            this.ColorImagesCount++;
            break;
          case ColorMode.Grayscale:
            this.GrayscaleImagesCount++;
            break;
        }
      }
    }

    /// <summary>
    /// Numbers documents consecutively in list order, starting at firstDocNumber when positive,
    /// else at the current first number. Only documents whose number changes appear in the map,
    /// keyed by old number. Example: numbers [1, 3, 4] from 0 become 1, 2, 3 with map {3: 2, 4: 3}.
    /// </summary>
    private SortedList<int, int> RenumberDocuments(int firstDocNumber)
    {
      // No documents, nothing to renumber
      if (this.Documents.Count == 0)
        return new SortedList<int, int>();
        
      SortedList<int, int> renumberedDocs = new SortedList<int, int>();
      
      int newDocNumber = (firstDocNumber > 0) ? firstDocNumber : this.Documents[0].Number;
      foreach (DiskDocument doc in this.Documents)
      {
        if (doc.Number != newDocNumber)
          renumberedDocs.Add(doc.Number, newDocNumber);
        doc.Number = newDocNumber++;
      }
      
      return renumberedDocs;
    }

    /// <summary>
    /// Sums distinct sheet numbers per document. Example: pages on sheets 1, 1, 2 and a second
    /// document on sheet 1 give 2 + 1 = 3; the same sheet number in two documents counts once in
    /// each.
    /// </summary>
    public void RecountSheet()
    {
      // Count the distinct sheets of every document.
      this.Profile.TotalPagesCount = 0;
      foreach (DiskDocument doc in this.Documents)
      {
        this.Profile.TotalPagesCount += doc.Pages.GroupBy(p => p.SheetNumber).Count();
      }
    }

    /// <summary>
    /// Splits the list into runs in which each value is one more than the previous. Example: [1, 2,
    /// 3, 5, 7, 8] gives [[1, 2, 3], [5], [7, 8]]. A descending pair like [3, 2] gives two single
    /// runs, and an empty input gives no runs.
    /// </summary>
    private static List<List<int>> ParseSegments(IList<int> items)
    {
      List<List<int>> segments = new List<List<int>>();
      List<int> seg = null;
      for (int i = 0; i < items.Count; i++)
      {
        if (i > 0 && items[i] != items[i - 1] + 1)
        {
          if (seg != null && seg.Count > 0)
            segments.Add(seg);
          seg = null;
        }
        if (seg == null)
          seg = new List<int>();
        seg.Add(items[i]);
      }
      if (seg != null && seg.Count > 0)
        segments.Add(seg);

      return segments;
    }

    public List<List<int>> SelectedSegments()
    {
      return ParseSegments(SelectedDocuments());
    }

    public void ValidateIndexFields()
    {
      foreach (DiskDocument doc in this.Documents)
      {
        doc.ValidateIndexFields();
      }
    }

    /// <summary>
    /// For every document and every job index field, auto-indexing is requested only where the
    /// stored value is empty and the document says it can auto-index that field.
    /// </summary>
    public void CalculateAllUnevaluatedIndexFields()
    {
      DiskBatch batch = this;

      foreach (DiskDocument doc in batch.Documents)
      {
        foreach (IndexField field in this.OfJob.IndexFields)
        {
          string value = doc.GetIndexValueData(field.Id).Value;
          if (string.IsNullOrEmpty(value) && doc.CanAutoIndex(field.Id))
            doc.GetAutoIndexValueData(field.Id);
        }
      }
    }

    /// <summary>
    /// Documents are searched in batch order and the first non-empty failure id wins; the out
    /// values are 0 and Guid.Empty when nothing fails.
    /// </summary>
    public void GetFirstIndexingFailure(bool allowNull, out int docNumber, out Guid guid)
    {
      foreach (DiskDocument doc in this.Documents)
      {
        guid = doc.GetFirstIndexingFailureId(allowNull);
        if (!guid.Equals(Guid.Empty))
        {
          docNumber = doc.Number;
          return;
        }
      }

      docNumber = 0;
      guid = Guid.Empty;
    }
    
    public void GetFirstIndexingFailureForExport(bool allowNull, out int docNumber, out Guid guid)
    {
      foreach (DiskDocument doc in this.Documents)
      {
        guid = doc.GetFirstIndexingFailureIdForExport(allowNull);
        if (!guid.Equals(Guid.Empty))
        {
          docNumber = doc.Number;
          return;
        }
      }

      docNumber = 0;
      guid = Guid.Empty;
    }

    /// <summary>
    /// Looks for the next failure inside the current document after the job's current index field,
    /// then from the first failure of each later document. The search does not wrap to the start. A
    /// current document that is no longer in the list gives IndexOf -1, so the scan starts at the
    /// first document.
    /// </summary>
    public void GetNextIndexingFailure(bool allowNull, out int docNumber, out Guid guid)
    {
      lock (m_DocumentsListLock)
      {
        if (this.CurrentDocument != null && this.OfJob.CurrentIndexField != null)
        {
          Guid guidFailure = this.CurrentDocument.GetNextIndexingFailureId(this.OfJob.CurrentIndexField.Id, allowNull);
          if (!guidFailure.Equals(Guid.Empty))
          {
            docNumber = this.CurrentDocument.Number;
            guid = guidFailure;
            return;
          }
        }

        int docPosition = (this.CurrentDocument != null) ? _documents.IndexOf(this.CurrentDocument) + 1 : 0;
        for (int i = docPosition; i < _documents.Count; i++)
        {
          Guid guidFailure = _documents[i].GetFirstIndexingFailureId(allowNull);
          if (!guidFailure.Equals(Guid.Empty))
          {
            docNumber = _documents[i].Number;
            guid = guidFailure;
            return;
          }
        }

        docNumber = 0;
        guid = Guid.Empty;
      }
    }

    /// <summary>
    /// Looks inside the current document before the current field, then walks earlier documents
    /// backwards, checking each with GetFirstIndexingFailureId.
    /// </summary>
    public void GetPreviousIndexingFailure(bool allowNull, out int docNumber, out Guid guid)
    {
      lock (m_DocumentsListLock)
      {
        if (this.CurrentDocument != null && this.OfJob.CurrentIndexField != null)
        {
          Guid guidFailure = this.CurrentDocument.GetPreviousIndexingFailureId(this.OfJob.CurrentIndexField.Id, allowNull);
          if (!guidFailure.Equals(Guid.Empty))
          {
            docNumber = this.CurrentDocument.Number;
            guid = guidFailure;
            return;
          }
        }

        int docPosition = (this.CurrentDocument != null) ? _documents.IndexOf(this.CurrentDocument) - 1 : 0;
        for (int i = docPosition; i >= 0; i--)
        {
          Guid guidFailure = _documents[i].GetFirstIndexingFailureId(allowNull);
          if (!guidFailure.Equals(Guid.Empty))
          {
            docNumber = _documents[i].Number;
            guid = guidFailure;
            return;
          }
        }

        docNumber = 0;
        guid = Guid.Empty;
      }
    }

    internal void RefreshInvalidImageCount()
    {
      int currentInvalidImageCount = 0;

      foreach (DiskDocument doc in this.Documents)
        currentInvalidImageCount += doc.GetInvalidImageCount();

      this.InvalidImageCount = currentInvalidImageCount;
    }

    /// <summary>
    /// Decides the side from the previous page of the same document. Example: pages on sheets 1, 1,
    /// 2 give front, back, front. Returns 0 on success and -1 when the page does not exist, leaving
    /// side as FrontSide.
    /// </summary>
    public int CalcPageSideInfo(int documentNumber, int pageNumber, out Galtarix.Eclipse.Toolkit.Pages.Page.Type side)
    {
      side = Galtarix.Eclipse.Toolkit.Pages.Page.Type.FrontSide;

      DiskPage currPage = GetPage(documentNumber, pageNumber);
      if (currPage == null)
        return -1;

      DiskPage prevPage = GetPage(documentNumber, pageNumber - 1);
      if (prevPage == null || prevPage.SheetNumber != currPage.SheetNumber)
        side = Galtarix.Eclipse.Toolkit.Pages.Page.Type.FrontSide;
      else
        side = Galtarix.Eclipse.Toolkit.Pages.Page.Type.BackSide;

      return 0;
    }

    public DiskPage GetPage(int docNumber, int pageNumber)
    {
      DiskDocument doc = GetDocument(docNumber);
      return doc != null ? doc.GetPage(pageNumber) : null;
    }

    /// <summary>
    /// Holds one entry, the current page's document number mapped to that page, or nothing when
    /// there is no current page.
    /// </summary>
    public SortedList<int, List<int>> CurrentDocumentAndPage()
    {
      SortedList<int, List<int>> currentPages = new SortedList<int, List<int>>();
      DiskPage currentPage = this.CurrentPage;

      if (currentPage != null)
        currentPages.Add(currentPage.OfDocument.Number, new List<int>(new int[] { currentPage.Number }));

      return currentPages;
    }

    public SortedList<int, List<int>> SelectedPages()
    {
      // For each selected document, returns the number of its selected pages.
      SortedList<int, List<int>> selPages = new SortedList<int, List<int>>();
      // Documents with no selected pages get no entry.
      foreach (DiskDocument doc in this.Documents)
      {
        List<int> selDocPages = doc.SelectedPages();
        if (selDocPages.Count > 0)
          selPages.Add(doc.Number, selDocPages);
      }

      return selPages;
    }

    public SortedList<int, List<int>> FirstPagesOfSelectedSheets()
    {
      // For each document, returns the first pages of its selected sheets.
      SortedList<int, List<int>> firstPages = new SortedList<int, List<int>>();
      foreach (DiskDocument doc in this.Documents)
      {
        List<int> docFirstPages = doc.FirstPagesOfSelectedSheets();
        if (docFirstPages.Count > 0)
          firstPages.Add(doc.Number, docFirstPages);
      }

      return firstPages;
    }

    public SortedList<int, List<int>> AllPages()
    {
      // For each document, returns the number of its pages.
      SortedList<int, List<int>> allPages = new SortedList<int, List<int>>();
      // Empty documents get no entry.
      foreach (DiskDocument doc in this.Documents)
      {
        List<int> docPages = doc.AllPages();
        if (docPages.Count > 0)
          allPages.Add(doc.Number, docPages);
      }

      return allPages;
    }

    /// <summary>
    /// Per document, the sheet numbers of its selected pages, each listed once in the order first
    /// met.
    /// </summary>
    public SortedList<int, List<int>> SelectedSheets()
    {
      SortedList<int, List<int>> selSheets = new SortedList<int, List<int>>();
      foreach (DiskDocument doc in this.Documents)
      {
        foreach (DiskPage page in doc.Pages)
        {
          if (page.PageInfo.Selected)
          {
            if (!selSheets.ContainsKey(doc.Number))
              selSheets.Add(doc.Number, new List<int>());
            if (!selSheets[doc.Number].Contains(page.SheetNumber))
              selSheets[doc.Number].Add(page.SheetNumber);
          }
        }
      }

      return selSheets;
    }

    /// <summary>
    /// Filters to the requested documents and sheets and groups page numbers as document to sheet
    /// to pages. Example: {1: [2]} for a document whose pages 3 and 4 are on sheet 2 gives {1: {2:
    /// [3, 4]}}.
    /// </summary>
    public SortedList<int, SortedList<int, List<int>>> PagesOfSheets(SortedList<int, List<int>> sheetNumbers)
    {
      SortedList<int, SortedList<int, List<int>>> pages = new SortedList<int, SortedList<int, List<int>>>();
      
      foreach (DiskDocument doc in this.Documents)
      {
        if (!sheetNumbers.ContainsKey(doc.Number)) 
          continue;

        foreach (DiskPage page in doc.Pages)
        {
          if (!sheetNumbers[doc.Number].Contains(page.SheetNumber)) 
            continue;

          if (!pages.ContainsKey(doc.Number))
            pages.Add(doc.Number, new SortedList<int, List<int>>());
          if (!pages[doc.Number].ContainsKey(page.SheetNumber))
            pages[doc.Number].Add(page.SheetNumber, new List<int>());

          pages[doc.Number][page.SheetNumber].Add(page.Number);
        }
      }

      return pages;
    }

    /// <summary>
    /// Moves pages from several documents to one position and returns what MovePagesBack needs to
    /// undo it. Capacity is checked only for pages coming from other documents. Source pages of the
    /// destination document at or before the target lower dest, so the position stays right after
    /// they are removed. Example: pages [2, 3] to 5 in one document make dest 3, and the result
    /// reports position 4.
    /// </summary>
    internal MovedPages MovePagesTo(MovingPages pages, out List<int> changedDocs)
    {
      int dest = pages.Destination.PageNumber;
      DiskDocument docDest = GetDocument(pages.Destination.DocumentNumber);

      if (docDest == null)
        throw ExceptionFactory.CreateException(DocumentExceptionEnum.Document_InvalidNumber_NotFound,
          new Dictionary<DocumentExceptionParamEnum, object> { { DocumentExceptionParamEnum.Document_Number, pages.Destination.DocumentNumber } });

      int extraDocPageCount = 0;
      foreach (KeyValuePair<int, List<int>> docPagePair in pages.Sources)
        extraDocPageCount += (docPagePair.Key != pages.Destination.DocumentNumber) ? docPagePair.Value.Count : 0;

      DiskDocument.ValidatePageCount(docDest.PageCount + extraDocPageCount);

      List<PageID> srcIDs = new List<PageID>();
      List<DiskPage> movedPages = new List<DiskPage>();

      changedDocs = new List<int>();
      int nSources = 0;
      foreach (KeyValuePair<int, List<int>> pageInfo in pages.Sources)
        if (GetDocument(pageInfo.Key) != null)
          nSources++;
      
      // Loop through all given documents and delete pages.
      foreach (KeyValuePair<int, List<int>> docPagePair in pages.Sources)
      {
        DiskDocument doc = GetDocument(docPagePair.Key);
        if (doc == null)
          continue;

        if (docPagePair.Key == pages.Destination.DocumentNumber)
        {
          bool contiguous = true;
          int cont = -1;
          foreach (int page in docPagePair.Value)
          {
            if (doc.GetPage(page) != null)
            {
              if (cont < 0)
                cont = page;
              else
              {
                if (cont + 1 != page)
                  contiguous = false;
                cont = page;
              }
              if (page <= pages.Destination.PageNumber)
                dest--;
            }
          }

          // If there is just one origin document matching the destination one with ascending contiguous pages and
          //  matching the destination position there's nothing to do.
          if (nSources == 1 && contiguous && dest + 1 == docPagePair.Value[0])
            return null;
        }

        changedDocs.Add(docPagePair.Key);
        // DeletePages deletes backwards to avoid conflicting positions.
        List<DiskPage> deletedPages = doc.DeletePages(docPagePair.Value);
        movedPages.AddRange(deletedPages);
        foreach (int p in docPagePair.Value)
        {
          srcIDs.Add(new PageID(docPagePair.Key, p));
        }
      }

      // Fetched again after the deletes, and added to changedDocs even when it was not a source,
      // since it receives the pages.
      docDest = GetDocument(pages.Destination.DocumentNumber);
      if (!changedDocs.Contains(pages.Destination.DocumentNumber))
        changedDocs.Add(pages.Destination.DocumentNumber);

      docDest.InsertPages(movedPages, dest);
      dest++;
      this.RecountSheet();

      MovedPages returnValue = new MovedPages(new PageID(pages.Destination.DocumentNumber, dest), srcIDs);
      return returnValue;
    }

    // Move back a list of moved pages to their initial places.
    internal void MovePagesBack(MovedPages pages, out List<int> changedDocs)
    {
      // Every destination document and the source document must exist. The count taken back from
      // the source is capped by the pages left there. Example: source page 4 in a 6-page document
      // with 3 destinations takes min(3, 3) = 3 pages. Each page gets its original number and
      // owner back and is undeleted in its document.
      changedDocs = new List<int>();

      foreach (PageID page in pages.Destinations)
      {
        DiskDocument doc = GetDocument(page.DocumentNumber);
        if (doc == null)
          throw ExceptionFactory.CreateException(DocumentExceptionEnum.Document_InvalidNumber_NotFound,
            new Dictionary<DocumentExceptionParamEnum, object> { { DocumentExceptionParamEnum.Document_Number, pages.Source.DocumentNumber } });
      }

      DiskDocument mainDoc = GetDocument(pages.Source.DocumentNumber);
      if (mainDoc == null)
        throw ExceptionFactory.CreateException(DocumentExceptionEnum.Document_InvalidNumber_NotFound,
          new Dictionary<DocumentExceptionParamEnum, object> { { DocumentExceptionParamEnum.Document_Number, pages.Source.DocumentNumber } });

      int count = Math.Min(mainDoc.PageCount - pages.Source.PageNumber + 1, pages.Destinations.Count);
      List<DiskPage> relocatedPages = mainDoc.DeletePages(pages.Source.PageNumber, count);

      // Delete back all destination pages in the opposite order of its initial insert.
      SortedList<int, List<DiskPage>> pagesByDocNumber = new SortedList<int, List<DiskPage>>();
      for (int i = 0; i < relocatedPages.Count; i++)
      {
        int docNumber = pages.Destinations[i].DocumentNumber;
        if (!pagesByDocNumber.ContainsKey(docNumber))
        {
          pagesByDocNumber.Add(docNumber, new List<DiskPage>());
          changedDocs.Add(docNumber);
        }
        relocatedPages[i].Number = pages.Destinations[i].PageNumber;
        pagesByDocNumber[docNumber].Add(relocatedPages[i]);
      }
      if (!changedDocs.Contains(pages.Source.DocumentNumber))
        changedDocs.Add(pages.Source.DocumentNumber);
      changedDocs.Sort();

      foreach (KeyValuePair<int, List<DiskPage>> pair in pagesByDocNumber)
      {
        DiskDocument doc = GetDocument(pair.Key);
        foreach (DiskPage page in pair.Value)
          page.OfDocument = doc;
        doc.UndeletePages(pair.Value);
      }

      this.RecountSheet();
    }

    internal SortedList<int, List<DiskPage>> CopyPages(SortedList<int, List<int>> pageIDs)
    {
      return CopyPages(null, pageIDs);
    }

    /// <summary>
    /// Copies are made by each listed document and returned per document without being inserted;
    /// unknown documents are skipped, and documents that yield no copies get no entry. A false
    /// callback result stops at the next document.
    /// </summary>
    internal SortedList<int, List<DiskPage>> CopyPages(JobsManager.ActionCallBack<ICallbackResult> actionCallBack, SortedList<int, List<int>> pageIDs)
    {
      WaitingDialogInfo waitingInfo = new WaitingDialogInfo(string.Empty, string.Empty, null, null, string.Empty, null, null, null);
      
      SortedList<int, List<DiskPage>> copiedPages = new SortedList<int, List<DiskPage>>();
      foreach (KeyValuePair<int, List<int>> pair in pageIDs)
      {
        DiskDocument doc = GetDocument(pair.Key);
        if (doc != null)
        {
          waitingInfo.TotalTasksProcessed = waitingInfo.TotalTasksProcessed == null
                                              ? 1
                                              : waitingInfo.TotalTasksProcessed + 1;
          waitingInfo.TotalItemsProcessedOfCurrentTask = 0;
          if (actionCallBack != null && !actionCallBack.Invoke(waitingInfo))
            break;

          List<DiskPage> pages = doc.CopyPages(actionCallBack, pair.Value);
          if (pages.Count > 0)
            copiedPages.Add(pair.Key, pages);
        }
      }

      return copiedPages;
    }

    /// <summary>
    /// Counters are lowered for the pages the document reports as deleted, and the selected page
    /// count drops for each selected one. Unknown documents are skipped. The result is the input
    /// UndeletePages expects.
    /// </summary>
    internal SortedList<int, List<DiskPage>> DeletePages(SortedList<int, List<int>> pageIDs, bool isManualDelete)
    {
      SortedList<int, List<DiskPage>> deletedPages = new SortedList<int, List<DiskPage>>();

      foreach (KeyValuePair<int, List<int>> pair in pageIDs)
      {
        DiskDocument doc = GetDocument(pair.Key);
        if (doc != null)
        {
          List<DiskPage> pages = doc.DeletePages(pair.Value);
          foreach (DiskPage page in pages)
          {
            RecountPagesBeforeDelete(page);
          }
          if (isManualDelete)
          {
            ManuallyDeletedPagesCount += pair.Value.Count;
          }

          foreach (DiskPage p in pages)
          {
            if (p.PageInfo.Selected)
              SelectedPageCount--;
          }
          if (pages.Count > 0)
            deletedPages.Add(pair.Key, pages);
        }
      }

      this.RecountSheet();

      return deletedPages;
    }

    /// <summary>
    /// Unlike DeletePages, a missing document throws NotFound. Earlier documents may already have
    /// been restored and counted when that happens.
    /// </summary>
    internal List<int> UndeletePages(SortedList<int, List<DiskPage>> pages, bool isManualDelete)
    {
      List<int> undeletedDocNumbers = new List<int>();

      foreach (KeyValuePair<int, List<DiskPage>> pair in pages)
      {
        DiskDocument doc = GetDocument(pair.Key);
        if (doc == null)
          throw ExceptionFactory.CreateException(DocumentExceptionEnum.Document_InvalidNumber_NotFound,
            new Dictionary<DocumentExceptionParamEnum, object> { { DocumentExceptionParamEnum.Document_Number, pair.Key } });

        doc.UndeletePages(pair.Value);

        foreach (DiskPage page in pair.Value)
        {
          RecountPagesAfterInsert(page);
        }
        if (isManualDelete)
        {
          ManuallyDeletedPagesCount -= pair.Value.Count;
        }

        foreach (DiskPage p in pair.Value)
        {
          if (p.PageInfo.Selected)
            SelectedPageCount++;
        }

        undeletedDocNumbers.Add(pair.Key);
      }

      this.RecountSheet();

      return undeletedDocNumbers;
    }

    /// <summary>
    /// Same progress and cancel pattern as CopyPages; only documents that report swapped sheets
    /// appear in the result.
    /// </summary>
    internal SortedList<int, List<int>> SwapPageSides(JobsManager.ActionCallBack<ICallbackResult> actionCallBack, SortedList<int, List<int>> sheets)
    {
      WaitingDialogInfo waitingInfo = new WaitingDialogInfo(string.Empty, string.Empty, null, null, string.Empty, null, null, null);

      SortedList<int, List<int>> swappedSheets = new SortedList<int, List<int>>();

      foreach (KeyValuePair<int, List<int>> pair in sheets)
      {
        DiskDocument doc = GetDocument(pair.Key);
        if (doc != null)
        {
          waitingInfo.TotalTasksProcessed = waitingInfo.TotalTasksProcessed == null
                                              ? 1
                                              : waitingInfo.TotalTasksProcessed + 1;
          waitingInfo.TotalItemsProcessedOfCurrentTask = 0;
          if (actionCallBack != null && !actionCallBack.Invoke(waitingInfo))
            break;

          List<int> swapped = doc.SwapPageSides(actionCallBack, pair.Value);
          if (swapped.Count > 0)
            swappedSheets.Add(pair.Key, swapped);
        }
      }

      return swappedSheets;
    }
    
    internal SortedList<int, List<int>> SwapPageSides(SortedList<int, List<int>> sheets)
    {
      return SwapPageSides(null, sheets);
    }

    /// <summary>
    /// The angle is passed to each document unchanged; documents that report no rotated pages are
    /// left out of the result.
    /// </summary>
    internal SortedList<int, List<int>> RotatePages(JobsManager.ActionCallBack<ICallbackResult> actionCallBack, SortedList<int, List<int>> pages, EclipseScanManagement.CorrectionsSettingsID rotateAngle)
    {
      WaitingDialogInfo waitingInfo = new WaitingDialogInfo(string.Empty, string.Empty, null, null, string.Empty, null, null, null);
      
      SortedList<int, List<int>> rotatedPages = new SortedList<int, List<int>>();

      foreach (KeyValuePair<int, List<int>> pair in pages)
      {
        DiskDocument doc = GetDocument(pair.Key);
        if (doc != null)
        {
          waitingInfo.TotalTasksProcessed = waitingInfo.TotalTasksProcessed == null
                                              ? 1
                                              : waitingInfo.TotalTasksProcessed + 1;
          waitingInfo.TotalItemsProcessedOfCurrentTask = 0;
          if (actionCallBack != null && !actionCallBack.Invoke(waitingInfo))
            break;

          List<int> rotated = doc.RotatePages(actionCallBack, pair.Value, rotateAngle);
          if (rotated.Count > 0)
            rotatedPages.Add(pair.Key, rotated);
        }
      }

      return rotatedPages;
    }
    
    /// <summary>
    /// Each page carries its own correction data, and the per-document result pairs are returned
    /// grouped by document number.
    /// </summary>
    internal SortedList<int, List<KeyValuePair<int, EclipseScanManagement.VrsCorrectionData>>> AutoRotatePages(JobsManager.ActionCallBack<ICallbackResult> actionCallBack, SortedList<int, List<KeyValuePair<int, EclipseScanManagement.VrsCorrectionData>>> pages)
    {
      WaitingDialogInfo waitingInfo = new WaitingDialogInfo(string.Empty, string.Empty, null, null, string.Empty, null, null, null);

      SortedList<int, List<KeyValuePair<int, EclipseScanManagement.VrsCorrectionData>>> rotatedPages = new SortedList<int, List<KeyValuePair<int, EclipseScanManagement.VrsCorrectionData>>>();

      foreach (KeyValuePair<int, List<KeyValuePair<int, EclipseScanManagement.VrsCorrectionData>>> pair in pages)
      {
        DiskDocument doc = GetDocument(pair.Key);
        if (doc != null)
        {
          waitingInfo.TotalTasksProcessed = waitingInfo.TotalTasksProcessed == null
                                              ? 1
                                              : waitingInfo.TotalTasksProcessed + 1;
          waitingInfo.TotalItemsProcessedOfCurrentTask = 0;
          if (actionCallBack != null && !actionCallBack.Invoke(waitingInfo))
            break;

          List<KeyValuePair<int, EclipseScanManagement.VrsCorrectionData>> rotated = doc.AutoRotatePages(actionCallBack, pair.Value);
          if (rotated.Count > 0)
            rotatedPages.Add(pair.Key, rotated);
        }
      }
      
      return rotatedPages;
    }

    /// <summary>
    /// Union of the colour modes each page allows, without repeats, in the order first seen;
    /// unknown documents contribute nothing.
    /// </summary>
    internal List<ColorMode> GetAvailableColors(SortedList<int, List<int>> pages)
    {
      List<ColorMode> availColors = new List<ColorMode>();

      foreach (KeyValuePair<int, List<int>> pageInfo in pages)
      {
        DiskDocument doc = GetDocument(pageInfo.Key);
        if (doc != null)
        {
          foreach (int page in pageInfo.Value)
          {
            List<ColorMode> docAvailColors = doc.GetAvailableColors(page);
            foreach (ColorMode c in docAvailColors)
            {
              if (!availColors.Contains(c))
                availColors.Add(c);
            }
          }
        }
      }

      return availColors;
    }

    /// <summary>
    /// Returns the one output colour shared by all listed pages, ignoring pages that report None.
    /// Example: Color, Color and None give Color; Color and BW give None; no pages give None.
    /// </summary>
    internal ColorMode GetSelectedColor(SortedList<int, List<int>> pages)
    {
      List<ColorMode> outputColors = new List<ColorMode>();

      foreach (KeyValuePair<int, List<int>> pageInfo in pages)
      {
        DiskDocument doc = GetDocument(pageInfo.Key);
        if (doc != null)
        {
          foreach (int page in pageInfo.Value)
          {
            ColorMode color = doc.GetSelectedColor(page);
            if (color != ColorMode.None)
              outputColors.Add(color);
          }
        }
      }

      bool hasSameOutputColor = true;
      ColorMode pageColor = ColorMode.None;
      if (outputColors.Count > 0)
      {
        pageColor = outputColors[0];
        foreach (ColorMode color in outputColors)
        {
          if (color != pageColor)
          {
            hasSameOutputColor = false;
            break;
          }
        }
      }
      if (hasSameOutputColor)
        return pageColor;
      return ColorMode.None;
    }
    
    internal SortedList<ColorMode, SortedList<int, List<int>>> SetOutputColor( SortedList<int, List<int>> pages, ColorMode newColorMode)
    {
      return SetOutputColor(null, pages, newColorMode);
    }

    /// <summary>
    /// Each document's result, grouped by colour mode, is regrouped as colour mode to document to
    /// pages; a document is recorded once per colour mode.
    /// </summary>
    internal SortedList<ColorMode, SortedList<int, List<int>>> SetOutputColor(JobsManager.ActionCallBack<ICallbackResult> actionCallBack, SortedList<int, List<int>> pages, ColorMode newColorMode)
    {
      WaitingDialogInfo waitingInfo = new WaitingDialogInfo(string.Empty, string.Empty, null, null, string.Empty, null, null, null);

      SortedList<ColorMode, SortedList<int, List<int>>> changedPagesByColorMode = new SortedList<ColorMode,SortedList<int,List<int>>>();

      foreach (KeyValuePair<int, List<int>> pair in pages)
      {
        DiskDocument doc = GetDocument(pair.Key);
        if (doc != null)
        {
          waitingInfo.TotalTasksProcessed = waitingInfo.TotalTasksProcessed == null
                                              ? 1
                                              : waitingInfo.TotalTasksProcessed + 1;
          waitingInfo.TotalItemsProcessedOfCurrentTask = 0;
          if (actionCallBack != null && !actionCallBack.Invoke(waitingInfo))
            break;

          SortedList<ColorMode, List<int>> changedPages = doc.SetOutputColor(actionCallBack, pair.Value, newColorMode);

          if (changedPages.Count > 0)
          {
            foreach (KeyValuePair<ColorMode, List<int>> colorPagesPair in changedPages)
            {
              if (!changedPagesByColorMode.ContainsKey(colorPagesPair.Key))
                changedPagesByColorMode.Add(colorPagesPair.Key, new SortedList<int, List<int>>());
              if (!changedPagesByColorMode[colorPagesPair.Key].ContainsKey(pair.Key))
                changedPagesByColorMode[colorPagesPair.Key].Add(pair.Key, colorPagesPair.Value);
            }
          }
        }
      }

      return changedPagesByColorMode;
    }

    /// <summary>
    /// False when the document is unknown, otherwise whatever the document reports.
    /// </summary>
    internal bool RefreshPageThumbnail(PageID page)
    {
      DiskDocument doc = this.GetDocument(page.DocumentNumber);
      return (doc != null && doc.RefreshPageThumbnail(page.PageNumber));
    }

    internal void RefreshAllThumbnails()
    {
      foreach (DiskDocument doc in this.Documents)
        doc.RefreshAllThumbnails();
    }

    public Bitmap GetThumbnail(PageID page, int /*ThumbnailSize*/ thumbnailSize)
    {
      DiskDocument doc = this.GetDocument(page.DocumentNumber);
      return doc != null ? doc.GetThumbnail(page.PageNumber, thumbnailSize) : null;
    }

    /// <summary>
    /// The counter moves by the number of pages the document says actually changed, so reselecting
    /// selected pages leaves it alone.
    /// </summary>
    internal void SelectPages(SortedList<int, List<int>> pages, bool select)
    {
      foreach (KeyValuePair<int, List<int>> pair in pages)
      {
        DiskDocument doc = this.GetDocument(pair.Key);
        if (doc != null)
        {
          int numSel = doc.SelectPages(pair.Value, select);
          SelectedPageCount += select ? numSel : -numSel;
        }
      }
    }
    
    /// <summary>
    /// Every page a document returns is added to SelectedPageCount; the returned map lists only
    /// documents that returned pages.
    /// </summary>
    internal SortedList<int, List<int>> SelectWholeSheets()
    {
      SortedList<int, List<int>> selectedPages = new SortedList<int, List<int>>();

      foreach (DiskDocument doc in this.Documents)
      {
        List<int> docSelectedPages = doc.SelectWholeSheets();
        SelectedPageCount += docSelectedPages.Count;

        if (docSelectedPages.Count > 0)
          selectedPages.Add(doc.Number, docSelectedPages);
      }

      return selectedPages;
    }

    /// <summary>
    /// The counter is set to the header page count rather than summed from the documents.
    /// </summary>
    internal void SelectAllPages(bool select)
    {
      foreach (DiskDocument doc in this.Documents)
        doc.SelectAllPages(select);
      
      this.SelectedPageCount = select ? this.Header.PageCount : 0;
    }

    public int CalculatePagesCountToBeExported()
    {
      // Comput number of pages in all documents
      int pagesToExport = this.PageCount;

      // If "do not export the 1st page" option is believed, reduce the page count for
      // each document based on the _calculated_ number of sheets in it

      // Skip this processing if the option is off
      if (!this.OfJob.Profile.DeleteFirstPageWhenReleasing)
        return pagesToExport;

      // Otherwise, iterate through every document that has any pages and see if we can spot a "sheet"
      // In this case the number of duplexed pages stored on disk will be smaller that
      // number of pages to be exported

      foreach (DiskDocument doc in this.Documents)
      {
        if (doc.PageCount <= 0)
          // empty documents don't count
          continue;

        SortedList<int, List<int>> pages = new SortedList<int, List<int>>();
        // Example: a duplex document with pages on sheets 1, 1, 2, 2 has 2 pages on its first
        // sheet, so 2 are subtracted; a document with one page per sheet loses 1.
        pages.Add(doc.Number, new List<int>(new int[] { doc.Pages[0].SheetNumber }));

        //correct our pagesToExport for this document
        SortedList<int, SortedList<int, List<int>>> pagesWithSameSheetNumber = this.PagesOfSheets(pages);
        pagesToExport -= pagesWithSameSheetNumber[doc.Number][doc.Pages[0].SheetNumber].Count;
      }

      return pagesToExport;
    }

    #endregion

    #region IStreamableValue Members

    public int ClassVersion
    {
      get { return 3; }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Used by LoadBatchHeader; leaves the default header and profile, an empty path and no job
    /// until the caller sets them.
    /// </summary>
    public DiskBatch()
    {
    }
    #endregion

    #region Properties

    /// <summary>
    /// A new stream from the profile; Save and SaveWithoutThumbnails dispose it after writing.
    /// </summary>
    public Stream ProfileData
    {
      get { return this.Profile.ProfileData; }
    }

    /// <summary>
    /// Built under the list lock so the document list cannot change while page infos are refreshed
    /// and serialized; the caller disposes the stream.
    /// </summary>
    public Stream DocumentsProfileData
    {
      get
      {
        lock (m_DocumentsListLock)
        {
          DocumentList dlDocumentList = new DocumentList(GetDocumentsInfo(_documents));

          return dlDocumentList.DocumentsProfileData;
        }
      }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Set by the CollectionChanged handler and cleared through Changed.
    /// </summary>
    private bool _documentsCollectionChanged;
    /// <summary>
    /// Set by the corrections handlers after a corrected page image is saved.
    /// </summary>
    private bool _pageCorrected;
    private bool _ignoreBatchSizeWarningLevel;
    private bool _ignoreBatchSizeStopLevel;

    /// <summary>
    /// True when the document list changed, a page was corrected, or any document's page collection
    /// changed; the setter writes one value to all of these flags, including each document's.
    /// </summary>
    public bool Changed
    {
      get
      {
        bool pagesCollectionChanged = false;

        if (this.Documents != null)
          foreach (DiskDocument doc in this.Documents)
            if (doc.PagesCollectionChanged)
            {
              pagesCollectionChanged = true;
              break;
            }

        return pagesCollectionChanged || _documentsCollectionChanged || _pageCorrected;
      }
      set
      {
        _pageCorrected = value;
        _documentsCollectionChanged = value;
        if (this.Documents != null)
          foreach (DiskDocument doc in this.Documents)
            doc.PagesCollectionChanged = value;
      }
    }

    /// <summary>
    /// Replaces the whole list with documents built from the deserialized infos. When events are
    /// wanted the handler is taken off the old list and put on the new one. Load passes true, so
    /// its copy gets no handlers at all.
    /// </summary>
    private void SetDocuments(ObservableList<DocumentInfo> docs, bool ignoreRegisterEvents)
    {
      lock (m_DocumentsListLock)
      {
        if(!ignoreRegisterEvents)
          UnregisterBatchChangedEvents(false);
        
        ObservableList<DiskDocument> diskDocs = new ObservableList<DiskDocument>();
        foreach (DocumentInfo doc in docs)
          diskDocs.Add(new DiskDocument(this, doc));
        _documents = diskDocs;

        if (!ignoreRegisterEvents)
          RegisterBatchChangedEvents();
      }
    }

    /// <summary>
    /// Attaches the list handler and both corrections managers' PageCorrected handlers. If the
    /// first corrections call throws, the second handler is not attached.
    /// </summary>
    private void RegisterBatchChangedEvents()
    {
      if (_documents != null)
        _documents.CollectionChanged += _documents_CollectionChanged;
      try
      {
        ((EclipseScanManagement.ECorrectionsManager)EclipseScanManagement.EclipseScanManager.GetInstance().EBackgroundCorrectionsManager).VrsImageManager.PageCorrected += EBackgroundCorrectionsManager_VrsImageManager_PageCorrected;
        EclipseScanManagement.EclipseScanManager.GetInstance().ECorrectionsManager.VrsImageManager.PageCorrected += ECorrectionsManager_VrsImageManager_PageCorrected;
      }
      catch{} // we've seen System.EntryPointNotFoundException when no scanner software  installed
    }

    /// <summary>
    /// bDisposing true comes from the finalizer and detaches only the list handler; otherwise both
    /// PageCorrected handlers are removed too, with failures ignored.
    /// </summary>
    private void UnregisterBatchChangedEvents(bool bDisposing)
    {
      if (_documents != null)
        _documents.CollectionChanged -= _documents_CollectionChanged;
      if (!bDisposing)
      {
        try
        {
          ((EclipseScanManagement.ECorrectionsManager)EclipseScanManagement.EclipseScanManager.GetInstance().EBackgroundCorrectionsManager).VrsImageManager.PageCorrected -= EBackgroundCorrectionsManager_VrsImageManager_PageCorrected;
          EclipseScanManagement.EclipseScanManager.GetInstance().ECorrectionsManager.VrsImageManager.PageCorrected -= ECorrectionsManager_VrsImageManager_PageCorrected;
        }
        catch { } // we've seen System.EntryPointNotFoundException when no scanner software  installed
      }
    }

    /// <summary>
    /// Runs under the page's own sync root. It marks the batch changed and stores the corrected
    /// output image file in disk storage under this batch, using the file's name.
    /// </summary>
    private void EBackgroundCorrectionsManager_VrsImageManager_PageCorrected(object sender, PageArgs e)
    {
      lock (DiskPage.GetSyncRoot(e.Page))
      {
        _pageCorrected = true;
        string file = e.Page.OutputImage.Filename;
        Storage.GetImage(StorageMode.Disk).SavePageImage(file,
          this.Header.JobName, this.BatchPath, Path.GetFileName(file),
          true, PageMetaData.ImageInfo);
      }
    }

    /// <summary>
    /// Same handling as the background manager's handler, for corrections made through the
    /// foreground manager.
    /// </summary>
    private void ECorrectionsManager_VrsImageManager_PageCorrected(object sender, PageArgs e)
    {
      lock (DiskPage.GetSyncRoot(e.Page))
      {
        _pageCorrected = true;
        string file = e.Page.OutputImage.Filename;
        Storage.GetImage(StorageMode.Disk).SavePageImage(file,
          this.Header.JobName, this.BatchPath, Path.GetFileName(file),
          true, PageMetaData.ImageInfo);
      }
    }

    private void _documents_CollectionChanged(object sender, EventArgs e)
    {
      _documentsCollectionChanged = true;
    }
    #endregion

    #region Galtarix.EclipseModule.Batch

    /// <summary>
    /// Reports the job name; without a job it logs at Info level and returns an empty string.
    /// </summary>
    string Galtarix.EclipseModule.Batch.ClassName
    {
      get
      {
        if (OfJob != null)
          return OfJob.Name;

        LogManager.GetInstance().Log(this, "OfJob is NULL", LogLevel2.Info);
        return string.Empty;
      }
    }

    /// <summary>
    /// The value comes straight from the header's creation time.
    /// </summary>
    System.DateTime Galtarix.EclipseModule.Batch.CreateTime
    {
      get
      {
        string sDateFormat =
          System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern;
        string sTimeFormat =
          System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.LongTimePattern;
        return this.CreationDateTime;
      }
    }

    /// <summary>
    /// The header's LastWriteTime, which Save and SaveWithoutThumbnails stamp before writing.
    /// </summary>
    System.DateTime Galtarix.EclipseModule.Batch.PublishTime
    {
      get
      {
        string sDateFormat =
          System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern;
        string sTimeFormat =
          System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.LongTimePattern;
        return this.Header.LastWriteTime;
      }
    }

    string Galtarix.EclipseModule.Batch.Name
    {
      get { return Name ; }
    }

    /// <summary>
    /// This and every remaining member of the module Batch interface throw a plain Exception with
    /// "Not supported." on any access.
    /// </summary>
    Galtarix.EclipseModule.Page Galtarix.EclipseModule.Batch.ActiveLoosePage
    {
      get { throw new Exception("Not supported.");}
    }

    object Galtarix.EclipseModule.Batch.BatchClass
    {
      get { throw new Exception("Not supported.");}
    }

    object Galtarix.EclipseModule.Batch.BatchFields
    {
      get { throw new Exception("Not supported.");}
    }

    int Galtarix.EclipseModule.Batch.ClassID
    {
      get { throw new Exception("Not supported.");}
    }

    object Galtarix.EclipseModule.Batch.DocumentClasses
    {
      get { throw new Exception("Not supported.");}
    }

    int Galtarix.EclipseModule.Batch.DocumentCount
    {
      get { throw new Exception("Not supported.");}
    }
    object Galtarix.EclipseModule.Batch.Documents
    {
      get { throw new Exception("Not supported.");}
    }
    object Galtarix.EclipseModule.Batch.ExpectedBatchTotals
    {
      get { throw new Exception("Not supported.");}
    }
    int Galtarix.EclipseModule.Batch.ExternalID
    {
      get { throw new Exception("Not supported.");}
    }
    object Galtarix.EclipseModule.Batch.FolderClasses
    {
      get { throw new Exception("Not supported.");}
    }
    int Galtarix.EclipseModule.Batch.FolderCount
    {
      get { throw new Exception("Not supported.");}
    }
    object Galtarix.EclipseModule.Batch.Folders
    {
      get { throw new Exception("Not supported.");}
    }
    object Galtarix.EclipseModule.Batch.FormTypes
    {
      get { throw new Exception("Not supported.");}
    }
    int Galtarix.EclipseModule.Batch.LoosePageCount
    {
      get { throw new Exception("Not supported.");}
    }
    object Galtarix.EclipseModule.Batch.LoosePages
    {
      get { throw new Exception("Not supported.");}
    }
    string Galtarix.EclipseModule.Batch.RowSeparator
    {
      get { throw new Exception("Not supported.");}
    }
    bool Galtarix.EclipseModule.Batch.SupportsAutomaticSeparationAndFormID
    {
      get { throw new Exception("Not supported.");}
    }
    bool Galtarix.EclipseModule.Batch.SupportsSingleDocProcessing
    {
      get { throw new Exception("Not supported.");}
    }
    Galtarix.EclipseModule.Document Galtarix.EclipseModule.Batch.CreateDocument(ref Galtarix.EclipseModule.Document oNextDocument)
    {
      throw new Exception("Not supported.");
    }
    object Galtarix.EclipseModule.Batch.CreateFolder()
    {
      throw new Exception("Not supported.");
    }
    void Galtarix.EclipseModule.Batch.DeleteDocument(ref Galtarix.EclipseModule.Document oDocument)
    {
      throw new Exception("Not supported.");
    }
    void Galtarix.EclipseModule.Batch.DeleteFolder(ref object oFolder)
    {
      throw new Exception("Not supported.");
    }
    void Galtarix.EclipseModule.Batch.DeletePage(ref Galtarix.EclipseModule.Page oPage)
    {
      throw new Exception("Not supported.");
    }
    Galtarix.EclipseModule.Document Galtarix.EclipseModule.Batch.ActiveDocument
    {
      get { throw new Exception("Not supported."); }
      set { throw new Exception("Not supported."); }
    }
    object Galtarix.EclipseModule.Batch.ActiveFolder
    {
      get { throw new Exception("Not supported."); }
      set { throw new Exception("Not supported."); }
    }
    Galtarix.EclipseModule.IndexField Galtarix.EclipseModule.Batch.ActiveIndexField
    {
      get { throw new Exception("Not supported."); }
      set { throw new Exception("Not supported."); }
    }
    Galtarix.EclipseModule.Page Galtarix.EclipseModule.Batch.ActivePage
    {
      get { throw new Exception("Not supported."); }
      set { throw new Exception("Not supported."); }
    }
    bool Galtarix.EclipseModule.Batch.AutomaticSeparationAndFormID
    {
      get { throw new Exception("Not supported."); }
      set { throw new Exception("Not supported."); }
    }
    int Galtarix.EclipseModule.Batch.BatchEndorsingNumber
    {
      get { throw new Exception("Not supported."); }
      set { throw new Exception("Not supported."); }
    }
    string Galtarix.EclipseModule.Batch.CustomStorageString(ref string strName)
    {
      throw new Exception("Not supported.");
    }
    string Galtarix.EclipseModule.Batch.Description
    {
      get { throw new Exception("Not supported."); }
      set { throw new Exception("Not supported."); }
    }
    int Galtarix.EclipseModule.Batch.DocumentsPerBatch
    {
      get { throw new Exception("Not supported."); }
      set { throw new Exception("Not supported."); }
    }
    int Galtarix.EclipseModule.Batch.PagesPerBatch
    {
      get { throw new Exception("Not supported."); }
      set { throw new Exception("Not supported."); }
    }
    int Galtarix.EclipseModule.Batch.PagesPerDoc
    {
      get { throw new Exception("Not supported."); }
      set { throw new Exception("Not supported."); }
    }
    int Galtarix.EclipseModule.Batch.Priority
    {
      get { throw new Exception("Not supported."); }
      set { throw new Exception("Not supported."); }
    }
    bool Galtarix.EclipseModule.Batch.SingleDocProcessing
    {
      get { throw new Exception("Not supported."); }
      set { throw new Exception("Not supported."); }
    }
    object Galtarix.EclipseModule.Batch.ImportFile(string strFileName)
    {
      throw new Exception("Not supported.");
    }
    void Galtarix.EclipseModule.Batch.SetReserved01(short nValue)
    {
      throw new Exception("Not supported.");
    }

    /// <summary>
    /// Returns null so that the remoted instance is never released by a lease.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "<Pending>")]
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "<Pending>")]
    [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase", Justification = "<Pending>")]
    public override object InitializeLifetimeService()
    {
	  return null;
    }

      #endregion

  }  // DiskBatch
}
