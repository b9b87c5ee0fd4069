using System;
using Datalogics.PDFL;

namespace Galtarix.PDFCompression
{
    internal class DLLibrary
    {
        /// <summary>
        /// Shared by every instance, so the library is created by the first constructor call only,
        /// and any instance's Dispose ends it for all of them.
        /// </summary>
        private static Library sm_DLLib;
        
        public DLLibrary()
        {
            if (sm_DLLib == null)
            {
                sm_DLLib = new Library();
                sm_DLLib.DefaultTempPath = Environment.GetEnvironmentVariable("TMP", EnvironmentVariableTarget.User);
            }
        }

        public void Dispose()
        {
            if (sm_DLLib != null)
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
