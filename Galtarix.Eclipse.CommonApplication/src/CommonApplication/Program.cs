/*
 * Starts the desktop application: Main parses arguments, sets TLS 1.2 and initializes, then, if
 * the profile exists, its folder is writable and neither another instance nor the export service
 * is running, runs a message loop through ExpressApplicationContext, which shows a splash and the
 * main form and ends the loop once both close. LoadAppSettings builds the settings manager from
 * installation type, role and the paths CalcAppDataPaths stores. The idle handler auto-saves
 * batches and jobs and auto-refreshes the job list on separate timers. Two exception handlers show
 * a message and log the whole inner-exception chain; the crash handler also closes storage and
 * stops export processes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Security.Principal;
using System.Security.AccessControl;
using System.IO;
using DevExpress.LookAndFeel;

using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.Common.OEMExpress;
using Galtarix.VRS.UI.Common.OEMBase;

using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.GeneralUI;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.MainForm;
using Galtarix.Eclipse.Toolkit;
using System.Diagnostics;
using EclipseMainForm = Galtarix.Eclipse.MainForm.MainForm;

namespace Galtarix.Eclipse.CommonApplication
{
    static partial class Program
    {
        /// <summary>
        /// Stays null when Main receives no arguments; LoadAppSettings then treats the role as one
        /// that maps to Provider and leaves the export-confirmation setting untouched.
        /// </summary>
        private static Arguments m_args = null;

        private static LogManager sm_LogManager = null;
        private static OEMResourceManager sm_OEMResourceManager = null;
        private static AppSettingsManager sm_AppSettingsManager = null;

        /// <summary>
        /// Set by the crash handler; once true, ProcessAutoSave no longer waits for exports or
        /// running jobs before saving the job.
        /// </summary>
        private static bool m_isUnhandledException = false;
        /// <summary>
        /// Type of the last exception shown by the GUI-thread handler, used to suppress a second
        /// message box for a repeat of the same type.
        /// </summary>
        static private Type sm_lastException = null;

        /// <summary>
        /// Load the application setting from database
        /// </summary>
        static void LoadAppSettings()
        {
            string strUser = Utilities.GetFullUserName();

            string strPath = Utilities.GetSpecialFolderPath(Utilities.SpecialFolder.ApplicationData);
            string strImagesPath = System.IO.Path.Combine(strPath, sm_OEMResourceManager.ApplicationName);

            // Standalone installs keep Admin. Any other install type maps no arguments, Admin,
            // Operator or QueueManager to Provider and keeps any other role from the arguments;
            // for example, a client-server start with role Operator runs as Provider.
            RoleType roleType = RoleType.Admin;
            string strInstallationType = Galtarix.Eclipse.Toolkit.Utils.GetInstallationType();
            if (string.Compare("STANDALONE", strInstallationType, StringComparison.OrdinalIgnoreCase) != 0)
            {
                if (m_args == null || 
                    m_args.Role == RoleType.Admin || 
                    m_args.Role == RoleType.Operator || 
                    m_args.Role == RoleType.QueueManager)
                {
                    roleType = RoleType.Provider;
                }
                else
                {
                    roleType = m_args.Role;
                }
            }
  
            string databasePath = Galtarix.Eclipse.Toolkit.Utils.GetDatabasePath();

            // Both branches below read sm_strAppDataPath, so CalcAppDataPaths must have run before
            // this method.
            string strJobsPath;
            string strBatchesPath;
            string strTemplatesPath;
            string strScannerProfilesPath;
            string strReportsPath;
            string strRolesPath;
            string strExportPath;
            string strDefaultThemeName;
            string strScriptPath;

            // Client-server installs keep jobs, batches and job templates under the database path;
            // scanner profiles, reports, roles, export and scripts stay under the app-data folder
            // in both branches.
            if (string.Compare("CLIENTSERVER", strInstallationType, StringComparison.OrdinalIgnoreCase) == 0)
            {
                strJobsPath = Path.Combine(databasePath, "Jobs");
                strBatchesPath = Path.Combine(databasePath, "Batches");
                strTemplatesPath = Path.Combine(databasePath, "Templates\\Jobs");
                strScannerProfilesPath = Path.Combine(sm_strAppDataPath, "Scanners\\Profiles");
                strReportsPath = sm_strAppDataPath;
                strRolesPath = Path.Combine(sm_strAppDataPath, "Roles");
                strExportPath = sm_strAppDataPath;
                strImagesPath = strImagesPath;
                strDefaultThemeName = sm_OEMResourceManager.DefaultThemeName;
                strScriptPath = Path.Combine(sm_strAppDataPath, "Scripts");
            }
            else
            {
                strJobsPath = Path.Combine(sm_strAppDataPath, "Jobs");
                strBatchesPath = Path.Combine(sm_strAppDataPath, "Batches");
                strTemplatesPath = Path.Combine(sm_strAppDataPath, "Templates\\Jobs");
                strScannerProfilesPath = Path.Combine(sm_strAppDataPath, "Scanners\\Profiles");
                strReportsPath = sm_strAppDataPath;
                strRolesPath = Path.Combine(sm_strAppDataPath, "Roles");
                strExportPath = sm_strAppDataPath;
                strImagesPath = strImagesPath;
                strDefaultThemeName = sm_OEMResourceManager.DefaultThemeName;
                strScriptPath = Path.Combine(sm_strAppDataPath, "Scripts");
            }

            // The profile and the access-control file are looked for in the folders that hold them.
            sm_AppSettingsManager = AppSettingsManager.CreateInstance(strUser, strJobsPath, strBatchesPath, strTemplatesPath, strScannerProfilesPath, strReportsPath, strRolesPath,
                Path.GetDirectoryName(sm_strAppProfile), Path.GetDirectoryName(sm_strExpressAccess), roleType, strDefaultThemeName, strScriptPath);

            // The export-confirmation setting is copied only when arguments were given; otherwise
            // the settings manager keeps the value it was created with.
            if (m_args != null)
            {
                sm_AppSettingsManager.Enum_DisableExportConfirmation = m_args.Enum_DisableExportConfirmation;
            }
        }

        /// <summary>
        /// Calculate the specified application data path
        /// </summary>
        static private string sm_strAppDataPath;
        static private string sm_strAppProfile;
        static private string sm_strExpressAccess;
        /// <summary>
        /// Stores the app-data folder under the common application-data location, creating it and
        /// any missing parent folders, then derives the profile and access-file paths from it;
        /// LoadAppSettings reads all three fields.
        /// </summary>
        static private void CalcAppDataPaths()
        {
            string strPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            sm_strAppDataPath = System.IO.Path.Combine(strPath, "Galtarix", "Galtarix Express 3.3");
            if (!Directory.Exists(sm_strAppDataPath))
            {
                Directory.CreateDirectory(sm_strAppDataPath);
            }

            sm_strAppProfile = Path.Combine(sm_strAppDataPath, "App.AppProfile");
            sm_strExpressAccess = Path.Combine(sm_strAppDataPath, "ExpressAccess.XML");
        }
        /// <summary>
        /// Looks up processes by the export service's name; a single match is enough for Main to
        /// refuse to start.
        /// </summary>
        private static bool IsExportServiceRunning()
        {
            Process[] exportServices = Process.GetProcessesByName("QuariFen");
            int processCount = exportServices.Length;
            return processCount > 0;
        }

        /// <summary>
        /// Returns false when the machine-wide RunOnce registry key lists any of the three value
        /// names; true when the key has no values or lists none of them.
        /// </summary>
        static private bool RestartAfterInstall()
        {
            bool restartExportService = true;
            Microsoft.Win32.RegistryKey myKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\RunOnce");

            if (myKey.ValueCount > 0)
            {
                ArrayList list = new ArrayList(myKey.GetValueNames());
                string[] nameToFind = { "!RunScannerComponent", "!RunSentinelDriver", "EvvoNor Tutorial" };
                
                foreach (string name in nameToFind)
                {
                    if (list.Contains(name))
                    {
                        restartExportService = false;
                        break;
                    }
                }                
            }
            return restartExportService;
        }

        /// <summary>
        /// Error handler for GUI threads.
        /// The exceptions are written to the log.
        /// </summary>
        static private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Exception exp = e.Exception;


            if (exp != null)
            {
                // A message box appears only when the exception type differs from the previous
                // one: two NullReferenceExceptions in a row show one box, while an
                // ArgumentException in between lets the next one show again. Every occurrence is
                // still logged.
                bool isFirstMessageForThisException = sm_lastException == null || sm_lastException != exp.GetType();
                sm_lastException = exp.GetType();

                if (isFirstMessageForThisException)
                {
                    // For an InvokeException the wrapped inner message is shown instead of the
                    // wrapper's.
                    MessageBox.Show(exp is InvokeException ? exp.InnerException.Message : exp.Message, Application.ProductName);
                }
            }

            // Dump all stack traces

            List<string> strExceptions = new List<string>();
            while (exp != null)
            {
                // Inserting at the front reverses the chain, so the innermost exception comes
                // first: outer A wrapping B is logged as B, separator, A.
                strExceptions.Insert(0, string.Format("Source: {0}\r\nMessage: {1}\r\nStack: {2}", exp.Source, exp.Message, exp.StackTrace));

                exp = exp.InnerException;
            }

            // Log Exception
            sm_LogManager.Log(AppDomain.CurrentDomain, string.Format("Application unhanlded thread exeption occurs. Complete exception dump:\r\n{0}", string.Join("\r\n===============\r\n", strExceptions.ToArray())), LogLevel2.LogLevelError);
        }

        /// <summary>
        /// Error handler for "Main" case.
        /// The exceptions are written to the log.
        /// </summary>
        static private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Objects that are not Exception instances are neither shown nor logged.
            if (e.ExceptionObject is Exception)
            {
                Exception ex = (Exception)e.ExceptionObject;
                HandleUnknownException(ex);
            }
        }

        /// <summary>
        /// HandleUnknownException is used for handling all unknown exceptions that used to cause application crash
        /// </summary>
        /// <param name="exp">Exception to handle</param>
        static private void HandleUnknownException(Exception exp)
        {
            // Close Storage connection
            Galtarix.Eclipse.EclipseStorage.Storage.UnregisterCallBacks();
            // Storage is shut down first, so the message box and logging that follow run without a
            // storage connection.
            Galtarix.Eclipse.EclipseStorage.Storage.Terminate();

            // Read by ProcessAutoSave so later idle saves no longer wait for exports or running
            // jobs.
            m_isUnhandledException = true;

            // kill the RemoteExportProcess
            RemoteExportManager.GetInstance().StopProcesses();

            if (exp != null)
            {
                // Unlike the GUI-thread handler, this shows a message for every crash, without
                // checking the previous exception type.
                MessageBox.Show(exp is InvokeException ? exp.InnerException.Message : exp.Message, Application.ProductName);
            }

            List<string> strExceptions = new List<string>();
            while (exp != null)
            {
                strExceptions.Insert(0, string.Format("Source: {0}\r\nMessage: {1}\r\nStack: {2}", exp.Source, exp.Message, exp.StackTrace));
                exp = exp.InnerException;
            }

            // Same innermost-first dump as the GUI-thread handler, under a crash heading.
            sm_LogManager.Log(AppDomain.CurrentDomain, string.Format("Application crashed. Complete exception dump:\r\n{0}", string.Join("\r\n===============\r\n", strExceptions.ToArray())), LogLevel2.LogLevelError);
        }        

        /// <summary>
        /// Times of the last batch save, list refresh and job save; each starts when the class is
        /// initialised, so the first auto-action waits a full timeout.
        /// </summary>
        static private DateTime lastBatchIdle = DateTime.Now;
        static private DateTime lastRefreshIdle = DateTime.Now;
        static private DateTime lastJobIdle = DateTime.Now;

        static private void Application_Idle(object sender, EventArgs e)
        {
            // A null connection does not stop the idle work; only an existing connection that is
            // not Connected does.
            if (Storage.Connection != null && Storage.Connection.State != Galtarix.Eclipse.EclipseStorage.Remote.ConnectionState.Connected)
                return;

            JobsManager jobsManager = JobsManager.GetInstance();
            // Nothing runs before settings exist or while the current job or batch is marked
            // invalid.
            if (sm_AppSettingsManager == null || jobsManager == null || jobsManager.IsCurrentJobOrBatchInvalid)
                return;

            // Also skipped while the viewers are in LockedWait mode.
            if ((sm_AppSettingsManager.AutoRefresh == false && sm_AppSettingsManager.AutoSave == false) || EclipseViewersManager.GetInstance().WorkingMode == EclipseWorkingMode.LockedWait)
                return;

            if (sm_AppSettingsManager.AutoSave)
            {
                // Auto-save is limited to Provider and Admin and skipped while a job runs;
                // auto-refresh below runs for every role except Admin, so a Provider may do both
                // in one idle pass.
                if (sm_AppSettingsManager.RoleType == RoleType.Provider || sm_AppSettingsManager.RoleType == RoleType.Admin)
                {
                    if (!jobsManager.IsRunning)
                    {
                        ProcessAutoSave(sender);
                    }
                }
            }

            if (sm_AppSettingsManager.AutoRefresh)
            {
                if (sm_AppSettingsManager.RoleType != RoleType.Admin)
                {
                    ProcessAutoRefresh(sender);
                }
            }
        }

        static private void ProcessAutoRefresh(object sender)
        {
            JobsManager jobsManager = JobsManager.GetInstance();
            DateTime curDateTime = DateTime.Now;
            // Timeout is in seconds: with 30 and a last refresh at 10:00:00, an idle event at
            // 10:00:29 does nothing and one at 10:00:30 refreshes.
            if (curDateTime.Subtract(lastRefreshIdle).TotalSeconds >= sm_AppSettingsManager.AutoRefreshBatchesIdleTimeout)
            {
                try
                {
                    // The timestamp moves before the refresh, so a refresh that throws is not
                    // retried until the next full timeout.
                    lastRefreshIdle = curDateTime;
                    jobsManager.RefreshJobsList();
                    Trace.WriteLine("Autorefreshed at " + curDateTime.ToString());
                }
                catch (EclipseException ex)
                {
                    // Only EclipseException is caught here; any other exception leaves the idle
                    // handler.
                    sm_LogManager.Log(sender, ex, LogLevel2.LogLevelWarning);
                }
            }
        }

        static private void ProcessAutoSave(object sender)
        {
            JobsManager jobsManager = JobsManager.GetInstance();
            DateTime curDateTime = DateTime.Now;
            if (curDateTime.Subtract(lastBatchIdle).TotalSeconds >= sm_AppSettingsManager.AutoSaveBatchIdleTimeout)
            {
                try
                {
                    // As with refresh, the timer is reset before saving, so a failed save is
                    // retried one timeout later rather than on every idle event.
                    lastBatchIdle = curDateTime;
                    jobsManager.SaveCurrentBatch();
                    Trace.WriteLine("Autosaved batch at " + curDateTime.ToString());
                }
                catch (EclipseException ex)
                {
                    sm_LogManager.Log(sender, ex, LogLevel2.LogLevelWarning);
                }
            }
            
            try
            {
                // The job save waits while an export is running or queued or a job is running.
                // Once an unhandled exception has been recorded, this wait is skipped and the save
                // goes ahead. If the check itself throws, the error is logged and the save also
                // proceeds.
                // Asked only when a job save is due: Mono raises Idle again and again while the queue is empty,
                // and the question goes to the background export process.
                if ((!m_isUnhandledException) && curDateTime.Subtract(lastJobIdle).TotalSeconds >= sm_AppSettingsManager.AutoSaveJobIdleTimeout &&
                    (jobsManager.IsExportingOrQueued() || jobsManager.IsRunning) )//Prevent the user from opening a job while it exports.
                {
                    // Returning leaves lastJobIdle unchanged, so the wait is re-checked on each
                    // idle event until the export or job has finished; the batch save above has
                    // already run.
                    return;
                }
            }
            catch (Exception ex)
            {
                sm_LogManager.Log(sender, ex, LogLevel2.LogLevelWarning);
            }

            // Checked again because the guard above falls through both when no job save is due and
            // when one is due and nothing blocks it.
            if (curDateTime.Subtract(lastJobIdle).TotalSeconds >= sm_AppSettingsManager.AutoSaveJobIdleTimeout)
            {
                try
                {
                    lastJobIdle = curDateTime;
                    // Local mode saves the whole job; any other storage mode saves only the job
                    // session.
                    if (Storage.AppMode == Galtarix.Eclipse.EclipseStorage.AppMode.Local)
                    {
                        jobsManager.SaveCurrentJob();
                    }
                    else
                    {
                        jobsManager.SaveCurrentJobSession();
                    }
                    Trace.WriteLine("Autosaved job at " + curDateTime.ToString());
                }
                catch (Exception ex)
                {
                    // Unlike the batch save, every exception from the job save is caught and
                    // logged as a warning.
                    sm_LogManager.Log(sender, ex, LogLevel2.LogLevelWarning);
                }
            }
        }

        /// The main entry point for the application.
        [STAThread]
        static void Main(string[] args)
        {
            ExpressResources oExpressResources = new ExpressResources();
            WindowsIdentity user = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(user);

            // Get app data path
            string strAppDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
               string strAppPath = System.IO.Path.Combine(strAppDataPath, "Galtarix\\Galtarix Express 3.3");
            // Whether this profile file exists and its folder is writable decides below whether
            // the application starts at all.
            string strProfileFilePath = Path.Combine(strAppPath, "App.AppProfile");

            // Application Arguments
            if (args != null && args.Length > 0)
            {
                // Arguments are parsed only when at least one is given.
                m_args = new Arguments(args);
            }

            // Set Transport Layer Security
            try
            {
                // A failure to set TLS 1.2 ends startup after showing the error.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            }
            catch (System.Exception exp)
            {
                EclipseMessageBox.ShowError(exp.Message);
                return;
            }

            // Perform some initialization
            try
            {
                // Only EclipseCommonException is reported here; other exceptions from
                // initialization are not caught by Main.
                Initialize();
            }
            catch (EclipseCommonException exp)
            {
                EclipseMessageBox.ShowError(exp.Message);
                return;
            }

            // If app profile exists then
            if ((File.Exists(strProfileFilePath)) && (CheckFileSystemRightsAccess(user, principal, new DirectoryInfo(strAppPath), FileSystemRights.Write)))
            {
                // If another same process is running, prohibit it!
                if (Utilities.IsExpressAlreadyRunning)
                {
                    EclipseMessageBox.ShowMessage(ExpressStringRes.GetInstance().Startup_AnotherInstanceRunning);
                    return;
                }

                // if the export service is running, prohibit app to run!
                if (IsExportServiceRunning())
                {
                    EclipseMessageBox.ShowMessage(ExpressStringRes.GetInstance().Startup_ExportServiceIsRunning);
                    return;
                }

                // The static managers are passed as they stand; Application.Run blocks until the
                // context calls ExitThread after both forms close.
                ExpressApplicationContext applicationContext = new ExpressApplicationContext(sm_AppSettingsManager, sm_OEMResourceManager, sm_LogManager);
                Application.Run(applicationContext);
            }
            else
            {
                // Show the customized message
                try
                {
                    // Without a profile or write access the application only logs and exits; a
                    // message box appears only if the logging itself throws.
                    sm_LogManager.Log(AppDomain.CurrentDomain, "Raise an error message", LogLevel2.LogLevelCommonException);
                }
                catch (System.Exception exp)
                {
                    EclipseMessageBox.ShowMessage(exp.Message);
                }
            }            
        }

        /// <summary>
        /// Only reached on Unix; access is called with mode 2, the POSIX write-permission test, and
        /// returns 0 when writing is allowed.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libc", SetLastError = true)]
        private static extern int access(string path, int mode);

        private static bool CheckFileSystemRightsAccess(WindowsIdentity user, WindowsPrincipal principal, DirectoryInfo directory, FileSystemRights right)
        {
            bool allowed = false;
            bool deny = false;
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // No Windows ACLs here: the POSIX write permission of the folder decides.
                return access(directory.FullName.Replace('\\', '/'), 2) == 0;
            }
            // Includes explicit and inherited rules, with identities given as SIDs so they compare
            // with the user's SID and group membership.
            AuthorizationRuleCollection coll = directory.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier));

            // Check Deny and Allow
            for (int i = 0; i < coll.Count; i++)
            {
                FileSystemAccessRule rule = ((FileSystemAccessRule)coll[i]);
                // A rule counts when it names the user directly or any group the principal belongs
                // to.
                if (user.User.Equals(rule.IdentityReference) ||
                    principal.IsInRole((SecurityIdentifier)rule.IdentityReference))
                {
                    if (rule.AccessControlType.Equals(AccessControlType.Deny))
                    {
                        // A rule matters only if it covers every requested bit: a deny on Write
                        // counts for a Write request, while a deny on a right that leaves some
                        // Write bits out does not.
                        if ((rule.FileSystemRights & right) == right)
                        {
                            deny = true;
                        }
                    }
                    else if (rule.AccessControlType.Equals(AccessControlType.Allow))
                    {
                        if ((rule.FileSystemRights & right) == right)
                        {
                            allowed = true;
                        }
                    }
                }
            }
            // Any matching deny wins over any allow; with no matching allow the result is false,
            // so an empty rule list denies access.
            if (allowed && !deny)
            {
                return true;
            }
            return false;
        }
    }

    // Application Context
    class ExpressApplicationContext : ApplicationContext
    {
        private ExpressSplashStatusManager m_oSplashStatusManager;
        private OEMSplashScreen m_oSplashForm;
        private Form m_oMainForm;
        /// <summary>
        /// Number of open forms owned by this context, splash plus main form; the message loop ends
        /// when it falls back to zero.
        /// </summary>
        private int m_nFormCount;
        private int m_nProcessID;
        private Process m_oThisProcess;

        // Konstruktor
        public ExpressApplicationContext(AppSettingsManager oAppSettingsManager, OEMResourceManager oResourceManager, LogManager oLogManager)
        {
            // Retrieve the currently running process
            m_oThisProcess = Process.GetCurrentProcess();
            m_nProcessID = m_oThisProcess.Id;

            // Initialize splash/ or loading screen
            m_oSplashForm = new OEMSplashScreen();
            m_oSplashForm.StartPosition = FormStartPosition.Manual;
            m_oSplashForm.FormClosed += new FormClosedEventHandler(ExpressApplicationContext_FormClosed);
            m_oSplashStatusManager = new ExpressSplashStatusManager(m_oSplashForm);
            // The splash is the first counted form; its FormClosed handler decrements once.
            m_nFormCount++;

            ThemeSettings theme = ThemesManager.GetInstance().CurrentTheme;

            m_oMainForm = new EclipseMainForm();
            ((EclipseMainForm)m_oMainForm).InitMainForm(theme, oLogManager, oResourceManager, oAppSettingsManager, m_oSplashStatusManager);

            m_oMainForm.FormClosing += new FormClosingEventHandler(ExpressApplicationContext_FormClosing);
            m_oMainForm.FormClosed += new FormClosedEventHandler(ExpressApplicationContext_FormClosed);
            // The main form starts fully transparent while the splash screen is shown.
            m_oMainForm.Opacity = 0;
            // The main form is the second counted form, so both must close before the loop ends.
            m_nFormCount++;

            // Show splash
            m_oSplashStatusManager.Show();

            // Show the Main Form            
            this.MainForm = m_oMainForm;
        }

        private void ExpressApplicationContext_FormClosing(object sender, FormClosingEventArgs e)
        {
            // No implementation
        }

        /// <summary>
        /// Shared by both forms; the sender's type decides which references to drop. Closing the
        /// splash through ExpressSplashStatusManager.Close also arrives here.
        /// </summary>
        private void ExpressApplicationContext_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This splash screen and or spalsh process manager form is closed
            if (sender is OEMSplashScreen)
            {
                if (m_oSplashForm != null)
                {
                    // Removing a freshly created delegate works because delegates compare by
                    // target and method.
                    m_oSplashForm.FormClosed -= new FormClosedEventHandler(ExpressApplicationContext_FormClosed);
                }
                m_oSplashForm = null;
                m_oSplashStatusManager = null;
                m_nFormCount--;                
            }
            else if (sender is EclipseMainForm)
            {
                if (m_oMainForm != null)
                {
                    m_oMainForm.FormClosing -= new FormClosingEventHandler(ExpressApplicationContext_FormClosing);
                    m_oMainForm.FormClosed -= new FormClosedEventHandler(ExpressApplicationContext_FormClosed);
                }
                m_nFormCount--;
            }

            // ExitThread ends the message loop started by Application.Run in Main.
            if (m_nFormCount == 0)
            {
                try
                {
                }
                finally
                {
                    ExitThread();
                }
            }
        }
    }

    // Splash Screen Status Manager
    class ExpressSplashStatusManager : IOEMSplashStatusManager
    {
        // Private Data Members
        private OEMSplashScreen m_oSpashForm;

        /// <summary>
        /// Holds its own reference to the splash form, separate from the context's.
        /// </summary>
        public ExpressSplashStatusManager(OEMSplashScreen spashForm)
        {
            m_oSpashForm = spashForm;
        }

        public void Close()
        {
            if (m_oSpashForm != null)
            {
                m_oSpashForm.Close();
            }
            // Dropping the reference makes later Show, SetStatusText and Close calls do nothing.
            m_oSpashForm = null;
        }

        public void Show()
        {
            if (m_oSpashForm != null)
            {
                m_oSpashForm.Show();
            }
        }

        public void SetStatusText(string statusText)
        {
            if (m_oSpashForm != null)
            {
                m_oSpashForm.SetStatusText(statusText);
            }
        }
    }    
}
