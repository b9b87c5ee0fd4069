/*
 * Launches a helper export executable that sits beside the running assembly, and reaches a
 * remoting object that it serves over IPC. Start makes two fresh GUIDs, one for the channel port
 * name and one for the object URI. It builds the ipc URL from them and passes both to the helper
 * on the command line, along with the current process id and the main form handle.
 * GetRemoteExportTask then retries until Activator.GetObject returns a proxy for that URL. Start
 * must run first, because m_oProcess and the URL are set only there.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.EclipseModule;
using Galtarix.VRS.UI.Common.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;

namespace Galtarix.Eclipse.JobsManagement
{
    [Serializable ]
    public class RemoteExport
    {
        #region Fields
        private Process m_oProcess;
        public string m_strServerSideChannelPortName = string.Empty;
        private string m_strObjectURI = string.Empty;
        private string m_strRemoteObjectURL = string.Empty;

        private const string m_strExportProcessExc = "EvvoNorBackgroundExport.exe";
        #endregion

        #region Methods
        public void Start()
        {
            #region Validate the executable file exists
            // The helper is looked up in the directory of the executing assembly, not the working
            // directory, so both files must be deployed side by side.
            string strFileName = Assembly.GetExecutingAssembly().Location;
            strFileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(strFileName), m_strExportProcessExc);

            if (!System.IO.File.Exists(strFileName))
            {
                throw new System.IO.FileNotFoundException(
                    string.Format(Properties.Resources.Error_Export_ProcessNotFound,
                    strFileName));
            }
            #endregion

            // New GUIDs on every Start give each helper its own port and URI, so several helpers
            // can run at once without their channels clashing.
            m_strObjectURI = Guid.NewGuid().ToString();
            m_strServerSideChannelPortName = Guid.NewGuid().ToString();
            m_strRemoteObjectURL = "ipc://" +
                m_strServerSideChannelPortName + "/" + m_strObjectURI;

            // "0" is sent when there is no ribbon form or it has no main form.
            string mainFormHandle = "0";
            if ((EclipseToolsManager.GetInstance().RibbonForm != null) &&
                (((IMainForm)
                EclipseToolsManager.GetInstance().RibbonForm).GetMainForm() != null))
            {
                mainFormHandle =
                    ((IMainForm)EclipseToolsManager.GetInstance().RibbonForm).GetMainForm().Handle.ToString();
            }

            // The arguments are space-separated in the order port, URI, process id, handle; GUID
            // strings hold no spaces, so the helper can split them reliably.
            string strArguments = 
                m_strServerSideChannelPortName + " " +
                m_strObjectURI + " " +
                Process.GetCurrentProcess().Id +
                " " + mainFormHandle;

            m_oProcess = Process.Start(strFileName , strArguments);
        }
        public void Stop()
        {
            // Any exception is swallowed, so StopProcesses can keep looping over the remaining
            // helpers.
            try
            {
                if (m_oProcess != null)
                {
                    RemoteExportTask oRemoteExportTask = GetRemoteExportTask();
                }
            }
            catch (Exception)
            {               
            }
        }
        public bool IsProcessExited()
        {
            // Throws NullReferenceException if Start never reached Process.Start.
            return m_oProcess.HasExited;
        }
        public RemoteExportTask GetRemoteExportTask()
        {
            RemoteExportTask oRemoteExportTask = null;
            // The only exit is a successful GetObject, retried every 500 ms with no timeout, so
            // the caller blocks until it succeeds.
            while (true)
            {
                try
                {
                    oRemoteExportTask = (RemoteExportTask)Activator.GetObject(typeof(RemoteExportTask),
                        m_strRemoteObjectURL);
                    break;
                }
                catch (Exception)
                {
                    Thread.Sleep(500);
                }
            }
            return oRemoteExportTask;
        }
        #endregion
    }
}
