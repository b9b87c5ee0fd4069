/*
 * Queues batches for export and reports each export's progress and result as header updates and
 * events. Foreground items go through Export into WorkItems, a list that one low-priority STA
 * thread drains in order. It hands each item to BatchExportFlow, which calls back through
 * ReleaseThread's IBatchExport methods into the manager's On* methods. Background requests go
 * through ExportAsync to a remote export task, and UpdateExportedBatchStatus polls that task and
 * replays its status through the same On* methods. Cancel flags are shared between callers and the
 * release thread under m_ForegroundExpLock and are mirrored into BatchExportHelper. Initialize
 * must run before queued items are processed, and Exit joins the thread it starts.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Remote;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.Eclipse.EclipseStorage.Metadata;

namespace Galtarix.Eclipse.JobsManagement
{
    /// <summary>
    /// Manages the release of a batch of docs.
    /// </summary>
    /// <remarks>
    /// The track of control:
    /// ReleaseManager.Export() --> Queues a release request.
    /// ReleaseThread.ReleaseProc() --> The thread to process release requests.
    /// ReleaseThread.Release() --> Exports one queued batch.
    /// ReleaseManager.OnReleaseBatchStopped() --> Completes release and sends out notification.
    /// </remarks>
    public class ReleaseManager : IProgressSupport
    {
        /// <summary>
        /// Holds the one instance that both CreateInstance and GetInstance return; it is created on
        /// the first call to either.
        /// </summary>
        private static ReleaseManager SingleInstance;

        /// <summary>
        /// Event thrown when a batch is queued for export.
        /// </summary>
        public event System.EventHandler<ReleaseEventArgs> BatchQueued;

        /// <summary>
        /// Event thrown when a batch is begining to be exported.
        /// </summary>
        public event System.EventHandler<ReleaseEventArgs> ReleaseBatchStarted;

        /// <summary>
        /// Event thrown when a doc is exported.
        /// </summary>
        public event System.EventHandler<ReleaseProgressEventArgs> DocumentReleased;

        /// <summary>
        /// Event thrown when the current batch has been cancelled.
        /// </summary>
        public event System.EventHandler<ReleaseCancellingEventArgs> ReleaseBatchCancelling;

        /// <summary>
        /// Event thrown when the export of a whole batch is finished.
        /// </summary>
        public event System.EventHandler<ReleaseStopEventArgs> ReleaseBatchStopped;
        
        /// <summary>
        /// Created by Initialize; it is both the worker that drains WorkItems and the IBatchExport
        /// callback sink given to BatchExportFlow, and Cancel forwards to it.
        /// </summary>
        private ReleaseManager.ReleaseThread _releaseThread;

        /// <summary>
        /// Records whether the current batch should be cancelled.
        /// </summary>
        private bool m_isCancel;
        
        /// <summary>
        /// Records whether all the batchs in queue should be cancelled.
        /// </summary>
        private bool m_isCancelAll;
        /// <summary>
        /// True from the start of ReleaseThread.Release until OnReleaseBatchStopped returns or the
        /// export flow throws. IsRunning reads it, and so do Export and ExportAsync, to tell
        /// whether a pending single-batch cancel belongs to a running export.
        /// </summary>
        private bool IsReleasing;
        /// <summary>
        /// The item ReleaseProc is exporting, or null between items; written under lock(Manager),
        /// the lock the progress callbacks also take.
        /// </summary>
        private ReleaseWorkItem _currentWorkItem;
        /// <summary>
        /// The release thread that Initialize starts and Exit joins.
        /// </summary>
        private Thread MainThread;
        private Thread m_autoExportThread;
        private ParameterizedThreadStart m_autoExportThreadStart;
        /// <summary>
        /// Set by StopAutoExport to end both the outer loop and the inner wait in
        /// AutoExportThread_DoWork; reset to false once the stop completes, so StartAutoExport can
        /// run again.
        /// </summary>
        private bool m_bStopAutoExport;
        /// <summary>
        /// This member variable is no longer used, so it may be removed in the future.
        /// It is obsoleted in order to avoid new users uses it.
        /// </summary>
        [Obsolete]
        private bool m_bAutoExportSleepingForNextBatch;
        
        /// <summary>
        /// Creates the instance of the <see cref="ReleaseManager"/> class.
        /// </summary>
        /// <returns>The instance of the <see cref="ReleaseManager"/> class.</returns>
        [Obsolete("CreateInstance() is now obsoleted.")]
        public static ReleaseManager CreateInstance()
        {
            if (SingleInstance == null)
            {
                SingleInstance = new ReleaseManager();
            }
            return SingleInstance;
        }

        /// <summary>
        /// Gets the instance of the <see cref="ReleaseManager"/> class if it already exists
        /// otherwise the instance is created.
        /// </summary>
        /// <returns>The instance of the <see cref="ReleaseManager"/> class.</returns>
        public static ReleaseManager GetInstance()
        {
            // Shares SingleInstance with CreateInstance, so after either has run both return the
            // same object.
            if (SingleInstance == null)
            {
                SingleInstance = new ReleaseManager();
            }
            return SingleInstance;
        }


        /// <summary>
        /// Guards WorkItems and the IsCancel/IsCancelAll flags between Export, Cancel, CancelAll,
        /// Exit and the release loop in ReleaseProc.
        /// </summary>
        private object m_ForegroundExpLock = new object();

        /// <summary>
        /// Serializes use of the remote export task across ExportAsync, StopExportAsync and
        /// UpdateExportedBatchStatus.
        /// </summary>
        private object m_BackgroundExpLock = new object();
                
        /// <summary>
        /// WorkItems to be processed, preserve the order.
        /// </summary>
        private readonly List<ReleaseWorkItem> WorkItems = new List<ReleaseWorkItem>();
        private readonly List<ReleaseWorkItem> BackgroundWorkItems = new List<ReleaseWorkItem>();
                       
        /// <summary>
        /// Name of the batch whose export has started; OnReleaseBatchStarted sets it and
        /// OnReleaseBatchStopped resets it to empty, and CurrentReleasingBatch exposes it.
        /// </summary>
        private string m_currentReleasingBatch = string.Empty; // can't use _currentWorkItem since it's is too elegance for release queueing status quering.

        /// <summary>
        /// The releaser that handles the release logic.
        /// </summary>
        private BatchExportHelper m_batchExportHelper = new BatchExportHelper();
        
        #region Auto export controls

        /// <summary>
        /// Guards _newBatchAvaiableAutoExport between NotifyAutoExport and the auto-export loop.
        /// </summary>
        private readonly object _lockAutoExport = new object();
        /// <summary>
        /// Tells the auto-export loop whether to query JobsManager again. It starts true so the
        /// first idle pass queries. The loop stores the query's outcome in it and waits while it is
        /// false, and NotifyAutoExport sets it back to true.
        /// </summary>
        private bool _newBatchAvaiableAutoExport = true;

        #endregion

        #region Constructor and initializer
        
        /// <summary>
        /// Constructor
        /// </summary>
        private ReleaseManager() { }

        /// <summary>
        /// Starts the release thread and, in Client mode, subscribes to connection recovery so
        /// queued batches are reopened on a new connection. Until this runs, items added by Export
        /// stay in WorkItems unprocessed.
        /// </summary>
        public void Initialize()
        {
            _releaseThread = new ReleaseThread(this);

            MainThread = new Thread(new ThreadStart(_releaseThread.ReleaseProc));
            MainThread.Name = "ReleaseThread";
            MainThread.Priority = ThreadPriority.Lowest;
            // The apartment state has to be set before Start; SetApartmentState throws on a thread
            // that is already running.
            MainThread.SetApartmentState(ApartmentState.STA);
            // Copies the caller's UI culture so text produced on the release thread uses the same
            // culture.
            MainThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            MainThread.Start();

            if (Storage.AppMode == AppMode.Client)
            {
                Storage.Connection.ConnectionRecovered += new EventHandler<ConnectionRecoveredArgs>(Connection_ConnectionRecovered);
            }
        }
        
        /// <summary>
        /// Sets IsCancelAll under the foreground lock and then waits for the release thread to
        /// exit. ReleaseProc checks the flag only between items, so this call blocks until any
        /// export in progress has finished.
        /// </summary>
        public void Exit()
        {
            lock (m_ForegroundExpLock)
            {
                IsCancelAll = true;
                if (Storage.AppMode == AppMode.Client)
                {
                    // A new delegate removes the earlier subscription because delegates compare
                    // equal when their target and method match.
                    Storage.Connection.ConnectionRecovered -= new EventHandler<ConnectionRecoveredArgs>(Connection_ConnectionRecovered);
                }
            }
            // Join runs outside the lock because ReleaseProc must take m_ForegroundExpLock to see
            // IsCancelAll; joining while holding it would deadlock.
            MainThread.Join();
        }
        #endregion

        /// <summary>
        /// Used by the auto-export loop and StopAutoExport to tell when the manager is idle.
        /// IsReleasing covers an item that has already left WorkItems but is still exporting.
        /// </summary>
        public bool IsRunning
        {
            get 
            {
                // OOOPS, may cause this error: 
                // sometimes (rare) releasethread is finish to process workitem, but WorkItems.Count > 0 still, if so use IsReleasing.
                return MainThread != null && MainThread.IsAlive && (IsReleasing || WorkItems.Count > 0); 
            }
        }

        public string CurrentReleasingBatch
        {
            get { return m_currentReleasingBatch; }
        }

        /// <summary>
        /// Cancels only the current batch. The setter also writes
        /// BatchExportHelper.CancelPreparingOutputImages so output image preparation stops too.
        /// IsCancelAll writes the same helper flag, so clearing either property clears it.
        /// </summary>
        private bool IsCancel
        {
            get { return m_isCancel; }
            set
            {
                m_isCancel = value;
                m_batchExportHelper.CancelPreparingOutputImages = value;
            }
        }

        /// <summary>
        /// Cancels the queue. Whichever of Export or ReleaseProc takes the foreground lock first
        /// consumes it, resetting it to false and emptying WorkItems.
        /// </summary>
        private bool IsCancelAll
        {
            get { return m_isCancelAll; }
            set
            {
                m_isCancelAll = value;
                m_batchExportHelper.CancelPreparingOutputImages = value;
            }
        }

        /// <summary>
        /// Wakes the auto-export loop from its wait so it asks JobsManager for another batch on its
        /// next idle pass.
        /// </summary>
        public void NotifyAutoExport()
        {
            lock (_lockAutoExport)
            {
                _newBatchAvaiableAutoExport = true;
            }
        }

        /// <summary>
        /// Runs only when auto-export is on and the role is Exporter. The loop receives a snapshot
        /// of those settings and of JobsManager in AutoExportInfo, so settings changed after the
        /// start are not seen by the running thread.
        /// </summary>
        public void StartAutoExport()
        {

            if (AppSettingsManager.GetInstance().AutoExport &&
                AppSettingsManager.GetInstance().RoleType == RoleType.Exporter)
            {
                m_autoExportThreadStart = new ParameterizedThreadStart(AutoExportThread_DoWork);
                m_autoExportThread = new Thread(m_autoExportThreadStart);
                m_autoExportThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                m_autoExportThread.Start(new AutoExportInfo(JobsManager.GetInstance(),
                AppSettingsManager.GetInstance().AutoExport, AppSettingsManager.GetInstance().RoleType, AppSettingsManager.GetInstance().AllJobs));
            }
        }   

        /// <summary>
        /// Every 100 ms, while no foreground export is running or queued, asks
        /// JobsManager.AutoExport for work under _lockAutoExport. A null header clears the
        /// availability flag, and the loop then waits in 100 ms steps until NotifyAutoExport sets
        /// the flag or a stop is requested. Any exception ends the thread.
        /// </summary>
        private void AutoExportThread_DoWork(object obj)
        {
            try
            {
                // StartAutoExport always passes an AutoExportInfo, so eInfo is set whenever the
                // thread is started from there.
                AutoExportInfo eInfo = obj as AutoExportInfo;

                while(!m_bStopAutoExport)
                {
                    Thread.Sleep(100);

                    // Ends the loop once StopAutoExport has aborted this thread.
                    if (m_autoExportThread.ThreadState == ThreadState.Aborted || m_autoExportThread.ThreadState == ThreadState.AbortRequested)
                    {
                        return;
                    }

                    // GetInstance() is this same singleton, so the check waits until the release
                    // thread is idle before the next batch is picked.
                    if (eInfo.JobsManager != null &&
                        eInfo.IsAutoExportMode  == true && eInfo.RoleType == RoleType.Exporter 
                        && !GetInstance().IsRunning)
                    {
                        lock(_lockAutoExport)
                        {
                            // The lock is held across the query. A NotifyAutoExport arriving
                            // meanwhile waits and then sets the flag true after this result is
                            // stored, so that notice is not overwritten.
                            BatchHeader batchHeaderCheckAutoExport = eInfo.JobsManager.AutoExport(eInfo.IsAllJobsON);

                            if(batchHeaderCheckAutoExport == null)
                            {
                                _newBatchAvaiableAutoExport = false;
                            }
                            else
                            {
                                _newBatchAvaiableAutoExport = true;
                            }
                        }

                        // The flag is read here without the lock; only NotifyAutoExport or a stop
                        // request leaves this wait.
                        while (!_newBatchAvaiableAutoExport)
                        {
                            Thread.Sleep(100);
                            if(m_bStopAutoExport)
                                break;
                        }
                    }
                }
            }
            catch
            {
                // Any exception, including the ThreadAbortException raised by StopAutoExport's
                // Abort, ends the thread quietly.
                return;
            }
            finally
            {
                m_bAutoExportSleepingForNextBatch = false;
            }
        }

        /// <summary>
        /// Does nothing unless the auto-export thread is alive. Otherwise it asks the loop to stop,
        /// waits up to 20000 ms (20 s) for it, aborts it if still alive, then polls every 500 ms
        /// until the release thread is idle. A batch that the last pass queued therefore finishes
        /// before this returns.
        /// </summary>
        public void StopAutoExport()
        {
            if (m_autoExportThread != null && m_autoExportThread.IsAlive)
            {
                m_bStopAutoExport = true;
                try
                {
                    if (m_bAutoExportSleepingForNextBatch)
                    {
                        m_autoExportThread.Abort();
                    }
                }
                catch{//no-op
                }
                
                // The loop notices the flag within about 100 ms unless it is inside a
                // JobsManager.AutoExport call; the 20 s limit bounds how long a slow call is
                // waited for.
                if (!m_autoExportThread.Join(20000))
                {
                    m_autoExportThread.Abort();
                }
                
                // This wait has no time limit; it lasts as long as queued foreground items keep
                // the manager running.
                while (GetInstance().IsRunning)
                {
                    Thread.Sleep(500);
                }
                m_bStopAutoExport = false;
            }
        }

        /// <summary>
        /// Asks the remote export task about one batch. The exporting-batch list maps a job name to
        /// the batch it is exporting. For example, with {"JobA":"B1"}, ("JobA","B1") is true and
        /// ("JobA","B2") is true only if B2 has a queued request. With no process or task the
        /// answer is false.
        /// </summary>
        internal bool IsExporting(string jobName, string batchName)
        {
            RemoteExport rem = RemoteExportManager.GetInstance().ObtainProcess();
            if (rem != null)
            {
                RemoteExportTask exrtask = rem.GetRemoteExportTask();
                if (exrtask != null)
                {
                    ExportRequest request = exrtask.GetExportRequest(jobName, batchName);
                    SortedList<string, string> exportingBatch = exrtask.GetExportingBatch();
                    if ((request != null) || 
                        (exportingBatch.ContainsKey(jobName) && exportingBatch[jobName].Equals(batchName)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the remote task's own IsExporting flag, or false when no process or task is
        /// available.
        /// </summary>
        internal bool IsExporting()
        {
            RemoteExport rem = RemoteExportManager.GetInstance().ObtainProcess();
            if (rem != null)
            {
                RemoteExportTask exrtask = rem.GetRemoteExportTask();
                if (exrtask != null)
                {
                    return exrtask.IsExporting;
                }
            }
            return false;
        }

        /// <summary>
        /// Gives the same answer as IsExporting(jobName, batchName), but checks the queued request
        /// first and only fetches the exporting list when no request is found.
        /// </summary>
        internal bool IsExportingOrQueued(string jobName, string batchName)
        {
            RemoteExport rem = RemoteExportManager.GetInstance().ObtainProcess();
            if (rem != null)
            {
                RemoteExportTask exrtask = rem.GetRemoteExportTask();
                if (exrtask != null)
                {
                    ExportRequest request = exrtask.GetExportRequest(jobName, batchName);
                    if (request != null)
                    {
                        return true;
                    }
                    SortedList<string, string> exportingBatch = exrtask.GetExportingBatch();
                    if (exportingBatch.ContainsKey(jobName) && exportingBatch[jobName].Equals(batchName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Any exception from obtaining the process or reading the task is swallowed and reported
        /// as false.
        /// </summary>
        internal bool IsExportingOrQueued()
        {
            try{
                RemoteExport rem = RemoteExportManager.GetInstance().ObtainProcess();
                if (rem != null)
                {
                    RemoteExportTask exrtask = rem.GetRemoteExportTask();
                    if (exrtask != null)
                    {
                        return exrtask.IsExportingOrQueued;
                    }
                }
            }
            catch{//ignore
            }

            return false;
        }
        
        /// <summary>
        /// Removes the queued requests for the given batches in one DequeueAll call. A batch with
        /// no queued request is taken to be the one exporting, so the task's current request is
        /// stopped, whichever batch that is. For example, with B1 queued and B2 exporting, B1 is
        /// dequeued and StopCurrentRequest runs.
        /// </summary>
        internal void StopExportAsync(ExportDataCollection batches)
        {
            RemoteExport rem = RemoteExportManager.GetInstance().ObtainProcess();
            if (rem != null)
            {
                RemoteExportTask exrtask = rem.GetRemoteExportTask();
                if (exrtask != null)
                {
                    lock (m_BackgroundExpLock)
                    {
                        // Set when any listed batch has no queued request, which means it can only
                        // be stopped as the running export.
                        bool regularCancel = false; //indicate the case what queued request is not able to remove and need to cancel
                        List<ExportRequest> requestList = new List<ExportRequest>();
                        foreach (ExportDataItem dataItem in batches.Items)
                        {
                            ExportRequest request = exrtask.GetExportRequest(dataItem.JobName, dataItem.BatchName);
                            if (request != null)
                            {
                                requestList.Add(request);
                            }
                            else
                            {
                                regularCancel = true;
                            }
                        }

                        exrtask.DequeueAll(requestList);
                        if (regularCancel)
                        {
                            exrtask.StopCurrentRequest();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hands a background export to the remote task. The request carries the item, batch path,
        /// license level, a fresh ExportLicenseData and the script data. The local batch is then
        /// marked Released with an empty status. When no process or task is available, nothing is
        /// queued and no error is raised.
        /// </summary>
        public void ExportAsync(ExportDataItem item, ReleaseScriptData releaseScriptData, string batchPath)
        {
            // A cancel of the batch the release thread is exporting is left for that export.
            if (!IsReleasing)
            {
                IsCancel = false;
            }
            
            RemoteExport rem = RemoteExportManager.GetInstance().ObtainProcess();
            if (rem != null)
            {
                RemoteExportTask exrtask = rem.GetRemoteExportTask();
                if (exrtask != null)
                {
                    lock (m_BackgroundExpLock)
                    {
                        ExportRequest request = new ExportRequest(
                            item, batchPath, ToolkitManager.GetLicenseLevel(true), new ExportLicenseData(), releaseScriptData);
                        // Queued under m_BackgroundExpLock so a concurrent StopExportAsync or
                        // status poll does not interleave with this enqueue.
                        exrtask.Queue(request);

                        DiskBatch batch = JobsManager.GetInstance().GetJob(item.JobName, true).GetBatch(item.BatchName);
                        batch.State = BatchHeaderState.Released;
                        batch.Header.Status = BatchStatus.Empty;

                        // The process obtained above goes back to RemoteExportManager once the
                        // request is queued and the batch updated.
                        RemoteExportManager.GetInstance().ReturnProcess(rem);
                    }
                }
            }
        }


        /// <summary>
        /// Queues a foreground export and returns whether it was queued. A pending cancel-all is
        /// consumed: the queue is emptied and false is returned. A pending single-batch cancel
        /// drops only auto-export items. Other items are appended and announced with OnBatchQueued.
        /// </summary>
        public bool Export(ExportDataItem item,
            DiskBatch theBatch, IReleaseScript theScript, List<IExporter> theExporters, IIndexField[] indexFields, 
            IDictionary<string, string> releaseData)
        {
            lock (m_ForegroundExpLock)
            {
                if (IsCancelAll)
                {
                    IsCancelAll = false;
                    // Items queued before the cancel-all are discarded here as well as the new
                    // one.
                    WorkItems.Clear();
                    return false;
                }
                // The cancel is consumed by this drop, so the next auto-export item is queued
                // normally.
                if (IsCancel && item.ExportType == ExportType.AutoExport)
                {
                    IsCancel = false;
                    return false;
                }
                WorkItems.Add(new ReleaseManager.ReleaseWorkItem(item, theBatch, theScript, theExporters, indexFields, releaseData));
                // A user-started export clears any single-batch cancel still pending, so the newly
                // queued item is not cancelled by it; while a batch is releasing, the cancel is that
                // batch's, and its export consumes it.
                if (!IsReleasing)
                {
                    IsCancel = false;
                }
                
                // Runs while the foreground lock is held, so the release loop cannot take this
                // item until BatchQueued handlers return.
                OnBatchQueued(item, theBatch);

            }

            return true;
        }
        
        /// <summary>
        /// Polls one status entry from the remote task and turns its ExportResult into the matching
        /// On* call. Background exports thus produce the same header updates and events as
        /// foreground ones, with the queue size reported as 0. Exceptions are logged at Error level
        /// and not rethrown.
        /// </summary>
        public void UpdateExportedBatchStatus()
        {
            try
            {
                RemoteExport rem = RemoteExportManager.GetInstance().ObtainProcess();
                if (rem != null)
                {
                    RemoteExportTask exrtask = rem.GetRemoteExportTask();
                    if (exrtask != null)
                    {
                        RemoteExportTaskStatusMap exportStatusMap = exrtask.GetRemoteExportTaskStatusMap();
                        if (exportStatusMap != null)
                        {
                            ExportDataItem dataItem = exportStatusMap.ExportItem;
                            lock (m_BackgroundExpLock)
                            {
                                Exception oExportErr = null;
                                if (exportStatusMap.ExportStatus.Error != null)
                                {
                                    // The remote error is converted once; only the Succeeded,
                                    // Cancelled and Failed branches pass it on.
                                    oExportErr = exportStatusMap.ExportStatus.Error.ToException();
                                }
                                DiskJob job = JobsManager.GetInstance().GetJob(exportStatusMap.ExportItem.JobName, false);
                                if (exportStatusMap.ExportStatus.ExportResult == ExportResult.Succeeded)
                                {
                                    GetInstance().OnReleaseBatchStopped(
                                        dataItem, job.GetBatch(exportStatusMap.ExportItem.BatchName),
                                        ReleaseResult.Succeeded, oExportErr, 0);
                                }
                                else if (exportStatusMap.ExportStatus.ExportResult == ExportResult.Started)
                                {
                                    GetInstance().OnReleaseBatchStarted(
                                          dataItem, job.GetBatch(exportStatusMap.ExportItem.BatchName));
                                }
                                else if (exportStatusMap.ExportStatus.ExportResult == ExportResult.Cancelling)
                                {
                                    GetInstance().OnReleaseBatchCancelling(dataItem,
                                        job.GetBatch(exportStatusMap.ExportItem.BatchName));
                                }
                                else if (exportStatusMap.ExportStatus.ExportResult == ExportResult.Cancelled)
                                {
                                    GetInstance().OnReleaseBatchStopped(
                                        dataItem, job.GetBatch(exportStatusMap.ExportItem.BatchName),
                                        ReleaseResult.Cancelled, oExportErr, 0);
                                }
                                else if (exportStatusMap.ExportStatus.ExportResult == ExportResult.Failed)
                                {
                                    GetInstance().OnReleaseBatchStopped(
                                        dataItem, job.GetBatch(exportStatusMap.ExportItem.BatchName),
                                        ReleaseResult.Failed, oExportErr, 0);
                                }
                                else if (exportStatusMap.ExportStatus.ExportResult == ExportResult.InProgress)
                                {
                                    // Progress goes through OnPercentageProcessed, which drops it
                                    // while a single-batch cancel is pending.
                                    GetInstance().OnPercentageProcessed(this, new PercentageProcessedEventArgs(dataItem,
                                        exportStatusMap.ExportStatus.DocumentCount, exportStatusMap.ExportStatus.PageCount,
                                       exportStatusMap.ExportStatus.ReleasedDocumentCount,
                                       exportStatusMap.ExportStatus.ReleasedPageCount,
                                       exportStatusMap.ExportStatus.Percent));

                                }
                                else if (exportStatusMap.ExportStatus.ExportResult == ExportResult.Queued)
                                {
                                    GetInstance().OnBatchQueued(dataItem, job.GetBatch(exportStatusMap.ExportItem.BatchName));
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.GetInstance().Log(this,
                    ex, LogLevel2.Error);
            }

            
        }

        /// <summary>
        /// Sets the flag IsCancel to cancel releasing the current batch.
        /// </summary>
        public void Cancel()
        {
            // The flag is consumed by IsStopCurrentBatchExport during the running batch. With
            // nothing releasing, it stays set until a user Export or ExportAsync clears it while
            // idle, or an auto-export Export consumes it.
            lock (m_ForegroundExpLock)
            {
                IsCancel = true;
                if (_releaseThread != null)
                {
                    // Also cancels the running script directly when that script implements
                    // ICancelable.
                    _releaseThread.Cancel();
                }
            }
        }

        /// <summary>
        /// Sets the flag IsCancelAll to cancel releasing all batchs in queue.
        /// </summary>
        public void CancelAll()
        {
            // IsCancel stops the running batch, and IsCancelAll then discards the items waiting
            // behind it.
            lock (m_ForegroundExpLock)
            {
                IsCancel = true;
                IsCancelAll = true;
            }
        }

        /// <summary>
        /// After the storage connection comes back, restores and reopens every queued batch and the
        /// batch being exported, using the new connection ID. A failure on one batch is ignored so
        /// the others are still reopened.
        /// </summary>
        private void Connection_ConnectionRecovered(object sender, ConnectionRecoveredArgs e)
        {
            // Enumerates a copy so the release thread can change WorkItems during the loop.
            List<ReleaseWorkItem> items = new List<ReleaseWorkItem>(WorkItems);
            if (_currentWorkItem != null)
            {
                items.Add(_currentWorkItem);
            }
            foreach (ReleaseWorkItem workItem in items)
            {
                try
                {
                    if (workItem != null)
                    {
                        // Restore runs before Open for each batch, both under the new connection
                        // ID.
                        e.BatchClient.Restore(e.ConnectionID, workItem.TheBatch.Header.JobName, workItem.TheBatch.BatchPath);
                        e.BatchClient.Open(e.ConnectionID, workItem.TheBatch.Header.JobName, workItem.TheBatch.BatchPath);
                    }
                }
                catch
                {
                    //no-op
                }
            }
        }

        /// <summary>
        /// Marks the batch Released with a Queued status and raises BatchQueued. EclipseException
        /// is logged and not rethrown, unlike in the other On* methods; other exceptions propagate.
        /// </summary>
        internal void OnBatchQueued(ExportDataItem item, DiskBatch theBatch)
        {
            try
            {
                theBatch.State = BatchHeaderState.Released;
                theBatch.Header.Status = new BatchStatus(BatchStatusCode.Queued);
                // Here the header is saved only in Client mode, whereas the started, cancelling
                // and stopped handlers save it in every mode.
                if (Storage.AppMode == AppMode.Client)
                {
                    JobsManager.GetInstance().SaveBatchHeader(theBatch.OfJob.Name, theBatch.Name, theBatch.Header, false);
                }
                if (BatchQueued != null)
                {
                    BatchQueued.Invoke(this, new ReleaseEventArgs(item, theBatch));
                }
            }
            catch (EclipseException ex)
            {
                LogManager.GetInstance().Log(this,
                    ex.Message, LogLevel2.Error);
            }
        }

        /// <summary>
        /// Marks the batch as exporting, saves its header, records its name for
        /// CurrentReleasingBatch and raises ReleaseBatchStarted. An EclipseException is logged and
        /// rethrown to the caller.
        /// </summary>
        internal void OnReleaseBatchStarted(ExportDataItem item, DiskBatch theBatch)
        {
            try
            {
                theBatch.State = BatchHeaderState.Released;
                theBatch.Header.Status = new BatchStatus(BatchStatusCode.Exporting);
                JobsManager.GetInstance().SaveBatchHeader(theBatch.OfJob.Name, theBatch.Name, theBatch.Header, false);
                m_currentReleasingBatch = theBatch.Name;
                if (ReleaseBatchStarted != null)
                {
                    ReleaseBatchStarted.Invoke(this, new ReleaseEventArgs(item, theBatch));
                }
            }
            catch (EclipseException ex)
            {
                LogManager.GetInstance().Log(this,
                    ex.Message, LogLevel2.Error);
                throw;
            }
        }
        
        /// <summary>
        /// Only raises DocumentReleased; header status is not touched per document.
        /// </summary>
        internal void OnDocumentReleased(ExportDataItem item, DiskBatch theBatch, int docCount, int pageCount, int releasedDoc, int releasedPage)
        {
            try
            {
                if (DocumentReleased != null)
                {
                    DocumentReleased.Invoke(this, new ReleaseProgressEventArgs(item, theBatch, docCount, pageCount, releasedDoc, releasedPage));
                }
            }
            catch (EclipseException ex)
            {
                LogManager.GetInstance().Log(this,
                    ex.Message, LogLevel2.Error);
                throw;
            }
        }
        
        /// <summary>
        /// Sets a Cancelling status and saves it but leaves State unchanged; the final state comes
        /// from OnReleaseBatchStopped.
        /// </summary>
        internal void OnReleaseBatchCancelling(ExportDataItem item, DiskBatch theBatch)
        {
            try
            {
                theBatch.Header.Status = new BatchStatus(BatchStatusCode.Cancelling);
                JobsManager.GetInstance().SaveBatchHeader(theBatch.OfJob.Name, theBatch.Name, theBatch.Header, false);
                if (ReleaseBatchCancelling != null)
                {
                    ReleaseBatchCancelling.Invoke(this, new ReleaseCancellingEventArgs(item, theBatch));
                }
            }            
            catch (EclipseException ex)
            {
                LogManager.GetInstance().Log(this,
                    ex.Message, LogLevel2.Error);
                throw;
            }
        }

        /// <summary>
        /// Finishes an export. It writes the final status and state, saves and closes the batch,
        /// then may delete it or start a new batch. A failure in those steps turns the result into
        /// Failed. ReleaseBatchStopped is raised in every case, and its handler exceptions are
        /// swallowed.
        /// </summary>
        internal void OnReleaseBatchStopped(ExportDataItem item, DiskBatch theBatch, ReleaseResult result, Exception oExportErr, int queueSize)
        {
            bool bAutoExportON = AppSettingsManager.GetInstance().AutoExport && AppSettingsManager.GetInstance().RoleType == RoleType.Exporter;
            bool bBatchDeleted = false;
            try
            {
                JobsManager jobManager = JobsManager.GetInstance();
                // Cleared first so CurrentReleasingBatch is empty even if a later step fails.
                this.m_currentReleasingBatch = string.Empty;
                BatchStatus status = GetBatchReleaseStatus(result, oExportErr);
                // update headers
                UpdateBatchReleaseStatus(theBatch, result, status);
                jobManager.SaveBatchHeader(theBatch.OfJob.Name, theBatch.Name, theBatch.Header, false);
                // CloseAfterExport returns the header that replaces the one just saved.
                theBatch.Header = theBatch.CloseAfterExport(theBatch.Header.Owner);

                // bNormal is true only for a Background export with auto-export off. For example,
                // Background with auto-export off and success takes the first branch. A failed
                // Background export with auto-export off takes neither branch. A Foreground
                // export, or any export with auto-export on, takes the second branch.
                bool bNormal = (item.ExportType == ExportType.Background);
                if (bAutoExportON)
                    bNormal = false;
                if (bNormal && result == ReleaseResult.Succeeded)
                {
                    try
                    {
                        if (item.DeleteAfterExport)
                        {
                            jobManager.DeleteBatch(
                                theBatch.OfJob.Name, theBatch.Name);
                            bBatchDeleted = true;
                        }
                    }
                    catch (EclipseException ex)
                    {
                        LogManager.GetInstance().Log(this,
                            ex.Message, LogLevel2.Error);
                        // The message box appears only when auto-export is off; with auto-export
                        // on, the error is only logged.
                        if (!bAutoExportON)
                            EclipseMessageBox.ShowError(ex.Message);
                    }
                }
                else if (!bNormal)
                {
                    try
                    {
                        if (item.DeleteAfterExport && result == ReleaseResult.Succeeded)
                        {
                            jobManager.DeleteBatch(theBatch.OfJob.Name, theBatch.Name);
                            bBatchDeleted = true;
                        }

                        // Only Background exports reach this with auto-export on, because a
                        // Background export with auto-export off takes the first branch.
                        if ((item.ExportType == ExportType.Background
                            && item.EndSession && item.CreateNewBatchAfterExport && jobManager.CanCreateBatch(item.JobName))) // then create a new batch in the same job
                        {
                            // No new batch is created when the job is JobsManager's current job.
                            bool isCurrentJobForReleaseing =
                                (jobManager.CurrentJob != null && jobManager.CurrentJob.Name == item.JobName);
                            if (!isCurrentJobForReleaseing)
                            {
                                jobManager.NewBatch(item.JobName,
                                    jobManager.GetJob(item.JobName, false).Header.NextBatchName);
                            }
                        }
                    }
                    catch (EclipseException ex)
                    {
                        LogManager.GetInstance().Log(this,
                            ex.Message, LogLevel2.Error);
                        if (!bAutoExportON)
                            EclipseMessageBox.ShowError(ex.Message);
                    }
                }

            }
            catch (EclipseException ex)
            {
                // Any EclipseException before the post-export steps marks the release Failed with
                // that exception. The header is rebuilt in memory only; no save follows here.
                LogManager.GetInstance().Log(this,
                    ex.Message, LogLevel2.Error);
                // overwrite result and status
                result = ReleaseResult.Failed;
                oExportErr = ex;
                var status = GetBatchReleaseStatus(result, oExportErr);
                UpdateBatchReleaseStatus(theBatch, result, status);
            }
            finally
            {
                try
                {
                    // Raised with bBatchDeleted, so handlers know whether the batch still exists.
                    if (ReleaseBatchStopped != null)
                    {
                        ReleaseBatchStopped.Invoke(this,
                            new ReleaseStopEventArgs(item, theBatch, bBatchDeleted, result, oExportErr, queueSize));
                    }
                }
                catch
                {
                    //no-op
                }
                // RunGC runs after every stop, whatever the result.
                JobsManager.RunGC();
            }
        }

        /// <summary>
        /// Maps the result onto the batch: Succeeded becomes Exported, Failed becomes Faulted,
        /// Cancelled becomes Released. In Client mode ExportState also becomes Done, Error or
        /// Ready. A result outside these three sets only the status and leaves State and
        /// ExportState unchanged.
        /// </summary>
        private static void UpdateBatchReleaseStatus(DiskBatch theBatch, ReleaseResult result, BatchStatus status)
        {
            theBatch.Header.Status = status;
            if (result == ReleaseResult.Succeeded)
            {
                theBatch.State = BatchHeaderState.Exported;
            }
            else if (result == ReleaseResult.Failed)
            {
                theBatch.State = BatchHeaderState.Faulted;
            }
            else if (result == ReleaseResult.Cancelled)
            {
                theBatch.State = BatchHeaderState.Released;
            }

            if (Storage.AppMode == AppMode.Client)
            {
                if (result == ReleaseResult.Succeeded)
                {
                    theBatch.Header.ExportState = BatchExportState.Done;
                }
                else if (result == ReleaseResult.Failed)
                {
                    theBatch.Header.ExportState = BatchExportState.Error;
                }
                else if (result == ReleaseResult.Cancelled)
                {
                    theBatch.Header.ExportState = BatchExportState.Ready;
                }
            }
        }

        /// <summary>
        /// Any result other than Failed or Cancelled yields an Exported status. Failed yields
        /// Faulted, with fault data built from err when one is given, and Cancelled yields
        /// BatchStatus.Empty.
        /// </summary>
        private static BatchStatus GetBatchReleaseStatus(ReleaseResult result, Exception err)
        {
            BatchStatus status = new BatchStatus(BatchStatusCode.Exported);
            if (result == ReleaseResult.Failed)
            {
                status = new BatchStatus(BatchStatusCode.Faulted);
                if (err != null)
                {
                    status.Fault = FaultData.CreateFaultData(err);
                }
            }
            else if (result == ReleaseResult.Cancelled)
            {
                status = BatchStatus.Empty;
            }

            return status;
        }

        /// <summary>
        /// Carries only the header and the export item; the DiskBatch itself is not exposed.
        /// </summary>
        public class ReleaseCancellingEventArgs : EventArgs
        {
            public readonly BatchHeader BatchHeader;
            public readonly ExportDataItem ExportItem;

            public ReleaseCancellingEventArgs(ExportDataItem item, DiskBatch aBatch)
            {
                ExportItem = item;
                BatchHeader = aBatch.Header;
            }

        }

        /// <summary>
        /// The totals are read from the batch when the args are built: the document count, and
        /// CalculatePagesCountToBeExported for pages. Handlers see the values as of the moment the
        /// event was raised.
        /// </summary>
        public class ReleaseEventArgs : EventArgs
        {
            public readonly DiskJob OfJob;
            public readonly DiskBatch Batch;
            public readonly int TotalDocumentCount;
            public readonly int TotalPageCount;
            public readonly ExportDataItem ExportItem;

            public ReleaseEventArgs(ExportDataItem item, DiskBatch aBatch)
            {
                ExportItem = item;
                OfJob = aBatch.OfJob;
                Batch = aBatch;
                TotalDocumentCount = aBatch.DocumentCount;
                TotalPageCount = aBatch.CalculatePagesCountToBeExported();
            }

        }

        /// <summary>
        /// Adds the document and page counts passed for this call and the running released counters
        /// to the batch totals.
        /// </summary>
        public class ReleaseProgressEventArgs : ReleaseEventArgs
        {
            public readonly int DocumentCount;
            public readonly int PageCount;
            public readonly int ReleasedDocumentCount;
            public readonly int ReleasedPageCount;

            public ReleaseProgressEventArgs(ExportDataItem item, DiskBatch aBatch, int docCount, int pageCount, int releasedDocCount, int releasedPageCount)
                : base(item, aBatch)
            {
                DocumentCount = docCount;
                PageCount = pageCount;
                ReleasedDocumentCount = releasedDocCount;
                ReleasedPageCount = releasedPageCount;
            }
        }

        /// <summary>
        /// QueueSize is 0 for background exports and the number of items still waiting for
        /// foreground ones.
        /// </summary>
        public class ReleaseStopEventArgs : ReleaseEventArgs
        {
            public readonly ReleaseResult Result;
            public readonly Exception Exception;
            public readonly int QueueSize;
            public readonly bool BatchDeleted;

            public ReleaseStopEventArgs(ExportDataItem item, DiskBatch aBatch, bool bBatchDeleted, ReleaseResult result, Exception oExportErr, int queueSize)
                : base(item, aBatch)
            {
                BatchDeleted = bBatchDeleted;
                Result = result;
                Exception = oExportErr;
                QueueSize = queueSize;
            }
        }

        /// <summary>
        /// Everything one foreground export needs, captured when Export queues it and read by
        /// ReleaseThread.Release.
        /// </summary>
        public class ReleaseWorkItem
        {
            public readonly DiskBatch TheBatch;
            public readonly IReleaseScript TheScript;
            public readonly List<IExporter> TheExporters;
            public readonly IIndexField[] TheIndexFields;
            public readonly IDictionary<string, string> TheReleaseData;
            public readonly ExportDataItem ExportItem;

            public ReleaseWorkItem(ExportDataItem item,
                DiskBatch theBatch, IReleaseScript theScript, List<IExporter> theExporters,
                IIndexField[] indexFields, IDictionary<string, string> releaseData)
            {
                ExportItem = item;
                TheBatch = theBatch;
                TheScript = theScript;
                TheExporters = theExporters;
                TheIndexFields = indexFields;
                TheReleaseData = releaseData;
            }

        }
        
        /// <summary>
        /// Used for passing to autoexportThread, jobsmgr can be changed during runtime (after recover)
        /// </summary>
        private class AutoExportInfo
        {
            public JobsManager JobsManager;
            public bool IsAutoExportMode;
            public RoleType RoleType;
            public bool IsAllJobsON;

            public AutoExportInfo(JobsManager jobsManager, bool isAutoExportMode, RoleType roleType, bool isAllJobsON)
            {
                JobsManager = jobsManager;
                IsAutoExportMode = isAutoExportMode;
                RoleType = roleType;
                IsAllJobsON = isAllJobsON;
            }
        }

        #region ProgressChanged

        /// <summary>
        /// Raised by OnPercentageProcessed from both foreground callbacks and background status
        /// polling.
        /// </summary>
        public event EventHandler<Galtarix.Eclipse.Base.ProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        /// Drops progress while a single-batch cancel is pending. Otherwise it forwards the item,
        /// released document and page counts, and percent; the batch totals are not passed on.
        /// </summary>
        internal void OnPercentageProcessed(object sender, PercentageProcessedEventArgs args)
        {
            if (IsCancel)
            {
                return;
            }

            if (ProgressChanged != null)
            {
                ReleaseManagerProgressChangedEventArgs relArgs = new ReleaseManagerProgressChangedEventArgs(
                    args.ExportItem, args.ReleasedDocumentCount, args.ReleasedPageCount, args.Percent);
                ProgressChanged.Invoke(this, relArgs);
            }
        }

        #endregion ProgressChanged

        #region ReleaseThread

        /// <summary>
        /// Runs the release loop and receives the export flow's callbacks. Its per-batch counters
        /// are changed under lock(Manager), the lock the callbacks share.
        /// </summary>
        private class ReleaseThread : ICancelable, IBatchExport
        {
            public ReleaseThread(ReleaseManager manager)
            {
                Manager = manager;
            }

            /// <summary>
            /// Loops until a cancel-all is seen. Each pass takes the first queued item under the
            /// foreground lock and exports it outside that lock, so Export and Cancel can run
            /// during an export. Items are processed one at a time in queue order.
            /// </summary>
            public void ReleaseProc()
            {
                while (true)
                {
                    ReleaseWorkItem item = null;
                    lock (Manager.m_ForegroundExpLock)
                    {
                        // Export, CancelAll and Exit set this flag under m_ForegroundExpLock, and
                        // this loop reads it and the queue under the same lock.
                        if (Manager.IsCancelAll)
                        {
                            // The flag is consumed and the loop left, ending the thread that Exit
                            // joins.
                            Manager.IsCancelAll = false;
                            Manager.WorkItems.Clear();
                            break;
                        }
                        if (Manager.WorkItems.Count > 0)
                        {
                            // Taking index 0 keeps the order in which Export added the items.
                            item = Manager.WorkItems[0];
                            Manager.WorkItems.RemoveAt(0);
                        }
                    }

                    if (item == null)
                    {
                        // With an empty queue the loop polls once a second, so a new item can wait
                        // up to about one second before starting.
                        Thread.Sleep(1000);
                        continue;
                    }
                    // Set under lock(Manager) so Cancel and progress callbacks see either the
                    // whole item or null.
                    lock (Manager)
                    {
                        Manager._currentWorkItem = item;
                    }
                    Release(item);
                    lock (Manager)
                    {
                        Manager._currentWorkItem = null;
                    }
                }
            }

            #region Release

            /// <summary>
            /// Pages of documents already finished in the current batch;
            /// ReleaseScriptProgressChanged adds the current document's FilesDone to it.
            /// </summary>
            private int _pagesDone;
            /// <summary>
            /// Documents released so far in the current batch, counted by OnDocumentReleased and
            /// capped at the batch's document count.
            /// </summary>
            private int _docsDone;
            private int _totalDocs;
            private int _totalPages;
            private string _currentBatch;
            private string _currentJob;
            private DiskJob _currentDiskJob;
            private double _currentDocPercentage;
            private double _totalPercentDone;
            private readonly ReleaseManager Manager;
            /// <summary>
            /// One flow object is reused for every item this thread exports.
            /// </summary>
            private BatchExportFlow m_BatchExportFlow = new BatchExportFlow();

            /// <summary>
            /// Marks the manager as releasing and runs BatchExportFlow.Export with the item's
            /// batch, script and exporters, an empty list of extra scripts, a fresh license data
            /// object and this object as callback sink. The flow reports its result through the ref
            /// parameters. A thrown exception marks the release Failed and clears IsReleasing.
            /// </summary>
            private void Release(ReleaseWorkItem item)
            {
                lock (Manager)
                {
                    // IsReleasing stays true until OnReleaseBatchStopped is called. IsRunning
                    // uses it to cover the gap after an item has left WorkItems but before its
                    // export ends.
                    Manager.IsReleasing = true;
                }
                Exception oExportErr = null;
                ReleaseResult releaseResult = ReleaseResult.Succeeded;
                _currentJob = item.TheBatch.OfJob.Name;
                _currentDiskJob = item.TheBatch.OfJob;
                _currentBatch = item.TheBatch.Name;
                _totalPercentDone = 0.0;

                IReleaseScript theScript = null;
                List<IExporter> theExporters = new List<IExporter>();

                BatchExportHelper releaser = Manager.m_batchExportHelper;
                ExportDataItem exportItem = item.ExportItem;
                IDictionary<string, string> releaseData = item.TheReleaseData;
                ExportLicenseData eLicenseData = new ExportLicenseData();
                DiskBatch theBatch = null;

                // The license level is read once per item, before the export starts.
                EclipseLicenseLevel licenseLevel = ToolkitManager.GetLicenseLevel(true);
                try
                {
                    #region get info from original item
                    DiskJob job = item.TheBatch.OfJob;
                    theBatch = item.TheBatch;
                    theScript = item.TheScript;
                    theExporters = item.TheExporters;
                    #endregion get info from original item

                    // On a normal return, the flow has already reported the stop through
                    // OnReleaseBatchStopped, which clears IsReleasing.
                    m_BatchExportFlow.Export(job, theBatch, theScript,
                        new List<IReleaseScript>(), theExporters, licenseLevel, eLicenseData, releaseData,
                        exportItem, releaser, this, ref oExportErr, ref releaseResult);
                    // The finally block still runs after this return, so a Failed result with an
                    // error reported through the refs is logged too.
                    return;
                }
                catch (Exception ex)
                {
                    // An exception thrown out of the flow is logged at Debug level here. The
                    // flow's finally has already called OnReleaseBatchStopped, so the exception
                    // came from it; IsReleasing is cleared here, or IsRunning would stay true.
                    releaseResult = ReleaseResult.Failed;
                    oExportErr = ex;
                    lock (Manager)
                    {
                        Manager.IsReleasing = false;
                    }
                }
                finally{
                    // Failures are logged at Debug level only; the error has already reached
                    // ReleaseBatchStopped handlers when the flow reported it.
                    if (releaseResult == ReleaseResult.Failed && oExportErr != null)
                    {
                        LogManager.GetInstance().Log(this, oExportErr, LogLevel2.Debug);
                    }
                }
            }

            #region ICancelable Members

            /// <summary>
            /// Has an effect only while an item is exporting and its script implements ICancelable.
            /// </summary>
            public void Cancel()
            {
                if (Manager._currentWorkItem != null && Manager._currentWorkItem.TheScript is ICancelable)
                {
                    ((ICancelable)Manager._currentWorkItem.TheScript).Cancel();
                }
            }

            #endregion ICancelable Members

            /// <summary>
            /// Turns a script's file progress into batch progress. For multi-document batches,
            /// _pagesDone holds the pages of finished documents and e.FilesDone is added for the
            /// current one. For a single document, FilesDone is used directly. The result is capped
            /// at the batch's page count and reported as a percentage.
            /// </summary>
            public void ReleaseScriptProgressChanged(object sender, Galtarix.Eclipse.Base.ProgressChangedEventArgs e)
            {
                int pagesDone = 0;
                // Read once into a local so later checks use the same item even if ReleaseProc
                // clears the field meanwhile.
                ReleaseWorkItem item = Manager._currentWorkItem;
                DiskBatch batch = item != null ? item.TheBatch : null;
                if (item != null && batch != null)
                {
                    if (batch.DocumentCount > 1)
                    {
                        pagesDone = _pagesDone + e.FilesDone;
                        if (pagesDone > batch.PageCount) { pagesDone = batch.PageCount; }

                        // Percent 100 marks the current document as done, so its files are folded
                        // into _pagesDone for the next document.
                        if (e.Percent == 100.0)
                        {
                            _pagesDone += e.FilesDone;

                            if (_pagesDone > batch.PageCount)
                                _pagesDone = batch.PageCount;
                        }
                    }
                    else
                    {
                        _pagesDone = pagesDone = e.FilesDone;
                    }

                    // Both operands are int, so the quotient is truncated before it becomes a
                    // double. For example, 4 finished pages plus 3 files of a 10-page batch gives
                    // 70.0, and 7 of 9 pages gives 77.0, not 77.8.
                    double percentage = (pagesDone * 100) / batch.PageCount;
                    if (percentage > 100.0)
                    {
                        percentage = 100.0;
                    }

                    OnPercentageProcessed(this, new PercentageProcessedEventArgs(item.ExportItem, batch.DocumentCount, batch.PageCount,
                        _docsDone, pagesDone, percentage));

                    // Cancels the sender while a cancel is pending but leaves IsCancel set;
                    // IsStopCurrentBatchExport consumes it.
                    if (Manager.IsCancel && sender is ICancelable)
                    {
                        ((ICancelable)sender).Cancel();
                    }
                }
            }

            #endregion

            #region IBatchExport

            public void OnExportAsyncStarted(Object sender, ExportAsyncCompletedEventArgs args) { }

            /// <summary>
            /// Forwards under lock(Manager), so progress is serialized with the start, document and
            /// stop callbacks.
            /// </summary>
            public void OnPercentageProcessed(object sender, PercentageProcessedEventArgs args)
            {
                lock (Manager)
                {
                    Manager.OnPercentageProcessed(sender, args);
                }
            }

            /// <summary>
            /// Counts each released document, capped at the batch's count, and reports it with the
            /// pages of finished documents.
            /// </summary>
            public void OnDocumentReleased(ExportDataItem item, DiskBatch theBatch, int docCount, int pageCount, int releasedDoc, int releasedPage)
            {
                lock (Manager)
                {
                    ++_docsDone;
                    if (_docsDone > theBatch.DocumentCount) { _docsDone = theBatch.DocumentCount; }

                    Manager.OnDocumentReleased(item, theBatch, docCount, pageCount, _docsDone, _pagesDone);
                }
            }

            /// <summary>
            /// Resets the per-batch counters before forwarding, so progress from the previous batch
            /// does not carry over.
            /// </summary>
            public void OnReleaseBatchStarted(ExportDataItem item, DiskBatch theBatch)
            {
                lock (Manager)
                {
                    _pagesDone = 0;
                    _docsDone = 0;
                    _totalDocs = theBatch.DocumentCount;
                    _totalPages = theBatch.PageCount;
                    _currentDocPercentage = 0.0;
                    _totalPercentDone = 0.0;
                    Manager.OnReleaseBatchStarted(item, theBatch);
                }
            }

            /// <summary>
            /// Reports how many items are still waiting, then clears IsReleasing only after the
            /// stop has been handled.
            /// </summary>
            public void OnReleaseBatchStopped(
                ExportDataItem item, DiskBatch theBatch, ReleaseResult result, Exception oExportErr)
            {
                lock (Manager)
                {
                    Manager.OnReleaseBatchStopped(item, theBatch, result, oExportErr, Manager.WorkItems.Count);
                    Manager.IsReleasing = false;
                }
            }

            public void UpdateReleaseScriptProgress(int docsDone, int pagesDone,
                                                    int totalDocs, int totalPages,
                                                    double currentDocPercentage, double totalPercentDone)
            {

            }

            /// <summary>
            /// Polled by the export flow. A pending cancel is consumed here: it returns true once
            /// and clears IsCancel, so one Cancel stops one batch. Clearing it also resets the
            /// helper's image-preparation cancel flag.
            /// </summary>
            public bool IsStopCurrentBatchExport()
            {
                lock (Manager)
                {
                    if (Manager.IsCancel)
                    {
                        Manager.IsCancel = false;
                        return true;
                    }
                    return false;
                }
            }

            /// <summary>
            /// Reads the cancel without clearing it, so document-level checks keep returning true
            /// until the batch-level check consumes the flag.
            /// </summary>
            public bool IsStopDocumentExport()
            {
                lock (Manager)
                {
                    if (Manager.IsCancel)
                    {
                        return true;
                    }
                    return false;
                }
            }
            #endregion
        }
        #endregion ReleaseThread
    }
}
