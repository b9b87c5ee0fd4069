/*
 * Exposes the Express edition's localized strings through one shared instance; each property
 * returns the matching Resources entry on every read, and the class keeps no other state.
 */
using Galtarix.Eclipse.OEMExpress.Properties;

namespace Galtarix.VRS.UI.Common.OEMExpress
{
    public class ExpressStringRes
    {
        static ExpressStringRes sm_oInstance;

        private ExpressStringRes()
        {
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object afterward; the null
        /// check runs without any locking.
        /// </summary>
        public static ExpressStringRes GetInstance()
        {
            if (sm_oInstance == null)
            {
                sm_oInstance = new ExpressStringRes();
            }
            return sm_oInstance;
        }

        public string Copyright
        {
            get
            {
                return Resources.Copyright;
            }
        }

        public string FullCopyright
        {
            get
            {
                return Resources.FullCopyright;
            }
        }

        public string Message_ConnectionFailed
        {
            get
            {
                return Resources.Message_ConnectionFailed;
            }
        }

        public string Startup_AnotherInstanceRunning
        {
            get
            {
                return Resources.Startup_AnotherInstanceRunning;
            }
        }

        public string Startup_ExportServiceIsRunning
        {
            get
            {
                return Resources.Startup_ExportServiceIsRunning;
            }
        }
    }
}
