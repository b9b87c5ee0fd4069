/*
 * Holds the toolkit's process-wide state in one static class, along with its startup and shutdown
 * sequence. InitializeToolkit lays out the data, image and log folders, starts optional trace
 * logging and opens shared resources, and TerminateToolkit closes them again.
 * InitializeLicenseAndRegistration chooses between a hardware-key licence path and a software
 * licence manager and records the choice in m_bUsingSoftwareLicense, which later licence queries
 * consult to route each call. Registration data loaded into m_RegistrationInfo drives a
 * message-loop timer that shows a registration dialog until the installation is registered.
 * RaiseEvent marshals event handlers onto the thread of CurrentControl, and psapi helpers scan
 * running processes for a loaded module by file name.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using Galtarix.Eclipse.Toolkit.Licensing;
using System.Runtime.InteropServices;
using Galtarix.Eclipse.Toolkit.Storage;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Galtarix.Eclipse.Toolkit.Controllers;
using CONDORCENTRALLib;
using TRAPSETTINGSLib;
using ZalnoNo;

namespace Galtarix.Eclipse.Toolkit
{
    public static class ToolkitManager
    {
        #region Private Data
        /// <summary>
        /// Starts as the WinForms product name of the running executable and can be replaced
        /// through ApplicationName.
        /// </summary>
        private static string m_ApplicationName = System.Windows.Forms.Application.ProductName;
        /// <summary>
        /// Stays empty until InitializeToolkit derives it under the common application data folder;
        /// m_ImageFolder and m_LogFolder below are built from it there.
        /// </summary>
        private static string m_ApplicationDataDirectory = String.Empty;
        private static string m_ImageFolder = String.Empty;
        private static string m_LogFolder = String.Empty;
        /// <summary>
        /// Compared exactly and case-sensitively by the Using* properties, so while it stays empty
        /// none of them is true.
        /// </summary>
        private static string m_CallerId = String.Empty;
        /// <summary>
        /// Passed as the last argument when SetImageProcessorTimeout reads the
        /// ImageProcessorTimeout config value, and then overwritten by the value that call returns.
        /// </summary>
        private static int m_ImageProcessorTimeout = 60;
        /// <summary>
        /// Initialised through DefaultVrsProcessCount, so it starts equal to
        /// VRS.DefaultVrsProcessorCount.
        /// </summary>
        private static int m_VrsProcessorCount = DefaultVrsProcessCount;
        private static int m_PollingInterval = 1;
        private static string m_FolderScanFolderPath = null;
        /// <summary>
        /// SetTiffJpegStyle(bool) sets this to 2 or 1; the int overload writes an ini value instead
        /// and leaves this field alone.
        /// </summary>
        private static int m_TiffJpegStyle = 2;
        private static int m_FileAccessTimeout = 60;
        private static bool m_CondorMode = false;
        private static int m_SHVIpm = 2000000000;
        /// <summary>
        /// Control whose thread receives marshalled event handlers; while it is null, RaiseEvent
        /// runs handlers on the calling thread.
        /// </summary>
        private static Control m_CurrentControl;
        private static VrsImageManager m_VivVrsImageManager;
        /// <summary>
        /// Seven days is 604,800,000 ms, which still fits the int Interval of the nag timer.
        /// </summary>
        private static TimeSpan m_DefaultRegistrationNagInterval = TimeSpan.FromDays(7.0);
        /// <summary>
        /// Only InitializeRegistration loads this. The Registered, LastRegistrationNagTime,
        /// HardwareKeySerialNumber and NoInternet properties all read or write through it, so they
        /// depend on that call having run.
        /// </summary>
        private static RegistrationInfo m_RegistrationInfo;
        /// <summary>
        /// Set from the config value in InitializeLogging; LogAppend writes nothing while it is
        /// false.
        /// </summary>
        private static bool loggingEnabled;
        /// <summary>
        /// InitializeLogging creates this log stream together with the trace listener on the next
        /// line, and TerminateLogging closes the stream.
        /// </summary>
        private static FileStream m_debugLog;
        private static TextWriterTraceListener m_debugListener;
        #endregion  // Private Data
        
        #region Public Data
        /// <summary>
        /// Matches the MessageBox.Show overload that takes owner, text, caption, buttons, icon and
        /// default button; code that shows message boxes through this field gets whichever method
        /// is currently assigned.
        /// </summary>
        public static MessageBoxShowHandler MessageBoxShowMethod = MessageBox.Show;
        /// <summary>
        /// Each dialog factory takes its controller manager and returns the Form for it, and the
        /// defaults build the concrete dialog classes. Assigning another delegate changes which
        /// form is returned to code that creates dialogs through the field.
        /// </summary>
        public static CreateDialogHandler<SelectScannerManager> CreateSelectScannerDialog = (manager => { return new SelectScanner(manager); });
        public static CreateDialogHandler<FolderScanDialogManager> CreateFolderScanDialog = (manager => { return new FolderScanDialog(manager); });
        public static CreateDialogHandler<AutoResolveDialogManager> CreateAutoResolveDialog = (manager => { return new AutoResolveDialog(manager); });
        public static CreateDialogHandler<RegistrationDialogManager> CreateRegistrationDialog = (manager => { return new RegistrationDialog(manager); });
        public static CreateDialogHandler<ActivationDialogManager> CreateActivationDialog = (manager => { return new ActivationDialog(manager); });
        public static CreateDialogHandler<ActivationNoConnectionDialogManager> CreateActivationNoConnectionDialog = (manager => { return new ActivationNoConnectionDialog(manager); });
        public static CreateDialogHandler<DeactivationDialogManager> CreateDeactivationDialog = (manager => { return new DeactivationDialog(manager); });
        public static CreateDialogHandler<DeactivationNoConnectionDialogManager> CreateDeactivationNoConnectionDialog = (manager => { return new DeactivationNoConnectionDialog(manager); });
        public static CreateDialogHandler<WelcomeDialogManager> CreateWelcomeDialog = (manager => { return new WelcomeDialog(manager); });
        public static CreateDialogHandler<ServerDriverManager> CreateServerDriverDialog = (manager => { return new ServerDriverDialog(manager); });
        #endregion // Public Data

        #region Delegates
        /// <summary>
        /// TManager is limited to ControllerGroupManager types, so each factory pairs one manager
        /// type with the form built for it.
        /// </summary>
        public delegate Form CreateDialogHandler<TManager>(TManager manager) where TManager : ControllerGroupManager;

        public delegate DialogResult MessageBoxShowHandler(IWin32Window owner,
                                                           string text,
                                                           string caption,
                                                           MessageBoxButtons buttons,
                                                           MessageBoxIcon icon,
                                                           MessageBoxDefaultButton defaultButton);
        #endregion // Delegates

        #region Public Methods and Properties

        /// <summary>
        /// Binds the C runtime call that sets the small-block heap threshold; InitializeToolkit
        /// calls it once, and only when the platform is Win32NT.
        /// </summary>
        [DllImport("MSVCRT.dll", EntryPoint = "_set_sbh_threshold", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern int _set_sbh_threshold(int size);

        public static string ApplicationName
        {
            get
            {
                return m_ApplicationName;
            }
            set
            {
                m_ApplicationName = value;
            }
        }

        public static string CallerId
        {
            get 
            { 
                return m_CallerId; 
            }
            set 
            { 
                m_CallerId = value; 
            }
        }

        public static int ImageProcessorTimeout
        {
            get
            {
                return m_ImageProcessorTimeout;
            }
            set
            {
                m_ImageProcessorTimeout = value;
            }
        }

        public static int FileAccessTimeout
        {
            get
            {
                return m_FileAccessTimeout;
            }
            set
            {
                m_FileAccessTimeout = value;
            }
        }

        public static int VrsProcessorCount
        {
            get
            {
                return m_VrsProcessorCount;
            }
            set
            {
                m_VrsProcessorCount = value;
            }
        }

        /// <summary>
        /// Reads VRS.DefaultVrsProcessorCount on each access, so it follows that value rather than
        /// m_VrsProcessorCount.
        /// </summary>
        public static int DefaultVrsProcessCount
        {
            get
            {
                return VRS.DefaultVrsProcessorCount;
            }
        }

        /// <summary>
        /// Always two above the default; for example, a default of 4 gives a maximum of 6.
        /// </summary>
        public static int MaxVrsProcessorCount
        {
            get
            {
                return DefaultVrsProcessCount + 2;
            }
        }

        public static int PollingInterval
        {
            get
            {
                return m_PollingInterval;
            }
            set
            {
                m_PollingInterval = value;
            }
        }

        public static Control CurrentControl
        {
            get { return m_CurrentControl; }
            set { m_CurrentControl = value; }
        }

        public static string ImageFolder
        {
            get { return m_ImageFolder; }
            set { m_ImageFolder = value; }
        }

        /// <summary>
        /// A subfolder named T under ImageFolder, recomputed on each read so that it follows later
        /// ImageFolder changes; InitializeToolkit creates it after the image folder.
        /// </summary>
        public static string TempImageFolder
        {
            get { return Path.Combine(m_ImageFolder, "T"); }
        }

        public static string LogFolder
        {
            get { return m_LogFolder; }
            set { m_LogFolder = value; }
        }

        public static string FolderScanFolderPath
        {
            get
            {
                return m_FolderScanFolderPath;
            }
            set
            {
                m_FolderScanFolderPath = value;
            }
        }

        public static bool Registered
        {
            get
            {
                return m_RegistrationInfo.Registered;
            }
            // Stores the flag, and saves the registration info only when the folder of
            // RegistrationInfoPath exists. It then turns the nag timer off when registered and
            // back on when not.
            set
            {
                m_RegistrationInfo.Registered = value;
                if (Directory.Exists(Path.GetDirectoryName(RegistrationInfo.RegistrationInfoPath)))
                {
                    m_RegistrationInfo.Save(RegistrationInfo.RegistrationInfoPath);
                }
                m_RegistrationNagTimer.Enabled = !value;
            }
        }

        public static DateTime LastRegistrationNagTime
        {
            get
            {
                return m_RegistrationInfo.LastNagTime;
            }
            // Saves the new time in the same way as Registered. While unregistered, it also
            // restarts the nag timer with the full seven-day interval, so the next nag comes a
            // week after this assignment.
            set
            {
                m_RegistrationInfo.LastNagTime = value;
                if (Directory.Exists(Path.GetDirectoryName(RegistrationInfo.RegistrationInfoPath)))
                {
                    m_RegistrationInfo.Save(RegistrationInfo.RegistrationInfoPath);
                }
                if (!Registered)
                {
                    m_RegistrationNagTimer.Interval = (int)m_DefaultRegistrationNagInterval.TotalMilliseconds;
                    m_RegistrationNagTimer.Start();
                }
            }
        }

        public static string HardwareKeySerialNumber
        {
            get
            {
                // Null and empty both come back as an empty string, so this getter never returns
                // null.
                if (!string.IsNullOrEmpty(m_RegistrationInfo.HardwareKeySN))
                    return m_RegistrationInfo.HardwareKeySN;
                else
                    return string.Empty;
            }
            set
            {
                m_RegistrationInfo.HardwareKeySN = value;
                if (Directory.Exists(Path.GetDirectoryName(RegistrationInfo.RegistrationInfoPath)))
                {
                    m_RegistrationInfo.Save(RegistrationInfo.RegistrationInfoPath);
                }
            }
        }

        public static bool NoInternet
        {
            get
            {
                return m_RegistrationInfo.NoInternetConnection;
            }
            // Changes only the in-memory value, with no save. The nag timer is disabled when the
            // value is true and enabled when it is false.
            set
            {
                m_RegistrationInfo.NoInternetConnection = value;
                m_RegistrationNagTimer.Enabled = !value;
            }
        }

        internal static bool LoggingEnabled
        {
            get { return loggingEnabled; }
            set { loggingEnabled = value; }
        }

        /// <summary>
        /// Has no setter; SetTiffJpegStyle(bool) is the way to change the value returned here.
        /// </summary>
        public static int TiffJpegStyle
        {
            get
            {
                return m_TiffJpegStyle;
            }
        }


        public static GaltarixLicenseManager TheLicenseManager
        {
            get
            {
                return m_TheLicenseManager;
            }
        }

        /// <summary>
        /// Fixed by InitializeLicenseAndRegistration. False sends licence queries to
        /// EclipseLicensing, and true sends them to m_TheLicenseManager.
        /// </summary>
        public static bool UsingSoftwareLicense
        {
            get
            {
                return m_bUsingSoftwareLicense;
            }
        }

        public static int ApplicationGracePeriod
        {
            get
            {
                return m_ApplicationGracePeriod;
            }
            set
            {
                m_ApplicationGracePeriod = value;
            }
        }

        public static int ApplicationTrialPeriod
        {
            get
            {
                return m_ApplicationTrialPeriod;
            }
            set
            {
                m_ApplicationTrialPeriod = value;
            }
        }

        public static int ApplicationReminderDays
        {
            get
            {
                return m_ApplicationReminderDays;
            }
            set
            {
                m_ApplicationReminderDays = value;
            }
        }

        public static bool UsingFolderScan
        {
            // True when no scanner is selected or the selected one is named FolderScan; the name
            // comparison is exact and case-sensitive.
            get { return ScannerSource.CurrentScanner == null || ScannerSource.CurrentScanner.Name.Equals("FolderScan"); }
        }

        public static bool UsingVRSProScan
        {
            // These caller checks each compare CallerId exactly and case-sensitively, so a null
            // CallerId makes the Equals call throw.
            get { return CallerId.Equals("VRSProScan"); }
        }

        public static bool UsingGaltarixDesktop
        {
            get { return CallerId.Equals("GaltarixDesktop"); }
        }

        public static bool UsingVrsEclipseApp
        {
            get { return CallerId.Equals("VrsEclipseApp"); }
        }

        public static bool UsingEvvoNor
        {
            get { return CallerId.Equals("Express"); }
        }

        public static bool UsingVrsServer
        {
            get { return CallerId.Equals("VRSServer"); }
        }

		public static string ApplicationDataDirectory
		{
			get
			{
				return m_ApplicationDataDirectory;
			}
			set
			{
				m_ApplicationDataDirectory = value;
			}
		}

        public static bool CondorMode
        {
            get { return m_CondorMode; }
            set { m_CondorMode = value; }
        }

        public static VrsImageManager VivVrsImageManager
        {
            get { return m_VivVrsImageManager; }
            set { m_VivVrsImageManager = value; }
        }

        public static ICondorAll CondorSettings
        {
            // Fetched lazily from a running COM object registered under the given ProgID, and only
            // while CondorMode is on and the current scanner is reserved. The result is cached, so
            // later reads return it even after those conditions change. Marshal.GetActiveObject
            // throws when no such object is running.
            get
            {
                {
                    if (m_CondorSettings == null && CondorMode && ScannerSource.CurrentScanner != null && ScannerSource.CurrentScanner.IsReserved())
                    {
                        m_CondorSettings = (ICondorAll)System.Runtime.InteropServices.Marshal.GetActiveObject("CentralUI.CentralUI.1");
                    }
                    return m_CondorSettings;
                }
            }
            set
            {
                m_CondorSettings = value;
            }
        }

        public static TrapSet TrapSettings
        {
            // Built lazily under the same conditions as CondorSettings: a new TrapSetClass is
            // created and filled by its Serialize call with the Load value. The instance is kept
            // for later reads until the setter replaces it.
            get
            {
                {
                    if (m_TrapSettings == null && CondorMode && ScannerSource.CurrentScanner != null && ScannerSource.CurrentScanner.IsReserved() == true)
                    {
                        m_TrapSettings = new TrapSetClass();
                        ((ICondorSetting)m_TrapSettings).Serialize((short)(TrapSetupSerialization.Load));
                    }
                    return m_TrapSettings;
                }
            }
            set
            {
                m_TrapSettings = value;
            }
        }

        /// <summary>
        /// Config category passed to KCIOConfigParam for the logging flag; SetImageProcessorTimeout
        /// uses the same string written out inline.
        /// </summary>
        private static string CategoryCondor
        {
            get
            {
                return "KFXREGISTRY\\Registry\\HKEY_LOCAL_MACHINE\\Software\\Galtarix\\Condor";
            }
        }

        private static string CategoryExpress
        {
            get
            {
                return "KFXREGISTRY\\Registry\\HKEY_LOCAL_MACHINE\\Software\\Galtarix\\Galtarix Express";
            }
        }

        public static int SHVIpm
        {
            get
            {
                return m_SHVIpm;
            }
            set
            {
                m_SHVIpm = value;
            }
        }

        /// <summary>
        /// Turns on trace logging when the EclipseLogging config value is "1". Any other value
        /// turns it off, and a null value leaves loggingEnabled as it was. When logging is on, it
        /// appends to Toolkit_&lt;process name&gt;.log in m_LogFolder, so that folder must already
        /// be set and exist, which InitializeToolkit ensures; a process named Scanner writes
        /// Toolkit_Scanner.log. Exceptions are swallowed, so a logging failure does not stop
        /// startup.
        /// </summary>
        private static void InitializeLogging()
        {
            try
            {
                string configParam;
                configParam = KCIOConfigParam.GetConfigParamStr(CategoryCondor, "EclipseLogging");
                if (configParam != null)
                    loggingEnabled = configParam == "1" ? true : false;
                if (loggingEnabled)
                {
                    using (Process proc = Process.GetCurrentProcess())
                    {
                        sm_strProcessName = proc.ProcessName;
                        // ProcessName normally has no extension; the Replace only changes anything
                        // if one is present.
                        sm_strProcessName = sm_strProcessName.Replace(".exe", "");
                        sm_nProcessId = proc.Id;
                    }

                    string fileName = String.Format("Toolkit_{0}.log", sm_strProcessName);

                    m_debugLog = new FileStream(Path.Combine(m_LogFolder, fileName), FileMode.Append);
                    m_debugListener = new TextWriterTraceListener(m_debugLog);
                    // Adds to the global Trace.Listeners, so any Trace output in the process also
                    // lands in this file while the listener is registered.
                    Trace.Listeners.Add(m_debugListener);
                    LogAppend(String.Format("=================== {0} {1} Tracing started ===================", sm_strProcessName, sm_nProcessId));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes only the persistent flag. loggingEnabled is read from that flag in
        /// InitializeLogging, so the change takes effect the next time the toolkit initialises.
        /// </summary>
        public static void SetToolkitLogging(bool bSet)
        {
            KCIOConfigParam.SetConfigParamStr(CategoryCondor, "EclipseLogging", bSet ? "1" : "0");
        }

        /// <summary>
        /// Writes the closing banner and flushes before closing the stream, so the last lines reach
        /// the file. The process name and id are reset even when logging was off.
        /// </summary>
        private static void TerminateLogging()
        {
            if (loggingEnabled)
            {
                LogAppend(String.Format("=================== {0} {1} Tracing stopped ===================\r\n", sm_strProcessName, sm_nProcessId));
                Trace.Flush();
                if (m_debugLog != null)
                {
                    m_debugLog.Close();
                    m_debugLog = null;
                }
            }
            sm_strProcessName = String.Empty;
            sm_nProcessId = -1;
        }

        /// <summary>
        /// Stops the timer first so it cannot tick again while this tick is being handled.
        /// Installations that are registered, flagged as offline or at Demo level switch the timer
        /// off. Otherwise the dialog is shown and the timer stays stopped until something restarts
        /// it, such as the LastRegistrationNagTime setter.
        /// </summary>
        private static void RegistrationNagTimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            m_RegistrationNagTimer.Stop();

            if (Registered || NoInternet || EclipseLicensing.GetLicenseLevel() == EclipseLicenseLevel.Demo)
            {
                m_RegistrationNagTimer.Enabled = false;
            }
            else
            {
                RegistrationUI.DisplayRegistrationDialog();
            }
        }

        /// <summary>
        /// Loads m_RegistrationInfo from RegistrationInfoPath. It arms the nag timer only for the
        /// caller ids Express or VRSServer, and only when the installation is not registered, not
        /// flagged as offline and not at Demo level; in every other case it returns false at once
        /// and leaves the timer alone. The return value is true when a nag is due now.
        /// </summary>
        private static bool InitializeRegistration(EclipseLicenseLevel licenseLevel)
        {
            bool bDisplayEulaFirst = false;
            m_RegistrationInfo = RegistrationInfo.Load(RegistrationInfo.RegistrationInfoPath);

            if ((UsingEvvoNor || UsingVrsServer) == false ||
                Registered == true ||
                NoInternet == true ||
                licenseLevel == EclipseLicenseLevel.Demo)
            {
                return bDisplayEulaFirst;
            }

            TimeSpan interval;

            DateTime currentDateTime = DateTime.Now;
            // Worked case: if the last nag was three days ago, the else branch sets the interval
            // to 7 - 3 = 4 days (345,600,000 ms) and returns false. If it was eight days ago, this
            // branch uses the full 7 days and returns true.
            if ((LastRegistrationNagTime == DateTime.MinValue) ||
                (currentDateTime.Subtract(LastRegistrationNagTime) >= m_DefaultRegistrationNagInterval))
            {
                // (never registered) or (elapsed time since last nag is greater than default, then use the default interval)
                interval = m_DefaultRegistrationNagInterval;
                bDisplayEulaFirst = true;
            }
            else
            {
                // use the remaining time until next nag
                interval = m_DefaultRegistrationNagInterval - currentDateTime.Subtract(LastRegistrationNagTime);
                if ((int)(interval.TotalMilliseconds) < 0)
                {
                    // last nag is more than a week old, so do a nag right away
                    interval = m_DefaultRegistrationNagInterval;
                    bDisplayEulaFirst = true;
                }
            }

            // Interval is an int number of milliseconds; the largest value set here is the
            // seven-day default of 604,800,000, which is within int range.
            m_RegistrationNagTimer.Interval = (int)interval.TotalMilliseconds;
            m_RegistrationNagTimer.Tick += new EventHandler(RegistrationNagTimerEventProcessor);
            m_RegistrationNagTimer.Start();

            return bDisplayEulaFirst;
        }

        /// <summary>
        /// Chooses the licence path and returns whether the registration step asks for the EULA
        /// first. Caller ids other than Express and VRSServer only load registration info through
        /// InitializeRegistration(Demo), which returns false for them, and m_bUsingSoftwareLicense
        /// stays false. For those two ids, a missing licence manager or a level above 64 keeps the
        /// hardware path; otherwise the software manager's state decides which welcome dialog, if
        /// any, is shown.
        /// </summary>
        public static bool InitializeLicenseAndRegistration()
        {
            // VRSServer callers are treated as Demo level without querying EclipseLicensing.
            EclipseLicenseLevel licenseLevel = UsingVrsServer ? EclipseLicenseLevel.Demo : EclipseLicensing.GetLicense;

            // if current license level > 64, we will let hardware license manager handle
            m_TheLicenseManager = GaltarixLicenseManager.Open(((int)licenseLevel > 64));

            // Only Express or VRS-Central will use floating license manager.
            if ((!UsingEvvoNor) && (!UsingVrsServer))
            {
                return InitializeRegistration(EclipseLicenseLevel.Demo);
            }
            else
            {
                if (m_TheLicenseManager == null)
                {
                    m_bUsingSoftwareLicense = false;
                }
                else if ((int)licenseLevel > 64)
                {
                    m_bUsingSoftwareLicense = false;
                }
                else if (m_TheLicenseManager.FirstLicenseManager)
                {
                    // query user to enter license code or to Start Trial
                    m_bUsingSoftwareLicense = m_TheLicenseManager.DisplayWelcomeDialog(TheLicenseState.New, ref licenseLevel, false);
                }
                else
                {
                    // Because && stops at the first false operand, LicenseCheck runs only when the
                    // current licence is not active. An active licence goes straight to the else
                    // branch and counts as a software licence.
                    bool bLicenseCheck = !m_TheLicenseManager.CurrentLicenseActive && m_TheLicenseManager.LicenseCheck();
                    if (bLicenseCheck)
                    {
                        // licenseLevel is passed by ref, so whatever the dialog leaves in it is
                        // what InitializeRegistration receives below.
                        if (m_TheLicenseManager.InTrialPeriod)
                        {
                            m_bUsingSoftwareLicense = m_TheLicenseManager.DisplayWelcomeDialog(TheLicenseState.TrialPeriod, ref licenseLevel, false);
                        }
                        else if (m_TheLicenseManager.CurrentLicenseInError)
                        {
                            m_bUsingSoftwareLicense = m_TheLicenseManager.DisplayWelcomeDialog(TheLicenseState.Error, ref licenseLevel, false);
                        }
                        else
                        {
                            m_bUsingSoftwareLicense = m_TheLicenseManager.DisplayWelcomeDialog(TheLicenseState.Deactivated, ref licenseLevel, false);
                        }
                    }
                    else
                    {
                        m_bUsingSoftwareLicense = true;
                        if (m_TheLicenseManager.InGracePeriod)
                            m_TheLicenseManager.CheckGracePeriod();
                    }
                }
                // Registration runs only on the hardware path. With a software licence the &&
                // short-circuits, so InitializeRegistration is skipped, m_RegistrationInfo is not
                // loaded and the method returns false.
                return ((m_bUsingSoftwareLicense == false) && InitializeRegistration(licenseLevel));
            }
        }

        /// <summary>
        /// Needs m_TheLicenseManager to be open. The checks are exclusive and run in order: trial
        /// period, then grace period, then Demo mode. In Demo mode a passing LicenseCheck shows the
        /// Deactivated welcome dialog with its last argument set to true.
        /// </summary>
        public static void CheckSoftwareLicense()
        {
            if (m_TheLicenseManager.InTrialPeriod)
            {
                m_TheLicenseManager.CheckTrialLicense();
            }
            else
            {
                if (m_TheLicenseManager.InGracePeriod)
                {
                    m_TheLicenseManager.CheckGracePeriod();
                }
                else
                {
                    if (m_TheLicenseManager.InDemoMode)
                    {
                        if (m_TheLicenseManager.LicenseCheck())
                        {
                            EclipseLicenseLevel licenseLevel = EclipseLicenseLevel.Demo;
                            m_TheLicenseManager.DisplayWelcomeDialog(TheLicenseState.Deactivated, ref licenseLevel, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like the licence queries below, this routes on m_bUsingSoftwareLicense: false goes to
        /// EclipseLicensing and true goes to the open licence manager.
        /// </summary>
        public static bool GetScannerLicense(string scannerName, out EclipseLicenseLevel scannerLevel)
        {
            if (m_bUsingSoftwareLicense == false)
            {
                return EclipseLicensing.GetScannerLicense(scannerName, out scannerLevel);
            }
            else
            {
                return m_TheLicenseManager.GetScannerLicense(scannerName, out scannerLevel);
            }
        }

        /// <summary>
        /// bForceCheck is passed on only on the hardware path; the software path returns
        /// CurrentLicenseLevel as it stands.
        /// </summary>
        public static EclipseLicenseLevel GetLicenseLevel(bool bForceCheck)
        {
            if (m_bUsingSoftwareLicense == false)
            {
                return EclipseLicensing.GetLicenseLevel(bForceCheck);
            }
            else
            {
                return m_TheLicenseManager.CurrentLicenseLevel;
            }
        }

        /// <summary>
        /// On the software path the reserved scanner makes no difference, and the same
        /// CurrentLicenseLevel is returned.
        /// </summary>
        public static EclipseLicenseLevel GetReservedScannerLicenseLevel()
        {
            if (m_bUsingSoftwareLicense == false)
            {
                return EclipseLicensing.GetReservedScannerLicenseLevel();
            }
            else
            {
                return m_TheLicenseManager.CurrentLicenseLevel;
            }
        }

        public static string AboutBoxLicenseLevel()
        {
            if (m_bUsingSoftwareLicense == false)
            {
                // Forces a fresh level check and turns the enum value into its localized display
                // text through GetEnumString.
                return ToolkitManager.GetEnumString((Enum)EclipseLicensing.GetLicenseLevel(true));
            }
            else
            {
                return m_TheLicenseManager.LicenseLevelString();
            }
        }

        public static string AboutBoxLicenseState()
        {
            if (m_bUsingSoftwareLicense == false)
            {
                // The hardware path has a single fixed state text taken from the resources.
                return Resources.HardwareKeyLicenseState;
            }
            else
            {
                return m_TheLicenseManager.LicenseStateString();
            }
        }

        /// <summary>
        /// Order matters here. The log folder must exist before InitializeLogging opens a file in
        /// it, and logging is running before the later steps. The image and temporary image folders
        /// are created after SetImageProcessorTimeout has read its config value.
        /// </summary>
        public static void InitializeToolkit()
        {
            int sbh = Environment.OSVersion.Platform == PlatformID.Win32NT ? _set_sbh_threshold(300) : 0; // the small-block heap is Windows CRT only
            var commonApplicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            // All toolkit data lives under this fixed folder inside CommonApplicationData, and the
            // image and log folders below are subfolders of it, so changing this root moves all
            // three.
            m_ApplicationDataDirectory = Path.Combine(commonApplicationData, @"Galtarix\Galtarix Express 3.3");
            m_ImageFolder = Path.Combine(m_ApplicationDataDirectory, @"Toolkit\Images");
            m_LogFolder = Path.Combine(m_ApplicationDataDirectory, @"Toolkit\Log");

            if (!Directory.Exists(m_LogFolder))
                Directory.CreateDirectory(m_LogFolder);

            InitializeLogging();

            ImageStorage.Initialize();

            KPM.KCLOpenLocalizedResource();

            // Registered so that, when a WinForms thread exits, a scanner still reserved through
            // ScannerSource is released; see ApplicationThreadExitHandler.
            System.Windows.Forms.Application.ThreadExit += new EventHandler(ApplicationThreadExitHandler);
            SetImageProcessorTimeout();
            if (!Directory.Exists(ImageFolder))
                Directory.CreateDirectory(ImageFolder);
            if (!Directory.Exists(TempImageFolder))
                Directory.CreateDirectory(TempImageFolder);

            Utils.SetVersionInfo ();
        }

        /// <summary>
        /// Reverses InitializeToolkit and the licence setup. The licence manager is closed and set
        /// to null, so a later InitializeLicenseAndRegistration opens a new one. Image import is
        /// only signalled to stop. Logging and the localized resource are closed last.
        /// </summary>
        public static void TerminateToolkit()
        {
            if (m_TheLicenseManager != null)
            {
                m_TheLicenseManager.Close();
                m_TheLicenseManager = null;
            }

            // Setting StopImporting asks the feeder thread to finish, but nothing here waits for
            // it before ImageStorage.Terminate runs.
            if (ScannerSource.ServerDriverSettings.ThreadImageFeeder.IsAlive)
            {
                ImageFeeder.StopImporting = true;
            }

            ImageStorage.Terminate();

            TerminateLogging();

            KPM.KCLCloseLocalizedResource();
        }

        #region RaiseEvent Methods  and helper routines

        /// <summary>
        /// Carries a handler's exception back from the thread that ran it, because the exception
        /// thrown across Control.Invoke is a plain replacement.
        /// </summary>
        private class ExpObject
        {
            public Exception Exp;
        }

        private delegate void EventInvoker(EventHandler evnt,
                                           object sender,
                                           EventArgs e,
                                           ExpObject expo);

        private delegate void EventInvoker<TEventArgs>(EventHandler<TEventArgs> evnt,
                                                       object sender,
                                                       TEventArgs e,
                                                       ExpObject expo) where TEventArgs : EventArgs;

        /// <summary>
        /// Runs on the CurrentControl thread through Invoke. The handler's own exception is stored
        /// in expo before the bare Exception is thrown, so RaiseEvent can still report the
        /// original.
        /// </summary>
        private static void InvokeEvent(EventHandler evnt,
                                        object sender,
                                        EventArgs e,
                                        ExpObject expo)
        {
            expo.Exp = null;
            try
            {
                evnt.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                expo.Exp = ex;
                throw new Exception(); // this is just so that it cannot be caught by the calling thread.
            }
        }

        /// <summary>
        /// Generic twin of the method above, with the same capture and rethrow steps.
        /// </summary>
        private static void InvokeEvent<TEventArgs>(EventHandler<TEventArgs> evnt,
                                                    object sender,
                                                    TEventArgs e,
                                                    ExpObject expo) where TEventArgs : EventArgs
        {
            expo.Exp = null;
            try
            {
                evnt.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                expo.Exp = ex;
                throw new Exception(); // this is just so that it cannot be caught by the calling thread.
            }
        }

        /// <summary>
        /// Raises the event on the thread of CurrentControl when called from another thread,
        /// blocking until the handlers finish; a null event does nothing. If a handler throws, the
        /// caller gets an InvokeException wrapping the handler's exception, and any other failure
        /// of Invoke itself is rethrown unchanged. Without a marshalling need, handlers run
        /// directly on the calling thread and their exceptions pass through as they are.
        /// </summary>
        public static void RaiseEvent(EventHandler evnt,
                                      object sender,
                                      EventArgs e)
        {
            if (evnt != null)
            {
                if (InvokeRequired)
                {
                    ExpObject expo = new ExpObject();
                    try
                    {
                        Invoke(new EventInvoker(InvokeEvent), new object[] { evnt, sender, e, expo });
                    }
                    catch
                    {
                        if (expo.Exp != null)
                            throw new InvokeException(expo.Exp);
                        else
                            throw;
                    }
                }
                else
                {
                    evnt.Invoke(sender, e);
                }
            }
        }

        /// <summary>
        /// Same steps as the non-generic RaiseEvent, applied to EventHandler&lt;TEventArgs&gt;.
        /// </summary>
        public static void RaiseEvent<TEventArgs>(EventHandler<TEventArgs> evnt,
                                                  object sender,
                                                  TEventArgs e) where TEventArgs : EventArgs
        {
            if (evnt != null)
            {
                if (InvokeRequired)
                {
                    ExpObject expo = new ExpObject();
                    try
                    {
                        Invoke(new EventInvoker<TEventArgs>(InvokeEvent), new object[] { evnt, sender, e, expo });
                    }
                    catch
                    {
                        if (expo.Exp != null)
                            throw new InvokeException(expo.Exp);
                        else
                            throw;
                    }
                }
                else
                {
                    evnt.Invoke(sender, e);
                }
            }
        }
        #endregion // RaiseEvent Methods
        #region Methods to Support Events being raised in objects on separate threads

        /// <summary>
        /// False when CurrentControl is null, which is what makes RaiseEvent call handlers in
        /// place.
        /// </summary>
        public static bool InvokeRequired
        {
            get { return (CurrentControl != null) ? CurrentControl.InvokeRequired : false; }
        }

        /// <summary>
        /// Needs CurrentControl to be set. Control.Invoke waits for the delegate to run on the
        /// control's thread and returns its result, while BeginInvoke below returns at once with an
        /// IAsyncResult.
        /// </summary>
        public static object Invoke(Delegate method,
                                    params object[] args)
        {
            return CurrentControl.Invoke(method, args);
        }

        public static object BeginInvoke(Delegate method,
                                         params object[] args)
        {
            return CurrentControl.BeginInvoke(method, args);
        }

        #endregion // Methods to Support Events being raised in objects on separate threads

        /// <summary>
        /// Writes a line of the form "&lt;current date and time&gt; | message", using the current
        /// culture's general G format for the time. It flushes every line, so the file stays
        /// current even if the process ends abruptly.
        /// </summary>
        public static void LogAppend(string message)
        {
            if (loggingEnabled)
            {
                Trace.WriteLine(String.Format("{0} | {1}", DateTime.Now.ToString("G"), message));
                Trace.Flush();
            }
        }

        /// <summary>
        /// Logs only the exception type name and message, without the stack trace or inner
        /// exceptions.
        /// </summary>
        public static void LogAppend(Exception exc)
        {
            if (loggingEnabled)
            {
                Trace.WriteLine(String.Format("{0} | {1} {2}", DateTime.Now.ToString("G"), exc.GetType().Name, exc.Message));
                Trace.Flush();
            }
        }

        /// <summary>
        /// Looks up a resource key built from the enum type name and member name; for
        /// EclipseLicenseLevel.Demo the key is Enum_EclipseLicenseLevel_Demo.
        /// </summary>
        public static string GetEnumString(Enum value)
        {
            string enumTypeName = value.GetType().Name;
            string enumValueName = value.ToString();
            string key = "Enum_" + enumTypeName + "_" + enumValueName;
            string enumString = Resources.ResourceManager.GetString(key, Resources.Culture);

            if (String.IsNullOrEmpty(enumString))
            {
                // A member of the enum type was declared without a corresponding member
                // of the Toolkit resource key in the Toolkit Resources.resx file.
                LogAppend(String.Format("Missing Toolkit resource: {0}", key));

                // Provide a default string that is simply the name of the enum member.
                return enumValueName;
            }

            return enumString;
        }

        /// <summary>
        /// Convenience overload that discards the process name.
        /// </summary>
        public static bool VrsActive()
        {
            String processName;
            return VrsActive(out processName);
        }

        /// <summary>
        /// Clears only the bits in attributeToRemove and keeps the rest: removing ReadOnly from
        /// ReadOnly | Archive leaves Archive and returns true. Returns false when the file is
        /// missing or none of the bits were set.
        /// </summary>
        public static bool RemoveFileAttribute(string strFullFileName, FileAttributes attributeToRemove)
        {

            if (File.Exists(strFullFileName))
            {
                FileAttributes attribs = File.GetAttributes(strFullFileName);

                if ((attribs & attributeToRemove) != 0)
                {
                    File.SetAttributes(strFullFileName, attribs & ~attributeToRemove);
                    return true;
                }
            }
            return false; 
        }


        /// <summary>
        /// Looks for a process, other than this one and the listed names, that has kpm310.dll
        /// loaded. It reports the product name from that process's main-module version info, or the
        /// process name when the product name is empty.
        /// </summary>
        public static bool VrsActive(out string strProcessName)
        {
            strProcessName = String.Empty;
            // Search all running processes for the VRS kpm DLL.
            // Do not include Idle or System, they always fail when a KPM API is called.
            // Desktop is on the ignore list because it has a KPM DLL version 390 or greater loaded.
            // VrsServer2 earlier versions (490 and 498) fail when executing KPM calls on any of their threads

            Process foundProcess = FindProcessUsingModule("kpm310.dll",
                                                          true,
                                                          "VrsServer",
                                                          "McVrsIPHndlr",
                                                          "GaltarixDesktopTray",
                                                          "GaltarixDesktop",
                                                          "dorvolinDevHealth",
                                                          "devenv",
                                                          "EvvoNorBackgroundExport",
                                                          "Resolve",
                                                          "VRSUI",
                                                          "VRSAdministrationConsole",
                                                          "System",
                                                          "Idle",
                                                          "System Idle Process");

            if (foundProcess != null)
            {
                strProcessName = String.IsNullOrEmpty(foundProcess.MainModule.FileVersionInfo.ProductName) ? foundProcess.ProcessName : foundProcess.MainModule.FileVersionInfo.ProductName;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same kind of search, for kdolib.dll, skipping only this process and the system idle
        /// entries.
        /// </summary>
        public static bool AscentRunning(out string strProcessName)
        {
            strProcessName = String.Empty;
            Process foundProcess = FindProcessUsingModule("kdolib.dll",
                                                          true,
                                                          "System",
                                                          "Idle",
                                                          "System Idle Process");

            // Fall back to the debug build of the library
            if (foundProcess == null)
            {
                foundProcess = FindProcessUsingModule("kdolibd.dll",
                                                          true,
                                                          "System",
                                                          "Idle",
                                                          "System Idle Process");
            }
            
            if (foundProcess != null)
            {
                strProcessName = String.IsNullOrEmpty(foundProcess.MainModule.FileVersionInfo.ProductName) ? foundProcess.ProcessName : foundProcess.MainModule.FileVersionInfo.ProductName;
                return true;
            }

            return false;
        }

        /* returns Process if a process is found that is using the specified module and does not have one of the processes specified in processesToIgnore */

        private static Process FindProcessUsingModule(string moduleName,
                                                             bool ignoreOwnProcess,
                                                             params string[] processesToIgnore)
        {
            /* Ignore any process in this list, and, optionally, the current application process. */
            System.Collections.Generic.List<string> processIgnoreList = new System.Collections.Generic.List<string>();
            // Names are upper-cased on both sides, so the ignore list matches regardless of case.
            // ProcessName carries no .exe, so entries must be given without it.
            if (ignoreOwnProcess)
                processIgnoreList.Add(Process.GetCurrentProcess().ProcessName.ToUpper());
            foreach (string processName in processesToIgnore)
                processIgnoreList.Add(processName.ToUpper());

            // Search all running processes for the KPM DLL.
            foreach (Process thisProcess in Process.GetProcesses())
            {
                // Skip the ones in the processIgnoreList.
                bool bSkip = processIgnoreList.Contains(thisProcess.ProcessName.ToUpper());
                if (!bSkip)
                {
                    // Processes that cannot be opened, or that exit during the scan, throw on
                    // Handle or in the psapi calls; those exceptions are swallowed and the scan
                    // moves on to the next process.
                    try
                    {
                        // get the list of loaded modules
                        IntPtr[] mods = PsApiDll.GetProcessModules(thisProcess.Handle);

                        foreach (IntPtr mod in mods)
                        {
                            // for each module, get it's full path name
                            String modName = PsApiDll.GetModuleFileName(thisProcess.Handle, mod);

                            // extract the module file name from the full path
                            String fileName = System.IO.Path.GetFileName(modName);

                            // Our nice lib is the kpm*.dll, e.g. kpm316.dll for SCC lib version 316
                            if (String.IsNullOrEmpty(fileName) == false &&
                                fileName.Equals(moduleName, StringComparison.OrdinalIgnoreCase))
                            {
                                // The first match in enumeration order wins, and
                                // Process.GetProcesses promises no particular order.
                                return thisProcess;
                            }
                        }
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                    }
                    catch (SystemException)
                    {
                    }
                }
            }

            // Null means that no non-ignored process has the module loaded, or that none could be
            // inspected.
            return null;
        }

        /// <summary>
        /// Builds text for a status code using one 999-character buffer. For -217 or -210 with a
        /// reserved scanner, it first tries a scanner setting read through KPM. If that yields
        /// nothing, or for any other code, it asks for the localized status text, and when that
        /// call reports an error it formats CheckScannerError with the code instead.
        /// </summary>
        public static string StatusToErrorText(int nStatus)
        {
            string strStatus = String.Empty;

            StringBuilder szBuffer = new StringBuilder(String.Empty, 999);
            // If the status code is -217 or -210 (scanner busy) and we have exclusive scanner
            // reservation we can get the scanner name from kfxap.ini.
            if (nStatus == -217 || nStatus == -210)
            {
                if (ScannerSource.CurrentScanner != null && ScannerSource.CurrentScanner.IsReserved())
                {
                    KPM.GetSettingStringFromKPM(KPM.SourceKPM, 75, szBuffer, Resources.FailureGettingUniqueScannerException);
                    strStatus = szBuffer.ToString();
                }
            }

            if (string.IsNullOrEmpty(strStatus))
            {
                int nError = 0;
                // Capacity is passed as the buffer size so the native call knows how many
                // characters it may write.
                KPM.KCLGetKERRLocalizedStatusText(nStatus, szBuffer, szBuffer.Capacity, ref nError);

                strStatus = nError == 0 ? szBuffer.ToString() : String.Format(Resources.CheckScannerError, nStatus);
            }
            return strStatus;
        }

        public static void SetTiffJpegStyle(bool bTIFFTechnicalNote2)
        {

            // True maps to 2 and false maps to 1.
            m_TiffJpegStyle = bTIFFTechnicalNote2 ? 2 : 1;


        }

        /// <summary>
        /// Writes the TIFF_JPEG_Style profile value to the ini file through KPM; this overload does
        /// not change m_TiffJpegStyle.
        /// </summary>
        public static void SetTiffJpegStyle(int nTiffJpegStyle)
        {
            KPM.KCLSetProfileInt("Defaults", "TIFF_JPEG_Style", nTiffJpegStyle, "galtarix200.ini");
        }

        /// <summary>
        /// Requires a user part that begins and ends with a letter or digit, one or more domain
        /// labels that are each at least two characters and followed by a dot, and a final part of
        /// 2 to 9 letters with no digits. A single-character domain label therefore fails the
        /// match.
        /// </summary>
        public static bool EmailValid(string emailAddress)
        {
            Regex regex = new Regex(@"^([0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$");

            return regex.IsMatch(emailAddress);
        }

        /// <summary>
        /// Reads ImageProcessorTimeout from the same config category as the logging flag, passing
        /// the current value as the last argument, and stores whatever comes back in retval.
        /// </summary>
        private static void SetImageProcessorTimeout()
        {
            string category = "KFXREGISTRY\\Registry\\HKEY_LOCAL_MACHINE\\Software\\Galtarix\\Condor";
            int retval = 0;
            KCIOConfigParam.GetConfigParamInt(category, "ImageProcessorTimeout", out retval, m_ImageProcessorTimeout);
            m_ImageProcessorTimeout = retval;
        }

        /// <summary>
        /// Releases a reservation still held by the current scanner; it runs on the WinForms thread
        /// that is exiting.
        /// </summary>
        private static void ApplicationThreadExitHandler(object sender, EventArgs e)
        {
            if (ScannerSource.CurrentScanner != null && ScannerSource.CurrentScanner.IsReserved())
            {
                ScannerSource.CurrentScanner.UnreserveOnExit();
            }
        }
        #endregion // Public Methods and Properties

        #region Process Module Helpers
        /// <summary>
        /// psapi wrappers used by FindProcessUsingModule to list a process's module handles and
        /// their file paths.
        /// </summary>
        private static class PsApiDll
        {
            [DllImport("psapi.dll", EntryPoint = "EnumProcessModulesEx", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
            [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
            private static extern int EnumProcessModulesEx(IntPtr hProcess, [Out] IntPtr lphModule, uint cb, out uint lpcbNeeded, uint dwFilterFlag);

            [DllImport("psapi.dll", EntryPoint = "EnumProcessModules", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
            [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
            private static extern int EnumProcessModules(IntPtr hProcess, [Out] IntPtr lphModule, uint cb, out uint lpcbNeeded);

            [DllImport("psapi.dll", EntryPoint = "GetModuleFileNameEx", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
            [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
            private static extern uint GetModuleFileNameEx([In] IntPtr hProcess, [In] IntPtr hModule, [Out] StringBuilder lpFilename, [In] [MarshalAs(UnmanagedType.U4)] int nSize);

            /// <summary>
            /// Gets the needed buffer size by passing a zero-length buffer, then divides it by the
            /// pointer size; for example, 160 bytes in a 64-bit process gives 20 modules.
            /// EnumProcessModulesEx is tried first, and if it does not return 1 or cannot be
            /// called, the older EnumProcessModules supplies the size.
            /// </summary>
            public static uint GetProcessModuleCount(IntPtr processHandle)
            {
                IntPtr moduleBuffer = IntPtr.Zero;
                uint bytesNeeded;
                try
                {
                    if (EnumProcessModulesEx(processHandle, moduleBuffer, 0u, out bytesNeeded, 1u) == 1)
                    {
                        return bytesNeeded / (uint)Marshal.SizeOf(typeof(IntPtr));
                    }
                }
                catch (Exception)
                {
                }
                EnumProcessModules(processHandle, moduleBuffer, 0u, out bytesNeeded);
                return bytesNeeded / (uint)Marshal.SizeOf(typeof(IntPtr));
            }

            /// <summary>
            /// Pins the array so the native calls can write module handles into it without the
            /// garbage collector moving it, and releases the pin in finally even if a call throws.
            /// </summary>
            public static IntPtr[] GetProcessModules(IntPtr processHandle)
            {
                uint moduleCount = GetProcessModuleCount(processHandle);
                IntPtr[] modules = new IntPtr[(int)moduleCount];
                GCHandle pinnedModules = GCHandle.Alloc(modules, GCHandleType.Pinned);
                try
                {
                    IntPtr modulesPointer = pinnedModules.AddrOfPinnedObject();
                    // The buffer size in bytes is the count times the pointer size, so modules
                    // loaded after the count was taken do not fit and are left out.
                    uint bufferSize = (uint)(Marshal.SizeOf(typeof(IntPtr)) * modules.Length);
                    uint bytesNeeded;
                    try
                    {
                        // Both calls write into the same array; a failure of the Ex call is
                        // swallowed, and EnumProcessModules then fills the array as well.
                        EnumProcessModulesEx(processHandle, modulesPointer, bufferSize, out bytesNeeded, 1u);
                    }
                    catch (SystemException)
                    {
                    }
                    EnumProcessModules(processHandle, modulesPointer, bufferSize, out bytesNeeded);
                }
                finally
                {
                    pinnedModules.Free();
                }
                return modules;
            }

            /// <summary>
            /// Uses a 1024-character buffer and ignores the return code. On failure the result is
            /// empty, which the caller's IsNullOrEmpty check skips.
            /// </summary>
            public static string GetModuleFileName(IntPtr processHandle, IntPtr moduleHandle)
            {
                StringBuilder fileName = new StringBuilder(1024);
                GetModuleFileNameEx(processHandle, moduleHandle, fileName, fileName.Capacity);
                return fileName.ToString();
            }
        }
        #endregion // Process Module Helpers

        #region Private Fields
        /// <summary>
        /// Null until InitializeLicenseAndRegistration opens it, and null again after
        /// TerminateToolkit closes it.
        /// </summary>
        private static Galtarix.Eclipse.Toolkit.Licensing.GaltarixLicenseManager m_TheLicenseManager = null;
        private static bool m_bUsingSoftwareLicense = false;
        private static int m_ApplicationGracePeriod = 1;
        private static int m_ApplicationTrialPeriod = 1;
        private static int m_ApplicationReminderDays = 1;
        /// <summary>
        /// Caches for the CondorSettings and TrapSettings getters; each stays null until its first
        /// lazy load succeeds or a setter assigns it.
        /// </summary>
        private static CONDORCENTRALLib.ICondorAll m_CondorSettings;
        private static TRAPSETTINGSLib.TrapSet m_TrapSettings;

        /// <summary>
        /// Process name and id used in the log banners; they are filled when logging starts and
        /// reset by TerminateLogging.
        /// </summary>
        private static string sm_strProcessName = String.Empty;
        private static int sm_nProcessId = -1;

        /// <summary>
        /// WinForms timer shared by the registration code, whose Tick is raised from a message
        /// loop. InitializeRegistration, the Registered, NoInternet and LastRegistrationNagTime
        /// setters, and the tick handler all change whether it runs.
        /// </summary>
        private static System.Windows.Forms.Timer m_RegistrationNagTimer = new System.Windows.Forms.Timer();

        #endregion
    }
}
