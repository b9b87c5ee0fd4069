/*
 * Runs the service's start and stop handlers in-process, with a message box keeping it running in
 * between.
 */
using Galtarix.VRS.UI.Common.Tools;
using System.Windows.Forms;

namespace Galtarix.Eclipse.ExportService
{
    class MyQuariFen : QuariFen
    {
        public void TestStartStop(string[] args)
        {
            this.OnStart(args);

            MessageBox.Show("Click OK to stop debugging QuariFen");

            this.OnStop();
        }
    }
}
