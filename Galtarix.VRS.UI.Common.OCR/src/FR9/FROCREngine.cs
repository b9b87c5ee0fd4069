using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;

using Galtarix.VRS.UI.Common.OCR;
using Galtarix.VRS.UI.Common.OCR.Helpers;
using Galtarix.VRS.UI.Common.OCR.Exceptions;
using Galtarix.VRS.UI.Common.OCR.OCREventArgs;
using Galtarix.VRS.UI.Common.OCR.Properties;

namespace Galtarix.VRS.UI.Common.OCR.FR9
{
    /// <summary>
    /// ABBYY FR OCR engine implementation.
    /// </summary>
    internal partial class FROCREngine : Galtarix.VRS.UI.Common.OCR.IOCREngine, IDisposable
    {
        //OCR engine and capabilities.
        private FREngine.IEngine m_oEngine;
        private OCRCapabilities m_oCapabilities;
        //Image files.
        private ArrayList m_oImageFiles = new ArrayList();
        //Document being processed.
        private FREngine.FRDocument m_oDoc;
        //The DLL handle.
        private IntPtr m_hLibrary = IntPtr.Zero;
        //Object used to track and report progress.
        private ProgressTracker m_oProgTracker = new ProgressTracker(0,100);
        /// <summary>
        /// Set and cleared only inside the _DoWork routines, and read by CheckEngineBusy on the
        /// calling thread.
        /// </summary>
        private bool m_bEngineBusy = false;
        private bool m_bRequestCancel = false;
        /// <summary>
        /// When true, ProcessAndExportPages runs the single Process call. When false, it runs
        /// analyze, recognize and synthesize one after another.
        /// </summary>
        private bool m_bMultiProcessing = true;
        //The number of pages.
        private int m_oPageCount = 0;
        private bool m_bDisposed = false;
        //The file export type.
        private FileExportFormatType m_oFileExpType = FileExportFormatType.UNSPECIFIED;
        //Multi files export.
        private bool m_bMultiFilesExport = false;

        /// <summary>
        /// Also holds Settings, so it must exist before Settings is read.
        /// </summary>
        private GenericParamsCreator m_oParamsCreator;
        private List<string> m_oExportedFiles = new List<string>();
        private EventHandler<PercentageProcessedEventArgs> m_PercentageProcessedHandler;
        private EventHandler<AsyncOperCompletedEventArgs> m_AsyncOperCompletedHandler;
        
        #region public declarations

        /// <summary>
        /// Frees the GDI bitmap handle created by Bitmap.GetHbitmap.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
        //The engine config.
        public static FREngineConfig EngineConfig;
        // For OCR library Enginge Initialzation interface
        private delegate int GetEngineObject(
            [MarshalAs(UnmanagedType.LPWStr)] string devSN,
			[MarshalAs(UnmanagedType.LPWStr)] string reserved1,
			[MarshalAs(UnmanagedType.LPWStr)] string reserved2,
            ref FREngine.IEngine engine);

        // For Deinitialize Engine interface (Only release OCR Library, but managed .net dll)
        private delegate int DeinitializeEngine();
		
        #endregion public declarations
        private event EventHandler<PercentageProcessedEventArgs> m_PercentageProcessed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_PercentageProcessedHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_PercentageProcessedHandler -= value;
            }
        }
        /// <summary>
        /// Fed by m_oProgTracker reports made on the thread doing the work. Reports that arrive
        /// after Dispose are dropped.
        /// </summary>
        public event EventHandler<PercentageProcessedEventArgs> PercentageProcessed
        {
            add
            {
                this.m_PercentageProcessedHandler += value;
            }
            remove
            {
                this.m_PercentageProcessedHandler -= value;
            }
        }
        
        private void OnPercentageProcessed(object sender, PercentageProcessedEventArgs args)
        {
            if (m_PercentageProcessedHandler != null)
            {
                m_PercentageProcessedHandler(sender, args);
            }
        }

        private event EventHandler<AsyncOperCompletedEventArgs> m_AsyncOperCompleted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_AsyncOperCompletedHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_AsyncOperCompletedHandler -= value;
            }
        }
        /// <summary>
        /// Raised once per asynchronous call, on a thread-pool thread rather than on the caller's
        /// thread.
        /// </summary>
        public event EventHandler<AsyncOperCompletedEventArgs> AsyncOperationCompleted
        {
            add
            {
                this.m_AsyncOperCompletedHandler += value;
            }
            remove
            {
                this.m_AsyncOperCompletedHandler -= value;
            }
        }

        private void OnAsyncOperCompleted(object sender, AsyncOperCompletedEventArgs args)
        {
            if (m_AsyncOperCompletedHandler != null)
            {
                m_AsyncOperCompletedHandler(sender, args);
            }
        }

        #region IOCREngine Members
        #region public properties
        /// <summary>
        /// Gets the OCR capabilities.
        /// </summary>
        public OCRCapabilities Capabilities
        {
            get
            {
                return m_oCapabilities;
            }
        }

        /// <summary>
        /// Gets / Sets the images to be processed.
        /// </summary>
        public ArrayList ImageFiles
        {
            get
            {
                return m_oImageFiles;
            }
            set
            {
                m_oImageFiles = value;
            }
        }

        /// <summary>
        /// Gets or Sets the file export type.
        /// </summary>
        public FileExportFormatType Format
        {
			get
			{
				return m_oFileExpType;
			}
			set
			{
                m_oFileExpType = value;
				// Create the parameters' creator.
                DocumentProperties oDocProp = (DocumentProperties)this.Settings.Clone();
                // The settings are cloned from the current creator before it is replaced, so the
                // new creator for the chosen format keeps them.
                m_oParamsCreator = ParamsCreatorFactory.GetParamsCreator(m_oFileExpType);
                m_oParamsCreator.Settings = oDocProp;
			}
        }

        /// <summary>
        /// Gets / Sets the document settings.
        /// </summary>
        public DocumentProperties Settings
        {
            get
            {
                // Settings lives on the parameter creator, which is why the constructor creates
                // one before anything reads Settings.
                return m_oParamsCreator.Settings;
            }
            set
            {
                m_oParamsCreator.Settings = value;
            }
        }

        /// <summary>
        /// Gets whether a cancellation operation is pending.
        /// </summary>
        public bool CancellationPending
        {
            get
            {
                return m_bRequestCancel;
            }
        }

		/// <summary>
		/// Gets whether the object is disposed.
		/// </summary>
		public bool Disposed
		{
			get
			{
				return m_bDisposed;
			}
		}

        /// <summary>
        /// Gets / Sets wheter all the pages are exported 
        /// on the same file or each page in a different file.
        /// </summary>
        public bool ExportToMultiFiles
        {
            get
            {
                return m_bMultiFilesExport;
            }
            set
            {
                m_bMultiFilesExport = value;
            }
        }

        /// <summary>
        /// Returns the files an operation expored to. 
        /// When exporting to single file there should be zero or one files only. 
        /// When exporting to multi page files it can contain more than one file.
        /// </summary>
        public List<string> ExportedFiles
        {
            get
            {
                return m_oExportedFiles;
            }
        }

        /// <summary>
        /// Determins whether the loading, analysis, 
        /// recognition and synchronization occure on a 
        /// document level or a page level. 
        /// </summary>
        /// <remarks>
        /// This affects preformance and speed.
        /// </remarks>
        public bool MultiProcessing
        {
            get
            {
                return m_bMultiProcessing;
            }
            set
            {
                m_bMultiProcessing = value;
            }
        }
        
        #endregion public properties

        #region public methods
        /// <summary>
        /// The constructor method of the class.
        /// </summary>
		public FROCREngine()
		{
			// Emit the settings.
			m_oParamsCreator = ParamsCreatorFactory.GetParamsCreator(Format);
            // Start the engine thread.
            EngineWorkerThread.GetInstance().Start();
			// Construct the engine object in a thread safe manner.
            NoParamDelegate oConstructor = new NoParamDelegate(Construction_ThreadSafe);
            // Construction is handed to the engine worker thread, started just above, so the
            // engine is loaded on the same path that later calls use. On failure, Dispose runs
            // destruction before the error is rethrown.
            MethodInvokeResult oResult = CallSync(oConstructor);
            if (oResult.Error != null)
            {
                Dispose();
                throw oResult.Error;
            }
            // Progress is forwarded only once construction has succeeded.
            m_oProgTracker.PercentageProcessed += new EventHandler<PercentageProcessedEventArgs>(m_oProgTracker_PercentageProcessed);
		}

        /// <summary>
        /// Releases the resources held by the object.
        /// </summary>
        public void Dispose()
        {
			// Don't dispose twice.
			if(!Disposed)
			{
				// Destruct the engine object in a thread safe manner.
				NoParamDelegate oDestructor = new NoParamDelegate(Destruction_ThreadSafe);
                // If destruction fails, the error is thrown before the worker thread is stopped
                // and before the disposed flag is set, so a later Dispose runs destruction again.
                MethodInvokeResult oResult = CallSync(oDestructor);
                if (oResult.Error != null)
                {
                    throw oResult.Error;
                }
                // Stop the engine thread.
                EngineWorkerThread.GetInstance().Stop();
				// Set the disposed flag.
				m_bDisposed = true;
			}
        }

        /// <summary>
        /// Releases the resources when the object is finalized.
        /// </summary>
        ~FROCREngine()
        {
            try
            {
                Dispose();
            }
            catch
            {
                // Errors cannot be reported during finalization.
            }
        }

		/// <summary>
		/// Cancels the current operation.
		/// </summary>
		public void Cancel()
		{
            // Only sets a flag that the work routines poll between steps. Every operation clears
            // it when it starts, so a Cancel made while nothing runs has no effect on the next
            // one.
            m_bRequestCancel = true;
		}

		/// <summary>
		/// Activates an image import (no analysis/recognition).
		/// This operation is synchronous and will block until it is completed.
		/// </summary>
		public void LoadImages()
		{
			// Check whether the engine is busy.
			CheckEngineBusy();

            // Clear request cancel flag.
            m_bRequestCancel = false;

            // Reset the progress tracker.
            m_oProgTracker.Reset(0, GetLoadImagesMaxPercentage());
			
			// Construct the delegate.
			NoParamDelegate oDlg = new NoParamDelegate(LoadImages_ThreadSafe);
			
            //Call the thread operation safe
            MethodInvokeResult oResult = CallSync(oDlg);
            if (oResult.Error != null)
            {
                throw oResult.Error;
            }
		}

        /// <summary>
        /// Activates an image import (no analysis/recognition).
        /// This operation is asynchronous and will not block until it is completed.
        /// </summary>
        public void LoadImagesAsync()
        {
            // Check whether the engine is busy.
            CheckEngineBusy();

            // Clear request cancel flag.
            m_bRequestCancel = false;

            // Reset the progress tracker.
            m_oProgTracker.Reset(0, GetLoadImagesMaxPercentage());

            // Construct the delegate.
            NoParamDelegate oDlg = new NoParamDelegate(LoadImages_ThreadSafe);
            
            //Call the thread operation safe
            CallAsync(oDlg);
        }

        /// <summary>
        /// Activates document analysis (blocks recognition)
        /// </summary>
        /// <remarks>
		/// This operation is synchronous and will block until it is completed.
        /// </remarks>
        public void AnalyzePages()
        {
            // Check whether the engine is busy.
            CheckEngineBusy();

            // Clear request cancel flag.
            m_bRequestCancel = false;

            // Reset the progress tracker.
            m_oProgTracker.Reset(0, GetAnalyzePagesMaxPercentage());
            
            // Construct the delegate.
            NoParamDelegate oDlg = new NoParamDelegate(AnalyzePages_ThreadSafe);
			
			//Call the thread operation safe
            MethodInvokeResult oResult = CallSync(oDlg);
            if (oResult.Error != null)
            {
                throw oResult.Error;
            }
        }

        /// <summary>
        /// Activates document analysis (blocks recognition)
        /// </summary>
        /// <remarks>
        /// This operation is asynchronous and will not block until it is completed.
        /// </remarks>
        public void AnalyzePagesAsync()
        {
            // Check whether the engine is busy.
            CheckEngineBusy();

            // Clear request cancel flag.
            m_bRequestCancel = false;

            // Reset the progress tracker.
            m_oProgTracker.Reset(0, GetAnalyzePagesMaxPercentage());

            // Construct the delegate.
            NoParamDelegate oDlg = new NoParamDelegate(AnalyzePages_ThreadSafe);

            //Call the thread operation safe
            CallAsync(oDlg);
        }
        
        /// <summary>
        /// Activates document analysis for all blocks.
        /// Activates text recognition for all text zones.
        /// </summary>
        /// <remarks>
		/// This operation is synchronous and will block until it is completed.
        /// </remarks>
        public void RecognizePages()
        {
            // Check whether the engine is busy.
            CheckEngineBusy();

            // Clear request cancel flag.
            m_bRequestCancel = false;

            // Reset the progress tracker.
            m_oProgTracker.Reset(0, GetRecognizePagesMaxPercentage());

            // Construct the delegate.
            NoParamDelegate oDlg = new NoParamDelegate(RecognizePages_ThreadSafe);

            //Call the thread operation safe
            MethodInvokeResult oResult = CallSync(oDlg);
            if (oResult.Error != null)
            {
                throw oResult.Error;
            }
        }

        /// <summary>
        /// Activates document analysis for all blocks.
        /// Activates text recognition for all text zones.
        /// </summary>
        /// <remarks>
        /// This operation is asynchronous and will not block until it is completed.
        /// </remarks>
        public void RecognizePagesAsync()
        {
            // Check whether the engine is busy.
            CheckEngineBusy();

            // Clear request cancel flag.
            m_bRequestCancel = false;

            // Reset the progress tracker.
            m_oProgTracker.Reset(0, GetRecognizePagesMaxPercentage());

            // Construct the delegate.
            NoParamDelegate oDlg = new NoParamDelegate(RecognizePages_ThreadSafe);

            //Call the thread operation safe
            CallAsync(oDlg);
        }

        /// <summary>
        /// Synthesizes the document.
        /// </summary>
        /// <remarks>
		/// This operation is synchronous and will block until it is completed.
        /// </remarks>
        public void Synthesize()
        {
            // Check whether the engine is busy.
            CheckEngineBusy();

            // Clear request cancel flag.
            m_bRequestCancel = false;

            // Reset the progress tracker.
            m_oProgTracker.Reset(0, GetSynthesizeMaxPercentage());

            // Construct the delegate.
            NoParamDelegate oDlg = new NoParamDelegate(Synthesize_ThreadSafe);

            //Call the thread operation safe
            MethodInvokeResult oResult = CallSync(oDlg);
            if (oResult.Error != null)
            {
                throw oResult.Error;
            }
        }

        /// <summary>
        /// Synthesizes the document.
        /// </summary>
        /// <remarks>
        /// This operation is asynchronous and will not block until it is completed.
        /// </remarks>
        public void SynthesizeAsync()
        {
            // Check whether the engine is busy.
            CheckEngineBusy();

            // Clear request cancel flag.
            m_bRequestCancel = false;

            // Reset the progress tracker.
            m_oProgTracker.Reset(0, GetSynthesizeMaxPercentage());

            // Construct the delegate.
            NoParamDelegate oDlg = new NoParamDelegate(Synthesize_ThreadSafe);

            //Call the thread operation safe
            CallAsync(oDlg);
        }
        
        /// <summary>
        /// Exports the document to the specified file.
        /// </summary>
        /// <remarks>
		/// This operation is synchronous and will block until it is completed.
        /// </remarks>
        /// <param name="fileName">The file to export to.</param>
        public void ExportPages(string fileName)
        {
          // Check whether the engine is busy.
          CheckEngineBusy();

          // Clear request cancel flag.
          m_bRequestCancel = false;

		  // Reset the progress tracker.
		  m_oProgTracker.Reset(0, GetExportPagesMaxPercentage(ExportToMultiFiles));

          // Construct the delegate.
          ExportPagesDelegate oDlg = new ExportPagesDelegate(ExportPages_ThreadSafe);

          //Call the thread operation safe
          MethodInvokeResult oResult = CallSync(oDlg, fileName);
          if (oResult.Error != null)
          {
              throw oResult.Error;
          }
        }

        /// <summary>
        /// Exports the document to the specified file.
        /// </summary>
        /// <remarks>
        /// This operation is asynchronous and will not block until it is completed.
        /// </remarks>
        /// <param name="fileName">The file to export to.</param>
        public void ExportPagesAsync(string fileName)
        {
            // Check whether the engine is busy.
            CheckEngineBusy();

            // Clear request cancel flag.
            m_bRequestCancel = false;

            // Reset the progress tracker.
            m_oProgTracker.Reset(0, GetExportPagesMaxPercentage(ExportToMultiFiles));

            // Construct the delegate.
            ExportPagesDelegate oDlg = new ExportPagesDelegate(ExportPages_ThreadSafe);

            //Call the thread operation safe
            CallAsync(oDlg, fileName);
        }
        
        /// <summary>
        /// Performs the entire OCR process.
		/// This operation is synchronous and will block until it is completed.
        /// </summary>
        /// <param name="fileName">The file to export to.</param>
        /// <param name="bLoadImages">
        /// Indicates whether we should load the imagese or not, true is yes.
        /// </param>
        public void ProcessAndExportPages(string fileName, bool bLoadImages)
        {
          // Check whether the engine is busy.
          CheckEngineBusy();

          // Clear request cancel flag.
          m_bRequestCancel = false;

          // Construct the delegate.
          ProcessAndExportPagesDelegate oDlg = new ProcessAndExportPagesDelegate(ProcessAndExportPages_DoWork);

          //Call the thread operation safe
          MethodInvokeResult oResult = CallSync(oDlg, fileName, bLoadImages);
          if (oResult.Error != null)
          {
              throw oResult.Error;
          }
        }

        /// <summary>
        /// Performs the entire OCR process.
        /// This operation is asynchronous and will not block until it is completed.
        /// </summary>
        /// <param name="fileName">The file to export to.</param>
        /// <param name="bLoadImages">
        /// Indicates whether we should load the imagese or not, true is yes.
        /// </param>
        public void ProcessAndExportPagesAsync(string fileName, bool bLoadImages)
        {
            // Check whether the engine is busy.
            CheckEngineBusy();

            // Clear request cancel flag.
            m_bRequestCancel = false;

            // Construct the delegate.
            ProcessAndExportPagesDelegate oDlg = new ProcessAndExportPagesDelegate(ProcessAndExportPages_DoWork);

            //Call the thread operation safe
            CallAsync(oDlg, fileName, bLoadImages);
        }

        /// <summary>
        /// Performs the entire OCR process.
		/// This operation is synchronous and will block until it is completed.
        /// Takes in account the options objects set through the interface.
		/// Must have at lest one Add image call
        /// </summary>
        public void ProcessDoc()
        {
            // Check whether the engine is busy.
            CheckEngineBusy();

            // Clear request cancel flag.
            m_bRequestCancel = false;

            // Reset the progress tracker.
            m_oProgTracker.Reset(0, GetProcessDocMaxPercentage());

            // Construct the delegate.
            NoParamDelegate oDlg = new NoParamDelegate(ProcessDoc_ThreadSafe);

            //Call the thread operation safe
            MethodInvokeResult oResult = CallSync(oDlg);
            if (oResult.Error != null)
            {
                throw oResult.Error;
            }
		}

        /// <summary>
        /// Performs the entire OCR process.
        /// This operation is asynchronous and will not block until it is completed.
        /// Takes in account the options objects set through the interface.
        /// Must have at lest one Add image call
        /// </summary>
        public void ProcessDocAsync()
        {
            // Check whether the engine is busy.
            CheckEngineBusy();

            // Clear request cancel flag.
            m_bRequestCancel = false;

            // Reset the progress tracker.
            m_oProgTracker.Reset(0, GetProcessDocMaxPercentage());

            // Construct the delegate.
            NoParamDelegate oDlg = new NoParamDelegate(ProcessDoc_ThreadSafe);

            //Call the thread operation safe
            CallAsync(oDlg);
        }

        /// <summary>
        /// Performs the entire OCR process on an OCR Zone.
        /// This operation is synchronous and will block until it is completed.
        /// </summary>
        /// <param name="bmp">The image bitmap</param>
        /// <param name="zones">The list of zones the client interested in</param>
        /// <param name="clip">
        /// Indicates whether we should set each possible value 
        /// to a seperate recognizer param object or not
        /// </param>
        public OCRResultValues ProcessOCRZone(Bitmap bmp, Rectangle[] zones, bool clip)
        {
            return this.ProcessOCRZone(bmp, null, zones, clip);
        }

        /// <summary>
        /// Performs the entire OCR process on an OCR Zone.
        /// This operation is asynchronous and will not block until it is completed.
        /// </summary>
        /// <param name="bmp">The image bitmap</param>
        /// <param name="zones">The list of zones the client interested in</param>
        /// <param name="clip">
        /// Indicates whether we should set each possible value 
        /// to a seperate recognizer param object or not
        /// </param>
        public void ProcessOCRZoneAsync(Bitmap bmp, Rectangle[] zones, bool clip)
        {
            this.ProcessOCRZoneAsync(bmp, null, zones, clip);
        }

        /// <summary>
        /// Performs the entire OCR process on an OCR Zone.
        /// This operation is synchronous and will block until it is completed.
        /// </summary>
        /// <param name="fileName">The image file</param>
        /// <param name="zones">The list of zones the client interested in</param>
        /// <param name="clip">
        /// Indicates whether we should set each possible value 
        /// to a seperate recognizer param object or not
        /// </param>
        public OCRResultValues ProcessOCRZone(string fileName, Rectangle[] zones, bool clip)
        {
            return this.ProcessOCRZone(null, fileName, zones, clip);
        }

        /// <summary>
        /// Performs the entire OCR process on an OCR Zone.
        /// This operation is asynchronous and will not block until it is completed.
        /// </summary>
        /// <param name="fileName">The image file</param>
        /// <param name="zones">The list of zones the client interested in</param>
        /// <param name="clip">
        /// Indicates whether we should set each possible value 
        /// to a seperate recognizer param object or not
        /// </param>
        public void ProcessOCRZoneAsync(string fileName, Rectangle[] zones, bool clip)
        {
            this.ProcessOCRZoneAsync(null, fileName, zones, clip);
        }

        #endregion public methods
        #endregion

        #region private methods
        /// <summary>
        /// Performs the entire OCR process on an OCR Zone.
        /// This operation is synchronous and will block until it is completed.
        /// </summary>
        /// <param name="bmp">The image bitmap</param>
        /// <param name="fileName">The image file</param>
        /// <param name="zones">The list of zones the client interested in</param>
        /// <param name="clip">
        /// Indicates whether we should set each possible value 
        /// to a seperate recognizer param object or not
        /// </param>
        private OCRResultValues ProcessOCRZone(Bitmap bmp, string fileName, Rectangle[] zones, bool clip)
        {
            // Check whether the engine is busy.
            CheckEngineBusy();

            // Clear request cancel flag.
            m_bRequestCancel = false;

            // Construct the delegate.
            ProcessOCRZoneDelegate oDlg = new ProcessOCRZoneDelegate(ProcessOCRZone_ThreadSafe);

            //Call the thread operation safe
            MethodInvokeResult oResult = CallSync(oDlg, bmp, fileName, zones, clip);
            if (oResult.Error != null)
            {
                throw oResult.Error;
            }
            return (OCRResultValues)oResult.ResultObject;
        }

        /// <summary>
        /// Performs the entire OCR process on an OCR Zone.
        /// This operation is asynchronous and will not block until it is completed.
        /// </summary>
        /// <param name="bmp">The image bitmap</param>
        /// <param name="fileName">The image file</param>
        /// <param name="zones">The list of zones the client interested in</param>
        /// <param name="clip">
        /// Indicates whether we should set each possible value 
        /// to a seperate recognizer param object or not
        /// </param>
        private void ProcessOCRZoneAsync(Bitmap bmp, string fileName, Rectangle[] zones, bool clip)
        {
            // Check whether the engine is busy.
            CheckEngineBusy();

            // Clear request cancel flag.
            m_bRequestCancel = false;

            // Construct the delegate.
            ProcessOCRZoneDelegate oDlg = new ProcessOCRZoneDelegate(ProcessOCRZone_ThreadSafe);
            
            //Call the thread operation safe
            CallAsync(oDlg, bmp, fileName, zones, clip);
        }

        /// <summary>
        /// A delegate's BeginInvoke, available on .NET Framework, runs the call on a thread-pool
        /// thread, which hands the work to EngineWorkerThread. The caller blocks until it finishes.
        /// Failures of the work itself come back in the result's Error.
        /// </summary>
        private MethodInvokeResult CallSync(NoParamDelegate oDlg)
        {
            IAsyncResult iresult = oDlg.BeginInvoke(null, null);
            iresult.AsyncWaitHandle.WaitOne();
            return oDlg.EndInvoke(iresult);
        }

        private MethodInvokeResult CallSync(ExportPagesDelegate oDlg, string fileName)
        {
            IAsyncResult iresult = oDlg.BeginInvoke(fileName, null, null);
            iresult.AsyncWaitHandle.WaitOne();
            return oDlg.EndInvoke(iresult);
        }

        private MethodInvokeResult CallSync(ProcessAndExportPagesDelegate oDlg, string fileName, bool bLoadImages)
        {
            IAsyncResult iresult = oDlg.BeginInvoke(fileName, bLoadImages, null, null);
            iresult.AsyncWaitHandle.WaitOne();
            return oDlg.EndInvoke(iresult);
        }

        private MethodInvokeResult CallSync(ProcessOCRZoneDelegate oDlg, Bitmap bmp, string fileName, Rectangle[] zones, bool clip)
        {
            IAsyncResult iresult = oDlg.BeginInvoke(bmp, fileName, zones, clip, null, null);
            iresult.AsyncWaitHandle.WaitOne();
            return oDlg.EndInvoke(iresult);
        }

        //---
        private void CallAsync(NoParamDelegate oDlg)
        {                                    
            // Returns at once. Completion, errors and cancellation arrive only through
            // AsyncOperationCompleted, raised from a pool thread.
            AsyncCallback oCbk = new AsyncCallback(this.NoParamDelegateCallBack);
            oDlg.BeginInvoke(oCbk, null);
        }

        private void CallAsync(ExportPagesDelegate oDlg, string fileName)
        {
            AsyncCallback oCbk = new AsyncCallback(this.ExportPagesDelegateCallBack);
            oDlg.BeginInvoke(fileName, oCbk, null);
        }

        private void CallAsync(ProcessAndExportPagesDelegate oDlg, string fileName, bool bLoadImages)
        {
            AsyncCallback oCbk = new AsyncCallback(this.ProcessAndExportPagesDelegateCallBack);
            oDlg.BeginInvoke(fileName, bLoadImages, oCbk, null);
        }

        private void CallAsync(ProcessOCRZoneDelegate oDlg, Bitmap bmp, string fileName, Rectangle[] zones, bool clip)
        {
            AsyncCallback oCbk = new AsyncCallback(this.ProcessOCRZoneDelegateCallBack);
            oDlg.BeginInvoke(bmp, fileName, zones, clip, oCbk, null);
        }

        //---
        private void NoParamDelegateCallBack(IAsyncResult iresult)
        {
            // EndInvoke collects the outcome of BeginInvoke. The cast to AsyncResult holds because
            // the IAsyncResult came from a delegate's BeginInvoke.
            AsyncResult oAsyncResult = (AsyncResult)iresult;
            NoParamDelegate oDlg = (NoParamDelegate)oAsyncResult.AsyncDelegate;
            MethodInvokeResult oRes = oDlg.EndInvoke(oAsyncResult);
            AsyncOperCompletedEventArgs oPCEA = new AsyncOperCompletedEventArgs(oRes.Error, oRes.Cancelled);
            this.OnAsyncOperCompleted(this, oPCEA);
        }

        private void ExportPagesDelegateCallBack(IAsyncResult iresult)
        {
            AsyncResult oAsyncResult = (AsyncResult)iresult;
            ExportPagesDelegate oDlg = (ExportPagesDelegate)oAsyncResult.AsyncDelegate;
            MethodInvokeResult oRes = oDlg.EndInvoke(oAsyncResult);
            AsyncOperCompletedEventArgs oPCEA = new AsyncOperCompletedEventArgs(oRes.Error, oRes.Cancelled);
            this.OnAsyncOperCompleted(this, oPCEA);
        }

        private void ProcessAndExportPagesDelegateCallBack(IAsyncResult iresult)
        {
            AsyncResult oAsyncResult = (AsyncResult)iresult;
            ProcessAndExportPagesDelegate oDlg = (ProcessAndExportPagesDelegate)oAsyncResult.AsyncDelegate;
            MethodInvokeResult oRes = oDlg.EndInvoke(oAsyncResult);
            AsyncOperCompletedEventArgs oPCEA = new AsyncOperCompletedEventArgs(oRes.Error, oRes.Cancelled);
            this.OnAsyncOperCompleted(this, oPCEA);
        }

        private void ProcessOCRZoneDelegateCallBack(IAsyncResult iresult)
        {
            AsyncResult oAsyncResult = (AsyncResult)iresult;
            ProcessOCRZoneDelegate oDlg = (ProcessOCRZoneDelegate)oAsyncResult.AsyncDelegate;
            MethodInvokeResult oRes = oDlg.EndInvoke(oAsyncResult);
            // Only zone recognition carries a result object in its completion arguments.
            AsyncOperCompletedEventArgs oPCEA = new AsyncOperCompletedEventArgs(oRes.Error, oRes.Cancelled, oRes.ResultObject);
            this.OnAsyncOperCompleted(this, oPCEA);
        }

        //Methods that run in a thread safe manner.
        private MethodInvokeResult Construction_ThreadSafe()
        {
            return EngineWorkerThread.GetInstance().Run(new NoParamDelegate(Contruction_DoWork));
        }

        private MethodInvokeResult Destruction_ThreadSafe()
        {
            return EngineWorkerThread.GetInstance().Run(new NoParamDelegate(Destruction_DoWork));
        }

		private MethodInvokeResult LoadImages_ThreadSafe()
        {
			return EngineWorkerThread.GetInstance().Run(new NoParamDelegate(LoadImages_DoWork));
        }

        private MethodInvokeResult AnalyzePages_ThreadSafe()
        {
			return EngineWorkerThread.GetInstance().Run(new NoParamDelegate(AnalyzePages_DoWork));
        }

        private MethodInvokeResult RecognizePages_ThreadSafe()
        {
			return EngineWorkerThread.GetInstance().Run(new NoParamDelegate(RecognizePages_DoWork));
        }

        private MethodInvokeResult Synthesize_ThreadSafe()
        {
			return EngineWorkerThread.GetInstance().Run(new NoParamDelegate(Synthesize_DoWork));
        }

        private MethodInvokeResult ExportPages_ThreadSafe(string fileName)
        {
			return EngineWorkerThread.GetInstance().Run(new ExportPagesDelegate(ExportPages_DoWork), fileName);
        }

        private MethodInvokeResult ProcessDoc_ThreadSafe()
        {
			return EngineWorkerThread.GetInstance().Run(new NoParamDelegate(ProcessDoc_DoWork));
		}

        private MethodInvokeResult ProcessOCRZone_ThreadSafe(Bitmap bmp, string fileName, Rectangle[] zones, bool clip)
        {
            return EngineWorkerThread.GetInstance().Run(new ProcessOCRZoneDelegate(ProcessOCRZone_DoWork), bmp, fileName, zones, clip);
        }

        //Methods that do the actually work on the worker thread.
        private MethodInvokeResult Contruction_DoWork()
        {
            // Modules are loaded before the document is created. Any failure comes back inside the
            // result rather than as an exception on the worker thread.
            m_bEngineBusy = true;
            MethodInvokeResult oResult = null;
            try
            {
                //Ensure the engine is loaded.
                LoadEngine();

                //Create the OCR capabilites object.
                m_oCapabilities = new FROCRCapabilities();
                ((FROCRCapabilities)m_oCapabilities).Init(m_oEngine);

				//Load required modules.
				m_oEngine.LoadModule(FREngine.FREngineModuleEnum.FREngineModule_PreProcessing);
				m_oEngine.LoadModule(FREngine.FREngineModuleEnum.FREngineModule_OCR);

                //Create a document
                CreateDocument_DoWork();
                oResult = new MethodInvokeResult(true, false, null);
            }
            catch (Exception ex)
            {
                oResult = new MethodInvokeResult(false, false, ex);
            }
            m_bEngineBusy = false;
            return oResult;
        }

        // Create Temporary directory
        private string CreateTempDir()
        {
            // A random folder name under the temp folder. If it can't be created, the temp folder
            // itself is used instead.
            string path = Path.Combine(Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            try
            {
                if (!Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);
            }
            catch
            {
                // If failed, use default temporary directory
                path = System.IO.Path.GetTempPath();
            }
            return path;
        }

        private void RemoveTempDir(string path)
        {
            try
            {
                if ((path == null) || path.Equals(""))
                    return;

                // Covers the fallback in CreateTempDir, so the shared temp folder itself is not
                // deleted. Anything else is deleted recursively, and errors are ignored.
                if (path.Equals(System.IO.Path.GetTempPath()))
                    return;

                System.IO.Directory.Delete(path, true);
            }
            catch
            {
                // Ignore all exception
            }
        }

        private MethodInvokeResult Destruction_DoWork()
        {
            m_bEngineBusy = true;
            MethodInvokeResult oResult = null;
            try
            {
				// The document is an engine object, so it is released before the engine is
				// unloaded.
				DisposeDocument_DoWork();
                UnloadEngine();
                oResult = new MethodInvokeResult(true, false, null);
            }
            catch (Exception ex)
            {
                oResult = new MethodInvokeResult(false, false, ex);
            }
            m_bEngineBusy = false;
            return oResult;
        }

        private MethodInvokeResult LoadImages_DoWork()
        {
            m_bEngineBusy = true;
            // The result starts as cancelled so that each early return on CancellationPending
            // reports cancellation without building a new result.
            MethodInvokeResult oResult = new MethodInvokeResult(false, true, null);
            FREngine.PrepareImageMode oParams = null;
            FREngine.FRPages oPages = null;
            try
            {
				// Create a document
				CreateDocument_DoWork();

                //Remove the added images.
                oPages = m_oDoc.Pages;
                // Pages are removed from the last index down, so the indexes still to be removed
                // stay valid as the collection shrinks.
                for (int i = oPages.Count-1; i >= 0; i--)
                {
                    oPages.Remove(i);
                }

                if (CancellationPending)
                    return oResult;

                //Create the PrepareImageMode.
                oParams = m_oParamsCreator.CreatePrepareImageModeParams(m_oEngine, true);
                //Add the images.
                for (int i = 0; i < ImageFiles.Count; i++)
                {
                    // Cancellation is polled before each file. A file already being added is
                    // finished first.
                    if (CancellationPending)
                        return oResult;

                    //Set the progress message.
					m_oProgTracker.CurrentOperationDescription = string.Format(Properties.Resources.LOADING_IMAGE_MSG, i+1, ImageFiles.Count);
                    // Each file takes one 100-wide slot of the range set by
                    // GetLoadImagesMaxPercentage. It is reported at 0 before the add and at 100
                    // after.
                    m_oProgTracker.CurrentOperationPercentage = 0;
                    m_oProgTracker.ReportProgress();
                    //Add one image.
                    m_oDoc.AddImageFile(ImageFiles[i].ToString(), oParams, null);
                    m_oProgTracker.CurrentOperationPercentage = 100;
                    m_oProgTracker.CurrentOperationComplete();
                    m_oProgTracker.ReportProgress();
                }

                if (CancellationPending)
                    return oResult;

                oResult = new MethodInvokeResult(true, false, null);
            }
            catch (Exception ex)
            {
                oResult = new MethodInvokeResult(false, false, ex);
            }
            finally
            {
                if(oPages!=null)
                {
                    // The page count is taken in finally, so it reflects what was loaded even
                    // after a cancel or a failure. It sizes the later analyze, recognize and
                    // export ranges.
                    m_oPageCount = oPages.Count;
                    Marshal.FinalReleaseComObject(oPages);
                }
                if (oParams != null)
                {
                    Marshal.FinalReleaseComObject(oParams);
                }

                m_bEngineBusy = false;
                // Runs after the busy flag is cleared. A pending cancel replaces any result, an
                // error included.
                oResult = FinalizeInvocationForCancellation(oResult);
            }
            return oResult;
        }

        /// <summary>
        /// Recognizes the pages one at a time so that cancellation can be checked between pages.
        /// </summary>
        private MethodInvokeResult RecognizePages_DoWork()
        {
            m_bEngineBusy = true;
            MethodInvokeResult oResult = new MethodInvokeResult(false, true, null);
            FREngine.FRPages oPages = null;
            try
            {
                oPages = m_oDoc.Pages;
                for (int i = 0; i < oPages.Count; i++)
                {
                    if (CancellationPending)
                        return oResult;
                    FREngine.FRPage oPage = null;
                    FREngine.SynthesisParamsForPage oParams = null;
                    FREngine.PageProcessingParams oProcParams = null;
                    try
                    {
                        oPage = oPages.Item(i);
					    oParams = m_oParamsCreator.CreateSynthesisParamsForPage(m_oEngine);

                        //Set the progress message.
						m_oProgTracker.CurrentOperationDescription = string.Format(Properties.Resources.RECOGNIZE_PAGE_MSG, i+1, oPages.Count);
                        // Pages whose zero-based index is in Settings.KeepAsImagePages are not
                        // recognized. They still report 0 and 100, so the range stays 100 per
                        // page.
                        m_oProgTracker.CurrentOperationPercentage = 0;
                        m_oProgTracker.ReportProgress();
                        //Recognize the page.
                        if (!Settings.KeepAsImagePages.Contains(i))
                            oPage.Recognize(oParams);
                        m_oProgTracker.CurrentOperationPercentage = 100;
                        m_oProgTracker.CurrentOperationComplete();
                        m_oProgTracker.ReportProgress();
                    }   
                    finally
                    {
                        // Per-page objects are released at the end of each iteration, so only one
                        // page is held at a time.
                        if(oParams!=null)
                            Marshal.FinalReleaseComObject(oParams);

                        if (oPage != null)
                            Marshal.FinalReleaseComObject(oPage);

                        if (oProcParams != null)
                            Marshal.FinalReleaseComObject(oProcParams);
                    }
                }
                if (CancellationPending)
                    return oResult;
                oResult = new MethodInvokeResult(true, false, null);
            }
            catch (Exception ex)
            {
                oResult = new MethodInvokeResult(false, false, ex);
            }
            finally
            {
                if (oPages != null)
                {
                    Marshal.FinalReleaseComObject(oPages);
                }
                m_bEngineBusy = false;
                oResult = FinalizeInvocationForCancellation(oResult);
            }
            return oResult;
        }

        private MethodInvokeResult Synthesize_DoWork()
        {
            m_bEngineBusy = true;
            MethodInvokeResult oResult = new MethodInvokeResult(false, true, null);
            FREngine.SynthesisParamsForDocument oParams = null;
            try
            {
                // A single 100-wide step. Cancellation is checked only before and after the engine
                // call.
                if (CancellationPending)
                    return oResult;
                //Set the progress message.
				m_oProgTracker.CurrentOperationDescription = Properties.Resources.SYNTHESIZE_MSG;
                m_oProgTracker.CurrentOperationPercentage = 0;
                m_oProgTracker.ReportProgress();
				oParams = m_oParamsCreator.CreateSynthesisParamsForDocument(m_oEngine);
				//Synthesize the document.
                m_oDoc.Synthesize(oParams);
                m_oProgTracker.CurrentOperationPercentage = 100;
                m_oProgTracker.CurrentOperationComplete();
                m_oProgTracker.ReportProgress();
                if (CancellationPending)
                    return oResult;
                oResult = new MethodInvokeResult(true, false, null);
            }
            catch (Exception ex)
            {
                oResult = new MethodInvokeResult(false, false, ex);
            }
            finally
            {
                if (oParams != null)
                {
                    Marshal.FinalReleaseComObject(oParams);
                }
                m_bEngineBusy = false;
                oResult = FinalizeInvocationForCancellation(oResult);
            }
            return oResult;
        }

        private MethodInvokeResult ProcessDoc_DoWork()
        {
            m_bEngineBusy = true;
            MethodInvokeResult oResult = new MethodInvokeResult(false, true, null);
            FREngine.PageProcessingParams oPageProcParms = null;
            FREngine.SynthesisParamsForPage oSynthParamsForPage = null;
            FREngine.SynthesisParamsForDocument oSynthParamsForDoc = null;
            try
            {
                if (CancellationPending)
                    return oResult;
                //Set the progress message.
                m_oProgTracker.CurrentOperationDescription = string.Empty;
                m_oProgTracker.CurrentOperationPercentage = 0;
                m_oProgTracker.ReportProgress();
                //Get the parameters.
                oPageProcParms = m_oParamsCreator.CreatePageProcessingParams(m_oEngine);
                oSynthParamsForPage = m_oParamsCreator.CreateSynthesisParamsForPage(m_oEngine);
                oSynthParamsForDoc = m_oParamsCreator.CreateSynthesisParamsForDocument(m_oEngine);
                //Process the document.
                m_oDoc.Process(oPageProcParms, oSynthParamsForPage, oSynthParamsForDoc);
                // Progress moves from 0 to 100 in one step, matching GetProcessDocMaxPercentage.
                m_oProgTracker.CurrentOperationPercentage = 100;
                m_oProgTracker.CurrentOperationComplete();
                m_oProgTracker.ReportProgress();
                if (CancellationPending)
                    return oResult;
                oResult = new MethodInvokeResult(true, false, null);
            }
            catch (Exception ex)
            {
                oResult = new MethodInvokeResult(false, false, ex);
            }
            finally
            {
                if (oPageProcParms != null)
                {
                    Marshal.FinalReleaseComObject(oPageProcParms);
                }

                if (oSynthParamsForPage != null)
                {
                    Marshal.FinalReleaseComObject(oSynthParamsForPage);
                }
				
                if (oSynthParamsForDoc != null)
                {
                    Marshal.FinalReleaseComObject(oSynthParamsForDoc);
                }

                m_bEngineBusy = false;
                oResult = FinalizeInvocationForCancellation(oResult);
            }
            return oResult;
        }
		
        /// <summary>
        /// Runs on a pool thread, not on the engine thread. Each step goes through its own
        /// _ThreadSafe routine, so the busy flag and the cancellation reset belong to the
        /// individual steps. The first failed or cancelled step ends the chain, and its result is
        /// returned as is.
        /// </summary>
        private MethodInvokeResult ProcessAndExportPages_DoWork(string fileName, bool bLoadImages)
        {            
            MethodInvokeResult oRet = new MethodInvokeResult(false, true, null);
            int iMaxProg = 0;
            
            if (bLoadImages)
            {
                iMaxProg += GetLoadImagesMaxPercentage();

                //Before loading the files, get the total number of pages.
                oRet = EngineWorkerThread.GetInstance().Run(new NoParamDelegate(GetTotalNumberOfPages_DoWork));
                if (oRet.Cancelled || !oRet.Success) return oRet;
            }
            if (!MultiProcessing)
            {
                iMaxProg += GetAnalyzePagesMaxPercentage();
                iMaxProg += GetRecognizePagesMaxPercentage();
                iMaxProg += GetSynthesizeMaxPercentage();
            }
            else
            {
                iMaxProg += GetProcessDocMaxPercentage();
            }
			iMaxProg += GetExportPagesMaxPercentage(ExportToMultiFiles);
            // One range covers the whole chain because the steps below skip the per-step Reset
            // done by the public methods. Example: 3 files holding 5 pages, MultiProcessing on,
            // one export file: 300 + 100 + 100 = 500. With MultiProcessing off, the middle part
            // becomes 500 + 500 + 100.
            m_oProgTracker.Reset(0, iMaxProg);

            try
            {
                if (bLoadImages)
                {
                    NoParamDelegate oLoadDlg = new NoParamDelegate(LoadImages_ThreadSafe);
                    oRet = CallSync(oLoadDlg);
                    if (oRet.Cancelled || !oRet.Success) return oRet;
                }

                if (!MultiProcessing)
                {
                    NoParamDelegate oAnalyzeDlg = new NoParamDelegate(AnalyzePages_ThreadSafe);
                    oRet = CallSync(oAnalyzeDlg);
                    if (oRet.Cancelled || !oRet.Success) return oRet;

                    NoParamDelegate oRecognizeDlg = new NoParamDelegate(RecognizePages_ThreadSafe);
                    oRet = CallSync(oRecognizeDlg);
                    if (oRet.Cancelled || !oRet.Success) return oRet;

                    NoParamDelegate oSynthesizeDlg = new NoParamDelegate(Synthesize_ThreadSafe);
                    oRet = CallSync(oSynthesizeDlg);
                    if (oRet.Cancelled || !oRet.Success) return oRet;
                }
                else
                {
                    NoParamDelegate oProcDocDlg = new NoParamDelegate(ProcessDoc_ThreadSafe);
                    oRet = CallSync(oProcDocDlg);
                    if (oRet.Cancelled || !oRet.Success) return oRet;
                }

                ExportPagesDelegate oExportDlg = new ExportPagesDelegate(ExportPages_ThreadSafe);
                oRet = CallSync(oExportDlg, fileName);
                if (oRet.Cancelled || !oRet.Success) return oRet;
            }
            catch (Exception ex)
            {
                oRet = new MethodInvokeResult(false, false, ex);
            }
            return oRet;
        }

        /// <summary>
        /// Opens the image, builds one text block per zone, recognizes just those blocks and reads
        /// the text and confidence from them. Every engine object created here is released in
        /// finally.
        /// </summary>
        private MethodInvokeResult ProcessOCRZone_DoWork(Bitmap bmp, string fileName, Rectangle[] zones, bool clip)
        {
            m_bEngineBusy = true;
            MethodInvokeResult oResult = new MethodInvokeResult(false, true, null);
            FREngine.PrepareImageMode vPrepareImageMode = null;
            FREngine.documentInfo vDocumentInfo = null;
            FREngine.ImageDocument vImageDocument = null;
            FREngine.RecognizerParams vRecognizerParams = null;
            FREngine.Layout vLayout = null;
            FREngine.BlocksCollection vBlocks = null;
            FREngine.DocumentAnalyzer vDocumentAnalyzer = null;
            FREngine.PageSynthesisParams vPageSynthParams = null;
            try
            {
                vPrepareImageMode = m_oParamsCreator.CreatePrepareImageModeParams(m_oEngine, false);

                // A bitmap takes precedence. fileName is read only when bmp is null.
                if (bmp != null)
                {
                    IntPtr HBitmap = IntPtr.Zero;
                    try
                    {
                        HBitmap = bmp.GetHbitmap();
                        // GetHbitmap returns a new GDI handle owned by the caller. The finally
                        // below deletes it whether or not the engine call throws, so each call
                        // gives its handle back.
                        vImageDocument = m_oEngine.PrepareAndOpenBitmap((int)HBitmap, (int)bmp.HorizontalResolution, (int)bmp.VerticalResolution, vPrepareImageMode);
                    }
                    finally
                    {
                        if (HBitmap != IntPtr.Zero)
                        {
                            DeleteObject(HBitmap);
                        }
                    }
                }
                else
                {
                    // vDocumentInfo is filled only on this file path. On the bitmap path it stays
                    // null and is passed as null to RecognizeBlocks.
                    vImageDocument = m_oEngine.PrepareAndOpenImage(fileName, vPrepareImageMode, null, ref vDocumentInfo);
                }
                
                vRecognizerParams = m_oParamsCreator.CreateRecognizerParams(m_oEngine);
                vLayout = m_oEngine.CreateLayout();
                vBlocks = vLayout.Blocks;

                // Each zone becomes one text block, and all blocks share the same recognizer
                // parameters. An empty array yields no blocks, an empty text and a confidence of
                // 0. A null array throws and is returned as an error.
                for (int i = 0; i < zones.Length; i++)
                {
                    FREngine.Region reg = m_oEngine.CreateRegion();
                    // Rectangle.Right and Bottom are X + Width and Y + Height and are passed
                    // unchanged, e.g. X = 10 and Width = 50 give 10 to 60.
                    reg.AddRect(zones[i].Left, zones[i].Top, zones[i].Right, zones[i].Bottom);

                    FREngine.block bl = m_oEngine.CreateBlock(FREngine.BlockTypeEnum.BT_TEXT);
                    bl.TextBlockProperties.RecognizerParams = vRecognizerParams;
                    bl.Region = reg;

                    vBlocks.Add(bl);
                }

                vDocumentAnalyzer = m_oEngine.CreateDocumentAnalyzer();
                vPageSynthParams = m_oParamsCreator.CreatePageSynthesisParams(m_oEngine);

                vDocumentAnalyzer.RecognizeBlocks(vImageDocument, vPageSynthParams, vLayout, vBlocks, vDocumentInfo);

                OCRResultValues values = DoGetDataOCR(vBlocks, clip);
                
                // Cancellation is checked only after the zones have been recognized and read. A
                // cancelled call therefore still does the full work before it reports
                // cancellation.
                if (CancellationPending)
                    return oResult;
                
                oResult = new MethodInvokeResult(true, false, null, values);
            }
            catch (Exception ex)
            {
                oResult = new MethodInvokeResult(false, false, ex);
            }
            finally
            {
                // Any exception during cleanup is swallowed so that the busy flag is still cleared
                // and the cancellation check still runs below.
                try
                {
                    if (vPageSynthParams != null) Marshal.FinalReleaseComObject(vPageSynthParams);
                    if (vDocumentAnalyzer != null) Marshal.FinalReleaseComObject(vDocumentAnalyzer);
                    if (vBlocks != null) Marshal.FinalReleaseComObject(vBlocks);
                    if (vLayout != null) Marshal.FinalReleaseComObject(vLayout);
                    if (vRecognizerParams != null) Marshal.FinalReleaseComObject(vRecognizerParams);
                    if (vImageDocument != null) Marshal.FinalReleaseComObject(vImageDocument);
                    if (vDocumentInfo != null) Marshal.FinalReleaseComObject(vDocumentInfo);
                    if (vPrepareImageMode != null) Marshal.FinalReleaseComObject(vPrepareImageMode);

                    vPageSynthParams = null;
                    vBlocks = null;
                    vLayout = null;
                    vRecognizerParams = null;
                    vImageDocument = null;
                    vDocumentInfo = null;
                    vPrepareImageMode = null;
                    vDocumentAnalyzer = null;

                    // Region, block and CharParams objects created inside the loops are not
                    // released one by one. Collecting and waiting for finalizers twice lets their
                    // wrappers go as well, and the second round catches anything freed by the
                    // first round's finalizers.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                catch { }

                m_bEngineBusy = false;
                oResult = FinalizeInvocationForCancellation(oResult);
            }
            return oResult;
        }

        private OCRResultValues DoGetDataOCR(FREngine.BlocksCollection blocks, bool clip)
        {
            // All zones passed in end up merged into this one value and one confidence.
            string[] fieldValues = new string[1];//There will always be one OCR zone
            int[] confidences = new int[1];

            //All to calc the confidence value
            int TOTAL_CHARS_COUNT = 0;
            int LOW_CHARS_CONF_COUNT = 0;
            string text = string.Empty;

            for (int k = 0; k < blocks.Count; k++)
            {
                if (blocks[k].TextBlockProperties != null && blocks[k].TextBlockProperties.Text != null &&
                    blocks[k].TextBlockProperties.Text.Paragraphs != null && blocks[k].TextBlockProperties.Text.Paragraphs.Count > 0)
                {

                    if (!clip)
                    {
                        for (int j = 0; j < blocks[k].TextBlockProperties.Text.Paragraphs.Count; j++)
                        {
                            // Paragraph texts of all blocks are appended with no separator added
                            // between them.
                            text += blocks[k].TextBlockProperties.Text.Paragraphs[j].Text;

                            FREngine.CharParams vCharParams = m_oEngine.CreateCharParams();
                            for (int i = 0; i < blocks[k].TextBlockProperties.Text.Paragraphs[j].Length; i++)
                            {
                                char ch = blocks[k].TextBlockProperties.Text.Paragraphs[j].Text[i];
                                // In text blocks, whitespace characters are left out of both
                                // counts.
                                if (!string.IsNullOrEmpty(ch.ToString().Trim()))
                                {
                                    TOTAL_CHARS_COUNT++;

                                    blocks[k].TextBlockProperties.Text.Paragraphs[j].GetCharParams(i, vCharParams);
                                    FREngine.ExtendedRecAttributes conf = vCharParams.ExtendedRecAttributes;
                                    // A confidence below the threshold counts as low, while an
                                    // equal one passes. With a setting of 60, 59 is low and 60 is
                                    // not. A confidence of exactly 255 is counted low whatever the
                                    // threshold.
                                    if ((conf.CharConfidence < this.m_oParamsCreator.Settings.IndexFieldThresholdSetting) || conf.CharConfidence == 255)
                                    {
                                        LOW_CHARS_CONF_COUNT++;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (blocks[0].TextBlockProperties.Text.Paragraphs != null && blocks[0].TextBlockProperties.Text.Paragraphs.Count > 0 &&
                        blocks[0].TextBlockProperties.Text.Paragraphs[0].Words != null && blocks[0].TextBlockProperties.Text.Paragraphs[0].Words.Count > 0)
                        {
                            text = string.IsNullOrEmpty(blocks[0].TextBlockProperties.Text.Paragraphs[0].Words[0].Text) ? string.Empty : blocks[0].TextBlockProperties.Text.Paragraphs[0].Words[0].Text;

                            if (!string.IsNullOrEmpty(text))
                            {
                                FREngine.CharParams vCharParams = m_oEngine.CreateCharParams();
                                for (int i = 0; i < blocks[0].TextBlockProperties.Text.Paragraphs[0].Words[0].Text.Length; i++)
                                {
                                    char ch = blocks[0].TextBlockProperties.Text.Paragraphs[0].Words[0].Text[i];
                                    if (!string.IsNullOrEmpty(ch.ToString().Trim()))
                                    {
                                        TOTAL_CHARS_COUNT++;

                                        blocks[0].TextBlockProperties.Text.Paragraphs[0].GetCharParams(i, vCharParams);
                                        FREngine.ExtendedRecAttributes conf = vCharParams.ExtendedRecAttributes;
                                        if ((conf.CharConfidence < this.m_oParamsCreator.Settings.IndexFieldThresholdSetting) || conf.CharConfidence == 255)
                                        {
                                            LOW_CHARS_CONF_COUNT++;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
                if (blocks[k].TableBlockProperties != null && blocks[k].TableBlockProperties.Cells != null && blocks[k].TableBlockProperties.Cells.Count > 0)
                {
                    if (!clip)
                    {
                        for (int c = 0; c < blocks[k].TableBlockProperties.Cells.Count; c++)
                        {
                            if (blocks[k].TableBlockProperties.Cells[c].Text.Paragraphs != null)
                            {
                                for (int j = 0; j < blocks[k].TableBlockProperties.Cells[c].Text.Paragraphs.Count; j++)
                                {
                                    text += blocks[k].TableBlockProperties.Cells[c].Text.Paragraphs[j].Text;

                                    FREngine.CharParams vCharParams = m_oEngine.CreateCharParams();
                                    for (int i = 0; i < blocks[k].TableBlockProperties.Cells[c].Text.Paragraphs[j].Length; i++)
                                    {
                                        // Unlike in text blocks, every character of a table cell
                                        // counts towards the confidence, whitespace included.
                                        TOTAL_CHARS_COUNT++;

                                        blocks[k].TableBlockProperties.Cells[c].Text.Paragraphs[j].GetCharParams(i, vCharParams);
                                        FREngine.ExtendedRecAttributes conf = vCharParams.ExtendedRecAttributes;
                                        if ((conf.CharConfidence < this.m_oParamsCreator.Settings.IndexFieldThresholdSetting) || conf.CharConfidence == 255)
                                        {
                                            LOW_CHARS_CONF_COUNT++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int c = 0; c < blocks[0].TableBlockProperties.Cells.Count; c++)
                        {
                            if (blocks[0].TableBlockProperties.Cells[c].Text.Paragraphs != null && blocks[0].TableBlockProperties.Cells[c].Text.Paragraphs.Count > 0
                            && blocks[0].TableBlockProperties.Cells[c].Text.Paragraphs[0].Words != null && blocks[0].TableBlockProperties.Cells[c].Text.Paragraphs[0].Words.Count > 0)
                            {

                                text = blocks[0].TableBlockProperties.Cells[c].Text.Paragraphs[0].Text;

                                if (!string.IsNullOrEmpty(text))
                                {
                                    FREngine.CharParams vCharParams = m_oEngine.CreateCharParams();
                                    for (int i = 0; i < blocks[0].TableBlockProperties.Cells[c].Text.Paragraphs[0].Length; i++)
                                    {
                                        TOTAL_CHARS_COUNT++;

                                        blocks[0].TableBlockProperties.Cells[c].Text.Paragraphs[0].GetCharParams(i, vCharParams);
                                        FREngine.ExtendedRecAttributes conf = vCharParams.ExtendedRecAttributes;
                                        if ((conf.CharConfidence < this.m_oParamsCreator.Settings.IndexFieldThresholdSetting) || conf.CharConfidence == 255)
                                        {
                                            LOW_CHARS_CONF_COUNT++;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                }
            }   
			// Only the returned text is trimmed. The counts were taken on the untrimmed
			// characters.
			fieldValues[0] = text.Trim();
            // Percentage of counted characters not flagged low, truncated by integer division: 20
            // characters with 5 low give 75, and 7 with 2 low give 71. No characters at all gives
            // 0, which also avoids dividing by zero.
            confidences[0] = TOTAL_CHARS_COUNT > 0 ? (((TOTAL_CHARS_COUNT - LOW_CHARS_CONF_COUNT) * 100) / TOTAL_CHARS_COUNT) : 0;
            return new OCRResultValues(fieldValues, confidences);
        }

		/// <summary>
		/// Sums the pages of all files, e.g. files of 1, 3 and 2 pages give 6. It neither sets the
		/// busy flag nor checks for cancellation. On error, m_oPageCount keeps the partial sum
		/// reached so far.
		/// </summary>
		private MethodInvokeResult GetTotalNumberOfPages_DoWork()
		{
            MethodInvokeResult oResult = new MethodInvokeResult(true, false, null);
			try
			{
				this.m_oPageCount = 0;
				// Entries must be strings here. Any other element type throws
				// InvalidCastException, which comes back as an error result.
				foreach (string imageFile in this.ImageFiles)
				{
					this.m_oPageCount += m_oEngine.GetNumberOfPagesInImageFile(imageFile, null);
				}
			}
            catch (Exception ex)
            {
                oResult = new MethodInvokeResult(false, false, ex);
            }
			return oResult;
        }

        //Engine load/unload methods.
        private void LoadEngine()
        {
            try
            {
                // Does nothing once m_oEngine is set, so a repeated load keeps the engine already
                // loaded.
                if (m_oEngine == null)
                {
                    // With an absolute EngineConfig.DllPath, LOAD_WITH_ALTERED_SEARCH_PATH makes
                    // Windows look for the engine's dependent DLLs in that DLL's own folder.
                    m_hLibrary = NativeMethods.LoadLibraryEx(EngineConfig.DllPath, IntPtr.Zero, NativeMethods.LOAD_WITH_ALTERED_SEARCH_PATH);
                    
                    if (m_hLibrary == IntPtr.Zero)
                    {
                        //Dll load faliure.
                        int iErr = Marshal.GetLastWin32Error();
                        throw new Exception(string.Format(ErrorMessages.DLL_LOAD_ERR, EngineConfig.DllPath, iErr));
                    }

                    // Get the address of the factory function
					// there are two interfaces for initialize and de-initialize OCR Library
					// 1. GetEngineObject
					// 2. DeinitializeEngine
                    IntPtr hFunc = NativeMethods.GetProcAddress(m_hLibrary, "GetEngineObject");
                    // Turn the address into a delegate
                    GetEngineObject oFOM = (GetEngineObject)
                        Marshal.GetDelegateForFunctionPointer(hFunc, typeof(GetEngineObject));
                    // Call the factory method
                    int VRSERR = oFOM(EngineConfig.DeveloperSN, EngineConfig.LicFilePath, EngineConfig.OpenLicPassword, ref m_oEngine);
                    // The factory returns an HRESULT, and a non-zero value is turned into an
                    // exception. The catch below rewraps it as LoadEngineException with the
                    // message only.
                    if (VRSERR != 0)
                        Marshal.ThrowExceptionForHR(VRSERR);

                    // Start Engine's Logging.
                    if (System.IO.File.Exists("vrx_ocr.debug"))
                    {
                        // Logging runs only while a file named vrx_ocr.debug exists in the current
                        // directory. The tick count gives each run's log its own name.
                        m_oEngine.StartLogging("OCRProcess_" + DateTime.Now.Ticks.ToString() + "_Debug.log", true);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new LoadEngineException(ex.Message);
            }
        }

        private void UnloadEngine()
        {
            try
            {
                if (m_oEngine != null)
                {
                    // Stop Engine's Logging.
                    if (System.IO.File.Exists("vrx_ocr.debug"))
                    {
                        m_oEngine.StopLogging();
                    }
					Marshal.FinalReleaseComObject(m_oEngine);
                    m_oEngine = null;

                    // After the final release, a full collection done twice lets any remaining
                    // wrappers around engine objects be finalized, so none is still pending when
                    // the library is unloaded below.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                if (m_hLibrary != IntPtr.Zero)
                {
                    IntPtr hFunc = NativeMethods.GetProcAddress(m_hLibrary, "DeinitializeEngine");

                    int VRSERR = 0;

                    // The DeinitializeEngine export is optional. Without it, the library is only
                    // freed.
                    if (hFunc != IntPtr.Zero)
                    {
                        DeinitializeEngine oFOM = (DeinitializeEngine)Marshal.GetDelegateForFunctionPointer(hFunc, typeof(DeinitializeEngine));

                        VRSERR = oFOM();
                    }

                    // FreeLibrary runs even when DeinitializeEngine returned an error, so the
                    // handle is always cleared. The error is raised only afterwards.
                    NativeMethods.FreeLibrary(m_hLibrary);
                    m_hLibrary = IntPtr.Zero;

                    // If de-initialization of OCR library failed
                    // then throw an exception
                    if (VRSERR != 0)
                        Marshal.ThrowExceptionForHR(VRSERR);
                }
            }
            catch (Exception e)
            {
                // Every failure becomes an UnloadEngineException carrying only the message. A
                // trailing "\n\n" is cut off, e.g. "Failed.\n\n" becomes "Failed.".
                string msg = e.Message;
                if ((msg != null) && (msg.EndsWith("\n\n")))
                {
                    msg = msg.Remove(msg.Length - 2);
                }

                throw new UnloadEngineException(msg);
            }
        }

		//Busy checks.
		private void CheckEngineBusy()
		{
			// The flag is set at the top of each _DoWork routine and cleared in its finally. An
			// operation started while another is running throws EngineBusyException.
			if(m_bEngineBusy)
			{
				throw new EngineBusyException();
			}
		}

        //Cancel checks.
        private MethodInvokeResult FinalizeInvocationForCancellation(MethodInvokeResult oResult)
        {
            // A pending cancel overrides success and failure alike, error included. The flag is
            // cleared so the next operation starts without it.
            if (CancellationPending)
            {
                oResult = new MethodInvokeResult(false, true, null);
                m_bRequestCancel = false;
            }
            return oResult;
        }

        //Progress maxs
        private int GetLoadImagesMaxPercentage()
        {
            // A count of zero still gives a range of 100. Otherwise the range is 100 per file,
            // e.g. 4 files give 400.
            if (ImageFiles.Count <= 0)
            {
                return 100;
            }
            return (100 * ImageFiles.Count);
        }

        private int GetAnalyzePagesMaxPercentage()
        {
            // 100 per page, e.g. 3 pages give 300. The range is 100 while no pages are counted
            // yet.
            if (m_oPageCount <= 0)
            {
                return 100;
            }
            return (100 * m_oPageCount);
        }
        
        private int GetRecognizePagesMaxPercentage()
        {
            if (m_oPageCount <= 0)
            {
                return 100;
            }
            return (100 * m_oPageCount);
        }
        
        private int GetSynthesizeMaxPercentage()
        {
            return 100;
        }
        
        private int GetProcessDocMaxPercentage()
        {
            return 100;
        }

		private int GetExportPagesMaxPercentage(bool bPagePerFile)
		{
			// Single-file export is one 100-wide step. Export to several files takes 100 per page,
			// e.g. 5 pages give 500, or 100 while the count is unknown.
			if(!bPagePerFile)
			{
				return 100;
			}
			if(m_oPageCount<=0)
			{
				return 100;
			}
			return (100*m_oPageCount);
		}

        //Progress Tracking events.
		private void oPage_OnProgress(FREngine.FRPage sender, int Percentage, out bool cancel)
		{
            // After Dispose, the engine is told to cancel. Otherwise it receives the caller's
            // pending cancel. Only a changed percentage is reported, so repeated values raise no
            // extra events.
            if (Disposed)
            {
                cancel = true;
                return;
            }
            cancel = CancellationPending;
            if (m_oProgTracker.CurrentOperationPercentage != Percentage)
            {
                m_oProgTracker.CurrentOperationPercentage = Percentage;
                m_oProgTracker.ReportProgress();
            }
		}

        private void m_oProgTracker_PercentageProcessed(object sender, PercentageProcessedEventArgs e)
        {
            if (Disposed)
            {
                return;
            }
            this.OnPercentageProcessed(this, e);
        }

        private void m_oDoc_OnProgress(FREngine.FRDocument sender, int Percentage, out bool cancel)
        {
            if (Disposed)
            {
                cancel = true;
                return;
            }
            cancel = CancellationPending;
            if (m_oProgTracker.CurrentOperationPercentage != Percentage)
            {
                m_oProgTracker.CurrentOperationPercentage = Percentage;
                m_oProgTracker.ReportProgress();
            }
        }
        #endregion private methods
    }
}
