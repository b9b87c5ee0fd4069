/*
 * Handles batch export, page image upkeep, sticky index values, and document navigation, selection
 * and creation for the jobs manager. IsBatchReadyToBeExported checks a batch before export. Both
 * BeginExport and AutoExport lead to ExportBatch: BeginExport runs Export on a worker through an
 * asynchronous delegate, and AutoExport locks the next pending batch itself. ExportBatch either
 * releases through ReleaseManager right away or queues a background export there, and
 * EndExportCallBack may then create a new batch on the UI thread. The scanning helpers split
 * scanned sheets into documents and record their undo actions in _scannedItems. New documents take
 * sticky values from the previous document and register CreateDocumentAction entries with the undo
 * manager.
 */
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement.KCECRelease;
using Galtarix.Eclipse.JobsManagement.Properties;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Tools;
using Galtarix.EclipseModule;
using Galtarix.VRS.UI.Common.Tools;
using IUndoableManager = Galtarix.Eclipse.Tools.IUndoableManager;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;

namespace Galtarix.Eclipse.JobsManagement
{
    public partial class JobsManager :  IUndoableManager
    {
        /// <summary>
        /// Checks if the given batch is ready to be exported.  Throws an exception if the batch cannot be exported.
        /// </summary>
        public static void IsBatchReadyToBeExported(DiskBatch theBatch, DiskJob ofJob, Galtarix.Eclipse.Toolkit.EclipseLicenseLevel licenseLevel)
        {
            // The checks run in a fixed order: null batch, demo limits, zero pages, invalid index
            // data, then release script availability. The first check that fails decides which
            // exception the caller sees.
            if (theBatch == null)
                throw ExceptionFactory.CreateException(BatchExceptionEnum.BatchCannotBeNull);

            // Only the Demo license level is limited. Going over either limit is enough to fail. A
            // batch one document over the document limit fails even when its page count is within
            // the page limit.
            if (licenseLevel == EclipseLicenseLevel.Demo)
            {
                if (theBatch.DocumentCount > MaximumDemoDocuments ||
                    theBatch.PageCount > MaximumDemoPages)
                {
                    throw ExceptionFactory.CreateException(BatchExceptionEnum.ExceedsMaxLimit, new Dictionary<BatchExceptionParamEnum, object> {
                        { BatchExceptionParamEnum.BatchLimitDocument, MaximumDemoDocuments },
                        { BatchExceptionParamEnum.BatchLimitPage, MaximumDemoPages }});
                }
            }

            if (theBatch.PageCount == 0)
            {
                throw ExceptionFactory.CreateException(BatchExceptionEnum.BatchHasZeroPages); ;
            }

            int firstInvalidDocNumber;
            Guid invalidDocIndexFieldId;
            // The range flag is passed as true. The batch counts as invalid when either out value
            // is set, a non-zero document number or a non-empty field id, so one of them alone
            // triggers the exception.
            theBatch.GetFirstIndexingFailureForExport(true /*ofRange*/,
                out firstInvalidDocNumber, out invalidDocIndexFieldId);

            /* If any of batch's doc is not valid, throw a specific exception... */
            if ((firstInvalidDocNumber != 0) ||
                (!invalidDocIndexFieldId.Equals(Guid.Empty)))
            {
                throw ExceptionFactory.CreateException(BatchExceptionEnum.CannotReleaseInvalidBatch);
            }// END IF

            // KCEC release scripts are checked only through the registration manager, and the
            // method returns early so the assembly scan below is skipped. ofJob and its Profile
            // are dereferenced here, so they must be non-null.
            if (IsReleaseScriptKCEC(ofJob.Profile.CurrentReleaseScriptId))
            {
                if (!KCECRegManager.Instance.IsAvailable(ofJob.Profile.CurrentReleaseScriptId))
                {
                    throw ExceptionFactory.CreateException(ReleaseExceptionEnum.NotAvailableReleaseScript);
                }
                return;
            }

            // Other scripts are found by loading every release script assembly on each call and
            // taking the first one whose Id matches the job's current release script id.
            IReleaseScript releaseScript = null;
            List<IReleaseScript> listAllReleaseScripts = LoadReleaseScriptsAssemblies();
            foreach (IReleaseScript rs in listAllReleaseScripts)
            {
                if (rs.Id.Equals(ofJob.Profile.CurrentReleaseScriptId))
                {
                    releaseScript = rs;
                    break;
                }
            }

            if (releaseScript == null)
            {
                throw ExceptionFactory.CreateException(ReleaseExceptionEnum.NotAvailableReleaseScript);
            }
        }

        /// <summary>
        /// Each job name from disk storage is loaded with DiskJob.Load. A job that throws while
        /// loading is logged as a warning and left out, so the returned read-only list can be
        /// shorter than the list of names.
        /// </summary>
        public static ReadOnlyCollection<DiskJob> GetJobsList()
        {
            List<DiskJob> listJob = new List<DiskJob>();

            List<string> jobNames = Storage.GetJob(StorageMode.Disk).GetJobNames(false);

            foreach (string jobName in jobNames)
            {
                try
                {
                    listJob.Add(DiskJob.Load(jobName, false, null, true));
                }
                catch (Exception e)
                {
                    LogManager.GetInstance().Log(null, e, LogLevel2.Warning);
                    continue;
                }
            }
            return listJob.AsReadOnly();
        }

        /// <summary>
        /// Runs only when the app is not in AppAndKfs mode and the role is Exporter; otherwise it
        /// returns null with no work done. A failure in either stage, finding the batch or
        /// exporting it, is logged rather than thrown. The returned header is the one found, even
        /// if its export later failed.
        /// </summary>
        public BatchHeader AutoExport(bool inAllJobs)
        {
            BatchHeader header = null;

            if (Storage.AppMode == AppMode.AppAndKfs || AppSettingsManager.GetInstance().RoleType != RoleType.Exporter)
            {
                return header;
            }

            try
            {
                List<BatchHeaderState> states = new List<BatchHeaderState>();
                states.Add(BatchHeaderState.PendingExport);

                // An empty job name is passed when inAllJobs is set or no job is current. Lock is
                // requested so the found batch is held for this exporter. The license level falls
                // back to Unknown when no license manager exists.
                FindNextBatchOptions options = new FindNextBatchOptions
                {
                    JobName = (!inAllJobs && (CurrentJob != null)) ? CurrentJob.Name : string.Empty,
                    AllUsers = AppSettingsManager.GetInstance().AllUsers,
                    States = states,
                    Lock = true,
                    LicenseLevel = ToolkitManager.TheLicenseManager != null ? ToolkitManager.GetLicenseLevel(false) : EclipseLicenseLevel.Unknown
                };

                header = NextBatchWorkflow(options);
            }
            catch (Exception e)
            {
                LogManager.GetInstance().Log(this, e, LogLevel2.Error);
            }

            if (header != null)
            {
                try
                {
                    ExportDataItem item = new ExportDataItem(header.JobName, header.BatchName);
                    DiskJob job = GetJob(item.JobName, true);
                    // When the job is not cached or does not contain the batch, the job is
                    // reloaded from disk and the batch header is attached from its batch path.
                    // _jobs is then replaced by a list holding only this job.
                    if (job == null || !job.BatchExists(header.BatchName))
                    {
                        job = DiskJob.Load(item.JobName, false, null, true);
                        string jobBatchesPath = Paths.JobBatchesPath(job.Header.JobsBatchesPath, job.Name);
                        string batchPath = Paths.GetBatchPath(jobBatchesPath, header.BatchName);
                        DiskBatch batch = DiskBatch.LoadBatchHeader(job, header, batchPath);
                        job.AddBatch(batch);
                        _jobs = new List<DiskJob>() { job };
                    }
                    // The job's export settings are copied into the item first, and then the type
                    // is forced to AutoExport. Because of this, ConfirmExport throws instead of
                    // opening a dialog.
                    item.UpdateItemWithJobExportSettings(job);
                    item.ExportType = ExportType.AutoExport;
                    ExportBatch(job, item);
                }
                catch (Exception e)
                {
                    LogManager.GetInstance().Log(this, e, LogLevel2.Error);
                }
            }
            return header;
        }

        public string GetCurrentDocumentErrorMessage()
        {
            // Assumes CurrentDocument and its DocumentInfo are set; no null check is made.
            return CurrentDocument.DocumentInfo.ErrorMessage;
        }

        public Guid GetCurrentDocumentInvalidIndexFieldId()
        {
            return CurrentDocument.DocumentInfo.InvalidIndexFieldId;
        }

        /// <summary>
        /// Asks the user to confirm the export of the batch. An automatic export cannot be confirmed and fails with an exception.
        /// </summary>
        internal bool ConfirmExport(ExportDataItem item, string confirmMessage)
        {
            // The message is formatted with the batch name as {0} and the job name as {1}. Cancel
            // is the default button, and any result other than OK returns false. An AutoExport
            // item cannot prompt, so it throws ExportRequiresConfirmation with both names as
            // parameters.
            if (item.ExportType != ExportType.AutoExport)
            {
                if (DialogResult.OK != EclipseMessageBox.ShowMessage(string.Format(confirmMessage, item.BatchName, item.JobName),
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    return false;
                }
            }
            else
            {
                Dictionary<ReleaseExceptionParamEnum, object> parameters = new Dictionary<ReleaseExceptionParamEnum, object>();
                parameters.Add(ReleaseExceptionParamEnum.BatchName, item.BatchName);
                parameters.Add(ReleaseExceptionParamEnum.JobName, item.JobName);
                throw ExceptionFactory.CreateException(ReleaseExceptionEnum.ExportRequiresConfirmation, parameters);
            }
            return true;
        }

        /// <summary>
        /// Performs the export a batch.
        /// </summary>
        private void ExportBatch(DiskJob diskJob, ExportDataItem item)
        {
            DiskBatch diskBatch = null;
            var batchStorage = EclipseStorage.Storage.GetBatch(EclipseStorage.StorageMode.Disk);
            // KCEC connectors are refreshed before every batch export, so the registration state
            // is current when a KCEC script is chosen.
            KCECRegManager.Instance.RefreshConnectors();

            try
            {
                // The batch is first taken from the in-memory job. If the disk reload on the next
                // line throws, the catch block still has a batch to report as stopped.
                diskBatch = diskJob.GetBatch(item.BatchName);
                diskBatch = DiskBatch.LoadBatchHeader(diskJob, diskJob.JobBatchesPath(), item.BatchName);
                // The profile is read from the batch metadata stream, and the using block disposes
                // the stream once the profile is loaded.
                using (Stream stream = batchStorage.GetBatchMetaData(diskJob.Name, diskBatch.BatchPath, EclipseStorage.BatchMetaData.BatchProfile))
                {
                    diskBatch.Profile = EclipseStorage.Metadata.BatchProfile.Load(stream);
                }

                // The batch is opened for export under the current user, and its header is reset
                // to PendingExport with an Unknown export state and an Empty status. The header is
                // saved before any confirmation, so a declined export still leaves this header on
                // disk.
                diskBatch.Header = diskBatch.OpenForExport(Storage.UserName);
                diskBatch.Header.State = BatchHeaderState.PendingExport;
                diskBatch.Header.ExportState = BatchExportState.Unknown;
                diskBatch.Header.Status = BatchStatus.Empty;

                GetInstance().SaveBatchHeader(diskBatch.OfJob.Name, diskBatch.Name, diskBatch.Header, false);

                // Invalid images need confirmation. A declined prompt is reported as a Failed
                // release. For AutoExport items ConfirmExport throws, and the catch block below
                // logs the exception and reports Failed with it.
                if ((diskBatch.InvalidImageCount > 0) && !ConfirmExport(item, Resources.Msg_ContainsInvalidImages))
                {
                    ReleaseManager.GetInstance().OnReleaseBatchStopped(item, diskBatch, Base.ReleaseResult.Failed, null, 0);
                    return;
                }

                // Any type other than Background is released synchronously here from a fully
                // loaded batch. Background items are queued with ReleaseManager instead.
                if (item.ExportType != ExportType.Background)
                {
                    diskBatch = DiskBatch.Load(diskJob, diskJob.JobBatchesPath(), item.BatchName);

                    IReleaseScript script;
                    if (IsReleaseScriptKCEC(diskJob.Profile.CurrentReleaseScriptId))
                    {
                        // The KCEC script is the shared m_KCECReleaseScript instance. Other
                        // scripts get a fresh instance below.
                        script = m_KCECReleaseScript;
                    }
                    else
                    {
                        script = GetReleaseScript(diskJob);
                        if (script == null)
                        {
                            throw ExceptionFactory.CreateException(ReleaseExceptionEnum.NotAvailableReleaseScript);
                        }
                        // A new instance of the script's type is made so each export has its own
                        // script object. This requires the type to have a public parameterless
                        // constructor.
                        script = Activator.CreateInstance(script.GetType()) as IReleaseScript;
                    }

                    // Each registered exporter is copied into a new instance of its type, so the
                    // export does not share exporter state with _exporters.
                    List<IExporter> exporters = new List<IExporter>();
                    foreach (IExporter exporter in _exporters)
                    {
                        exporters.Add(Activator.CreateInstance(exporter.GetType()) as IExporter);
                    }

                    // The index fields are copied into a new array. This is a shallow copy: the
                    // array is new, but its elements are the same field objects.
                    IIndexField[] fields = new IIndexField[diskBatch.OfJob.IndexFields.Length];
                    diskBatch.OfJob.IndexFields.CopyTo(fields, 0);

                    // An empty dictionary is passed as the last argument. A false result is
                    // reported to ReleaseManager as a Failed release.
                    bool success = ReleaseManager.GetInstance().Export(item, diskBatch, script, exporters, fields, new Dictionary<string, string>());
                    if (!success)
                    {
                        ReleaseManager.GetInstance().OnReleaseBatchStopped(item, diskBatch, Base.ReleaseResult.Failed, null, 0);
                        return;
                    }
                }
                else
                {
                    // The background export relies on a snapshot of the job profile, so one is
                    // created when missing. The job's release script data and the batch path are
                    // then queued.
                    if (!diskJob.JobSnapshotExists(item.JobProfileSnapShot))
                    {
                        diskJob.CreateJobSnapshot(item.JobProfileSnapShot);
                    }
                    ReleaseManager.GetInstance().ExportAsync(item, diskJob.CurrentReleaseScriptData, diskBatch.BatchPath);
                }
            }
            catch (Exception e)
            {
                // Every failure in the method ends here and is logged. A stop is reported only
                // when a batch object was obtained, so an error from GetBatch leaves no stopped
                // notification.
                LogManager.GetInstance().Log(this, e, LogLevel2.Error);
                if (diskBatch != null)
                {
                    ReleaseManager.GetInstance().OnReleaseBatchStopped(item, diskBatch, Base.ReleaseResult.Failed, e, 0);
                }
            }
        }

        public bool IsExporting(string jobName, string batchName)
        {
            return ReleaseManager.GetInstance().IsExporting(jobName, batchName);
        }

        public bool IsExporting()
        {
            return ReleaseManager.GetInstance().IsExporting();
        }

        public bool IsExportingOrQueued(string jobName, string batchName)
        {
            return ReleaseManager.GetInstance().IsExportingOrQueued(jobName, batchName);
        }

        /// <summary>
        /// The dictionary maps job names to batch names. The method returns true at the first batch
        /// found exporting or queued, and an empty dictionary returns false.
        /// </summary>
        public bool IsExportingOrQueued(Dictionary<string, List<string>> batchNames)
        {
            foreach (var batches in batchNames)
            {
                foreach (string batchName in batches.Value)
                {
                    if (IsExportingOrQueued(batches.Key, batchName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsExportingOrQueued()
        {
            return ReleaseManager.GetInstance().IsExportingOrQueued();
        }

        /// <summary>
        /// Performs the export of the batches.
        /// </summary>
        public void BeginExport(ExportDataCollection exportData)
        {
            // Export runs on a thread-pool thread through the delegate's BeginInvoke, so this
            // method returns at once. exportData is passed as the async state so EndExportCallBack
            // can read the items again.
            ExportDelegate d = new ExportDelegate(Export);
            AsyncCallback callBack = new AsyncCallback(EndExportCallBack);
            d.BeginInvoke(exportData, callBack, exportData);
        }

        /// <summary>
        /// Runs on the worker thread once Export ends. EndInvoke returns whether any export was
        /// started. Only background items that ask to end the session and create a new batch, and
        /// whose job allows it, lead to a new batch.
        /// </summary>
        private void EndExportCallBack(IAsyncResult result)
        {
            AsyncResult ar = (AsyncResult)result;
            ExportDelegate del = (ExportDelegate)ar.AsyncDelegate;
            ExportDataCollection exportData = (ExportDataCollection)ar.AsyncState;
            if (del.EndInvoke(result))
            {
                foreach (ExportDataItem item in exportData.Items)
                {
                    if ((item.ExportType == ExportType.Background) &&
                        (item.EndSession) &&
                        (item.CreateNewBatchAfterExport) &&
                        CanCreateBatch(item.JobName))
                    {
                        // Both values are read on the worker thread before marshaling.
                        // requestOpenBatch is false in ImgProc working mode, so the new batch is
                        // created but not opened there.
                        bool bIsCurrentJob = (CurrentJob != null) && (CurrentJob.Name == item.JobName);
                        bool requestOpenBatch = (EclipseViewersManager.GetInstance().WorkingMode != EclipseWorkingMode.ImgProc);

                        MethodInvoker delegateInvoker = delegate
                        {
                            try
                            {
                                if (bIsCurrentJob)
                                {
                                    NewBatch(requestOpenBatch);
                                }
                                else
                                {
                                    // For a job that is not current, the batch is named from the
                                    // job's next batch name in exportData.Jobs; a missing key
                                    // throws and is logged.
                                    NewBatch(item.JobName, exportData.Jobs[item.JobName].Header.NextBatchName);
                                }
                            }
                            catch (Exception ex)
                            {
                                LogManager.GetInstance().Log(this, ex, LogLevel2.Error);
                            }
                        };
                        // Invoke runs the delegate on the main form's UI thread and blocks until
                        // it finishes, so new batches are created one item at a time.
                        EclipseToolsManager.GetInstance().MainForm.GetMainForm().Invoke(delegateInvoker);
                    }
                }
            }
        }

        /// <summary>
        /// Items already exporting or queued are skipped. bStarted becomes true as soon as one
        /// ExportBatch call is attempted, whether or not that export succeeds. An exception outside
        /// ExportBatch, such as a job name missing from exportData.Jobs, ends the loop for the
        /// remaining items.
        /// </summary>
        private bool Export(ExportDataCollection exportData)
        {
            bool bStarted = false;
            try
            {
                for (int i = 0; i < exportData.Items.Count; i++)
                {
                    ExportDataItem item = exportData.Items[i];
                    if (!IsExportingOrQueued(item.JobName, item.BatchName))
                    {
                        bStarted = true;
                        ExportBatch(exportData.Jobs[item.JobName], item);
                    }
                }
            }
            catch (Exception e)
            {
                LogManager.GetInstance().Log(this, e, LogLevel2.Error);
            }
            return bStarted;
        }

        public void StopExport(ExportDataCollection batches)
        {
            ReleaseManager.GetInstance().StopExportAsync(batches);
        }

        /// <summary>
        /// Rebuilds the master image from the page's output image when no raw image exists. The
        /// output file is then created in storage from that master, and the master takes its new
        /// filename.
        /// </summary>
        private void EclipseScanManager_NoRawImageInTargetPage(object sender, ImageUpdatedEventArgs e)
        {
            try
            {
                if (IsCurrentJobOrBatchInvalid)
                    return;

                Galtarix.Eclipse.Toolkit.Pages.Page page = e.Page;

                // The page's sync root keeps other users of the page from seeing the master image
                // half replaced.
                lock (DiskPage.GetSyncRoot(page))
                {
                    page.MasterImage = page.OutputImage.Clone();

                    // The saved flag is read before the filename is reassigned and written back
                    // after it, so the flag stays as it was before the change.
                    bool isMasterImageSaved = page.MasterImage.IsSaved;
                    page.MasterImage.Filename = EclipseStorage.Storage.GetImage(StorageMode.Disk).CreateOutputFromMaster(CurrentBatch.OfJob.Name, CurrentBatch.BatchPath, Path.GetFileName(page.MasterImage.Filename));
                    page.MasterImage.IsSaved = isMasterImageSaved;
                }
            }
            catch
            {
                // A failure after the current job or batch has become invalid is dropped; any
                // other failure is rethrown.
                if (IsCurrentJobOrBatchInvalid)
                    return;

                throw;
            }
        }

        /// <summary>
        /// When the current page's master image file is missing on disk, its ORG image is fetched
        /// again from storage under the page lock. The page is then set as the target page for scan
        /// settings and corrections; it is null when no page is current.
        /// </summary>
        private void Vrs_ChecktoUpdateTargetPage()
        {
            DiskPage curentPage = CurrentPage;
            Galtarix.Eclipse.Toolkit.Pages.Page page = null;

            if (curentPage != null)
            {
                page = curentPage.Page;
            }

            if (page != null && CurrentBatch != null && page.MasterImage != null && !File.Exists(page.MasterImage.Filename))
            {
                lock (curentPage.SyncRoot)
                {
                    EclipseStorage.Storage.GetImage(StorageMode.Disk).GetPageImage(CurrentBatch.Header.JobName, CurrentBatch.BatchPath,
                        Path.GetFileName(page.MasterImage.Filename), PageMetaData.ORG);
                }
            }

            if (EScanSettingsManager != null && ECorrectionsManager != null)
            {
                EScanSettingsManager.SetValue(ScanSettingsID.TargetPage, page);
                ECorrectionsManager.SetValue(CorrectionsSettingsID.TargetPage, page);
            }
        }

        public static void RunGC()
        {
        }

        /// <summary>
        /// Calculated Sticky Value considering the given field.
        /// </summary>
        /// <param name="fieldId"></param>
        /// <param name="sendEvent"></param>
        public void CalculateCurrentStickyValue(Guid fieldId, bool sendEvent)
        {
            // Sticky and StickyEnabled are checked here as well as in CalculateStickyValue.
            // Without these checks, the index-value-changed event would be raised for fields that
            // get no value.
            if (CurrentDocument == null)
                return;

            IndexField field = CurrentJob.GetIndexField(fieldId);
            if (field != null)
            {
                if (!field.Sticky)
                    return;

                if (!field.StickyEnabled)
                    return;

                CalculateStickyValue(CurrentDocument, field);
                if (sendEvent)
                    OnIndexValueChanged(field.Id);
            }
        }

        /// <summary>
        /// Calculate Sticky Values considering all related fields.
        /// </summary>
        private void CalculateStickyValues(int docNumber)
        {
            // Applies CalculateStickyValue to every index field of the current job for the given
            // document. Fields that are not sticky return at once.
            DiskDocument doc = CurrentBatch.GetDocument(docNumber);
            foreach (IndexField field in CurrentJob.IndexFields)
            {
                CalculateStickyValue(doc, field);
            }
        }

        /// <summary>
        /// Fills an empty sticky field from the previous document, found by the number minus one.
        /// Document 5, for example, takes its value from document 4. The batch's first document
        /// never gets one. A field that already holds a value is left unchanged.
        /// </summary>
        private void CalculateStickyValue(DiskDocument doc, IndexField field)
        {
            if (!field.Sticky)
            {
                return;
            }
            if (!field.StickyEnabled)
            {
                return;
            }

            IndexValueData data = doc.GetINDEXEDValueData(field.Id);
            if (!String.IsNullOrEmpty(data.Value))
            {
                return;
            }

            if (doc.Number > CurrentBatch.FirstDocumentNumber)
            {
                DiskDocument previousDoc = CurrentBatch.GetDocument(doc.Number - 1);
                // For a database lookup field, the previous document's ODBC lookup values are
                // copied as well.
                if (field.FieldType == IndexFieldInfo.Type.DatabaseLookup)
                {
                    // For database lookup fields the previous document's database lookup values are copied
                    // as well, so the copied value keeps its looked-up data.
                    doc.OdbcIndexValues = previousDoc.OdbcIndexValues;
                }

                // data.Value is always empty at this point, so the choice rests only on whether
                // the field has a default. With no default, the previous document's value is
                // copied directly.
                if (string.IsNullOrEmpty(field.Default) && string.IsNullOrEmpty(data.Value))
                {
                    doc.SetAutoIndexValueData(field.Id, previousDoc.GetIndexValueData(field.Id).Value);
                }
                else
                {
                    List<int> pages;
                    // The default value is calculated, and the pages it used come back in pages.
                    // For each of those pages, the previous document's barcode at the field's
                    // OnPage position is cached on this document.
                    field.CalculateDefaultValue(doc, out pages);
                    foreach (int page in pages)
                    {
                        doc.SetCachedBarCode(new PositionOnPage(page, field.OnPage), previousDoc.GetBarCode(page, field.OnPage));
                    }

                    bool setAuto = false;
                    try
                    {
                        // The previous value is copied when the computed field value is empty, or
                        // when reading it throws. The read throws, for example, when the field is
                        // not the EclipseModule IndexField type the cast expects.
                        string value = ((Galtarix.EclipseModule.IndexField)field).Value;
                        if (string.IsNullOrEmpty(value))
                        {
                            setAuto = true;
                        }
                    }
                    catch (Exception)
                    {
                        setAuto = true;
                    }

                    if (setAuto)
                    {
                        doc.SetAutoIndexValueData(field.Id, previousDoc.GetIndexValueData(field.Id).Value);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the formatted String document number.
        /// </summary>
        public static string DocumentNumber(int documentNumber)
        {
            // Uses plain ToString with no padding, so 42 gives "42".
            return documentNumber.ToString();
        }

        /// <summary>
        /// Returns the formatted String document number.
        /// </summary>
        public static string DocumentNumber(DiskDocument document)
        {
            // A null document gives an empty string instead of throwing.
            if (document != null)
            {
                return DocumentNumber(document.Number);
            }
            return String.Empty;
        }

        #region Document and Page

        /// <summary>
        /// Extended index range is returned to this overload's caller.
        /// </summary>
        public int GetBatchExtendedIndexRange()
        {
            // Returns -1 when no batch is open; otherwise the range comes from the batch.
            if (CurrentBatch == null)
                return -1;

            return CurrentBatch.GetExtendedIndexRange();
        }

        public int GetBatchExtendedIndexRange(int documentNumber)
        {
            if (CurrentBatch == null)
                return -1;

            return CurrentBatch.GetExtendedIndexRange(documentNumber);
        }

        public int GetBatchExtendedIndex(PageID pageID)
        {
            if (CurrentBatch == null)
                return -1;

            return CurrentBatch.GetExtendedIndex(pageID);
        }

        /// <summary>
        /// Turns the extended index into a page id through the current batch and makes that page
        /// current. Nothing happens when no batch is open.
        /// </summary>
        public void SetCurrentByExtendedIndex(int extendedIndex)
        {
            if (CurrentBatch == null)
                return;

            SetCurrentPage(CurrentBatch.GetPageID(extendedIndex));
        }

        /// <summary>
        /// Sets the "new" document number. Ensures proper error-checking and resets all
        /// necessary manager variables as a result of the change.
        /// </summary>
        public void SetScanningDocument(string documentNumberString)
        {
            // With no batch open, a non-empty number is only validated and stored in the current
            // job's session, and an empty string clears it. Nothing at all happens when there is
            // also no job.
            if (CurrentBatch == null)
            {
                if (CurrentJob != null)
                {
                    if (!String.IsNullOrEmpty(documentNumberString))
                    {
                        DiskBatch.ValidateDocumentNumber(documentNumberString);
                    }

                    CurrentJob.Session.ScanningDocument = documentNumberString;
                }
                return;
            }

            // The current document, page and scanning number are recorded before the change, so
            // the right events can be chosen afterwards.
            int docNumber = CurrentDocumentNumber;
            int pageNumber = CurrentPageNumber;
            string oldScanningDoc = ScanningDocument;

            CurrentBatch.SetScanningDocument(documentNumberString);
            string newScanningDoc = ScanningDocument;

            if (!oldScanningDoc.Equals(newScanningDoc))
            {
                OnScanningDocumentNumberChanged();
            }

            // An empty scanning number moves to document 0; otherwise it is parsed, so "7" calls
            // SetCurrent(7, 0). Page index 0 is used in both cases.
            CurrentBatch.SetCurrent(String.IsNullOrEmpty(newScanningDoc) ? 0 : int.Parse(newScanningDoc), 0);

            // The document-changed event carries both the old and the new document. The
            // page-changed event is raised only when the document stayed the same but the page
            // moved.
            if (docNumber != CurrentDocumentNumber)
            {
                OnCurrentDocumentChanged(true, new CurrentDocumentChangedEventArgs(CurrentBatch.GetDocument(docNumber), CurrentBatch.GetDocument(CurrentDocumentNumber)));
            }
            else if (pageNumber != CurrentPageNumber)
            {
                OnCurrentPageChanged();
            }
        }

        public void SetCurrentDocument(int documentNumber)
        {
            // Page index 0 makes the first page of the document current.
            SetCurrent(documentNumber, 0);
        }

        /// <summary>
        /// Deselects any and all currently selected documents and selects the one
        /// requested by the caller.
        /// </summary>
        public void MoveToDocument(int documentNumber)
        {
            // The order matters: all current selections are cleared, the target is selected, and
            // only then is it made current.
            UnselectDocuments(SelectedDocuments());
            SelectDocuments(new List<int>() { documentNumber });
            SetCurrentDocument(documentNumber);
        }

        /// <summary>
        /// Decides whether a scanned sheet is dropped and whether it starts a new document. A patch
        /// code counts when the configured type is not None and matches the VRS result of the front
        /// or back page. A sheet is removed when it has no pages, or when it carries the separation
        /// patch code in PatchCode mode with delete enabled.
        /// </summary>
        private void PerformDocumentSeparation(Sheet newSheet, bool barcodeSeparatorFound, int pageNumber, out bool removeSheet)
        {
            bool patchCodeFound = (EScanSettingsManager.PatchCodeType.Value != PatchCodeType.None) &&
                                  ((newSheet.Front != null && newSheet.Front.VrsResults.PatchCode == EScanSettingsManager.PatchCodeType.Value) ||
                                   (newSheet.Back != null && newSheet.Back.VrsResults.PatchCode == EScanSettingsManager.PatchCodeType.Value));

            removeSheet = ((newSheet.Pages.Length == 0) ||
             ((patchCodeFound && EScanSettingsManager.DocumentSeparationEnable.Value) &&
                EScanSettingsManager.DocumentSeparationMode.Value == DocumentSeparationMode.PatchCode &&
                EScanSettingsManager.DeleteSheetWithPatchCode.Value));

            bool newDocFound = false;
            if (EScanSettingsManager.DocumentSeparationEnable.Value)
            {
                switch (EScanSettingsManager.DocumentSeparationMode.Value)
                {
                    case DocumentSeparationMode.NSheet:
                        // NSheet starts a new document once the current document's sheet count
                        // reaches the configured count. With a count of 3 and 3 sheets already in
                        // the document, the next kept sheet separates. A count of 0 never
                        // separates.
                        newDocFound = !(removeSheet) &&
                            (EScanSettingsManager.DocumentSeparationSheetCount.Value > 0 &&
                             CurrentDocument.SheetCount(pageNumber) >= EScanSettingsManager.DocumentSeparationSheetCount.Value);
                        break;
                    case DocumentSeparationMode.Blank:
                        // In Blank mode a sheet with no pages separates. Such a sheet is also
                        // marked for removal above.
                        newDocFound = (newSheet.Pages.Length == 0);
                        break;
                    case DocumentSeparationMode.BarCode:
                        newDocFound = barcodeSeparatorFound;
                        break;
                    case DocumentSeparationMode.PatchCode:
                        newDocFound = patchCodeFound;
                        break;
                }
            }
            // if Insert per file is activated and the batch have imported some files 
            if (EScanSettingsManager.CurrentScannerName == "FolderScan")
            {
                string inputFilePath = string.Empty;
                //If the scanned image has been already loaded during the import by the folderscan manager.
                if (newSheet.Pages.Length != 0)
                {
                    inputFilePath = newSheet.Pages[0].InputFilePath;
                }
                // if folderscan has imported by and read the file of this batch
                if (!newDocFound && EclipseScanManager.GetInstance().ScanManager.FolderScan.NewSheetPerFile)
                {
                    //we move by checking that the file in the input folder is either the file that has been read  by the batch
                    if (newSheet.Pages.Length == 0 || newSheet.Pages[0].InputFilePageNumber == 1 ||
                        string.IsNullOrEmpty(m_FolderScanInputFilePath) || m_FolderScanInputFilePath != inputFilePath)
                    {
                        if (newSheet.Pages.Length != 0)
                        {
                            newDocFound = true;
                        }
                    }
                }
                // if there are images scanned
                if (newSheet.Pages.Length != 0)
                {
                    m_FolderScanInputFilePath = inputFilePath;
                }

            }

            if (newDocFound)
            {
                NewDocumentSeparator(pageNumber);
            }
        }

        /// <summary>
        /// Page 0 creates nothing. When pageNumber equals the current document's page count, an
        /// empty document is inserted after it. Otherwise the document is split at pageNumber + 1,
        /// so a 5-page document with pageNumber 3 splits before page 4. Undo actions go to
        /// _scannedItems rather than to the undo manager.
        /// </summary>
        private void NewDocumentSeparator(int pageNumber)
        {
            if (pageNumber > 0)
            {
                if (pageNumber == CurrentDocument.PageCount)
                {
                    CreateDocumentAction undoAction;
                    InsertDocumentAfter(CurrentDocument.Number, false, out undoAction);
                    _scannedItems.Add(undoAction);
                }
                else
                {
                    SplitDocumentAction undoAction;
                    SplitDocument(CurrentDocument.Number, pageNumber + 1, out undoAction);
                    _scannedItems.Add(undoAction);
                }

                // The scan insert position is reset to 1 after every separation.
                _insertScanPosition = 1;
            }
        }

        /// <summary>
        /// Selects the documents given. All other documents are automatically unselected
        /// because of the "bulk" operation of this method.
        /// </summary>
        public void SelectDocuments(List<int> documentNumbers)
        {
            if (CurrentBatch != null)
            {
                // Page selection is cleared before documents are selected. Events are raised only
                // for a non-empty list.
                UnselectPages(CurrentBatch.SelectedPages());
                CurrentBatch.SelectDocuments(documentNumbers, true);
                if (documentNumbers.Count > 0)
                {
                    OnDocumentsSelected(new DocumentsSelectedEventArgs(documentNumbers));
                    OnBatchSelectedDocumentCountChanged();
                }
            }
        }

        public void SelectAll()
        {
            DiskBatch batch = CurrentBatch;

            if (batch == null)
                return;

            // Keeps the current selection mode: if any document is selected, every document is
            // selected; otherwise every page is selected.
            if (batch.SelectedDocumentCount > 0)
            {
                SelectDocuments(batch.AllDocuments());
            }
            else
            {
                SelectPages(batch.AllPages());
            }
        }

        /// <summary>
        /// Unselects the documents given.
        /// </summary>
        public void UnselectDocuments(List<int> documentNumbers)
        {
            if (CurrentBatch != null)
            {
                // Events are raised only when the list is non-empty, so an empty list changes
                // nothing visible.
                CurrentBatch.SelectDocuments(documentNumbers, false);
                if (documentNumbers.Count > 0)
                {
                    OnDocumentsUnselected(new DocumentsUnselectedEventArgs(documentNumbers));
                    OnBatchSelectedDocumentCountChanged();
                }
            }
        }

        /// <summary>
        /// Returns an array of all documents that are selected at the time of the call.
        /// </summary>
        public List<int> SelectedDocuments()
        {
            if (CurrentBatch != null)
                return CurrentBatch.SelectedDocuments();
            // With no batch open, a new empty list is returned rather than null.
            return new List<int>();
        }


        public void NewDocument()
        {
            // A non-empty ScanningDocument sets the requested number after validation; otherwise 0
            // means the next free number.
            string documentNumberString = ScanningDocument;
            int documentNumber = 0;

            if (string.Empty != documentNumberString)
            {
                DiskBatch.ValidateDocumentNumber(documentNumberString);
                documentNumber = Convert.ToInt32(documentNumberString);
            }

            // A new, opened batch is created when none is open or when the current one is
            // exporting or queued. A requested number of 0 is turned into 1 in that case.
            if (CurrentBatch == null || (CurrentBatch != null && IsExportingOrQueued(_currentJob.Name, CurrentBatch.Name)))
            {
                if (documentNumber == 0)
                {
                    documentNumber = 1;
                }

                NewBatch(true);
            }


            DiskBatch batch = CurrentBatch;

            if (batch == null)
                return;

            // The number is resolved here. For example, with last document 4 and no requested
            // number, 5 is used. A requested number that already exists moves to the next
            // available number.
            if (documentNumber <= 0)
            {
                // Use next available document number, provided somebody
                // hasn't explicitely set "ScanningDocument"...
                documentNumber = batch.LastDocumentNumber + 1;
            }
            else if (batch.DocumentExists(documentNumber))
            {
                // If a document with the specified number already exists in the
                // current batch, we will default to the next available document
                // number.  Thus, it will become the number that is used during
                // subsequent scans.
                documentNumber = batch.GetNextDocumentNumberAvailable(documentNumber);
            }

            DiskBatch.ValidateDocumentNumber(documentNumber);

            // The count is validated for one more document, and this check is skipped when the
            // batch is empty.
            if (batch.DocumentCount != 0)
            {
                // Validates if a new document can be created in the batch
                batch.ValidateDocumentCount(batch.DocumentCount + 1);
            }

            NewDocument(documentNumber);
        }

        /// <summary>
        /// Creates a new document for the batch with the given document number. The document also becomes the
        /// new current based on the number.
        /// </summary>
        /// <remarks>
        /// The creation of the document is added to the undo list.
        /// </remarks>
        private DiskDocument NewDocument(int documentNumber)
        {
            CreateDocumentAction undoAction;
            return NewDocument(documentNumber, true /*addToUndoList*/, out undoAction);
        }

        /// <summary>
        /// Creates a new document for the batch with the given document number. The document also becomes the
        /// new current based on the number. Handles undo-features if "addToUndoList" is set to true. If set
        /// to false, the "undoAction" parameter becomes the return variable to the caller, which is eventually
        /// executed at a later time.
        /// </summary>
        private DiskDocument NewDocument(int documentNumber, bool addToUndoList, out CreateDocumentAction undoAction)
        {
            undoAction = null;
            DiskBatch batch = CurrentBatch;

            if (batch == null)
                return null;

            // The batch state is captured before the document is created, and only when the action
            // goes to the undo list.
            BatchState batchState = addToUndoList ? new BatchState(batch) : null;

            // Any pending cut is cancelled before a document is added, but only for actions added
            // to the undo list.
            if (addToUndoList)
            {
                CancelCut();
            }
            DiskDocument document = batch.NewDocument(documentNumber);

            //Initialize " Undo" info
            int documentIndex = batch.Documents.IndexOf(document);
            SortedList<int, DiskDocument> documents = new SortedList<int, DiskDocument>();
            documents.Add(documentIndex, document);

            List<int> _scanDocNumbers = new List<int>();
            _scanDocNumbers.Add(documentNumber);
            List<int> _newDocNumbers = new List<int>();
            _newDocNumbers.Add(document.Number);

            // The created event reports document.Number, while sticky values and navigation use
            // the requested documentNumber.
            OnDocumentsCreated(new DocumentsCreatedEventArgs(_newDocNumbers, new SortedList<int, int>()));
            OnBatchDocumentCountChanged();

            CalculateStickyValues(documentNumber);
            MoveToDocument(documentNumber);
            //"Undo" info
            if (addToUndoList)
            {
                CreateDocumentAction createDocument = new CreateDocumentAction(batchState, documents, _scanDocNumbers, _viewersManager.GetCurrentViewerState());
                _undoRedoManager.Add(this, createDocument);
            }
            else
            {
                // Without the undo list, the action gets a null batch state and is handed back
                // through undoAction so the caller can record it, as NewDocumentSeparator does
                // with _scannedItems.
                undoAction = new CreateDocumentAction(null, documents, _scanDocNumbers, _viewersManager.GetCurrentViewerState());
            }
            return document;
        }

        public void InsertDocumentBefore()
        {
            // With a current document, the new one is inserted before it and added to the undo
            // list; with none, NewDocument picks the number.
            if (CurrentDocument != null)
            {
                InsertDocumentBefore(CurrentDocument.Number, true);
            }
            else
            {
                NewDocument();
            }
        }

        #endregion

    }
}
