/*
 * Connects the jobs manager to the application's singleton managers and event sources, keeps local
 * jobs and batches in step with server callbacks, and manages the current job's release script.
 * Initialize subscribes to storage connection events (client mode only), scan events, and
 * corrections and scan-settings events. It then loads exporters and release scripts and starts the
 * worker thread and remote processes; Exit detaches much of this again. After a connection
 * recovers, the current job and batch are reopened, and if either proves invalid, a force close is
 * posted to the UI thread. Release script and exporter settings are kept as UTF-8 text in
 * ReleaseScriptData, loaded into the shared instances before setup and saved back afterwards.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Galtarix.ReleaseLib;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.JobsManagement.KCECRelease;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseStorage.Remote;
using Galtarix.Eclipse.EclipseStorage.Remote.Action;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.JobsManagement.Properties;
using Galtarix.Eclipse.Tools;
using Galtarix.VRS.UI.Common.Tools;
using IUndoableManager = Galtarix.Eclipse.Tools.IUndoableManager;
using UndoRedoManager = Galtarix.Eclipse.Tools.UndoRedoManager;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;
using Galtarix.VRS.UI.Common.JobBaseManager;

namespace Galtarix.Eclipse.JobsManagement
{
    /// <summary>
    /// JobManager management
    /// </summary>
    public partial class JobsManager : IUndoableManager
    {
        /// <summary>
        /// Initialize the jobs manager
        /// </summary>
        public void Initialize()
        {
            // The singletons are cached in fields before anything else, because the subscriptions
            // below and the handlers in this class read these fields. Initialize must therefore
            // run before any handler can fire.
            _viewersManager = EclipseViewersManager.GetInstance();
            _clipboardManager = ClipboardManager.GetInstance();
            _eclipseScanManager = EclipseScanManager.GetInstance();
            _undoRedoManager = UndoRedoManager.GetInstance();
            _waitingDialogManager = WaitingDialogManager.GetInstance();
            _eclipseToolsManager = EclipseToolsManager.GetInstance();

            // The KCEC setup manager is given the application's main form, so EclipseToolsManager
            // must already expose its main form when Initialize runs.
            KCECSetupManager.MainForm = EclipseToolsManager.GetInstance().MainForm.GetMainForm();

            // Batch callbacks from the storage connection are subscribed only in client mode, and
            // Exit removes them under the same condition.
            if (Storage.AppMode == AppMode.Client)
            {
                Storage.Connection.BatchCreated += new EventHandler<BatchCallBackArgs>(Connection_BatchCreated);
                Storage.Connection.BatchDeleted += new EventHandler<BatchCallBackArgs>(Connection_BatchDeleted);
                Storage.Connection.BatchRenamed += new EventHandler<BatchRenamedCallBackArgs>(Connection_BatchRenamed);
                Storage.Connection.BatchUpdated += new EventHandler<BatchCallBackArgs>(Connection_BatchUpdated);
                Storage.Connection.ConnectionRecovered += new EventHandler<ConnectionRecoveredArgs>(Connection_ConnectionRecovered);
                Storage.Connection.ConnectionIncompatible += new EventHandler<ConnectionIncompatibleArgs>(Connection_ConnectionIncompatible);
            }

            // The scan manager delivers new, multifeed, rescanned and inserted sheets, rescan
            // steps, scan status changes and image updates to handlers elsewhere in this class.
            _eclipseScanManager.NewSheetAvailable += new EventHandler<NewSheetAvailableEventArgs>(EclipseScanManager_NewSheetAvailable);
            _eclipseScanManager.NewMultifeedSheetAvailable += new EventHandler<NewSheetAvailableEventArgs>(EclipseScanManager_NewMultifeedSheetAvailable);
            _eclipseScanManager.NewRescannedSheetAvailable += new EventHandler<NewRescannedSheetAvailableEventArgs>(EclipseScanManager_NewRescannedSheetAvailable);
            _eclipseScanManager.NewInsertSheetAvailable += new EventHandler<NewSheetAvailableEventArgs>(EclipseScanManager_NewInsertSheetAvailable);
            _eclipseScanManager.NextRescan += new EventHandler<NextRescanEventArgs>(EclipseScanManager_NextRescan);
            _eclipseScanManager.ScanStatusChanged += new EventHandler<ScanStatusChangedEventArgs>(EclipseScanManager_ScanStatusChanged);
            _eclipseScanManager.CorrectionsManagerImageUpdated += new EventHandler<ImageUpdatedEventArgs>(EclipseScanManager_CorrectionsManagerImageUpdated);
            _eclipseScanManager.PreviewImageUpdated += new EventHandler<ImageUpdatedEventArgs>(EclipseScanManager_PreviewImageUpdated);
            _eclipseScanManager.NoRawImageInTargetPage += new EventHandler<ImageUpdatedEventArgs>(EclipseScanManager_NoRawImageInTargetPage);
            
            // These hooks let the jobs manager react before an undo or a redo on the corrections
            // manager, and whenever a correction value changes.
            this.ECorrectionsManager.BeforeUndoing += new EventHandler<UndoingEventArgs>(ECorrectionsManager_BeforeUndoing);
            this.ECorrectionsManager.BeforeRedoing += new EventHandler<RedoingEventArgs>(ECorrectionsManager_BeforeRedoing);
            this.ECorrectionsManager.ValueChanged += new EventHandler<ValueChangedArgs>(ECorrectionsManager_ValueChanged);

            this.EScanSettingsManager.IsNotMatchChanged += new EventHandler(EScanSettingsManager_IsNotMatchChanged);
            this.EScanSettingsManager.ControllerChanged += new EventHandler<Toolkit.Controllers.ChangedEventArgs>(EScanSettingsManager_ControllerChanged);
            // The class listens to its own index-field-settings event so that the barcode scan
            // setting follows the current job.
            this.CurrentIndexFieldSettingsChanged += new EventHandler<IndexFieldSettingChangedEventArgs>(JobsManager_CurrentIndexFieldSettingsChanged);

            // Passing true lets the shared loader report load errors to the user.
            // InitForExportService uses the overloads that pass false.
            _exporters = LoadExporterAssemblies(true);
            _releaseScripts = LoadReleaseScriptsAssemblies(true);

            // The worker thread and one remote export process and one PDF compression process
            // start only after the exporter and release script lists are filled.
            StartThread();

            RemoteExportManager.GetInstance().StartProcesses(1);
            RemotePDFCompressionProcessManager.GetInstance().StartProcesses(1);
        }

        /// <summary>
        /// Fills only the release script and exporter lists, through the overloads that do not show
        /// errors. No events are subscribed and no thread or remote process is started.
        /// </summary>
        public void InitForExportService()
        {
            _releaseScripts = LoadReleaseScriptsAssemblies();
            _exporters = LoadExporterAssemblies();
        }

        /// <summary>
        /// Handles CurrentIndexFieldSettingsChanged event
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments with old and new index field settings</param>
        void JobsManager_CurrentIndexFieldSettingsChanged(object sender, IndexFieldSettingChangedEventArgs e)
        {
            if (this.CurrentJob != null)
            {
                // The index-fields-contain-barcodes scan setting follows whether the current job contains
                // barcodes. With no current job the setting is left as it is.
                this.EScanSettingsManager.SetValue(Galtarix.Eclipse.EclipseScanManagement.ScanSettingsID.IndexFieldsContainsBarcodes, this.CurrentJob.ContainsBarcodes());
            }
        }

        /// <summary>
        /// Uninitialize the jobs manager
        /// </summary>
        public void Exit()
        {
            // Remote export processes and the worker thread are stopped before _opened is cleared
            // and the image utility is closed.
            RemoteExportManager.GetInstance().StopProcesses();
            StopThread();
            _opened = false;

            ImageUtility.Close();

            _jobsManager = null;
            // Each -= builds a new delegate over the same method and target. Delegate equality
            // makes it remove the handler that Initialize added.
            _eclipseScanManager.NewSheetAvailable -= new EventHandler<NewSheetAvailableEventArgs>(EclipseScanManager_NewSheetAvailable);
            _eclipseScanManager.NewMultifeedSheetAvailable -= new EventHandler<NewSheetAvailableEventArgs>(EclipseScanManager_NewMultifeedSheetAvailable);
            _eclipseScanManager.NewRescannedSheetAvailable -= new EventHandler<NewRescannedSheetAvailableEventArgs>(EclipseScanManager_NewRescannedSheetAvailable);
            _eclipseScanManager.NewInsertSheetAvailable -= new EventHandler<NewSheetAvailableEventArgs>(EclipseScanManager_NewInsertSheetAvailable);
            _eclipseScanManager.NextRescan -= new EventHandler<NextRescanEventArgs>(EclipseScanManager_NextRescan);
            _eclipseScanManager.ScanStatusChanged -= new EventHandler<ScanStatusChangedEventArgs>(EclipseScanManager_ScanStatusChanged);

            this.ECorrectionsManager.BeforeUndoing -= new EventHandler<UndoingEventArgs>(ECorrectionsManager_BeforeUndoing);
            this.ECorrectionsManager.BeforeRedoing -= new EventHandler<RedoingEventArgs>(ECorrectionsManager_BeforeRedoing);
            this.ECorrectionsManager.ValueChanged -= new EventHandler<ValueChangedArgs>(ECorrectionsManager_ValueChanged);

            this.EScanSettingsManager.IsNotMatchChanged -= new EventHandler(EScanSettingsManager_IsNotMatchChanged);
            this.EScanSettingsManager.ControllerChanged -= new EventHandler<Toolkit.Controllers.ChangedEventArgs>(EScanSettingsManager_ControllerChanged);

            // Detaching is skipped when the connection is null, which avoids dereferencing a
            // missing connection.
            if (Storage.AppMode == AppMode.Client)
            {
                if (Storage.Connection != null)
                {
                    Storage.Connection.BatchCreated -= new EventHandler<BatchCallBackArgs>(Connection_BatchCreated);
                    Storage.Connection.BatchDeleted -= new EventHandler<BatchCallBackArgs>(Connection_BatchDeleted);
                    Storage.Connection.BatchRenamed -= new EventHandler<BatchRenamedCallBackArgs>(Connection_BatchRenamed);
                    Storage.Connection.BatchUpdated -= new EventHandler<BatchCallBackArgs>(Connection_BatchUpdated);
                    Storage.Connection.ConnectionRecovered -= new EventHandler<ConnectionRecoveredArgs>(Connection_ConnectionRecovered);
                    Storage.Connection.ConnectionIncompatible -= new EventHandler<ConnectionIncompatibleArgs>(Connection_ConnectionIncompatible);
                }
            }

            // The batch workflow client is terminated as the last step of shutdown.
            BatchWorkflowClient.TerminateWorkflowClient();
        }

        /// <summary>
        /// Handle batch updated call back
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Connection_BatchUpdated(object sender, BatchCallBackArgs e)
        {
            // Updates for jobs that GetJob does not return are ignored, and so are updates for
            // batches missing from the job. Otherwise the local header is replaced by the
            // server's, and listeners get a status-changed event.
            DiskJob lJob = GetJob(e.Batch.JobName, false);
            if (lJob != null)
            {
                DiskBatch lBatch = lJob.GetBatch(e.Batch.BatchName);
                if (lBatch != null)
                {
                    lBatch.Header = e.Batch;
                    OnBatchStatusChanged(new BatchStatusChangedEventArgs(lBatch));
                }
            }
        }

        /// <summary>
        /// Handle batch renamed call back
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Connection_BatchRenamed(object sender, BatchRenamedCallBackArgs e)
        {
            // A rename is applied as remove-then-add. The old name is dropped if present, and a
            // new DiskBatch with the server header is added only if the new name is not already
            // listed. For example, renaming A to B while B is already listed removes A, leaves B's
            // entry and header untouched, and still raises OnBatchRenamed.
            DiskJob lJob = GetJob(e.Batch.JobName, false);
            if (lJob != null)
            {
                if (lJob.BatchExists(e.OldBatch.BatchName))
                {
                    lJob.RemoveBatch(e.OldBatch.BatchName);
                }
                if (!lJob.BatchExists(e.Batch.BatchName))
                {
                    DiskBatch lBatch = new DiskBatch();
                    lBatch.Name = e.Batch.BatchName;
                    lBatch.Header = e.Batch;
                    lJob.AddBatch(lBatch);
                }
                OnBatchRenamed(new BatchRenamedEventArgs(e.OldBatch, e.Batch));
            }
        }

        /// <summary>
        /// Handle batch deleted call back
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Connection_BatchDeleted(object sender, BatchCallBackArgs e)
        {
            // For a known job, the deleted event is raised even when the batch was not in the
            // local list.
            DiskJob lJob = GetJob(e.Batch.JobName, false);
            if (lJob != null)
            {
                if (lJob.BatchExists(e.Batch.BatchName))
                {
                    lJob.RemoveBatch(e.Batch.BatchName);
                }
                OnBatchDeleted(new BatchDeletedEventArgs(e.Batch.JobName, e.Batch.BatchName));
            }
        }

        /// <summary>
        /// Handle batch create call back
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Connection_BatchCreated(object sender, BatchCallBackArgs e)
        {
            DiskJob lJob = null;
            // The jobs-list lock covers both the lookup and the insert, so two batch-created
            // callbacks for an unknown job cannot both load and add it. The jobs-list-changed
            // event is raised while the lock is held.
            lock (m_JobsListLock)
            {
                lJob = GetJob(e.Batch.JobName, false);
                if (lJob == null)
                {
                    lJob = DiskJob.Load(e.Batch.JobName, false, null, true);
                    _jobs.Add(lJob);
                    OnJobsListChanged(new JobsListChangedEventArgs(GetAllJobHeaders(_jobs)));
                }
            }

            // Batch handling runs outside the lock. An existing batch of that name is reused
            // rather than duplicated, and in both cases its header is set from the callback before
            // OnBatchCreated fires.
            DiskBatch lBatch = null;
            if (!lJob.BatchExists(e.Batch.BatchName))
            {
                lBatch = new DiskBatch();
                lBatch.Name = e.Batch.BatchName;                
                lJob.AddBatch(lBatch);
            }
            else
            {
                lBatch = lJob.GetBatch(e.Batch.BatchName);
            }
            lBatch.Header = e.Batch;

            OnBatchCreated(new BatchCreatedEventArgs(lBatch));
        }

        /// <summary>
        /// Handle connection recovered event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Connection_ConnectionRecovered(object sender, ConnectionRecoveredArgs e)
        {
            // The workflow proxy of the lost connection is built anew for the recovered one.
            BatchWorkflowClient.TerminateWorkflowClient();
            // With no current job, nothing is reopened. Otherwise the job is reopened under the
            // new connection ID. For an open batch, its metadata is fetched from the server and
            // parsed into a header for comparison.
            if (this.CurrentJob != null)
            {
                try
                {
                    e.JobClient.OpenJob(e.ConnectionID, this.CurrentJob.Name);
                    if (this.CurrentBatch != null)
                    {
                        Stream lDataStream = null;
                        e.BatchClient.GetBatchMetaData(this.CurrentBatch.BatchPath, e.ConnectionID, this.CurrentBatch.Header.JobName, 0, out lDataStream);
                        BatchHeader lHeader = BatchHeader.Load(this.CurrentBatch.Header.JobName, this.CurrentBatch.Name, lDataStream);
                        // If the server's header names a different workstation or owner, the batch
                        // is marked invalid instead of being restored and reopened.
                        if (lHeader.Workstation != this.CurrentBatch.Header.Workstation || lHeader.Owner != this.CurrentBatch.Header.Owner)
                        {
                            IsCurrentBatchInvalid = true;
                        }
                        else
                        {
                            // Restore is called before Open, and only for a batch whose server
                            // header still matches this workstation and owner.
                            e.BatchClient.Restore(e.ConnectionID, this.CurrentBatch.Header.JobName, this.CurrentBatch.BatchPath);
                            e.BatchClient.Open(e.ConnectionID, this.CurrentBatch.Header.JobName, CurrentBatch.BatchPath);
                        }
                    }
                }
                catch (FaultException fe)
                {
                    // Faults are mapped to flags. Not-found invalidates the job, while
                    // batch-not-found and invalid-owner invalidate the batch. Any other code, or a
                    // fault the factory cannot convert, is rethrown with its original stack.
                    EclipseCommonException lcex = ExceptionFactory.CreateException(fe);
                    if (lcex != null)
                    {
                        if (lcex.ErrorCode == (Int32)Eclipse.CommonException.JobExceptionEnum.ERROR_NOT_FOUND)
                        {
                            IsCurrentJobInvalid = true;
                        }
                        else if (lcex.ErrorCode == (Int32)Eclipse.CommonException.JobExceptionEnum.ERROR_BATCH_NOT_FOUND)
                        {
                            IsCurrentBatchInvalid = true;
                        }
                        else if (lcex.ErrorCode == (Int32)Eclipse.CommonException.JobExceptionEnum.ERROR_INVALID_OWNER)
                        {
                            IsCurrentBatchInvalid = true;
                        }
                        else
                        {
                            throw;
                        }
                    }
                    else
                    {
                        throw;
                    }
                }
                finally
                {
                    // The finally block runs on success, on a mapped fault and on a rethrow alike.
                    // A flag set by the header comparison or by the catch therefore always
                    // schedules the force close.
                    if (IsCurrentJobOrBatchInvalid)
                    {
                        ForceCloseInvalidJobOrBatch();
                    }
                }

            }
        }

        /// <summary>
        /// Handle connection incompatible event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Connection_ConnectionIncompatible(object sender, ConnectionIncompatibleArgs e)
        {
            // An incompatible connection is treated as fatal: the error is shown and the
            // application is terminated.
            VRS.UI.Common.Tools.EclipseMessageBox.ShowError(e.ErrorMessage);
            EclipseToolsManager.GetInstance().TerminateApplication();
        }
        
        /// <summary>
        /// Force close current job.
        /// </summary>
        void ForceCloseInvalidJobOrBatch()
        {
            // The cancelled target is set at once, on the calling thread. It is the whole job when
            // the job is invalid, or the job plus batch path when only the batch is. It is cleared
            // only after the UI-thread work below has closed them.
            if (IsCurrentJobInvalid)
            {
                ActionExecutor.CancelledTarget = new ActionTarget(this.CurrentJob.Name);
            }
            else if (IsCurrentBatchInvalid)
            {
                ActionExecutor.CancelledTarget = new ActionTarget(this.CurrentJob.Name, this.CurrentBatch.BatchPath);
            }

            // The closing work is queued to the main form with BeginInvoke, so this method returns
            // without waiting. The lambda reads the invalid flags again when it actually runs.
            MethodInvoker invokerMethod = new MethodInvoker(() => {
                if (IsCurrentJobInvalid)
                {
                    EclipseMessageBox.ShowError(String.Format(CultureInfo.CurrentCulture, Resources.Err_ForceCloseInvalidJob, this.CurrentJob.Name));
                    // The user sees the error before the wait, and the job is closed only once the
                    // polled operations have stopped.
                    WaitBeforeForceClose();
                    this.CloseJob();
                }
                else if (IsCurrentBatchInvalid)
                {
                    EclipseMessageBox.ShowError(String.Format(CultureInfo.CurrentCulture, Resources.Err_ForceCloseInvalidBatch, this.CurrentBatch.Name));
                    WaitBeforeForceClose();
                    this.CloseBatch(true, false, false, false);
                }
                // Whichever branch ran, both flags are reset, the cancelled target is cleared and
                // the jobs list is refreshed.
                IsCurrentJobInvalid = false;
                IsCurrentBatchInvalid = false;

                ActionExecutor.CancelledTarget = null;

                RefreshJobsList();
            });

            EclipseToolsManager.GetInstance().MainForm.GetMainForm().BeginInvoke(invokerMethod);
        }

        /// <summary>
        /// Waits before force close while scanning, copying, cutting, pasting or exporting is going on.
        /// </summary>
        void WaitBeforeForceClose()
        {
            // Nothing waits unless a job or batch is flagged invalid. Scanning is stopped first,
            // then the loop polls every 250 ms. It ends when scan mode is None, no copy, cut or
            // paste is running, and the release manager is neither exporting, queued nor running.
            if (this.IsCurrentJobOrBatchInvalid)
            {
                _eclipseScanManager.StopScan();

                while (this._eclipseScanManager.CurrentScanMode != VRS.UI.Common.Tools.ScanMode.None
                        || this.IsCopying
                        || this.IsCutting
                        || this.IsPasting
                        || ReleaseManager.GetInstance().IsExportingOrQueued()
                        || ReleaseManager.GetInstance().IsRunning)
                {
                    Thread.Sleep(250);
                    // The loop runs on the UI thread through the BeginInvoke above, so DoEvents
                    // lets pending UI messages be processed between polls.
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Load all export modules
        /// </summary>
        /// <returns>Return the exporters list</returns>
        internal static List<IExporter> LoadExporterAssemblies()
        {
            // The parameterless overload loads without showing errors to the user.
            return LoadExporterAssemblies(false);
        }

        /// <summary>
        /// Load all export modules
        /// </summary>
        /// <returns>Return the exporters list</returns>
        internal static List<IExporter> LoadExporterAssemblies(bool bShowError)
        {
            // Loading is delegated to the shared utilities, which decide how each exporter module
            // is found.
            return VRS.UI.Common.Tools.Utilities.LoadExporterAssemblies(bShowError);
        }


        /// <summary>
        /// Return release scripts
        /// </summary>
        /// <returns></returns>
        internal static List<IReleaseScript> LoadReleaseScriptsAssemblies()
        {
            // Same pattern as the exporters: the parameterless overload passes false so that no
            // errors are shown.
            var releaseScripts = LoadReleaseScriptsAssemblies(false);

            return releaseScripts;
        }

        /// <summary>
        /// Return release scripts
        /// </summary>
        /// <param name="showError">True if want to show error</param>
        /// <returns></returns>
        internal static List<IReleaseScript> LoadReleaseScriptsAssemblies(bool showError)
        {
            return VRS.UI.Common.Tools.Utilities.LoadReleaseScriptsAssemblies(showError);
        }

        /// <summary>
        /// Sets the current release script
        /// </summary>
        /// <param name="name">New release script Id</param>
        public void SetCurrentReleaseScript(string name)
        {
            // Without a current job, nothing happens. The name is first matched against loaded
            // scripts by Name, then against KCEC connectors by LocalizedName. A null, empty or
            // unmatched name resolves to Guid.Empty, which clears the selection.
            if (this.CurrentJob != null)
            {
                Guid id = Guid.Empty;
                if (!string.IsNullOrEmpty(name))
                {
                    IReleaseScript rs = _releaseScripts.FirstOrDefault(r => r.Name == name);
                    if (rs != null)
                        id = rs.Id;
                    else
                    {
                        // If several connectors share the localized name, the first one in
                        // enumeration order is used.
                        var kc = Galtarix.Eclipse.JobsManagement.KCECRelease.KCECRegManager.Instance.Connectors.Where(k => k.Value.LocalizedName == name);
                        if (kc.Any())
                            id = kc.First().Key;
                    }
                }

                Guid currentScriptId = this.CurrentJob.Profile.CurrentReleaseScriptId;
                // Nothing changes when the resolved id equals the current one. When switching away
                // from a KCEC connector, its delete event is raised and its stored data is
                // replaced by fresh data, so its old settings are discarded. Data of a non-KCEC
                // script is kept for a later switch back.
                if (!currentScriptId.Equals(id))
                {
                    if (IsReleaseScriptKCEC(currentScriptId))
                    {
                        KCECSetupManager.NotifyDeleteEvent(this.CurrentJob);
                        this.CurrentJob.Profile.ReleaseScriptDataList[currentScriptId] = new ReleaseScriptData(currentScriptId);
                    }

                    // PDF options are reset to None on every script change, before the new id is
                    // stored and the change event fires.
                    this.CurrentJob.Profile.PDFOptions = PDFOptionsType.None;
                    this.CurrentJob.Profile.CurrentReleaseScriptId = id;
                    OnCurrentReleaseScriptChanged();
                }
            }
        }

        /// <summary>
        /// Displays the current release script setup dialog if any.
        /// </summary>
        public void SetupCurrentReleaseScript()
        {
            if (this.CurrentJob != null)
            {
                // Loaded scripts are searched first by the job's current id. The matching script
                // and every exporter receive the stored settings, then setup runs, then their
                // settings are written back into the same ReleaseScriptData.
                foreach (IReleaseScript rs in _releaseScripts)
                {
                    if (rs.Id.Equals(this.CurrentJob.Profile.CurrentReleaseScriptId))
                    {
                        try
                        {
                            ReleaseScriptData data = this.CurrentJob.CurrentReleaseScriptData;

                            DeserializeScriptSettings(rs, this._exporters, data);

                            if (rs is IReleaseScript2)
                            {
                                // Each context key is added only when that item is selected, and
                                // document and page numbers are formatted with the current
                                // culture.
                                Dictionary<string, string> releaseScriptContext = new Dictionary<string, string>();

                                if (this.CurrentBatch != null)
                                {
                                    releaseScriptContext.Add("CurrentBatchName", this.CurrentBatch.Name);
                                }

                                if (this.CurrentDocument != null)
                                {
                                    releaseScriptContext.Add("CurrentDocumentNumber", this.CurrentDocument.Number.ToString(CultureInfo.CurrentCulture));
                                }

                                if (this.CurrentPage != null)
                                {
                                    releaseScriptContext.Add("CurrentPageNumber", this.CurrentPage.Number.ToString(CultureInfo.CurrentCulture));
                                }

                                ((IReleaseScript2)rs).Setup(_exporters, this.CurrentJob, releaseScriptContext, new ExportLicenseData());
                            }
                            else
                            {
                                // Scripts without IReleaseScript2 get only the exporters and the
                                // job's index fields, with no context.
                                rs.Setup(_exporters, this.CurrentJob.IndexFields, null);
                            }

                            // Settings are saved only if setup returns normally. On an exception,
                            // the error is logged and shown, and the stored settings keep their
                            // earlier values.
                            SerializeScriptSettings(rs, this._exporters, data);
                        }
                        catch (Exception ex)
                        {
                            VRS.UI.Common.Tools.LogManager.GetInstance().Log(this, ex, VRS.UI.Common.Tools.LogLevel2.Error);
                            string message = String.Format(CultureInfo.CurrentCulture, Resources.Ex_SetupExportConnectorError, rs.Name, ex.Message);
                            EclipseMessageBox.ShowError(message);
                        }

                        // RunGC is called whether setup succeeded or failed, and the early return
                        // skips the KCEC lookup.
                        RunGC();

                        return;
                    }
                }

                // Look for KCEC configs.
                if (Galtarix.Eclipse.JobsManagement.KCECRelease.KCECRegManager.Instance.Connectors.ContainsKey(this.CurrentJob.Profile.CurrentReleaseScriptId))
                {
                    // The manager is disposed by the using block, and the job-settings event fires
                    // only when the manager reports a change.
                    using (KCECSetupManager manager = new KCECSetupManager(this.CurrentJob))
                    {
                        manager.Open();
                        manager.Setup();
                        if (manager.IsChanged)
                        {
                            OnCurrentJobSettingsChanged();
                        }
                    }

                    RunGC();

                    return;
                }

                // This point is reached when the current id matches neither a loaded script nor a
                // registered connector, including Guid.Empty, and the no-exporter-selected error
                // is thrown.
                throw ExceptionFactory.CreateException(ReleaseExceptionEnum.ERROR_NO_EXPORTER_SELECTED);
            }
        }

        /// <summary>
        /// Persist the script settings so that if we export to a different script and then back, we don't
        /// reset the release script.
        /// </summary>
        /// <param name="script"></param>
        /// <param name="theExporters"></param>
        /// <param name="data"></param>
        static void SerializeScriptSettings(IReleaseScript script, List<IExporter> theExporters, ReleaseScriptData data)
        {
            // Each object writes its settings to a memory stream, and the bytes are decoded as
            // UTF-8 and stored. DeserializeScriptSettings reverses this.
            using (MemoryStream stream = new MemoryStream())
            {
                script.SerializeSettings(stream);
                data.Settings = Encoding.UTF8.GetString(stream.ToArray());
            }

            // Settings of every loaded exporter are stored, keyed by its Id, not only those of the
            // exporter the script uses.
            foreach (IExporter exp in theExporters)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    exp.SerializeSettings(stream);
                    data.SetExporterSettings(exp.Id, Encoding.UTF8.GetString(stream.ToArray()));
                }
            }
        }

        /// <summary>
        /// Load the settings necessary for the script to export to itself.
        /// During job load, get a list of exporters that work with this job, then call this method.
        /// </summary>
        /// <param name="script">IReleaseScript object</param>
        /// <param name="theExporters">List of Exporter modules</param>
        /// <param name="data">ReleaseScript Settings data</param>
        internal static void DeserializeScriptSettings(IReleaseScript script, List<IExporter> theExporters, ReleaseScriptData data)
        {
            string str = data.Settings;

            // Null or empty stored text is skipped. The same script and exporter instances are
            // reused for every job, so a skipped object keeps whatever settings an earlier call
            // loaded into it.
            if (!string.IsNullOrEmpty(str))
            {
                using (MemoryStream sw = new MemoryStream(Encoding.UTF8.GetBytes(str)))
                {
                    script.DeserializeSettings(sw);
                }
            }

            foreach (IExporter exp in theExporters)
            {
                str = data.GetExporterSettings(exp.Id);

                if (!string.IsNullOrEmpty(str))
                {
                    using (MemoryStream sw = new MemoryStream(Encoding.UTF8.GetBytes(str)))
                    {
                        exp.DeserializeSettings(sw);
                    }
                }
            }
        }
               
        /// <summary>
        /// Assign document IDs to the documents of the given batch.
        /// i.e. find all the documents that have no ID yet and acquire new ids from the server for them.
        /// </summary>
        /// <param name="batch">Batch whose documents need IDs</param>
        internal static void AssignDocumentIDs(DiskBatch batch)
        {
            // A DocumentID of 0 marks a document that has no ID yet.
            List<DiskDocument> docsNeedingIDs = new List<DiskDocument>();
            foreach (DiskDocument doc in batch.Documents)
                if (doc.DocumentInfo.DocumentID == 0)
                    docsNeedingIDs.Add(doc);

            //Assign Document IDs to documents that don't have IDs 
            if (docsNeedingIDs.Count > 0)
            {
                // One server call serves the whole batch. The returned value is taken as the first
                // of Count consecutive IDs, handed out in batch order. For example, three
                // documents and a returned 500 get 500, 501 and 502. When no document needs an ID,
                // no call is made.
                int iDocID = BatchWorkflowClient.AcquireDocumentIDs(docsNeedingIDs.Count);
                foreach (DiskDocument doc in docsNeedingIDs)
                    doc.DocumentInfo.DocumentID = iDocID++;
            }
        }


        /// <summary>
        /// Returns the current release script or null
        /// </summary>
        /// <returns>IReleaseScript interface</returns>
        public IReleaseScript GetCurrentReleaseScript()
        {
            return GetReleaseScript(this.CurrentJob);
        }

        /// <summary>
        /// Returns the release script of the given job
        /// </summary>
        /// <param name="job">Job whose release script is returned</param>
        /// <returns>IReleaseScript interface</returns>
        private IReleaseScript GetReleaseScript(DiskJob job)
        {
            // Returns the first loaded script whose Id equals the job's current id. For a null
            // job, or a job using a KCEC connector, the result is null because only
            // _releaseScripts is searched.
            IReleaseScript script = null;

            if (job != null)
            {
                foreach (IReleaseScript rs in _releaseScripts)
                {
                    if (rs.Id.Equals(job.Profile.CurrentReleaseScriptId))
                    {
                        script = rs;
                        return script;
                    }
                }
            }

            return script;
        }

       
        /// <summary>
        /// Returns the name of the current release script, or an empty string
        /// </summary>
        /// <returns></returns>
        public string CurrentReleaseScriptName()
        {
            // Reverses the lookup in SetCurrentReleaseScript: the script Name is tried first, then
            // the connector LocalizedName, and otherwise the result is an empty string, also when
            // there is no current job.
            string rsName = string.Empty;
            if (this.CurrentJob != null)
            {
                IReleaseScript rs = _releaseScripts.FirstOrDefault(r => r.Id == this.CurrentJob.Profile.CurrentReleaseScriptId);
                if (rs != null)
                    rsName = rs.Name;
                else
                {
                    var kc = Galtarix.Eclipse.JobsManagement.KCECRelease.KCECRegManager.Instance.Connectors.Where(k => k.Key == this.CurrentJob.Profile.CurrentReleaseScriptId);
                    if (kc.Any())
                        rsName = kc.First().Value.LocalizedName;
                }
            }

            return rsName;
        }


        /// <summary>
        /// Returns TRUE if the Release Script Id is a KCEC, FALSE if its a JConnector or empty.
        /// </summary>
        /// <param name="scriptId"></param>
        /// <returns></returns>
        public static bool IsReleaseScriptKCEC(Guid scriptId)
        {
            // Only membership in the connector registry is tested, so Guid.Empty counts as KCEC
            // only if a connector is registered under it.
            var kc = Galtarix.Eclipse.JobsManagement.KCECRelease.KCECRegManager.Instance.Connectors.Where(k => k.Key == scriptId);
            return kc.Any();
        }


        /// <summary>
        /// Check batch before exporting
        /// </summary>
        /// <param name="batchName">Batch to export</param>
        /// <param name="ofJob">Job which needs to be used</param>
        /// <param name="licenseLevel">License level</param>
        public static void IsBatchReadyToBeExported(string batchName, DiskJob ofJob, Galtarix.Eclipse.Toolkit.EclipseLicenseLevel licenseLevel)
        {
            // The named batch is loaded from the job's batches path, and the check is left to the
            // overload that takes a DiskBatch.
            DiskBatch batch = DiskBatch.Load(ofJob, ofJob.JobBatchesPath(), batchName);
            IsBatchReadyToBeExported(batch, ofJob, licenseLevel);
        }
    }
}
