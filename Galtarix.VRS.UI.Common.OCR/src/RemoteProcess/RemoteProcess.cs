/*
 * Starts a child OCR host process and reaches the remote object it exposes over an IPC channel.
 * Start checks that the host executable sits next to this assembly and ensures a shared work
 * folder exists. It then launches the host with a fresh channel name, object name and this
 * process's id, and composes the ipc URL from them. GetRemoteTask polls that URL until the host
 * answers, and Stop asks the host to dispose its engine before killing it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

using Galtarix.VRS.UI.Common.IOCR;
using Galtarix.VRS.UI.Common.IOCR.Exceptions;

namespace Galtarix.VRS.UI.Common.OCR.RemoteProcess
{
    public class RemoteProcess
    {
        private const string m_strOCRProcessExc = "OCRProcess.exe";
        private Process m_oProcess;
        /// <summary>
        /// Set on each Start to a new GUID; it is both the IPC port name and the first command-line
        /// argument.
        /// </summary>
        public string m_strServerSideChannelPortName = string.Empty;
        private string m_strObjectURI = string.Empty;
        private string m_strRemoteObjectURL = string.Empty;

        private static string m_strErr_Prefix = OCRMessages.OCR_PROCESS_ERROR_PREFIX;

        public void Start()
        {
            string strModuleDir = Assembly.GetExecutingAssembly().Location;
            strModuleDir = Path.Combine(Path.GetDirectoryName(strModuleDir), m_strOCRProcessExc);
            if (!File.Exists(strModuleDir))
            {
                throw new FileNotFoundException(string.Format(ErrorMessages.OCR_PROCESS_NOT_FOUND_ERR, strModuleDir));
            }

            CreateTempFolder();
            m_strObjectURI = Guid.NewGuid().ToString();
            m_strServerSideChannelPortName = Guid.NewGuid().ToString();
            m_strRemoteObjectURL = "ipc://" + m_strServerSideChannelPortName + "/" + m_strObjectURI;
            string strArg = m_strServerSideChannelPortName + " " + m_strObjectURI + " " + Process.GetCurrentProcess().Id.ToString();
            m_oProcess = Process.Start(strModuleDir, strArg);
            try
            {
                // A failure to lower the priority is ignored, and the process keeps running.
                m_oProcess.PriorityClass = ProcessPriorityClass.BelowNormal;
            }
            catch { }
        }

        public void Stop()
        {
            try
            {
                if (m_oProcess != null)
                {
                    // Lets the host release its engine before the forced kill; GetRemoteTask may
                    // wait up to its full timeout here if the host does not answer.
                    RemoteTask oRemoteTask = this.GetRemoteTask();
                    if (oRemoteTask != null)
                        oRemoteTask.DisposeEngine();
                }
                // Exceptions from either step are swallowed, so Stop never throws to its caller.
                if (!m_oProcess.HasExited)
                {
                    m_oProcess.Kill();
                    m_oProcess.WaitForExit();
                }
            }
            catch
            {
            }
        }

        public RemoteTask GetRemoteTask()
        {
            RemoteTask oRemoteObject = null;
            int nTimeout = 30;
            while (true)
            {
                try
                {
                    // GetObject only builds a proxy; the Ping round trip is what shows the host
                    // has registered the object and is listening.
                    oRemoteObject = (RemoteTask)Activator.GetObject(typeof(RemoteTask),
                                                                    m_strRemoteObjectURL);
                    if (oRemoteObject == null)
                    {
                        break;
                    }
                    oRemoteObject.Ping();
                }
                catch (Exception ex)
                {
                    Thread.Sleep(500);
                    // Up to 30 failed attempts 500 ms apart, about 15 seconds, before the last
                    // error's message is rethrown with the OCR process prefix.
                    nTimeout--;
                    if (nTimeout <= 0)
                    {
                        throw new Exception(m_strErr_Prefix + ex.Message);
                    }
                    continue;
                }
                break;
            }
            return oRemoteObject;
        }

        private void CreateTempFolder()
        {
            // Creation is tried at most twice with a 500 ms pause; if both attempts fail, the
            // method returns without reporting it.
            int nTry = 2;
            while (nTry > 0)
            {
                try
                {
                    string strTempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ABBYY\\OCRProcess");
                    if (!Directory.Exists(strTempDir))
                    {
                        Directory.CreateDirectory(strTempDir);
                    }
                }
                catch
                {
                    Thread.Sleep(500);
                    nTry--;
                    continue;
                }
                break;
            }
        }
    }
}
