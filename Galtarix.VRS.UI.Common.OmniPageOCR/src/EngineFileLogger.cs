/*
 * Writes timestamped debug lines to a log file for each process, but only when a debug control
 * file sits beside the executing assembly. GetInstance lazily creates the single logger. Its
 * constructor decides whether logging is on and picks the log path by writing a start line, first
 * in the assembly folder and then under common application data, and turns logging off if both
 * writes fail. AppendLog then sends each message through AppendTextFile, which takes the same
 * static lock as GetInstance. ImageFileInfo is a separate plain holder for a file name, page count
 * and engine error text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Permissions;

namespace Galtarix.VRS.UI.Common.OmniPageOCR
{
    internal class EngineFileLogger
    {
        /// <summary>
        /// Stays empty until the constructor picks a path, and AppendTextFile returns false for an
        /// empty path, so an empty value also blocks writes.
        /// </summary>
        private string m_strDebugFilePath = string.Empty;
        private bool m_EngineDebugEnabled = false;

        /// <summary>
        /// Created once on the first GetInstance call and cached, so the constructor's enable
        /// decision lasts for the life of the process.
        /// </summary>
        private static EngineFileLogger sm_oEngineFileLoger = null;
        /// <summary>
        /// The constructor runs inside GetInstance's lock and calls AppendTextFile, which locks
        /// this object again; this works because Monitor locks are reentrant on the same thread.
        /// </summary>
        private static Object sm_oLock = new Object();

        public static EngineFileLogger GetInstance()
        {
            lock (sm_oLock)
            {
                if (sm_oEngineFileLoger == null)
                {
                    sm_oEngineFileLoger = new EngineFileLogger();
                }
                return sm_oEngineFileLoger;
            }
        }

        private EngineFileLogger()
        {
            System.IO.FileInfo oAssemblyBaseInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            string strDebugControlFile = Path.Combine(oAssemblyBaseInfo.DirectoryName, "vrx_ocr.debug");
            string strDebugControlFileTxt = Path.Combine(oAssemblyBaseInfo.DirectoryName, "vrx_ocr.debug.txt");

            // Either control file name turns logging on, and neither file's contents are read.
            if (File.Exists(strDebugControlFile) || File.Exists(strDebugControlFileTxt))
            {
                m_EngineDebugEnabled = true;
                string strDateYYYYMMDDHHmmss = DateTime.Now.ToString("yyyy.MM.dd.HHmmss");
                string strProcessName = string.Empty;
                int nProcessID = -1;
                using (Process oProcess = Process.GetCurrentProcess())
                {
                    strProcessName = oProcess.ProcessName;
                    nProcessID = oProcess.Id;
                }

                // A timestamp plus the process ID gives each process start its own log, e.g.
                // process 4120 writes OCRProcess_<timestamp>_4120_Debug.log.
                string strDebugFileNameOCR1X = string.Format("OCRProcess_{0}_{1}_Debug.log", strDateYYYYMMDDHHmmss, nProcessID);
                m_strDebugFilePath = Path.Combine(oAssemblyBaseInfo.DirectoryName, strDebugFileNameOCR1X);
                string strTxtToAppend = string.Format("{0} - started.\r\n", strProcessName);

                // The start line also tests whether the folder can be written to.
                if (!AppendTextFile(m_strDebugFilePath, strTxtToAppend))
                {
                    // if the assembly directory cannot be written to (e.g. access denied),
                    // fall back to the common application data directory
                    string strDirCommonApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    // File.AppendText throws if this subfolder does not exist, so a missing folder
                    // makes the append fail and logging is turned off.
                    m_strDebugFilePath = Path.Combine(strDirCommonApplicationData, @"Galtarix\Galtarix Express 3.3", strDebugFileNameOCR1X);
                    if (!AppendTextFile(m_strDebugFilePath, strTxtToAppend))
                    {
                        m_EngineDebugEnabled = false;
                        m_strDebugFilePath = string.Empty;
                    }
                }
            }
        }

        public bool AppendLog(string strMsgToAppend)
        {
            // Returns false without touching the disk when logging is off, and also returns false
            // when the write fails.
            return m_EngineDebugEnabled && AppendTextFile(m_strDebugFilePath, strMsgToAppend);
        }

        // text file writing is synchronized by sm_oLock and the file stream is closed after every write
        private bool AppendTextFile(string strFileName, string strMsgToAppend)
        {
            if (string.IsNullOrEmpty(strFileName))
                return false;
            bool retVal = false;
            lock (sm_oLock)
            {
                // Each line gets a local timestamp down to milliseconds.
                string strDateHMSM = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
                string strFormattedMsg = string.Format("{0}: {1}", strDateHMSM, strMsgToAppend);
                try
                {
                    // File.AppendText creates the file if needed, and WriteLine adds its own line
                    // break, so the start text, which already ends in CRLF, is followed by a blank
                    // line.
                    using (StreamWriter directWriter = File.AppendText(strFileName))
                    {
                        directWriter.WriteLine(strFormattedMsg);
                    }
                    retVal = true;
                }
                catch (Exception)
                {
                }
            }

            return retVal;
        }
    }

    /// <summary>
    /// Plain holder whose constructor copies its three values through the properties without any
    /// checks.
    /// </summary>
    internal class ImageFileInfo
    {
        private int m_nPageCount;
        private String m_strFileName;
        private String m_strEngineError;

        public int PageCount
        {
            get { return m_nPageCount; }
            set { m_nPageCount = value; }
        }

        public string FileName
        {
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }

        public string EngineError
        {
            get { return m_strEngineError; }
            set { m_strEngineError = value; }
        }

        public ImageFileInfo(string strFileName, int nPageCount, string strEngineError)
        {
            FileName = strFileName;
            PageCount = nPageCount;
            EngineError = strEngineError;
        }
    }
}
