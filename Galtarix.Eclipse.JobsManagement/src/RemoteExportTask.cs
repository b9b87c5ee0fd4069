/*
 * Runs batch exports one at a time on a BackgroundWorker and reports progress to a main window.
 * Queue adds a request and posts a Queued status. ExportAsync moves the first queued request into
 * m_CurrentExportedRequest and starts the worker, which calls Export and then
 * OnExportAsyncCompleted. Each status change is put on a locked queue and followed by a data-less
 * PostMessage to the stored window handle, which then pulls the status with
 * GetRemoteExportTaskStatusMap. Cancelling sets a stop flag that the export flow polls through the
 * IBatchExport methods. The window handle and the last Status are static, shared by all instances.
 */
namespace Galtarix.Eclipse.JobsManagement
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Runtime.Remoting.Messaging;
	using System.Threading;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
 
	using System.IO;
	using Galtarix.Eclipse;
	using Galtarix.Eclipse.Base;
	using Galtarix.Eclipse.DataContract;
	using Galtarix.Eclipse.EclipseScanManagement;
	using Galtarix.Eclipse.EclipseStorage;
	using Galtarix.Eclipse.EclipseStorage.Remote;
	using Galtarix.Eclipse.Toolkit;
	using Galtarix.VRS.UI.Common.Tools;
	using Galtarix.Eclipse.EclipseTools;
	using Galtarix.Eclipse.NORVOTIA.Adapter;
    using Galtarix.Eclipse.JobsManagement.KCECRelease;
    using System.Security.Policy;

	public class RemoteExportTask : MarshalByRefObject, IBatchExport
	{
		#region String Constants

		/// <summary>
		/// Message number posted with wParam and lParam set to 0. The receiving window must read
		/// the queued status itself, once per message.
		/// </summary>
		public const int WM_BACKGROUND_EXPORT_STATUS_UPDATE = 8888;
		/// <summary>
		/// Static, so setting it through one instance redirects the status messages of every
		/// instance.
		/// </summary>
		private static int m_iMainFormHandle;

		#endregion String Constants

		#region Constructors

		/// <summary>
		/// In remote mode with a live connection, subscribes to ConnectionRecovered so open batches
		/// are restored after a reconnect. The worker is wired once here and reused for every
		/// export, and ExportAsync waits for it to be idle before each RunWorkerAsync.
		/// </summary>
		public RemoteExportTask()
		{
			if ((Galtarix.Eclipse.EclipseStorage.Storage.AppMode == Galtarix.Eclipse.EclipseStorage.AppMode.Remote)
				&& (Galtarix.Eclipse.EclipseStorage.Storage.Connection != null))
			{
				Galtarix.Eclipse.EclipseStorage.Storage.Connection.ConnectionRecovered += Connection_ConnectionRecovered;
			}
			
			m_oBackgroundWorker = new BackgroundWorker();
			m_oBackgroundWorker.WorkerReportsProgress = true;
			m_oBackgroundWorker.WorkerSupportsCancellation = true;
			m_oBackgroundWorker.DoWork += BackgroundWorker_DoWork;
			m_oBackgroundWorker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
		}

		/// <summary>
		/// Undoes the constructor's subscription and handler wiring, and disposes the worker
		/// through the using block.
		/// </summary>
		~RemoteExportTask()
		{
			if ((Galtarix.Eclipse.EclipseStorage.Storage.AppMode == Galtarix.Eclipse.EclipseStorage.AppMode.Remote)
				&& (Galtarix.Eclipse.EclipseStorage.Storage.Connection != null))
			{
				Galtarix.Eclipse.EclipseStorage.Storage.Connection.ConnectionRecovered -= Connection_ConnectionRecovered;
			}

			if (m_oBackgroundWorker != null)
			{
				using (m_oBackgroundWorker)
				{
					m_oBackgroundWorker.DoWork -= BackgroundWorker_DoWork;
					m_oBackgroundWorker.RunWorkerCompleted -= BackgroundWorker_RunWorkerCompleted;
				}
			}
		}
		#endregion Constructors
		/// <summary>
		/// Builds the log folder under the common application data folder: appName "App" and
		/// databaseVersion "2" give ...\Galtarix\App 2. It creates the folder if needed and
		/// initializes the shared LogManager with the current and previous log file names. Trim
		/// removes the trailing backslash so the format does not double it.
		/// </summary>
		public void InitializeLogManager(string appName, string databaseVersion, LogLevel2 logLevel)
		{
			string commonPath = (Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)).Trim('\\');
			commonPath = string.Format(@"{0}\Galtarix\{1}", commonPath, (appName + " " + databaseVersion));
			Directory.CreateDirectory(commonPath);
			m_LogManager = LogManager.GetInstance();
			m_LogManager.Initialize("logBgrProc.txt", "logBgrProcPrev.txt", appName, commonPath, logLevel);
		}
		#region Event Dispatcher

		public delegate void ExportAsyncDelegate(ExportDataItem item);
		public delegate void ExportAsyncDelegateCallBack(string jobName, string batchName);
		public delegate void ExportDelegateCallBack(string jobName, string batchName, RemoteExportTaskStatus status);

		/// <summary>
		/// The custom accessors forward to the private m_PercentageProcessed event, which
		/// OnPercentageProcessed raises after posting its own status.
		/// </summary>
		public event EventHandler<PercentageProcessedEventArgs> PercentageProcessed
		{
			add { this.m_PercentageProcessed += value; }
			remove { this.m_PercentageProcessed -= value; }
		}

		/// <summary>
		/// Runs on a thread-pool thread started by QueueAsync. It records the Queued status, queues
		/// it for the window and posts the notification, then raises ExportAsyncQueued with this
		/// instance as sender.
		/// </summary>
		void OnExportAsyncQueued(object sender, ExportAsyncCompletedEventArgs args)
		{
			BatchName = args.BatchName;
			Status = args.RemoteExportTaskStatus;
			int handle = m_iMainFormHandle;
			AddStatus(new RemoteExportTaskStatusMap(args.ExportItem, args.RemoteExportTaskStatus));
			PostMessage(handle, WM_BACKGROUND_EXPORT_STATUS_UPDATE, 0, 0);
			if (m_oExportAsyncQueued != null)
			{
				m_oExportAsyncQueued(this, args);
			}
		}

		/// <summary>
		/// Reports the Cancelling status the same way OnExportAsyncQueued reports Queued, but
		/// raises no event.
		/// </summary>
		void OnExportAsyncCancelling(object sender, ExportAsyncCompletedEventArgs args)
		{
			BatchName = args.BatchName;
			Status = args.RemoteExportTaskStatus;
			int handle = m_iMainFormHandle;
			AddStatus(new RemoteExportTaskStatusMap(args.ExportItem, args.RemoteExportTaskStatus));
			PostMessage(handle, WM_BACKGROUND_EXPORT_STATUS_UPDATE, 0, 0);
		}

		private void AddStatus(RemoteExportTaskStatusMap remoteExportTaskStatusMap)
		{
			// The export thread adds while the main program's calls take: the queue is locked.
			lock (m_oRemoteExportTaskStatusQueue)
				m_oRemoteExportTaskStatusQueue.Enqueue(remoteExportTaskStatusMap);
		}

		public event EventHandler<ExportAsyncCompletedEventArgs> ExportAsyncCompleted
		{
			add { this.m_oExportAsyncCompleted += value; }
			remove { this.m_oExportAsyncCompleted -= value; }
		}

		public event EventHandler<ExportAsyncCompletedEventArgs> ExportAsyncQueued
		{
			add { this.m_oExportAsyncQueued += value; }
			remove { this.m_oExportAsyncQueued -= value; }
		}

		/// <summary>
		/// Clears the current request only when the finished item is the one running. CancelQueued
		/// also comes here for items that never started, and those must not clear a running export.
		/// Clearing also resets the stop flag so the next export is not cancelled at once. Both
		/// flags are then recomputed from the queue and the current request, so IsExportingOrQueued
		/// stays true while anything is left.
		/// </summary>
		void OnExportAsyncCompleted(object sender, ExportAsyncCompletedEventArgs args)
		{
			if (m_CurrentExportedRequest != null &&
				m_CurrentExportedRequest.ExportItem.Equals(args.ExportItem))
			{
				m_CurrentExportedRequest = null;
				IsStopCurrentExport = false;
			}
			
			IsExportingOrQueued = (QueuedBatches.Count > 0 || m_CurrentExportedRequest != null);
			IsExporting = (m_CurrentExportedRequest != null);
			BatchName = args.BatchName;
			Status = args.RemoteExportTaskStatus;
			int handle = m_iMainFormHandle;
			AddStatus(new RemoteExportTaskStatusMap(args.ExportItem, args.RemoteExportTaskStatus));
			PostMessage(handle, WM_BACKGROUND_EXPORT_STATUS_UPDATE, 0, 0);
			if (m_oExportAsyncCompleted != null)
			{
				m_oExportAsyncCompleted(sender, args);
			}
		}

		/// <summary>
		/// Builds a list from the queue plus the current request, then restores and reopens each
		/// batch on the recovered connection. An exception for one batch is caught and ignored, and
		/// the loop goes on with the rest.
		/// </summary>
		private void Connection_ConnectionRecovered(object sender, ConnectionRecoveredArgs e)
		{
			List<ExportRequest> queuedExportRequestCloned = new List<ExportRequest>(QueuedBatches);
			if (m_CurrentExportedRequest != null)
			{
				queuedExportRequestCloned.Add(m_CurrentExportedRequest);
			}

			foreach (ExportRequest item in queuedExportRequestCloned)
			{
				try
				{
					if (item != null)
					{
						e.BatchClient.Restore(e.ConnectionID, item.ExportItem.JobName, item.BatchPath);
						e.BatchClient.Open(e.ConnectionID, item.ExportItem.JobName, item.BatchPath);
					}
				}
				catch
				{
				}
			}
		}
		#endregion

		#region Process Processor

		[DllImport("user32.dll")]
		[DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
		public static extern int SendMessage(int hWnd, uint Msg, long wParam, long lParam);

		/// <summary>
		/// PostMessage returns without waiting for the window to process the message, so the export
		/// and worker threads are not held up by the UI thread.
		/// </summary>
		[DllImport("user32.dll")]
		[DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
		public static extern int PostMessage(int hWnd, uint Msg, long wParam, long lParam);

		/// <summary>
		/// Only the window handle is kept, and it goes into the static field shared by all
		/// instances.
		/// </summary>
		public void InitializeCallerProcess(Process callerProcess, int iMainFormHandle)
		{
			m_iMainFormHandle = iMainFormHandle;
		}

		public void ResetMainFormHandle(int iMainFormHandle)
		{
			m_iMainFormHandle = iMainFormHandle;
		}

		#endregion Process Processor
		#region Member Variables
		/// <summary>
		/// Guards the progress counters written by OnDocumentReleased and OnReleaseBatchStarted.
		/// </summary>
		private readonly object m_oLockObject = new object();

		private event EventHandler<PercentageProcessedEventArgs> m_PercentageProcessed;
		private event EventHandler<ExportAsyncCompletedEventArgs> m_oExportAsyncCompleted;
		private event EventHandler<ExportAsyncCompletedEventArgs> m_oExportAsyncQueued;
		/// <summary>
		/// The request being exported, or null. It is set under the queue lock in ExportAsync and
		/// cleared in OnExportAsyncCompleted.
		/// </summary>
		private ExportRequest m_CurrentExportedRequest;
		/// <summary>
		/// Progress counters for the batch being released. OnReleaseBatchStarted resets them, and
		/// ReleaseScriptProgressChanged uses them to turn per-document progress into batch
		/// progress.
		/// </summary>
		private int _docsDone = 0;
		private int _pagesDone = 0;
		private int _totalDocs = 0;
		private int _totalPages = 0;
		private double _currentDocPercentage = 0;
		private double _totalPercentDone = 0;
		private LogManager m_LogManager = null; 
		private string m_strBatchName = string.Empty;
 		/// <summary>
 		/// Kept so that Cancel can stop the script from another thread when the script implements
 		/// ICancelable.
 		/// </summary>
 		private IReleaseScript _currentReleaseScript = null;
		public RemoteExport RemoteExport = null;
		public bool IsExporting = false;
		public bool IsExportingOrQueued = false;
		private bool m_IsStopCurrentExport = false;
		/// <summary>
		/// Setting the flag also passes it to the shared export helper, so image preparation stops
		/// along with the release.
		/// </summary>
		private bool IsStopCurrentExport
		{
			get { return m_IsStopCurrentExport; }
			set 
			{
				m_IsStopCurrentExport = value;
				m_batchExportHelper.CancelPreparingOutputImages = value;
			}
		}
		private bool m_IsStopAllExports = false;
		private BackgroundWorker m_oBackgroundWorker;
		/// <summary>
		/// Volatile because the worker thread and RunWorkerCompleted write it while the wait loop
		/// in ExportAsync reads it.
		/// </summary>
		private volatile bool m_bExportWorkerBusy = false;		
		private KCECReleaseManager m_KCECRelMan = new KCECReleaseManager();
		#endregion Member Variables

		#region Properties


		public string BatchName
		{
			get { return m_strBatchName; }
			internal set { m_strBatchName = value; }
		}

		/// <summary>
		/// Static, so the latest status is shared by every instance and overwritten by each report.
		/// </summary>
		static RemoteExportTaskStatus m_oStatus = new RemoteExportTaskStatus();

		public RemoteExportTaskStatus Status
		{
			get { return m_oStatus; }
			internal set { m_oStatus = value; }
		}

		private BatchExportFlow m_BatchExportFlow = new BatchExportFlow();

		/// <summary>
		/// FIFO of status snapshots waiting for the window, with one entry per posted message.
		/// </summary>
		private Queue<RemoteExportTaskStatusMap> m_oRemoteExportTaskStatusQueue = new Queue<RemoteExportTaskStatusMap>();

		private BatchExportHelper m_batchExportHelper = new BatchExportHelper();

		#endregion Properties

		#region Asynchrnous Exporting Handler

		/// <summary>
		/// Requests waiting to export, in order; ExportAsync takes index 0. Changes are made under
		/// m_QueuedBatchesLock.
		/// </summary>
		public List<ExportRequest> QueuedBatches = new List<ExportRequest>();
		private readonly object m_QueuedBatchesLock = new object();
		#endregion Asynchrnous Exporting Handler

		#region Asynchrnous Exporting Handler

		/// <summary>
		/// Reports the Queued status on a thread-pool thread through the delegate's BeginInvoke, so
		/// Queue(ExportRequest) returns without waiting for the notification.
		/// </summary>
		void QueueAsync(ExportDataItem item)
		{
			ExportAsyncDelegate callBack = new ExportAsyncDelegate(Queue);
			Console.WriteLine("Queuing... " + item.BatchName);
			IAsyncResult result = callBack.BeginInvoke(item, new AsyncCallback(QueueCallBack), null);
		}

		void Queue(ExportDataItem item)
		{
			OnExportAsyncQueued(this,
						new ExportAsyncCompletedEventArgs(item,
							new RemoteExportTaskStatus(ExportResult.Queued)));
			
		}

		/// <summary>
		/// Runs after Queue(ExportDataItem) finishes. EndInvoke completes the asynchronous call and
		/// rethrows any exception it raised, and closing the wait handle frees it.
		/// </summary>
		public void QueueCallBack(IAsyncResult iresult)
		{
			AsyncResult result = (AsyncResult)iresult;
			ExportAsyncDelegate del = (ExportAsyncDelegate)result.AsyncDelegate;
			result.AsyncWaitHandle.WaitOne();
			del.EndInvoke(result);
			result.AsyncWaitHandle.Close();
			Console.WriteLine("Done Queuing... ");
		}

		/// <summary>
		/// The stop flag is reset only when nothing is exporting, so a pending cancel of the
		/// running export stays in force. The Queued notification is sent asynchronously and may
		/// arrive after this method returns.
		/// </summary>
		public void Queue(ExportRequest exportRequest)
		{
			lock(m_QueuedBatchesLock)
			{
				IsExportingOrQueued = true;
				if (m_CurrentExportedRequest == null)
				{
					IsStopCurrentExport = false;
				}
				m_IsStopAllExports = false;
				QueuedBatches.Add(exportRequest);
				QueueAsync(exportRequest.ExportItem);
			}
		}

		/// <summary>
		/// Does nothing when no export is running; otherwise cancellation is signalled
		/// asynchronously.
		/// </summary>
		public void StopCurrentRequest()
		{
			if (m_CurrentExportedRequest != null)
			{
				Console.Out.WriteLine("Cancelling...");
				CancelAsync(m_CurrentExportedRequest.ExportItem);
			}
		}

		void CancelAsync(ExportDataItem item)
		{
			ExportAsyncDelegate callBack = new ExportAsyncDelegate(Cancel);
			Console.WriteLine("Cancelling... " + item.BatchName);
			IAsyncResult result = callBack.BeginInvoke(item, new AsyncCallback(CancelCallBack), null);
		}

		/// <summary>
		/// The Cancelling status is posted first. Setting the stop flag next makes
		/// OnPercentageProcessed drop further progress. Then a cancelable release script is told to
		/// stop and the worker's CancellationPending is set.
		/// </summary>
		void Cancel(ExportDataItem item)
		{
			OnExportAsyncCancelling(this,
						new ExportAsyncCompletedEventArgs(item,
							new RemoteExportTaskStatus(ExportResult.Cancelling)));
			IsStopCurrentExport = true;
			if (_currentReleaseScript != null && _currentReleaseScript is ICancelable)
			{
				((ICancelable)_currentReleaseScript).Cancel();
			}
			m_oBackgroundWorker.CancelAsync();
		}

		void CancelCallBack(IAsyncResult iresult)
		{
			AsyncResult result = (AsyncResult)iresult;
			ExportAsyncDelegate del = (ExportAsyncDelegate)result.AsyncDelegate;
			result.AsyncWaitHandle.WaitOne();
			del.EndInvoke(result);
			result.AsyncWaitHandle.Close();
			Console.WriteLine("Done Cancelling... ");
		}

		/// <summary>
		/// Looks up the queued instance by job and batch name, since the caller's object may be a
		/// different instance. The Cancelled status is posted even when no match is found; Remove
		/// with null then changes nothing.
		/// </summary>
		public void Dequeue(ExportRequest exportRequest)
		{
			ExportRequest request = GetExportRequest(exportRequest.ExportItem.JobName, exportRequest.ExportItem.BatchName);
			lock (m_QueuedBatchesLock)
				QueuedBatches.Remove(request);
			CancelQueuedAsync(exportRequest.ExportItem);
		}

		/// <summary>
		/// Works like Dequeue for each request, so each one gets its own Cancelled notification.
		/// </summary>
		public void DequeueAll(List<ExportRequest> exportRequests)
		{
			foreach(ExportRequest exportRequest in exportRequests)
			{
				ExportRequest request = GetExportRequest(exportRequest.ExportItem.JobName, exportRequest.ExportItem.BatchName);
				lock (m_QueuedBatchesLock)
					QueuedBatches.Remove(request);
				CancelQueuedAsync(exportRequest.ExportItem);
			}
		}

		/// <summary>
		/// Empties the queue at once without posting a Cancelled status for each removed request,
		/// and leaves the running export alone.
		/// </summary>
		public void DequeueAll()
		{
			m_IsStopAllExports = true;

			lock (m_QueuedBatchesLock)
				QueuedBatches.Clear();
		}

		/// <summary>
		/// Holds at most one entry, mapping the running export's job name to its batch name, and is
		/// empty when idle.
		/// </summary>
		public SortedList<string, string> GetExportingBatch()
		{
			SortedList<string, string> SLFolder = new SortedList<string, string>();

			if (m_CurrentExportedRequest != null)
			{
				SLFolder.Add(m_CurrentExportedRequest.ExportItem.JobName, m_CurrentExportedRequest.ExportItem.BatchName);
			}

			return SLFolder;
		}

		void CancelQueuedAsync(ExportDataItem item)
		{
			ExportAsyncDelegate callBack = new ExportAsyncDelegate(CancelQueued);
			Console.WriteLine("Cancelling... " + item.BatchName);
			IAsyncResult result = callBack.BeginInvoke(item, new AsyncCallback(CancelQueuedCallBack), null);
		}

		/// <summary>
		/// Goes through OnExportAsyncCompleted, which leaves m_CurrentExportedRequest alone because
		/// the cancelled item is not the one running.
		/// </summary>
		void CancelQueued(ExportDataItem item)
		{
			OnExportAsyncCompleted( this,
						new ExportAsyncCompletedEventArgs(	item,
											new RemoteExportTaskStatus(ExportResult.Cancelled)));
		}

		public void CancelQueuedCallBack(IAsyncResult iresult)
		{
			AsyncResult result = (AsyncResult)iresult;
			ExportAsyncDelegate del = (ExportAsyncDelegate)result.AsyncDelegate;
			result.AsyncWaitHandle.WaitOne();
			del.EndInvoke(result);
			result.AsyncWaitHandle.Close();
			Console.WriteLine("Done Cancelling... ");
		}

		/// <summary>
		/// Takes the first queued request, if any; with an empty queue it does nothing. The wait
		/// below runs while m_QueuedBatchesLock is held, so Queue, Dequeue and GetExportRequest
		/// block until the worker has started.
		/// </summary>
		public void ExportAsync()
		{
			lock(m_QueuedBatchesLock)
			{
				if (QueuedBatches.Count > 0)
				{
					ExportRequest item = QueuedBatches[0];
					QueuedBatches.Remove(item);

					m_CurrentExportedRequest = item;
					// Raised here, not only on the worker thread, so the caller's IsExporting check
					// cannot start another request before the worker runs.
					IsExporting = true;
                
					// Waits for the previous run to finish because RunWorkerAsync throws while the
					// worker is busy, also before its DoWork has raised the flag; DoEvents keeps the
					// UI thread pumping so RunWorkerCompleted can clear the flag.
					while (m_bExportWorkerBusy || m_oBackgroundWorker.IsBusy)
					{
						Thread.Sleep(100);
						Application.DoEvents();
					}

					m_oBackgroundWorker.RunWorkerAsync(item);
				}
			}
		}

		/// <summary>
		/// Linear search by case-sensitive job and batch name that returns the first match, or
		/// null.
		/// </summary>
		public ExportRequest GetExportRequest(string jobName, string batchName)
		{
			ExportRequest exportRequest = null;
			lock(m_QueuedBatchesLock)
			{
				foreach (ExportRequest item in QueuedBatches)
				{
					if (item.ExportItem.JobName.Equals(jobName) &&
							item.ExportItem.BatchName.Equals(batchName))
					{
						exportRequest = item;
						break;
					}
				}
			}

			return exportRequest;
		}

		private void ExportAsync(ExportRequest request)
		{
			ParameterizedThreadStart asyncProcedureCaller = new ParameterizedThreadStart(ExportAsyncProc);

			Thread th = new Thread(asyncProcedureCaller);
			th.SetApartmentState(ApartmentState.STA);
			th.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			IsExportingOrQueued = true;
			IsExporting = true;

			Console.WriteLine("Exporting... " + request.ExportItem.BatchName);

			th.Start(request);
		}

		/// <summary>
		/// Exports the request passed to RunWorkerAsync and reports the result through
		/// OnExportAsyncCompleted on this worker thread. The completion status is therefore posted
		/// before RunWorkerCompleted clears the busy flag.
		/// </summary>
		private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs eventArgs)
		{
			m_bExportWorkerBusy = true;
			IsExportingOrQueued = true;
			IsExporting = true;

			ExportRequest request = (ExportRequest)eventArgs.Argument;
			RemoteExportResult exportResult = Export(request);
			ExportAsyncCompletedEventArgs args = new ExportAsyncCompletedEventArgs(exportResult.ExportItem, exportResult.RemoteExportTaskStatus);
			OnExportAsyncCompleted(this, args);
			Console.WriteLine("Done Exporting... " + args.BatchName);
		}

		/// <summary>
		/// Clearing the flag lets the wait loop in ExportAsync start the next export.
		/// </summary>
		private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			m_bExportWorkerBusy = false;
		}

		private void ExportAsyncProc(object request)
		{
			RemoteExportResult exportResult = Export((ExportRequest)request);
			ExportAsyncCompletedEventArgs args = new ExportAsyncCompletedEventArgs(exportResult.ExportItem,
				exportResult.RemoteExportTaskStatus);
			OnExportAsyncCompleted(this, args);
			Console.WriteLine("Done Exporting... " + args.BatchName);
		}
		#endregion Asynchrnous Exporting Handler

		#region Delegate Methods

		/// <summary>
		/// Loads the job from its snapshot, then loads the batch. Picks the release script whose Id
		/// matches the job profile, or the KCEC manager, and hands the work to BatchExportFlow with
		/// this instance as the progress and stop sink. Returns the flow's result. If loading or
		/// the flow throws, the initial InProgress result is marked Failed with the fault data
		/// instead.
		/// </summary>
		public RemoteExportResult Export(ExportRequest request)
		{

			RemoteExportResult result = new RemoteExportResult(request.ExportItem,
							new RemoteExportTaskStatus(ExportResult.InProgress));
			DiskBatch batch = null;
			ReleaseResult relResult = 0;
			Exception exportErr = null;
			IReleaseScript releaseScript = null;


			List<IReleaseScript> oRsList = new List<IReleaseScript>();
			List<IExporter> oExportersList = new List<IExporter>();

			BatchExportHelper exportHelper = m_batchExportHelper;
			ExportDataItem item = request.ExportItem;
			IDictionary<string, string> suggestedValues = new Dictionary<string, string>();
			ExportLicenseData licenseData = request.LicenseData;
			EclipseLicenseLevel licenseLevel = request.LicenseLevel;

			try
			{
				DiskJob job = DiskJob.Load(item.JobName, false, item.JobProfileSnapShot, true);
				// The snapshot is deleted only after the job has been loaded from it.
				if (item.EndSession)
				{
					Storage.GetJob(StorageMode.Local).DeleteJobSnapshot(job.Name, item.JobProfileSnapShot);
				}
				batch = DiskBatch.Load(job, job.JobBatchesPath(), item.BatchName);

				if (JobsManager.IsReleaseScriptKCEC(job.Profile.CurrentReleaseScriptId))
				{
					releaseScript = m_KCECRelMan;
				}
				else
				{
					// When no loaded script has the profile's Id, releaseScript stays null and is
					// passed to the flow as null.
					oRsList = JobsManager.LoadReleaseScriptsAssemblies();				
					foreach (IReleaseScript script in oRsList)
					{
						if (script.Id.Equals(job.Profile.CurrentReleaseScriptId))
						{
							releaseScript = script;
							break;
						}
					}
				}
				// Published so that Cancel can reach the script.
				_currentReleaseScript = releaseScript;

				oExportersList = JobsManager.LoadExporterAssemblies();	   
				// The extra script list is empty. exportErr and relResult come back by reference,
				// and exportErr feeds the error log in the finally block.
				RemoteExportResult exported = m_BatchExportFlow.Export(job, batch, releaseScript,
							new List<IReleaseScript>(), oExportersList,
							licenseLevel, licenseData, suggestedValues, item, exportHelper, this, ref exportErr, ref relResult);
				result = exported;
			}
			catch (Exception exportingException)
			{
				result.RemoteExportTaskStatus.ExportResult = ExportResult.Failed;
				result.RemoteExportTaskStatus.Error = FaultData.CreateFaultData(exportingException);
				exportErr = exportingException;
			}
			finally
			{
				// This cleanup runs whether the export succeeded, failed or threw.
				if (batch != null)
				{
					batch.CloseAfterExport(Storage.UserName);
				}
				if (releaseScript != null)
				{
					if (oRsList != null && oRsList.Count > 0)
					{
						for (int i = 0; i < oRsList.Count; i++)
						{
							oRsList[i] = null;  //Release the pointer.
						}
					}
					oRsList = null;
					if (oExportersList != null && oExportersList.Count > 0)
					{
						for (int i = 0; i < oExportersList.Count; i++)
						{
							oExportersList[i] = null;  //Release the pointer.
						}
					}
					oExportersList = null;
				}
				// Logs only failures that carry an exception, whether from the catch above or from
				// the flow's ref parameter.
				if (result.RemoteExportTaskStatus.ExportResult == ExportResult.Failed)
				{
					if (exportErr != null)
					{
						LogManager.GetInstance().Log(this, exportErr,
								Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
					}
				}
				// Local batch storage at the request's path is cleaned up on every outcome.
				Storage.GetBatch(StorageMode.Local).Cleanup(item.JobName, request.BatchPath);
			}

			return result;
		}

		#endregion Delegate Methods

		#region IBatchExport Implemntation

		/// <summary>
		/// Returns the oldest queued status. Call it once per WM_BACKGROUND_EXPORT_STATUS_UPDATE,
		/// since Queue.Dequeue throws InvalidOperationException when the queue is empty.
		/// </summary>
		public RemoteExportTaskStatusMap GetRemoteExportTaskStatusMap()
		{
			lock (m_oRemoteExportTaskStatusQueue)
				return m_oRemoteExportTaskStatusQueue.Dequeue();
		}

		/// <summary>
		/// Reports a started status the same way as the other notifiers, without raising an event.
		/// </summary>
		public void OnExportAsyncStarted(object sender, ExportAsyncCompletedEventArgs args)
		{
			BatchName = args.BatchName;
			Status = args.RemoteExportTaskStatus;
			int handle = m_iMainFormHandle;
			AddStatus(new RemoteExportTaskStatusMap(args.ExportItem, args.RemoteExportTaskStatus));
			PostMessage(handle, WM_BACKGROUND_EXPORT_STATUS_UPDATE, 0, 0);
		}

		/// <summary>
		/// Occures when the state of the percent job done has been changed. EventArgs are percent job done,
		/// number of documents and number of pages of the job.
		/// </summary>
		public void OnPercentageProcessed(object sender, PercentageProcessedEventArgs args)
		{			
			// Once a stop is requested no more progress is posted, so an InProgress status does
			// not replace the Cancelling one.
			if (IsStopCurrentExport)
				return;

			BatchName = args.ExportItem.BatchName;
			// Percent is not a constructor argument, so it is set on the new status afterwards.
			Status = new RemoteExportTaskStatus(ExportResult.InProgress,
					args.DocumentCount, args.PageCount, args.ReleasedDocumentCount, args.ReleasedPageCount);
			Status.Percent = args.Percent;
			int handle = m_iMainFormHandle;

			AddStatus(new RemoteExportTaskStatusMap(args.ExportItem, Status));
			
			PostMessage(handle, WM_BACKGROUND_EXPORT_STATUS_UPDATE, 0, 0);
			
			if (m_PercentageProcessed != null)
			{
				m_PercentageProcessed(sender, args);
			}
		}

		/// <summary>
		/// Counts one released document, capped at the batch's document count so extra calls cannot
		/// push progress past the total.
		/// </summary>
		public void OnDocumentReleased(ExportDataItem item, DiskBatch theBatch, int docCount, int pageCount,
						int releasedDoc, int releasedPage)
		{
			lock (m_oLockObject)
			{
				_docsDone++;
				if (_docsDone > theBatch.DocumentCount)
				{
					_docsDone = theBatch.DocumentCount;
				}
			}
		}

		/// <summary>
		/// Must run before the batch's progress events, because it resets the counters and takes
		/// the totals that ReleaseScriptProgressChanged divides by.
		/// </summary>
		public void OnReleaseBatchStarted(ExportDataItem item, DiskBatch theBatch)
		{
			lock (m_oLockObject)
			{
				_pagesDone = 0;
				_docsDone = 0;
				_totalDocs = theBatch.DocumentCount;
				_totalPages = theBatch.PageCount;
				_currentDocPercentage = 0;
				_totalPercentDone = 0;
			}
		}

		public void OnReleaseBatchStopped(ExportDataItem item, DiskBatch theBatch, ReleaseResult result, Exception oExportErr)
		{
		}

		/// <summary>
		/// Turns per-document file progress into batch page progress. With several documents,
		/// e.FilesDone counts files of the current document, so pages of finished documents are
		/// added: _pagesDone 4 with FilesDone 2 gives page 6. At Percent 100 the document's files
		/// are added to _pagesDone. With one document FilesDone is used directly. The percent uses
		/// integer division: 6 of 8 pages gives 600 / 8 = 75, and 7 of 8 gives 87.
		/// </summary>
		public void ReleaseScriptProgressChanged(object sender, Galtarix.Eclipse.Base.ProgressChangedEventArgs e)
		{
			int currentPage = 0;
			if (_totalDocs > 1)
			{
				currentPage = _pagesDone + e.FilesDone;
				if (currentPage > _totalPages)
				{
					currentPage = _totalPages;
				}
				if (e.Percent == 100)
				{
					_pagesDone += e.FilesDone;
					if (_pagesDone > _totalPages)
					{
						_pagesDone = _totalPages;
					}
				}
			}
			else
			{
				_pagesDone = currentPage = e.FilesDone;
			}
			double percent = (currentPage * 100) / _totalPages;
			if (percent > 100)
			{
				percent = 100;
			}
			PercentageProcessedEventArgs args =
					new PercentageProcessedEventArgs(m_CurrentExportedRequest.ExportItem,
					_totalDocs, _totalPages, _docsDone, currentPage, percent);
			OnPercentageProcessed(this, args);
			// The stop flag is checked here too, so a cancelable script stops at its next progress
			// report.
			if(sender is ICancelable)
			{
				if (IsStopCurrentExport)
				{
					((ICancelable)sender).Cancel();
					return;
				}
			}
		}

		public void UpdateReleaseScriptProgress(int docsDone, int pagesDone, int totalDocs, int totalPages,
						double currentDocPercentage, double totalPercentDone)
		{
		}

		/// <summary>
		/// Both stop checks return the same flag, so a stop request ends the batch and the current
		/// document alike.
		/// </summary>
		public bool IsStopCurrentBatchExport()
		{
			if (IsStopCurrentExport)
			{
				return true;
			}
			return false;
		}

		public bool IsStopDocumentExport()
		{
			if (IsStopCurrentExport)
			{
				return true;
			}
			return false;
		}
		#endregion IBatchExport Implemntation
	}
}
