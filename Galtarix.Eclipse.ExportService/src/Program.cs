/*
 * Entry point of the export service executable, which parses command-line switches and then runs
 * one of two paths, depending on whether the process is interactive or was started as a service.
 * The interactive path shows help, installs and then starts the service, uninstalls it, or runs it
 * in this process. The service path hands a QuariFen instance to ServiceBase.Run. Both paths
 * initialize the toolkit and check the license before acting, and terminate the toolkit in a
 * finally block. InstallService and UninstallService throw on a failed precondition; Main catches
 * the exception, logs it, writes an event and, unless silent, shows a message box.
 */
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Licensing;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;

namespace Galtarix.Eclipse.ExportService
{
    static class Program
    {
        /// <summary>
        /// Stays null until InitServiceLogger runs, so Main calls that method first; every later
        /// log call in this class goes through this field.
        /// </summary>
        private static LogManager sm_LogManager = null;
        /// <summary>
        /// The Global\ prefix puts the named mutex in the machine-wide kernel namespace, so
        /// processes in other sessions see the same object.
        /// </summary>
        public static readonly string MutextId = @"Global\QuariFen";

        /// <summary>
        /// Unknown is kept when no switch is recognized. An interactive run with Unknown still
        /// initializes the toolkit and checks the license, then reaches no operation and exits.
        /// </summary>
        enum UserOperation
        {
            Unknown = 0,

            Help,

            InstallService,

            UninstallService,

            StartService
        }

        /// <summary>
        /// The logger is set up first so that argument, license and install failures can be logged.
        /// </summary>
        static void Main(string[] args)
        {
            InitServiceLogger();

            // Defaults if args is empty: no operation and message boxes enabled.
            var operation = UserOperation.Unknown;
            var silent = false;
            // The last recognized operation wins; silent combines with any operation, and unknown
            // arguments are ignored.
            for (var i = 0; i < args.Length; i++)
            {
                var arg = args[i];
                // Comparisons are ordinal and ignore case, so "/HELP" and "-Help" both match. For
                // example, "/install /s" gives InstallService with silent set, and "/install
                // /uninstall" gives UninstallService.
                if ((String.Compare("/help", arg, StringComparison.OrdinalIgnoreCase) == 0)
                   || (String.Compare("-help", arg, StringComparison.OrdinalIgnoreCase) == 0)
                   || (String.Compare("help", arg, StringComparison.OrdinalIgnoreCase) == 0)
                   || (String.Compare("-?", arg, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    operation = UserOperation.Help;
                }
                else if ((string.Compare("/install", arg, StringComparison.OrdinalIgnoreCase) == 0)
                    || (string.Compare("-install", arg, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    operation = UserOperation.InstallService;
                }
                else if ((string.Compare("/uninstall", arg, StringComparison.OrdinalIgnoreCase) == 0)
                    || (string.Compare("-uninstall", arg, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    operation = UserOperation.UninstallService;
                }
                else if ((string.Compare("/service", arg, StringComparison.OrdinalIgnoreCase) == 0)
                    || (string.Compare("-service", arg, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    operation = UserOperation.StartService;
                }
                else if ((string.Compare("/s", arg, StringComparison.OrdinalIgnoreCase) == 0)
                    || (string.Compare("/silent", arg, StringComparison.OrdinalIgnoreCase) == 0)
                    || (string.Compare("-s", arg, StringComparison.OrdinalIgnoreCase) == 0)
                    || (string.Compare("-silent", arg, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    // Silent only suppresses message boxes; the log entries and events are still
                    // written.
                    silent = true;
                }
            }

            // Interactive means a command line or debug run; otherwise the service control manager
            // started the process.
            // Mono: UserInteractive is always false; there the service is the process that mono-service
            // started, which sets ServiceBase's RunService hook before it calls Main.
            if (Environment.UserInteractive || (Type.GetType("Mono.Runtime") != null
                && typeof(ServiceBase).GetField("RunService", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) == null))
            {
                // Help is shown before the toolkit is initialized, so it works even when licensing
                // would fail.
                if (operation == UserOperation.Help)
                {
                    // Help is shown even when silent is set, because the silent flag is not
                    // checked here.
                    MessageBox.Show(Properties.Resources.Help, Properties.Resources.ServiceDisplayName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The finally block below runs on every return inside this try, so the toolkit is
                // terminated after help-free operations whether they succeed or fail.
                try
                {
                    InitializeServiceToolkit();

                    try
                    {
                        // A license failure ends every operation; the finally block still
                        // terminates the toolkit.
                        ToolkitManager.InitializeLicenseAndRegistration();
                    }
                    catch (Exception)
                    {
                        // The caught exception is discarded; only the fixed resource message is
                        // logged and written as an Error event, and no message box is shown even
                        // when not silent.
                        var message = Properties.Resources.StartFailByLicenseLevel;
                        sm_LogManager.Log(null, message, LogLevel2.LOGLEVEL_INFO);
                        QuariFen.WriteEvent(message, EventLogEntryType.Error);
                        return;
                    }

                    // Operation holds a single value, so at most one of the following three blocks
                    // runs.
                    if (operation == UserOperation.UninstallService)
                    {
                        try
                        {
                            // The named mutex is held during uninstall; a starting service checks
                            // it in ValidateStartConditions.
                            using (new Mutex(false, MutextId))
                            {
                                // UninstallService throws if the service is not installed or the
                                // user is not an administrator; either exception lands in the
                                // catch below.
                                UninstallService();
                            }
                            // Reached only if UninstallService returned without throwing.
                            var message = Properties.Resources.UninstallSuccess;
                            sm_LogManager.Log(null, message, LogLevel2.LOGLEVEL_INFO);
                            QuariFen.WriteEvent(message, EventLogEntryType.SuccessAudit);
                            if (!silent)
                            {
                                MessageBox.Show(message, Properties.Resources.ServiceDisplayName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            return;
                        }
                        catch (Exception ex)
                        {
                            // Installer failures often arrive wrapped, so the inner message is
                            // reported when there is one.
                            ex = ex.InnerException ?? ex; // Log inner exception
                            var message = string.Format(Properties.Resources.UninstallFail, ex.Message);
                            // The exception object is logged rather than the formatted message,
                            // while the event log gets the formatted text.
                            sm_LogManager.Log(null, ex, LogLevel2.LOGLEVEL_INFO);
                            QuariFen.WriteEvent(message, EventLogEntryType.FailureAudit);
                            if (!silent)
                            {
                                MessageBox.Show(message, Properties.Resources.ServiceDisplayName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            return;
                        }
                    }

                    if (operation == UserOperation.InstallService)
                    {
                        try
                        {
                            // The same named mutex is held for the install, as for the uninstall
                            // above.
                            using (new Mutex(false, MutextId))
                            {
                                InstallService();
                            }
                            // Success is reported before the start attempt, so a later start
                            // failure does not change the install result.
                            var message = Properties.Resources.InstallSuccess;
                            sm_LogManager.Log(null, message, LogLevel2.LOGLEVEL_INFO);
                            QuariFen.WriteEvent(message, EventLogEntryType.SuccessAudit);
                            if (!silent)
                            {
                                MessageBox.Show(message, Properties.Resources.ServiceDisplayName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        catch (Exception ex)
                        {
                            // InstallService throws on an existing service, missing administrator
                            // rights, a standalone installation or an invalid license level, or
                            // the installer itself fails; each case is reported with the same
                            // InstallFail format.
                            ex = ex.InnerException ?? ex; // Log inner exception
                            var message = string.Format(Properties.Resources.InstallFail, ex.Message);
                            sm_LogManager.Log(null, ex, LogLevel2.LOGLEVEL_INFO);
                            QuariFen.WriteEvent(message, EventLogEntryType.FailureAudit);
                            if (!silent)
                            {
                                MessageBox.Show(message, Properties.Resources.ServiceDisplayName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            // Returning here skips the start attempt when installation failed.
                            return;
                        }

                        // Start the service
                        try
                        {
                            // Installed services are enumerated again to find the new one by exact
                            // service name; if it is not found, nothing is started and nothing is
                            // reported.
                            var services = ServiceController.GetServices();
                            var service = services.FirstOrDefault(s => s.ServiceName == QuariFen.Name);
                            if (service != null)
                            {
                                // ServiceController.Start only sends the start request and does
                                // not wait for the service to reach the running state.
                                service.Start(); // Start service.
                            }
                        }
                        catch (Exception ex)
                        {
                            ex = ex.InnerException ?? ex; // Log inner exception
                            sm_LogManager.Log(null, ex, LogLevel2.LOGLEVEL_INFO);
                            // A start failure is reported with the raw exception message as an
                            // Error event, and the installation is left in place.
                            QuariFen.WriteEvent(ex.Message, EventLogEntryType.Error);
                            if (!silent)
                            {
                                MessageBox.Show(ex.Message, Properties.Resources.ServiceDisplayName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        // Install always ends here, whether or not the start succeeded.
                        return;
                    }

                    if (operation == UserOperation.StartService)
                    {
                        // Runs OnStart and OnStop in this process, for debugging without the
                        // service control manager.
                        var service = new MyQuariFen();
                        // The name is set explicitly so the in-process run uses the same service
                        // name that the installer and the lookup above use.
                        service.ServiceName = QuariFen.Name;
                        // The service receives no start arguments.
                        service.TestStartStop(new string[] { });
                        return;
                    }
                }
                finally
                {
                    // Runs after every interactive operation, including the early returns on
                    // license failure and the install or uninstall results.
                    ToolkitManager.TerminateToolkit();
                }
            }
            else
            {
                try
                {
                    // Service-control-manager path: same toolkit and license setup as above, but
                    // every failure goes only to the log and the event log, since no UI may be
                    // shown.
                    InitializeServiceToolkit();

                    try
                    {
                        ToolkitManager.InitializeLicenseAndRegistration();
                    }
                    catch (Exception)
                    {
                        var message = Properties.Resources.StartFailByLicenseLevel;
                        sm_LogManager.Log(null, message, LogLevel2.LOGLEVEL_INFO);
                        QuariFen.WriteEvent(message, EventLogEntryType.Error);
                        // Returning before ServiceBase.Run ends the process without the service
                        // ever registering as started.
                        return;
                    }

                    // Only runs the service when "-Service" was passed, which the installed
                    // command line always adds; otherwise the process exits.
                    if (operation == UserOperation.StartService)
                    {
                        // Here the plain QuariFen class is run, not MyQuariFen as in the
                        // interactive debug path.
                        ServiceBase[] ServicesToRun = new ServiceBase[] { new QuariFen() };
                        // ServiceBase.Run blocks until the service stops, so the toolkit is
                        // terminated only after the service has finished.
                        ServiceBase.Run(ServicesToRun);
                    }
                }
                finally
                {
                    ToolkitManager.TerminateToolkit();
                }
            }
        }

        /// <summary>
        /// Builds the log folder from the machine-wide application data folder. For example, if
        /// that folder is C:\ProgramData, the log folder becomes C:\ProgramData\Galtarix\Galtarix
        /// Express 3.3.
        /// </summary>
        private static void InitServiceLogger()
        {
            // Specify common application data folder
            var commonAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            var settingsFolderPath = System.IO.Path.Combine(commonAppDataFolder, @"Galtarix\Galtarix Express 3.3");

            // The instance is kept in the static field so that Main and the catch blocks can log
            // without fetching it again.
            sm_LogManager = LogManager.GetInstance();
            // Log files always go to the common application data folder at debug level, whatever
            // the installation type.
            sm_LogManager.Initialize("logExportSvc.txt", "logExportSvcPrev.txt", "Galtarix Express", settingsFolderPath, LogLevel2.LOGLEVEL_DEBUG);
        }

        /// <summary>
        /// The application name and caller id are assigned before InitializeToolkit is called, and
        /// the welcome dialog factory right after it.
        /// </summary>
        private static void InitializeServiceToolkit()
        {
            ToolkitManager.ApplicationName = "Galtarix Express";
            ToolkitManager.CallerId = "Express";
            ToolkitManager.InitializeToolkit();
            // The toolkit may try to show a welcome dialog; FormDummy closes itself on load, so no
            // UI stays open in the service.
            ToolkitManager.CreateWelcomeDialog = (WelcomeDialogManager manager) => new FormDummy();
        }

        /// <summary>
        /// Throws on each failed precondition, in this order: already installed, not admin,
        /// standalone, invalid license. Main reports the message.
        /// </summary>
        static void InstallService()
        {
            // The lookup compares ServiceName with ordinal, case-sensitive string equality against
            // QuariFen.Name.
            var services = ServiceController.GetServices();
            var service = services.FirstOrDefault(s => s.ServiceName == QuariFen.Name);
            if (service != null)
            {
                throw new InvalidOperationException(Galtarix.Eclipse.ExportService.Properties.Resources.InstallFailAlreadyInstalled);
            }

            // The role check uses the current process token, so under UAC a non-elevated
            // administrator is not in the Administrator role and gets the permission error.
            var identity = System.Security.Principal.WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);

            var isAdmin = principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
            if (!isAdmin)
            {
                throw new SecurityException(Properties.Resources.InstallFailPermission);
            }

            if (EvvoNorInfo.IsStandalone)
            {
                throw new InvalidOperationException(Properties.Resources.InstallFailOnStandalone);
            }

            if (!EvvoNorInfo.IsLicenseLevelValid)
            {
                throw new InvalidOperationException(Properties.Resources.InstallFailLicenseLevel);
            }

            // Both installers are disposed when install finishes or throws; the ProjectInstaller
            // is the only child of the transacted installer.
            using (var ti = new TransactedInstaller())
            {
                using (var projectInstaller = new ProjectInstaller())
                {
                    ti.Installers.Add(projectInstaller);
                    // The context is created with no command-line arguments; the only parameter
                    // set afterwards is assemblypath.
                    ti.Context = new InstallContext("", null);

                    // Location is the full path of this executable, which becomes the binary path
                    // that the service control manager launches.
                    var path = Assembly.GetExecutingAssembly().Location;
                    // Spaces and quotes are trimmed, then a path with spaces is quoted so the
                    // service command line splits correctly: C:\Program Files\X\svc.exe becomes
                    // "C:\Program Files\X\svc.exe" -Service.
                    path = path.Trim(" \"".ToCharArray()); // Remove blank and quotation marks.
                    if (path.Contains(" "))
                    {
                        // The -Service switch is appended so that a process started by the service
                        // control manager parses StartService and reaches ServiceBase.Run.
                        ti.Context.Parameters["assemblypath"] = "\"" + path + "\" -Service";
                    }
                    else
                    {
                        ti.Context.Parameters["assemblypath"] = path + " -Service";
                    }

                    // TransactedInstaller rolls the install back if any installer fails.
                    ti.Install(new Hashtable());
                }
            }
        }

        /// <summary>
        /// Mirrors InstallService, but with only two preconditions, checked in this order: the
        /// service must exist and the user must be an administrator. Standalone and license checks
        /// are not made, so an uninstall works regardless of license level.
        /// </summary>
        static void UninstallService()
        {
            var services = ServiceController.GetServices();
            var service = services.FirstOrDefault(s => s.ServiceName == QuariFen.Name);
            if (service == null)
            {
                throw new InvalidOperationException(Properties.Resources.UninstallFailNotExist);
            }

            var identity = System.Security.Principal.WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);

            var isAdmin = principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
            if (!isAdmin)
            {
                throw new SecurityException(Properties.Resources.UninstallFailPermission);
            }

            using (var ti = new TransactedInstaller())
            {
                using (var projectInstaller = new ProjectInstaller())
                {
                    ti.Installers.Add(projectInstaller);
                    ti.Context = new InstallContext("", null);

                    // The assemblypath is built exactly as in InstallService, so the installer is
                    // given the same binary path it registered.
                    var path = Assembly.GetExecutingAssembly().Location;
                    path = path.Trim(" \"".ToCharArray()); // Remove blank and quotation marks.
                    if (path.Contains(" "))
                    {
                        ti.Context.Parameters["assemblypath"] = "\"" + path + "\" -Service";
                    }
                    else
                    {
                        ti.Context.Parameters["assemblypath"] = path + " -Service";
                    }

                    // A null saved state is passed; any exception is caught and reported by Main.
                    ti.Uninstall(null);
                }
            }
        }

        /// <summary>
        /// Calls are removed unless DEBUG is defined.
        /// </summary>
        [Conditional("DEBUG")]
        private static void LaunchDebug()
        {
            // Asks the user to attach a debugger to this process.
            Debugger.Launch();
        }
    }
}
