/*
 * Exposes logging to COM clients by forwarding plain messages and formatted error reports to a
 * LogManager obtained from GetInstance. If the first GetInstance call throws, the constructor
 * calls it again and initializes the logger with a log folder under the common application data
 * directory. LogError drops one specific first error code and otherwise stores the message in the
 * static LastError, which every LogUtil instance shares.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using Galtarix.Eclipse.EclipseTools;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
    [Guid("00010001-BEF2-11CF-9EB0-00AA0017B76B")]
    [ComVisible(true)]
    public interface ILogUtil
    {
        void LogMessage(string msg);
        void LogError(int lErr1, int lErr2, int lErr3,
                                string errorMsg, string codeModule, int lineNumber);
    }

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("00010002-BEF2-11CF-9EB0-00AA0017B76B")]
    public class LogUtil : ILogUtil
    {
        #region C++ COM adapter members
        Galtarix.VRS.UI.Common.Tools.LogManager m_oLogger;
        /// <summary>
        /// Static, so it holds the message from the latest LogError call on any instance, and
        /// nothing here clears it.
        /// </summary>
        public static string LastError { get; set; }
        #endregion

        public LogUtil()
        {
            try
            {
                m_oLogger = Galtarix.VRS.UI.Common.Tools.LogManager.GetInstance();
            }
            catch
            {
                m_oLogger = Galtarix.VRS.UI.Common.Tools.LogManager.GetInstance();
                // With "C:\ProgramData" this gives "C:\ProgramData\Galtarix\Galtarix Express "
                // followed by the database version.
                string dir = string.Format("{0}\\Galtarix\\{1}",
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData).Trim('\\'), string.Format("{0} {1}", "Galtarix Express", AppSettingsManager.DatabaseVersion));
                dir = dir.Trim();
                // CreateDirectory also creates missing parent folders and does nothing when the
                // folder already exists, so the folder is in place before Initialize receives it.
                System.IO.Directory.CreateDirectory(dir);
                m_oLogger.Initialize("Galtarix Express", dir, Galtarix.VRS.UI.Common.Tools.LogLevel2.LogNone);
            }
        }

        public void LogMessage(string msg)
        {
            m_oLogger.Log(this, msg, Galtarix.VRS.UI.Common.Tools.LogLevel2.LogGeneral);
        }

        public void LogError(int lErr1, int lErr2, int lErr3,
                                string errorMsg, string codeModule, int lineNumber)
        {
            const int IGNORE_ERROR = 10102;
            // When the first code is 10102, the method returns early: nothing is logged and
            // LastError keeps its previous value.
            if (lErr1 == IGNORE_ERROR)
            {
                return;
            }

            string str = "DorvolinReleaseLib Error [{0}][{1}][{2}] at [{3}][{4}]:{5}";
            str = string.Format(str, lErr1, lErr2, lErr3, codeModule,
                                                          lineNumber, errorMsg);
            m_oLogger.Log(this, str, Galtarix.VRS.UI.Common.Tools.LogLevel2.LogGeneral);
            LogUtil.LastError = errorMsg;
        }

    }
}
