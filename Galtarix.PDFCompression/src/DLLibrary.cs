using System;
using Datalogics.PDFL;

namespace Galtarix.PDFCompression
{
    internal class DLLibrary
    {
        /// <summary>
        /// Shared by every instance, so the library is created by the first constructor call only,
        /// and the Dispose of the last remaining instance ends it.
        /// </summary>
        private static Library sm_DLLib;
        private static int sm_RefCount;
        private bool m_Disposed;
        
        public DLLibrary()
        {
            if (sm_DLLib == null)
            {
                sm_DLLib = new Library();
                sm_DLLib.DefaultTempPath = Environment.GetEnvironmentVariable("TMP", EnvironmentVariableTarget.User);
            }
            sm_RefCount++;
        }

        public void Dispose()
        {
            if (m_Disposed)
                return;
            m_Disposed = true;
            if (--sm_RefCount == 0 && sm_DLLib != null)
            {
                sm_DLLib.Terminate();
                sm_DLLib.Dispose();
                sm_DLLib = null;
                // The forced collection runs finalizers of library objects that were never
                // disposed, after the library itself has been terminated.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
    }
}
