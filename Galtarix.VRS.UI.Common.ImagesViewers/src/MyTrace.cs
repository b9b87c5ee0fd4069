/*
 * Writes one trace line headed by the bare source file name, member name and zero-padded line
 * number.
 */
using System.Diagnostics;

namespace Galtarix.VRS.UI.Common.ImagesViewers
{
    class MyTrace
    {
        #region Private fields 
        /// <summary>
        /// Starts true, and no member of this class changes it, so TraceLine always writes.
        /// </summary>
        private bool m_bTraceEnabled = true;
        #endregion

        #region Methods
        /// <summary>
        /// Output trace messages
        /// </summary>
        /// <param name="strToLog"></param>
        /// <param name="sourceLineNumber"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="memberName"></param>
        public void TraceLine(string strToLog, string sourceFilePath, string memberName, int sourceLineNumber)
        {
            if (m_bTraceEnabled)
            {
                string filePath = sourceFilePath;
                #region remove the path
                if (!string.IsNullOrEmpty(filePath))
                {
                    // Only backslashes are searched, so a path using forward slashes is written
                    // whole.
                    int posOfSlash = filePath.LastIndexOf("\\");
                    if (posOfSlash > -1)
                    {
                        filePath = filePath.Substring(posOfSlash + 1);
                    }
                }
                #endregion
                Trace.WriteLine(string.Format("{0},{1},{2,4:0000}: {3}", filePath, memberName, sourceLineNumber, strToLog));
            }
        }
        #endregion
    }
}
