/*
 * Static entry point that owns the single ServerInstance and the process-wide setup around it.
 * Start, under a lock, builds the application settings and data folders, starts logging and
 * storage, sets up the scan manager singletons and seeds predefined data. Only then does it create
 * and start the ServerInstance. Shutdown reverses this: it stops the instance, exits the scan
 * manager and terminates storage. Both methods lock m_oInstanceLock, so a start and a shutdown
 * never interleave.
 */
using System;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Server.Instance;
using Galtarix.Eclipse.Server.Utilities;
using Galtarix.Eclipse.Tools;
using System.Reflection;
using Galtarix.Eclipse.Toolkit;
using System.IO;
using PriteVik;

namespace Galtarix.Eclipse.Server
{
    /// <summary>
    /// Entry point of Eclipse Server.
    /// </summary>
    public class Server
    {
        /// <summary>
        /// Create the instance of the Eclipse Server, and start it.
        /// </summary>
        public static void Start()
        {
            // The null check inside the lock means a second call while an instance exists does no
            // setup at all.
            lock (m_oInstanceLock)
            {
                if (m_oInstance == null)
                {
                    // Settings must exist first, because LogHelper.Initialize and Storage.Init
                    // both take m_AppSettings.
                    LoadAppSettings();
                    LogHelper.Initialize(m_AppSettings);
                    LogHelper.Logger.Log(null, "Galtarix Express Server is starting...");

                    Storage.Init(AppMode.Server, m_AppSettings);
                    LogHelper.LogServerDBInfo(Storage.StorageInfo);
                    InitializeScanManager();
                    // Runs after Storage.Init because it reads profiles and jobs from Storage.
                    RestorePredefinedData();

                    // The instance is stored before Start is called. If Start throws, Instance
                    // still returns it in the Faulted state, and a later Start call skips setup.
                    m_oInstance = new ServerInstance();
                    m_oInstance.Start();
                }
            }

            // This runs outside the lock, so the started message is logged on every Start call,
            // including calls that found an instance already running.
            var version = EclipseUtilities.GetVersion(Assembly.GetExecutingAssembly(), 6);
            LogHelper.Logger.Log(null, string.Format("Galtarix Express Server({0}) started.", version));
        }

        /// <summary>
        /// Get the static instance of the Server
        /// </summary>
        /// <value>The instance of the server</value>
        public static ServerInstance Instance
        {
            get 
            {
                // Read without the lock. It returns null before the first Start and after
                // Shutdown.
                return m_oInstance;
            }
        }

        /// <summary>
        /// Shutdown the instance of the Eclipse Server.
        /// </summary>
        public static void Shutdown()
        {
            lock (m_oInstanceLock)
            {
                LogHelper.Logger.Log(null, "Galtarix Express Server is stopping...");

                // The instance is stopped before the scan manager and storage shut down, the
                // reverse of the order Start used. Clearing the field lets a later Start build a
                // new instance.
                m_oInstance.Stop();
                m_oInstance = null;

                EclipseScanManager.GetInstance().Exit();
                Storage.Terminate();

                LogHelper.Logger.Log(null, "Galtarix Express Server stopped.");
            }
        }

        #region Private Members

        private static void LoadAppSettings()
        {
            CalcAppDataPaths();
            // All server folders sit under the one data path, joined with backslashes. The
            // App.AppProfile folder is the app data path, which CalcAppDataPaths sets to the same
            // value.
            m_AppSettings = AppSettingsManager.CreateInstance(
                            "",
                            m_strSvrDataPath + "\\Jobs",// Server Job Folder
                            m_strSvrDataPath + "\\Batches",// Server Batch Folder
                            m_strSvrDataPath + "\\JobTemplates", // Server Job Template Folder
                            m_strSvrDataPath + "\\Scanners\\Profiles", // Server Scan Profile Folder
                            m_strSvrDataPath,
                            m_strSvrDataPath + "\\Roles", // Server Roles Folder
                            m_strAppDataPath, // Folder of App.AppProfile
                            "",
                            RoleType.Administrator,
                            "",
                            m_strSvrDataPath + "\\Scripts");
            // The logging level is forced to all, overriding the level the settings manager was
            // created with.
            m_AppSettings.LogLevel = Galtarix.VRS.UI.Common.Tools.LogLevel2.all;

        }

        private static void CalcAppDataPaths()
        {
            string sAppData = Galtarix.Eclipse.Toolkit.Utils.GetDatabasePath();

            // Both paths take the same trimmed database path.
            m_strAppDataPath = m_strSvrDataPath = sAppData.Trim();

            // CreateDirectory does nothing when the folder already exists, so this step can run on
            // every start.
            Directory.CreateDirectory(m_strSvrDataPath);
            m_strAppProfile = $"{m_strAppDataPath}\\App.AppProfile";
        }

        private static void InitializeScanManager()
        {
            EclipseScanManager.CreateInstance();

            // The undo/redo and tools managers are initialised before they are handed to the scan
            // manager's Initialize, along with the logger and settings.
            UndoRedoManager undoRedoMgr = UndoRedoManager.CreateInstance();
            undoRedoMgr.Initialize();

            EclipseToolsManager eclipseToolsMgr = EclipseToolsManager.CreateInstance();
            eclipseToolsMgr.Initialize(null);

            EclipseScanManager.GetInstance().Initialize(LogHelper.Logger, eclipseToolsMgr, m_AppSettings, undoRedoMgr);
        }

        private static void RestorePredefinedData()
        {
            try
            {
                // Each restore runs only when the matching list is empty, so existing data is left
                // untouched. A failure is logged at error level with its message only, and startup
                // goes on.
                if (Storage.GetProfile().GetScannerNames().Count == 0)
                {
                    RestoreFacade.RestorePredefineProfiles(true);
                    LogHelper.Logger.Log(null, "Restored predefined scan profiles.");
                }
            }
            catch (Exception e)
            {
                LogHelper.Logger.Log(null, e.Message, Galtarix.VRS.UI.Common.Tools.LogLevel2.error);
            }

            try
            {
                // An empty result from GetJobNames(true) leads to restoring job templates. An
                // empty result from GetJobNames(false) below leads to restoring jobs.
                if (Storage.GetJob(StorageMode.Auto).GetJobNames(true).Count == 0)
                {
                    RestoreFacade.RestorePredefinedJobTemplates(true);
                    LogHelper.Logger.Log(null, "Restored predefined job templates.");
                }
            }
            catch (Exception e)
            {
                LogHelper.Logger.Log(null, e.Message, Galtarix.VRS.UI.Common.Tools.LogLevel2.error);
            }

            // Jobs Restore
            try
            {
                if (Storage.GetJob(StorageMode.Auto).GetJobNames(false).Count == 0)
                {
                    RestoreFacade.RestorePredefinedJobs(true);
                    LogHelper.Logger.Log(null, "Restored predefined jobs.");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(null, ex.Message, Galtarix.VRS.UI.Common.Tools.LogLevel2.error);
            }
        }

        #endregion    

        private static ServerInstance m_oInstance = null;
        private static object m_oInstanceLock = new Object();
        private static AppSettingsManager m_AppSettings;
        private static string m_strAppDataPath;
        private static string m_strSvrDataPath;
        private static string m_strAppProfile;
    }
}
