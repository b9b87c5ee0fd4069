/*
 * Writes a message to System.Diagnostics.Trace, prefixed with the source file name, member name
 * and a four-digit line number, when tracing is enabled.
 */
using System.Diagnostics;

namespace Galtarix.Eclipse.ImagesViewers
{
    class MyTrace
    {
        private bool m_bTraceEnabled = true;

        public void TraceLine(string strToLog, string sourceFilePath, string memberName, int sourceLineNumber)
        {
            if (m_bTraceEnabled)
            {
                string strFileName = sourceFilePath;
                if (!string.IsNullOrEmpty(strFileName))
                {
                    // Only backslashes count as separators, so "C:\src\A.cs" becomes "A.cs".
                    int index = strFileName.LastIndexOf("\\");
                    if (index > -1)
                        strFileName = strFileName.Substring(index + 1);
                }

                string outStr = string.Format("{0},{1},{2,4:0000}: {3}", strFileName, memberName, sourceLineNumber, strToLog);
                Trace.WriteLine(outStr);
            }
        }
    }
}
