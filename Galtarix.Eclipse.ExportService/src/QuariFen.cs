/*
 * Runs automatic batch export as a service: the constructor builds and saves the application
 * settings, OnStart checks the start conditions and then does all heavy setup on a background
 * thread, and OnStop tears it down. The worker initializes storage and its connection, image
 * storage, OCR, undo/redo, the tools and scan managers, then jobs, one PDF compression process and
 * the release manager, which starts auto export. Connection events feed back in: scan-done batches
 * and recovered connections ask for an auto export check. Batch start and stop results go to the
 * log manager and the Application event log. _lockInit and _isStopping keep release-manager setup
 * in the worker and its teardown in OnStop from interleaving.
 */
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Remote;
using Galtarix.Eclipse.EclipseStorage.Remote.Action;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.ExportService.Properties;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Tools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using StatusChangedEventArgs = Galtarix.Eclipse.EclipseStorage.Remote.StatusChangedEventArgs;
using UndoRedoManager = Galtarix.Eclipse.Tools.UndoRedoManager;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;

namespace Galtarix.Eclipse.ExportService
{
    public partial class QuariFen : ServiceBase
    {
        /// <summary>
        /// Both the worker's job and release setup block and OnStop's release teardown take this
        /// lock, so the two never run at the same time.
        /// </summary>
        private object _lockInit = new object();
        /// <summary>
        /// OnStop sets this before taking _lockInit. The worker reads it before and inside the lock
        /// and skips job and release setup once it is true.
        /// </summary>
        private bool _isStopping = false;
        /// <summary>
        /// Stays null until the worker reaches the locked setup block; OnStop and
        /// Connection_ConnectionRecovered both test it for null before use.
        /// </summary>
        private ReleaseManager _releaseManager;
        private LogManager _logManager = LogManager.GetInstance();
        /// <summary>
        /// Built in the constructor and later passed to the scan manager's Initialize on the worker
        /// thread.
        /// </summary>
        private AppSettingsManager m_oAppSettings;

        // Service name
        public static readonly string Name = "QuariFen";

        /// <summary>
        /// Settings are created, saved and used to pick the UI language before OnStart runs. There
        /// is no try block here, so an exception escapes construction and is not logged.
        /// </summary>
        public QuariFen()
        {
            InitializeComponent();

            // init app settings
            m_oAppSettings = InitAppSettingsManager();
            m_oAppSettings.SaveSettings();
            Utilities.SetVrsLanguage(Utilities.GetVRSLanguage(m_oAppSettings.SelectedUILanguage));
        }

        /// <summary>
        /// Reloads the job list first, then asks the release manager for an auto export check.
        /// Before setup has run, only the reload happens.
        /// </summary>
        private void Connection_ConnectionRecovered(object sender, ConnectionRecoveredArgs e)
        {
            JobsManager.GetInstance().RefreshJobsList();
            // The field is read once into a local, so the null check and the call use the same
            // reference even if the worker assigns the field in between.
            var releaseManager = _releaseManager;
            if (releaseManager != null)
            {
                releaseManager.NotifyAutoExport();
            }
        }

        /// <summary>
        /// Each of the three results gets a log entry and an Application event. Any other result
        /// value writes nothing.
        /// </summary>
        private void QuariFen_ReleaseBatchStopped(object sender, ReleaseManager.ReleaseStopEventArgs e)
        {
            string message;
            switch (e.Result)
            {
                // Export was succeeded
                case Base.ReleaseResult.Succeeded:
                    message = string.Format(Resources.LogBatchExportSuccess, e.Batch.Name, e.OfJob.Name);
                    _logManager.Log(this, message, LogLevel2.LOGLEVEL_INFO);
                    WriteEvent(message, EventLogEntryType.Information);
                    break;
                // Export was failed
                case Base.ReleaseResult.Failed:
                    message = string.Format(Resources.LogBatchExportFailed, e.Batch.Name, e.OfJob.Name);
                    // With a null e.Exception the null-conditional yields null, and the logged
                    // message ends in a bare space.
                    _logManager.Log(this, message + " " + e.Exception?.StackTrace, LogLevel2.LOGLEVEL_INFO);
                    WriteEvent(message, EventLogEntryType.Information);
                    // A failed export writes two events: the plain message as information, then
                    // the message with the full inner-exception chain as an error.
                    WriteEvent(message, e.Exception, EventLogEntryType.Error);
                    break;
                // Export was cancelled
                case Base.ReleaseResult.Cancelled:
                    // Cancelled messages also take the batch state as a third format argument.
                    message = string.Format(Resources.LogBatchExportCanceled, e.Batch.Name, e.OfJob.Name, e.Batch.State.ToString());
                    _logManager.Log(this, message, LogLevel2.LOGLEVEL_INFO);
                    WriteEvent(message, EventLogEntryType.Information);
                    break;
            }
        }

        /// <summary>
        /// Helper write event to window system log book
        /// </summary>
        /// <param name="sEntry"></param>
        /// <param name="eEventType"></param>
        /// <returns></returns>
        public static bool WriteEvent(string sEntry, EventLogEntryType eEventType)
        {
            // The event source uses the same text as the service name.
            var sSource = "QuariFen";
            var oLog = new EventLog();

            try
            {
                // add event source into Application event
                if (!EventLog.SourceExists(sSource))
                {
                    // When the source is missing it is only registered here, and false is returned
                    // without writing this entry. The entry from that call does not reach the log.
                    EventLog.CreateEventSource(sSource, "Application");
                    return false;
                }

                // write log
                oLog.Source = sSource;
                oLog.WriteEntry(sEntry, eEventType);

                return true;
            }
            catch
            {
                // Any exception, whether from SourceExists, CreateEventSource or WriteEntry, is
                // swallowed and turned into false. No caller in this class checks the result.
                return false;
            }
        }

        /// <summary>
        /// Helper write event to window system log book
        /// </summary>
        /// <param name="message"></param>
        /// <param name="ex"></param>
        /// <param name="eEventType"></param>
        /// <returns></returns>
        public static bool WriteEvent(string message, Exception ex, EventLogEntryType eEventType)
        {
            // Example: message "M" and an exception wrapping one inner exception give "M", then a
            // Source/Message/Stack Trace block for the outer exception, a blank line, the same
            // block for the inner one and another blank line. A null ex leaves only "M".
            var builder = new StringBuilder();
            builder.AppendLine(message);
            for (var e = ex; e != null; e = e.InnerException)
            {
                builder.AppendLine("Source: " + e.Source);
                builder.AppendLine("Message: " + e.Message);
                builder.AppendLine("Stack Trace:" + Environment.NewLine + e.StackTrace);
                builder.AppendLine();
            }
            // Passes back the two-argument overload's result, including its false when the source
            // was only just registered.
            return WriteEvent(builder.ToString(), eEventType);
        }

        private void QuariFen_ReleaseBatchStarted(object sender, ReleaseManager.ReleaseEventArgs e)
        {
            string message = string.Format(Resources.LogBatchStartExport, e.Batch.Name, e.OfJob.Name);
            _logManager.Log(this, message, LogLevel2.LOGLEVEL_INFO);
            WriteEvent(message, EventLogEntryType.Information);
        }

        /// <summary>
        /// The handler is attached first on every start, so an unhandled exception on the worker
        /// thread below is logged before the process ends.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            // Traping the unhandled exceptions
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // Stop the service when there are any start issues
            if (!ValidateStartConditions())
            {
                // Stop has already been requested inside ValidateStartConditions.
                // Mono: under mono-service Stop only runs OnStop and the process waits for a signal;
                // a start that fails ends it.
                if (typeof(ServiceBase).GetField("RunService", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null) != null)
                {
                    throw new InvalidOperationException(Resources.LogServiceStop);
                }
                // When nothing is thrown, OnStart returns without starting the worker, so no
                // storage, job or release setup takes place.
                return;
            }

            // Specify the fact to log
            var logMessage = Resources.LogServiceStart;

            // The start is logged only after validation passes, before any of the setup, which
            // then goes on asynchronously.
            _logManager.Log(this, logMessage, LogLevel2.LOGLEVEL_INFO);
            WriteEvent(logMessage, EventLogEntryType.Information);

            // Create a background thread to avoid tracking the service state in the services manager
            var t = new System.Threading.Thread(() =>
            {
                // Storage has to be initialized first: the Storage.Connection calls below and in
                // the event handlers all rely on it.
                Storage.Init(AppMode.ExportService, AppSettingsManager.GetInstance(), "Export Service");

                // Create and register a listener
                Storage.Connection.RegisterCallBacks();

                // The subscribers which should be notified
                Storage.Connection.BatchUpdated += Connection_BatchUpdated;
                Storage.Connection.StatusChanged += Connection_StatusChanged;
                Storage.Connection.ConnectionRecovered += Connection_ConnectionRecovered;

                ImageStorage.Initialize();
                EclipseUtilities.InitializeOCR();

                EclipseScanManager oScanManager = EclipseScanManager.GetInstance();

                var undoRedoManager = UndoRedoManager.GetInstance();
                undoRedoManager.Initialize();

                // Init Eclipse tools manager
                var eclipseToolsManager = EclipseToolsManager.GetInstance();
                eclipseToolsManager.Initialize(null);

                // Undo/redo and the tools manager are initialized before this call because the
                // scan manager's Initialize receives both instances.
                EclipseScanManager.GetInstance().Initialize(_logManager, eclipseToolsManager, m_oAppSettings, undoRedoManager);

                // The unlocked check only saves taking the lock once a stop has begun. The check
                // inside the lock decides, because OnStop sets the flag before taking the same
                // lock.
                if (!_isStopping)
                {
                    lock (_lockInit)
                    {
                        if (!_isStopping)
                        {
                            JobsManager.GetInstance();
                            // Jobs are set up and listed inside the locked block, before the
                            // release manager is created.
                            JobsManager.GetInstance().InitForExportService();
                            JobsManager.GetInstance().RefreshJobsList();

                            //Init remote PDF-compression-process
                            RemotePDFCompressionProcessManager.GetInstance().StartProcesses(1);

                            // Create the release manager instance
                            _releaseManager = ReleaseManager.GetInstance();
                            // Handlers are attached after Initialize and before StartAutoExport,
                            // so the first export's start and stop events are already caught.
                            _releaseManager.Initialize();

                            _releaseManager.ReleaseBatchStarted += QuariFen_ReleaseBatchStarted;
                            _releaseManager.ReleaseBatchStopped += QuariFen_ReleaseBatchStopped;

                            // Start mornitoring the Auto Export batches
                            _releaseManager.StartAutoExport();
                        }
                    }
                }
            })
            {
                // As a background thread, it does not keep the process alive. It also copies the
                // starting thread's UI culture for its resource lookups.
                IsBackground = true,
                CurrentUICulture = Thread.CurrentThread.CurrentUICulture
            };
            t.Start();
        }

        /// <summary>
        /// Logs the connection's current Status string rather than anything carried in the event
        /// arguments.
        /// </summary>
        private void Connection_StatusChanged(object sender, StatusChangedEventArgs e)
        {
            var logMessage = Storage.Connection.Status;
            _logManager.Log(this, logMessage, LogLevel2.LOGLEVEL_INFO);
            WriteEvent(logMessage, EventLogEntryType.Information);
        }

        /// <summary>
        /// This handler is subscribed before _releaseManager is assigned and reaches the release
        /// manager through GetInstance. Only batches in state ScanDone trigger a check.
        /// </summary>
        private void Connection_BatchUpdated(object sender, BatchCallBackArgs e)
        {
            // When a batch is updated in eScan mode
            // We should check if it's scan done
            if (e.Batch.State == BatchHeaderState.ScanDone)
            {
                // Notify for an auto export check
                ReleaseManager.GetInstance().NotifyAutoExport();
            }
        }

        /// <summary>
        /// Exception objects of any other type are ignored. The event entry starts with an empty
        /// line and is followed by the exception chain.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var ex = e.ExceptionObject as Exception;
            if (ex != null)
            {
                _logManager.Log(this, ex, LogLevel2.LOGLEVEL_INFO);
                WriteEvent("", ex, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Also runs for a Stop requested inside ValidateStartConditions. In that case
        /// Storage.Connection and _releaseManager may still be null, which the checks below allow
        /// for.
        /// </summary>
        protected override void OnStop()
        {
            // Prepare all the things
            _isStopping = true;
            // Retrying and reconnection are switched off before callbacks are removed and the
            // release manager is torn down.
            ActionExecutor.ReconnectRetryDisabled = true;
            if (Storage.Connection != null)
            {
                // Disable all reconnection
                Storage.Connection.ReconnectCancel = true;

                Storage.Connection.UnregisterCallBacks();
            }

            // All the code after this must ensure the release manager is not null
            lock (_lockInit)
            {
                // Null when the worker has not reached the setup block or skipped it, and then
                // there is nothing to cancel.
                if (_releaseManager != null)
                {
                    // Order: cancel the running release, stop auto export monitoring, then exit
                    // the manager.
                    _releaseManager.Cancel();
                    _releaseManager.StopAutoExport();
                    _releaseManager.Exit();
                }
            }

            // Storage is terminated only after the release manager has been shut down under the
            // lock.
            Storage.Terminate();

            var logMessage = Resources.LogServiceStop;
            _logManager.Log(this, logMessage, LogLevel2.LOGLEVEL_INFO);

            WriteEvent(logMessage, EventLogEntryType.Information);
        }

        /// <summary>
        /// With CanShutdown set, a system shutdown arrives here. Stop runs the same OnStop teardown
        /// before the base handler.
        /// </summary>
        protected override void OnShutdown()
        {
            Stop();
            base.OnShutdown();
        }

        /// <summary>
        /// Check if we can continue starting for the service
        /// </summary>
        /// <returns>True for continuing to start Export service; and false for stopping service.</returns>
        private bool ValidateStartConditions()
        {
            // Cannot start Export Service when Galtarix Express is installed as standalone
            if (EvvoNorInfo.IsStandalone)
            {
                // The checks run in a fixed order and the first failure wins: standalone install,
                // licence level, installing mutex, then EvvoNorInfo.IsRunning. Each failure logs,
                // writes an error event, requests Stop and returns false.
                var message = Resources.StartFailByStandalone;
                _logManager.Log(this, message, LogLevel2.LOGLEVEL_INFO);
                WriteEvent(message, EventLogEntryType.Error);
                Stop();
                return false;
            }

            // Stop the service when the license issue exists
            if (!EvvoNorInfo.IsLicenseLevelValid)
            {
                var message = Resources.StartFailByLicenseLevel;
                _logManager.Log(this, message, LogLevel2.LOGLEVEL_INFO);
                WriteEvent(message, EventLogEntryType.Error);
                Stop();
                return false;
            }

            // Check installing mutex
            using (var mutex = new Mutex(false, Program.MutextId))
            {
                // The named mutex is opened or created without ownership and waited on for up to
                // three seconds. If another holder keeps it that long, the start fails.
                if (!mutex.WaitOne(TimeSpan.FromSeconds(3), false))
                {
                    var message = Resources.StartFailByInstalling;
                    _logManager.Log(this, message, LogLevel2.LOGLEVEL_INFO);
                    WriteEvent(message, EventLogEntryType.Error);
                    Stop();
                    return false;
                }
                // On success the mutex is released at once: it serves only as a check and is not
                // held while the service runs.
                mutex.ReleaseMutex();
            }

            // Check if Galtarix Express is running
            if (EvvoNorInfo.IsRunning)
            {
                var message = Resources.EvvoNorIsRunning;
                _logManager.Log(this, message, LogLevel2.LOGLEVEL_INFO);
                WriteEvent(message, EventLogEntryType.Error);
                Stop();
                return false;
            }

            // Reached only when all four checks have passed.
            return true;
        }

        /// <summary>
        /// Settings live under the common application data product folder, or under the database
        /// path for a CLIENTSERVER installation (case-insensitive). With common data at
        /// C:\ProgramData, jobs go to C:\ProgramData\Galtarix\Galtarix Express 3.3\Jobs. Scripts
        /// always stay under common data.
        /// </summary>
        private static AppSettingsManager InitAppSettingsManager()
        {
            // Specify common application data folder
            var commonAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            var installationType = Utils.GetInstallationType();

            var settingsFolderPath = Path.Combine(commonAppDataFolder, @"Galtarix\Galtarix Express 3.3");
            if (string.Compare(installationType, "CLIENTSERVER", StringComparison.OrdinalIgnoreCase) == 0)
            {
                settingsFolderPath = Utils.GetDatabasePath();
            }

            // Trim applies to both branches, so whitespace around the database path is dropped
            // before any folder is combined with it.
            settingsFolderPath = settingsFolderPath.Trim();

            // Specify user data folder
            var appDataRootFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Per-user data goes under the roaming application data of the account running the
            // process, not under the shared settings folder.
            var appDataProductFolder = Path.Combine(appDataRootFolder, @"Galtarix Express");

            // Jobs, batches, job templates, scanner profiles and roles are subfolders of
            // settingsFolderPath, which is also passed unchanged twice (string.Format("{0}", s)
            // yields s). The scripts folder is built from common data directly, so the
            // CLIENTSERVER switch does not move it.
            var appSettings = AppSettingsManager.CreateInstance("", Path.Combine(settingsFolderPath, "Jobs"),
                Path.Combine(settingsFolderPath, "Batches"), Path.Combine(settingsFolderPath, @"Templates\Jobs"),
                Path.Combine(settingsFolderPath, @"Scanners\Profiles"), string.Format(@"{0}", settingsFolderPath),
                Path.Combine(settingsFolderPath, @"Roles"), string.Format(@"{0}", settingsFolderPath),
                string.Format(@"{0}", appDataProductFolder), RoleType.RoleTypeDefault, "",
                Path.Combine(commonAppDataFolder, @"Galtarix\Galtarix Express 3.3", @"Scripts"));

            appSettings.ProductVersion = EclipseUtilities.GetVersion(System.Reflection.Assembly.GetExecutingAssembly(), 6);
            // This replaces the RoleTypeDefault passed to CreateInstance just above.
            appSettings.RoleType = RoleType.ExportServiceSupport;
            // These flags are set before the constructor calls SaveSettings, so the saved settings
            // include them.
            appSettings.AllJobs = true;
            appSettings.AllUsers = true;
            appSettings.AutoExport = true;

            return appSettings;
        }
    }
}
