using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.Server.Host
{
    /// <summary>
    /// The Windows service "EvvoNorServer": starts the Toolkit and the server with the service and
    /// shuts them down with it. The endpoints of its services are in the program's configuration file.
    /// </summary>
    public class ServerService : ServiceBase
    {
        public const string Name = "EvvoNorServer";

        public ServerService()
        {
            ServiceName = Name;
        }

        public static void Main()
        {
            Run(new ServerService());
        }

        protected override void OnStart(string[] args)
        {
            ToolkitManager.ApplicationName = "Galtarix Express";
            ToolkitManager.CallerId = "Express";
            ToolkitManager.InitializeToolkit();
            Server.Start();
        }

        protected override void OnStop()
        {
            Server.Shutdown();
            ToolkitManager.TerminateToolkit();
        }
    }

    /// <summary>
    /// Registers the service when the installer runs InstallUtil on this program.
    /// </summary>
    [RunInstaller(true)]
    public class ServerServiceInstaller : Installer
    {
        public ServerServiceInstaller()
        {
            Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem });
            Installers.Add(new ServiceInstaller { ServiceName = ServerService.Name, StartType = ServiceStartMode.Automatic });
        }
    }
}
