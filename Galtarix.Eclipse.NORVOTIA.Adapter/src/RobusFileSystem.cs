/*
 * Wraps file copying and directory deletion for COM clients. Each failure is written through the
 * class's own LogUtil and then rethrown, so the caller still receives the original exception.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
    [Guid("00010003-BEF2-11CF-9EB0-00AA0017B76B")]
    [ComVisible(true)]
    public interface IRobusFileSystem
    {
        void Copy(string srcFile, string destFile);
        void DeleteDirectory(string strPathName, bool bRecursive);
    }

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("00010004-BEF2-11CF-9EB0-00AA0017B76B")]
    public class RobusFileSystem : IRobusFileSystem
    {
        private LogUtil m_oLog;

        public RobusFileSystem()
        {
            m_oLog = new LogUtil();
        }

        public void  Copy(string srcFile, string destFile)
        {
 	        try
            {
                // Passing true overwrites an existing destination file instead of throwing.
                File.Copy(srcFile, destFile, true);
            }
            catch (Exception ex)
            {
                m_oLog.LogMessage(ex.Message);
                throw;
            }
        }

        public void DeleteDirectory(string strPathName, bool bRecursive)
        {
            // A null, empty or nonexistent path returns without error, so deleting a folder that
            // is already gone does nothing.
            if (!string.IsNullOrEmpty(strPathName) && Directory.Exists(strPathName))
            {
                try
                {
                    // With bRecursive false, a non-empty folder makes Delete throw, and that
                    // exception is logged and rethrown below.
                    Directory.Delete(strPathName, bRecursive);
                }
                catch (Exception ex)
                {
                    m_oLog.LogMessage(ex.Message);
                    throw;
                }
            }
        }
    }
}
