/*
 * Process-wide singleton that hands out one shared FROCREngine and controls its configuration and
 * disposal. GetInstance creates the factory lazily, and GetFREngine returns the cached engine,
 * creating a new one when none exists or the cached one is disposed. Configuration is stored on a
 * static FROCREngine property, so it applies to all engines rather than to one instance.
 */
namespace Galtarix.VRS.UI.Common.OCR
{
    using System.Runtime.CompilerServices;
    using Galtarix.VRS.UI.Common.OCR.FR;
    using Galtarix.VRS.UI.Common.OCR.Exceptions;

    /// <summary>
    /// OCREngine factory class.
    /// </summary>
    public class OCREngineFactory
    {
        private static OCREngineFactory m_instance = null;

        private FROCREngine m_oFREngine = null;

        protected OCREngineFactory()
        {
        }

        /// <summary>
        /// Returns the FineReader Engine 9.0
        /// </summary>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public IOCREngine GetFREngine()
        {
            // A disposed engine is replaced rather than returned, so after DisposeFREngine9 or an
            // outside Dispose the next call yields a live engine.
            if ((m_oFREngine == null) || ((m_oFREngine != null) && (m_oFREngine.Disposed)))
                m_oFREngine = new FROCREngine();

            return m_oFREngine;
        }

        public void SetFREngineConfig(FREngineConfig config)
        {
            FROCREngine.EngineConfig = config;
        }

        public bool UseRemoteProcess()
        {
            // With no config set, remote processing is the default.
            if (FROCREngine.EngineConfig == null)
                return true;
            return FROCREngine.EngineConfig.UseRemoteProcess;
        }

        public void DisposeFREngine9()
        {
            if (m_oFREngine == null)
            {
                return;
            }
            if (!m_oFREngine.Disposed)
            {
                m_oFREngine.Dispose();
            }
            m_oFREngine = null;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public static OCREngineFactory GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new OCREngineFactory();
            }
            return m_instance;
        }
    }
}
