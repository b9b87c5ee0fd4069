/*
 * Appends timestamped lines to a text file in C:\Temp named after the case number, but only if
 * that file already exists; otherwise LogAction does nothing.
 */
using System;
using System.IO;
using System.Text;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Utils
{
	internal class DBLookupLog
	{
		private string m_strCaseNum;
		private string m_strLogFile;

		public DBLookupLog()
			: this("")
		{
		}

		public DBLookupLog(string strCaseNum)
		{
			// A null or empty case number falls back to "DBLookupLog", so the parameterless
			// constructor targets C:\Temp\DBLookupLog.txt.
			m_strCaseNum = !string.IsNullOrEmpty(strCaseNum) ? strCaseNum : "DBLookupLog";
			string strTemp = System.IO.Path.Combine("C:\\Temp", m_strCaseNum + ".txt");

			if (System.IO.File.Exists(strTemp))
			{
				m_strLogFile = strTemp;
			}
			else
			{
				// Existence is checked only once, here; creating the file later does not turn
				// logging on for this instance.
				m_strLogFile = null;
			}
		}

		public void LogAction(string strFormat, object[] objs)
		{
			// Any failure, including a format string that does not match objs, is swallowed
			// silently.
			try
			{
				if (!string.IsNullOrEmpty(m_strLogFile))
				{
					using (StreamWriter writer = new StreamWriter(m_strLogFile, true, Encoding.UTF8))
					{
						string strLogText = string.Format(strFormat, objs);
						// Each line is the local time, a tab, then the formatted text.
						string strTime = string.Format("{0}\t{1}", DateTime.Now.ToString("MM/dd/yyyy H:mm:ss.fff"), strLogText);

						writer.WriteLine(strTime);
					}
				} 
			}
			catch
			{
			}
		}
	}
}
