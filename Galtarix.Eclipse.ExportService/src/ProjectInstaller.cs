using System.ComponentModel;
using System.Configuration.Install;
using Galtarix.Eclipse.Tools;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Licensing;
using System.ServiceProcess;

namespace Galtarix.Eclipse.ExportService
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        /// <summary>
        /// Installs QuariFen as LocalSystem with automatic start; its service name must equal
        /// QuariFen.Name.
        /// </summary>
        public ProjectInstaller()
        {
            InitializeComponent();
        }
    }
}
