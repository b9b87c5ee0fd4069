/*
 * Runs inside an OCR host process as a remotable object that wraps one OCR engine for a caller in
 * another process. LoadEngine obtains the engine through OCREngineLoader and subscribes to its
 * progress and completion events. The settings properties and the DoOCR and DoZonalOCR methods
 * then forward to that engine. Async runs return at once, and the caller polls Complete, Error,
 * Cancelled and Percentage, which the event handlers update after ResetStatus clears them at the
 * start of each run. Engine exceptions are rethrown as a plain Exception whose message carries the
 * OCR process error prefix, and DisposeEngine detaches and releases the engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using Galtarix.VRS.UI.Common.IOCR;

namespace Galtarix.VRS.UI.Common.OCR.RemoteProcess
{
    /// <summary>
    /// Derives from MarshalByRefObject, so calls through a remoting proxy run in this host process
    /// rather than on a copy in the caller.
    /// </summary>
    public class RemoteTask : MarshalByRefObject
    {
        /// <summary>
        /// Engine and status are static, so every RemoteTask instance in the host shares them and
        /// one run's status is visible to any later call.
        /// </summary>
        private static IOCREngine m_oEngine = null;
        
        private static bool m_Status_Complete = false;
        /// <summary>
        /// Set only by the completion handler, with the engine's message prefixed.
        /// </summary>
        private static Exception m_Status_Error = null;
        private static bool m_Status_Cancelled = false;
        private static string m_Status_ProgressMessage = string.Empty;
        private static int m_Status_Percentage = 0;
        /// <summary>
        /// Bitmap of the running zonal async job, held so it stays alive until the completion
        /// handler disposes it.
        /// </summary>
        private static Bitmap m_oAsyncBitmap = null;

        private static string m_strErr_Prefix = OCRMessages.OCR_PROCESS_ERROR_PREFIX;

        public OCRCapabilities Capabilities
        {
            get
            {
                // When no engine is loaded, the getters return defaults (null, false or
                // PrintTypeEnum.Module) and the setters do nothing.
                try
                {
                    if (m_oEngine != null)
                        return m_oEngine.Capabilities;
                    else
                        return null;
                }
                catch (Exception ex)
                {
                    // Only the message is carried over; the original exception type and inner
                    // exception are not kept in the new Exception.
                    throw new Exception(m_strErr_Prefix + ex.Message);
                }
            }
        }

        public bool FastMode
        {
            get
            {
                try
                {
                    if (m_oEngine != null)
                        return m_oEngine.Settings.FastMode;
                    else
                        return false;
                }
                catch (Exception ex)
                {
                    throw new Exception(m_strErr_Prefix + ex.Message);
                }
            }
            set
            {
                try
                {
                    if (m_oEngine != null)
                        m_oEngine.Settings.FastMode = value;
                }
                catch (Exception ex)
                {
                    throw new Exception(m_strErr_Prefix + ex.Message);
                }
            }
        }

        public List<OCRLanguage> Languages
        {
            get
            {
                try
                {
                    if (m_oEngine != null)
                        return m_oEngine.Settings.Languages;
                    else
                        return null;
                }
                catch (Exception ex)
                {
                    throw new Exception(m_strErr_Prefix + ex.Message);
                }
            }
            set
            {
                try
                {
                    if (m_oEngine != null)
                    {
                        m_oEngine.Settings.Languages = value;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(m_strErr_Prefix + ex.Message);
                }
            }
        }

        public bool ImageOverText
        {
            get
            {
                try
                {
                    if (m_oEngine != null)
                        return m_oEngine.Settings.ImageOverText;
                    else
                        return false;
                }
                catch (Exception ex)
                {
                    throw new Exception(m_strErr_Prefix + ex.Message);
                }
            }
            set
            {
                try
                {
                    if (m_oEngine != null)
                    {
                        m_oEngine.Settings.ImageOverText = value;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(m_strErr_Prefix + ex.Message);
                }
            }
        }

        public PrintTypeEnum PrintType
        {
            get
            {
                try
                {
                    if (m_oEngine != null)
                        return m_oEngine.Settings.PrintType;
                    else
                        return PrintTypeEnum.Module;
                }
                catch (Exception ex)
                {
                    throw new Exception(m_strErr_Prefix + ex.Message);
                }
            }
            set
            {
                try
                {
                    if (m_oEngine != null)
                    {
                        m_oEngine.Settings.PrintType = value;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(m_strErr_Prefix + ex.Message);
                }
            }
        }

        public FileExportFormatType Format
        {
            set
            {
                try
                {
                    if (m_oEngine != null)
                    {
                        m_oEngine.Format = value;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(m_strErr_Prefix + ex.Message);
                }
            }
        }

        /// <summary>
        /// Becomes true only in Engine_AsyncOperationCompleted, so callers of the async methods
        /// poll it to learn that the run has ended.
        /// </summary>
        public bool Complete
        {
            get
            {
                return m_Status_Complete;
            }
        }

        public Exception Error
        {
            get
            {
                return m_Status_Error;
            }
        }

        public bool Cancelled
        {
            get
            {
                return m_Status_Cancelled;
            }
        }

        /// <summary>
        /// Only ResetStatus writes this field in this class, setting it to empty.
        /// </summary>
        public string ProgressMessage
        {
            get
            {
                return m_Status_ProgressMessage;
            }
        }

        public int Percentage
        {
            get
            {
                return m_Status_Percentage;
            }
        }

        /// <summary>
        /// Does no work; a call through a proxy throws if the host is not yet listening, which
        /// RemoteProcess.GetRemoteTask uses as a readiness probe.
        /// </summary>
        public void Ping()
        {
        }

        public void LoadEngine(EngineConfig config)
        {
            try
            {
                // Uses the loader inside this host process, so plugin probing happens here and not
                // in the caller; the loader throws when no plugin was accepted.
                m_oEngine = OCREngineLoader.GetInstance().GetOCREngine();
                if (m_oEngine != null)
                {
                    // These handlers feed the static status fields that the caller polls.
                    m_oEngine.ProgressChanged += new EventHandler<Galtarix.VRS.UI.Common.IOCR.OCREventArgs.ProgressChangedEventArgs>(Engine_ProgressChanged);
                    m_oEngine.AsyncOperationCompleted += new EventHandler<Galtarix.VRS.UI.Common.IOCR.OCREventArgs.AsyncOperCompletedEventArgs>(Engine_AsyncOperationCompleted);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(m_strErr_Prefix + ex.Message);
            }
        }

        public void DoOCRAsync(ArrayList arrInputFiles, string strOutFile)
        {
            try
            {
                if (m_oEngine != null)
                {
                    // Status is cleared before the run starts, so values from an earlier run are
                    // not read as this run's result.
                    ResetStatus();
                    m_oEngine.ImageFiles = arrInputFiles;
                    // Returns before processing ends; completion, cancellation and errors arrive
                    // through the event handlers.
                    m_oEngine.ProcessAndExportPagesAsync(strOutFile, true);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(m_strErr_Prefix + ex.Message);
            }
        }

        public void DoOCR(ArrayList arrInputFiles, string strOutFile)
        {
            try
            {
                if (m_oEngine != null)
                {
                    ResetStatus();
                    m_oEngine.ImageFiles = arrInputFiles;
                    m_oEngine.ProcessAndExportPages(strOutFile, true);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(m_strErr_Prefix + ex.Message);
            }
        }

        /// <summary>
        /// The bitmap is kept until the engine raises AsyncOperationCompleted and is disposed
        /// there. If the bytes cannot be decoded, null is passed to the engine.
        /// </summary>
        public void DoZonalOCRAsync(byte[] bytes, System.Drawing.Rectangle[] zones, bool clip)
        {
            try
            {
                if (m_oEngine != null)
                {
                    ResetStatus();
                    Bitmap bitmapOriginal = BmpFromBytes(bytes);
                    // The engine keeps using the bitmap after this method returns, so it cannot be
                    // disposed here; Engine_AsyncOperationCompleted does that.
                    m_oAsyncBitmap = bitmapOriginal;
                    m_oEngine.ProcessOCRZoneAsync(bitmapOriginal, zones, clip);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(m_strErr_Prefix + ex.Message);
            }
        }

        public OCRResultValues DoZonalOCR(byte[] bytes, System.Drawing.Rectangle[] zones, bool clip)
        {
            try
            {
                if (m_oEngine != null)
                {
                    ResetStatus();
                    // The synchronous call finishes with the bitmap before returning, so the using
                    // block can dispose it right away.
                    using (Bitmap bitmapOriginal = BmpFromBytes(bytes))
                    {
                        OCRResultValues oOutput = m_oEngine.ProcessOCRZone(bitmapOriginal, zones, clip);
                        return oOutput;
                    }
                }
                // Without a loaded engine, the caller gets null rather than a result.
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(m_strErr_Prefix + ex.Message);
            }
        }

        public void CancelAsync()
        {
            try
            {
                if (m_oEngine != null)
                {
                    // The outcome shows up later as Cancelled, once the engine raises its
                    // completion event.
                    m_oEngine.Cancel();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(m_strErr_Prefix + ex.Message);
            }
        }
        
        public void DisposeEngine()
        {
            try
            {
                if (m_oEngine != null)
                {
                    // A new delegate for the same method on this instance compares equal, so this
                    // removes the handler added in LoadEngine.
                    m_oEngine.ProgressChanged -= new EventHandler<Galtarix.VRS.UI.Common.IOCR.OCREventArgs.ProgressChangedEventArgs>(Engine_ProgressChanged);
                    m_oEngine.AsyncOperationCompleted -= new EventHandler<Galtarix.VRS.UI.Common.IOCR.OCREventArgs.AsyncOperCompletedEventArgs>(Engine_AsyncOperationCompleted);

                    m_oEngine.Dispose();
                }
                // Cleared even when no engine was loaded, so later calls fall into the no-engine
                // branches.
                m_oEngine = null;
            }
            catch (Exception ex)
            {
                throw new Exception(m_strErr_Prefix + ex.Message);
            }
        }

        private void ResetStatus()
        {
            m_Status_Complete = false;
            m_Status_Error = null;
            m_Status_Cancelled = false;
            m_Status_ProgressMessage = string.Empty;
            m_Status_Percentage = 0;
        }

        private void Engine_ProgressChanged(object sender, Galtarix.VRS.UI.Common.IOCR.OCREventArgs.ProgressChangedEventArgs e)
        {
            m_Status_Percentage = (int)e.Percentage;
        }

        private void Engine_AsyncOperationCompleted(object sender, Galtarix.VRS.UI.Common.IOCR.OCREventArgs.AsyncOperCompletedEventArgs e)
        {
            m_Status_Cancelled = e.Cancelled;
            if (e.Exception != null)
                m_Status_Error = new Exception(m_strErr_Prefix + e.Exception.Message);
            // The field is cleared before disposing, so a later completion finds null and does not
            // dispose the same bitmap again.
            Bitmap oAsyncBitmap = m_oAsyncBitmap;
            m_oAsyncBitmap = null;
            if (oAsyncBitmap != null)
                oAsyncBitmap.Dispose();
            // Set last, after Cancelled, Error and the bitmap cleanup, so those are already
            // written when Complete turns true.
            m_Status_Complete = true;
        }

        /// <summary>
        /// Returns null when the bytes cannot be decoded or do not yield a Bitmap, so the zonal
        /// methods pass null to the engine instead of failing here.
        /// </summary>
        private System.Drawing.Bitmap BmpFromBytes(byte[] bytes)
        {
            try
            {
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes))
                {
                    ms.Read(bytes, 0, bytes.Length);
                    ms.Position = 0;
                    System.Drawing.Bitmap bmp = System.Drawing.Image.FromStream(ms) as System.Drawing.Bitmap;
                    return bmp;
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
