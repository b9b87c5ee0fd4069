/*
 * Runs a registered connector's COM release script for each document of a batch, adapting it to
 * the host's IReleaseScript2 lifecycle. StartRelease keeps the PDF and PDF/A exporters. StartBatch
 * finds the job's connector in KCECRegManager, builds a ReleaseDataAdapter from the job's setup
 * data and opens the ReleaseController. Each Release refills that adapter with the document's
 * values, image files and optional PDF, runs the script and turns failure statuses into
 * exceptions. EndBatch closes the script and removes the temporary PDF folder. Because this state
 * is shared across calls, StartBatch must precede Release.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.ReleaseLib;
using Galtarix.Eclipse.NORVOTIA.Adapter;
using System.IO;
using Galtarix.VRS.UI.Common.Tools;
using System.Runtime.InteropServices;

namespace Galtarix.Eclipse.JobsManagement.KCECRelease
{
    public class KCECReleaseManager : IReleaseScript2, IReleaseScript, ICancelable
    {
        /// <summary>
        /// Controller created by OpenScript and released in CloseScript. It is null after a close.
        /// </summary>
        private ReleaseController m_comReleaseController;
        /// <summary>
        /// Data handed to the script. It is created once per batch in InitializeReleaseData and
        /// refilled for every document.
        /// </summary>
        private ReleaseDataAdapter m_comReleaseDataAdapter;

        private ExportConnectorInfo m_oConnector;
        /// <summary>
        /// True only between a successful OpenScript and the next CloseScript, so neither of them
        /// runs twice.
        /// </summary>
        private bool m_bOpened;

        private DiskJob m_oJob;
        private DiskBatch m_oBatch;

        /// <summary>
        /// Exporters captured by StartRelease. The job profile's PDF option decides which of them a
        /// document uses.
        /// </summary>
        private IExporter m_oPDFExporter;
        private IExporter m_oPDFAExporter;
        /// <summary>
        /// Temporary folder holding the current document's PDF. It is deleted before the next
        /// document and at batch end.
        /// </summary>
        private string m_strTempPDFFolder;
        /// <summary>
        /// Exporter used for the current document's PDF, or null when the setup disables PDF
        /// output. Cancel acts on it.
        /// </summary>
        private IDocumentOutputConverter m_oActivePDFExporter;


        // The jobs manager makes its own for a connector's job: no plug-in, so the release
        // scripts' loader (which takes public constructors only) passes it by.
        internal KCECReleaseManager()
        {
        }


        /// <summary>
        /// A script still open from an earlier batch is closed first. An InvalidOperationException
        /// is thrown when the profile's release script id is not among the registered connectors.
        /// The adapter must be built before the batch-start notification and OpenScript, since both
        /// use it.
        /// </summary>
        public void StartBatch(DiskBatch batch)
        {
            if (m_bOpened)
            {
                CloseScript();
            }

            m_oJob = batch.OfJob;
            m_oBatch = batch;

            KCECRegManager oRegStorageAdapter = KCECRegManager.Instance;

            if (!oRegStorageAdapter.Connectors.ContainsKey(m_oJob.Profile.CurrentReleaseScriptId))
            {
                throw new InvalidOperationException();
            }

            m_oConnector = oRegStorageAdapter.Connectors[m_oJob.Profile.CurrentReleaseScriptId];
            this.Id = m_oConnector.ScriptId;

            // setup release data object
            InitializeReleaseData();

            // let the script know that the batch is about to start
            ((VariableInterfaceAdapter)m_comReleaseDataAdapter.SetupData.VariableInterface).StartBatch(m_oBatch.Header);

            // open the release script
            OpenScript();
        }

        /// <summary>
        /// The index is the zero-based position in the batch's Documents. LastError is cleared
        /// first so that only messages logged during this run are reported.
        /// </summary>
        public void Release(int index)
        {
            PopulateReleaseData(index);

            LogUtil.LastError = string.Empty;

            object pDuplicateDocumentNumber;
            string pbstrResult;
            int pDocumentIndex;

            DorvolinReturnValue comReturnValue = m_comReleaseController.RunReleaseScript(null);
            DorvolinInfoReturnValue comInfo = m_comReleaseController.GetADocumentStatus(out pDuplicateDocumentNumber, out pbstrResult, out pDocumentIndex);

            // && binds tighter than ||, so this fails when the run result is neither SUCCEEDED nor
            // REJECTED, or whenever the status reports a duplication. REJECTED alone is no error.
            // The message comes from the duplication text, else LastError, else the generic
            // release exception; for example, SUCCEEDED with DUPLICATION throws with pbstrResult.
            if (comReturnValue != DorvolinReturnValue.DORVOLIN_RET_SUCCEEDED && comReturnValue != DorvolinReturnValue.DORVOLIN_RET_REJECTED || comInfo == DorvolinInfoReturnValue.DORVOLIN_RET_INFO_DUPLICATION)
            {
                if (comInfo == DorvolinInfoReturnValue.DORVOLIN_RET_INFO_DUPLICATION)
                {   
                    // galtarix release script duplicated the document
                    throw new Exception(pbstrResult);
                }
                if (!string.IsNullOrEmpty(LogUtil.LastError))
                {
                    throw new Exception(LogUtil.LastError);
                }

                ThrowReleaseException(ReleaseExceptionEnum.ReleaseDocumentException);
            }
        }

        /// <summary>
        /// The script is closed before the batch-end notification, the reverse of StartBatch's
        /// order, and the temporary PDF folder is removed last. This needs the adapter that
        /// StartBatch built.
        /// </summary>
        public void EndBatch()
        {
            if (m_bOpened)
            {
                CloseScript();
            }

            // let the script know that the batch is finished
            ((VariableInterfaceAdapter)m_comReleaseDataAdapter.SetupData.VariableInterface).EndBatch();

            // cleanup
            m_oBatch = null;
            m_oJob = null;
            CleanupPDFTempFolder();
        }


        /// <summary>
        /// A new controller is created on every open. REJECTED is accepted like SUCCEEDED. Any
        /// other result throws OpenReleaseScriptException and leaves m_bOpened false, and the
        /// finally block restores the UI culture in either case.
        /// </summary>
        private void OpenScript()
        {
            if (m_bOpened)
            {
                return;
            }

            var currentUICulture = Thread.CurrentThread.CurrentUICulture;

            try
            {
                m_comReleaseController = new ReleaseControllerClass();

                switch (m_comReleaseController.OpenReleaseScript(null, null, null, m_comReleaseDataAdapter))
                {
                    case DorvolinReturnValue.DORVOLIN_RET_SUCCEEDED:
                    case DorvolinReturnValue.DORVOLIN_RET_REJECTED:
                        break;
                    default:
                        ThrowReleaseException(ReleaseExceptionEnum.OpenReleaseScriptException);
                        break;
                }
                m_bOpened = true;
            }
            finally
            {
                // KCEC release script module sets a culture to eg.CZ-CZ when it is opened
                // so we need to restore culture to the original one
                Thread.CurrentThread.CurrentUICulture = currentUICulture;
            }
        }

        /// <summary>
        /// The open flag is cleared and the COM object released before the close result is checked.
        /// A failed close therefore still frees the controller and is not retried by a later
        /// EndBatch or StartBatch. As in OpenScript, only SUCCEEDED and REJECTED count as success.
        /// </summary>
        private void CloseScript()
        {
            if (!m_bOpened)
            {
                return;
            }

            DorvolinReturnValue comReturnValue = m_comReleaseController.CloseReleaseScript();
            m_bOpened = false;

            if (m_comReleaseController != null)
            {
                // FinalReleaseComObject drops every runtime-callable-wrapper reference, so the COM
                // server can unload between batches. A controller that is no COM object has none.
                if (Marshal.IsComObject(m_comReleaseController))
                {
                    Marshal.FinalReleaseComObject(m_comReleaseController);
                }
                m_comReleaseController = null;
            }

            switch (comReturnValue)
            {
                case DorvolinReturnValue.DORVOLIN_RET_SUCCEEDED:
                case DorvolinReturnValue.DORVOLIN_RET_REJECTED:
                    break;
                default:
                    ThrowReleaseException(ReleaseExceptionEnum.CloseReleaseScriptException);
                    break;
            }
        }

        /// <summary>
        /// The adapter starts with document index -1 and no custom storage strings until
        /// PopulateReleaseData selects a document. Setup data comes from a KCECSetupManager for the
        /// job. If that data is still flagged New, the batch stops with SetupProcessException
        /// before the script is opened.
        /// </summary>
        private void InitializeReleaseData()
        {
            m_comReleaseDataAdapter = new ReleaseDataAdapter();

            m_comReleaseDataAdapter.ProgID = m_oConnector.ReleaseProgID;
            m_comReleaseDataAdapter.BatchName = m_oBatch.Name;
            m_comReleaseDataAdapter.CurrentDocumentIndex = -1;
            m_comReleaseDataAdapter.CustomStorageString = new Dictionary<string, string>();

            KCECSetupManager oSetupManager = new KCECSetupManager(m_oJob);
            m_comReleaseDataAdapter.SetupData = (IReleaseSetupDataAdapter)oSetupManager.SetupDataAdapter;

            if (m_comReleaseDataAdapter.SetupData.New)
            {
                ThrowReleaseException(ReleaseExceptionEnum.SetupProcessException);
            }
        }

        /// <summary>
        /// Documents are counted from zero here and pages from one, hence GetPage(1) for the first
        /// page. Only the file name of the first page's input path is passed on, or an empty string
        /// for a document without pages. SetCurrentDocument runs before PopulateValues because
        /// PopulateValues reads through the same VariableInterface.
        /// </summary>
        private void PopulateReleaseData(int index)
        {
            DiskDocument doc = m_oBatch.Documents[index];

            m_comReleaseDataAdapter.CurrentDocumentIndex = index;
            m_comReleaseDataAdapter.UniqueDocumentID = doc.DocumentInfo.DocumentID;
            m_comReleaseDataAdapter.CustomStorageString = doc.DocumentInfo.CustomStorageStrings;

            string inputFile = doc.PageCount > 0 ? doc.GetPage(1).Page.InputFilePath : string.Empty;

            if (!string.IsNullOrEmpty(inputFile))
            {
                inputFile = Path.GetFileName(inputFile);
            }

            ((VariableInterfaceAdapter)m_comReleaseDataAdapter.SetupData.VariableInterface).SetCurrentDocument(doc, doc.DocumentInfo.DocumentID, inputFile);
            
            PopulateValues();
            PopulateImageFiles(doc);
            PopulateGaltarixPDFFiles(doc);
        }

        /// <summary>
        /// Rebuilds the value list from the setup links, one ValueAdapter per link in link order,
        /// keyed by its destination. Links are fetched by a zero-based index boxed into an object
        /// for the by-ref Item call. The type codes 1, 4 and 12 are passed on as given.
        /// </summary>
        private void PopulateValues()
        {
            m_comReleaseDataAdapter.Values.RemoveAll();

            object objectIndex;
            for (int index = 0; index < m_comReleaseDataAdapter.SetupData.Links.Count; index++)
            {
                objectIndex = index;
                var oLink = m_comReleaseDataAdapter.SetupData.Links.Item(ref objectIndex);

                var oValue = new ValueAdapter();
                oValue.SourceType = oLink.SourceType;
                oValue.SourceName = oLink.Source;
                oValue.Destination = oLink.Destination;

                switch (oValue.SourceType)
                {
                    case (short)LinksSource.LinkSourceGaltarix:
                        oValue.Value = m_comReleaseDataAdapter.SetupData.VariableInterface.Expand(oValue.SourceName);
                        oValue.DataType = 1;
                        break;

                    case (short)LinksSource.LinkSourceIndex:
                        oValue.Value = m_comReleaseDataAdapter.SetupData.VariableInterface.IndexValue(oValue.SourceName);

                        object name = oValue.SourceName;
                        // When no index field carries the link's name, the value is still read but
                        // gets type code 12.
                        IIndexFieldAdapter field = m_comReleaseDataAdapter.SetupData.IndexFields.Item(ref name);
                        if (field != null)
                        {
                            oValue.DataType = field.Type;
                        }
                        else
                        {
                            oValue.DataType = 12;
                        }
                        break;

                    case (short)LinksSource.LinkSourceJobProfile:
                        // A lookup that throws does not stop the release. The value becomes empty
                        // with SourceType -1, just as for an unknown source kind.
                        try
                        {
                            oValue.Value = m_comReleaseDataAdapter.SetupData.VariableInterface.GaltarixValue(oValue.SourceName);
                            oValue.DataType = 1;
                        }
                        catch
                        {
                            oValue.Value = string.Empty;
                            oValue.DataType = 12;
                            oValue.SourceType = -1;
                        }
                        break;
                    
                    case (short)LinksSource.LinkSourceUniqueBatchID:
                        // This case takes the current document's UniqueDocumentID, converted to
                        // text.
                        oValue.Value = m_comReleaseDataAdapter.UniqueDocumentID.ToString();
                        oValue.DataType = 4;
                        break;

                    default:
                        oValue.Value = string.Empty;
                        oValue.DataType = 12;
                        oValue.SourceType = -1;
                        break;

                }

                m_comReleaseDataAdapter.Values.Add(oValue, oValue.Destination);
            }
        }

        /// <summary>
        /// Adds one image entry per page, from page 1 to PageCount, keyed by the page's output file
        /// name. With original names enabled, an input path ending in "scan01.tif" gives "scan01".
        /// Otherwise the original name is empty.
        /// </summary>
        private void PopulateImageFiles(DiskDocument doc)
        {
            // original file name
            bool useOriginalFileName = m_comReleaseDataAdapter.SetupData.ReleaseOriginalFileNames;

            m_comReleaseDataAdapter.ImageFiles.RemoveAll();

            for (int p = 1; p <= doc.PageCount; p++)
            {
                DiskPage curPage = doc.GetPage(p);

                var oImageFile = new ImageFileAdapter();

                oImageFile.NonImageFileExtension = String.Empty;
                oImageFile.FileName = curPage.OutputFileName;

                if (useOriginalFileName)
                {
                    oImageFile.RawOriginalFileName = Path.GetFileNameWithoutExtension(curPage.Page.InputFilePath);
                }
                else
                {
                    oImageFile.RawOriginalFileName = String.Empty;
                }

                m_comReleaseDataAdapter.ImageFiles.Add(oImageFile, oImageFile.FileName);
            }
        }

        /// <summary>
        /// Runs for every document. The previous document's PDF list and temporary folder are
        /// cleared first, and the active exporter is reset so Cancel has nothing to stop when PDF
        /// output is off.
        /// </summary>
        private void PopulateGaltarixPDFFiles(DiskDocument doc)
        {
            m_comReleaseDataAdapter.GaltarixPDFFiles.RemoveAll();
            CleanupPDFTempFolder();

            m_oActivePDFExporter = null;

            if (m_comReleaseDataAdapter.SetupData.GaltarixPDFDocClassEnabled)
            {
                // The profile's plain PDF option picks the PDF exporter, and every other option
                // picks the PDF/A one.
                if (m_oJob.Profile.PDFOptions == PDFOptionsType.PDF)
                {
                    m_oActivePDFExporter = (IDocumentOutputConverter)m_oPDFExporter;
                }
                else
                {
                    m_oActivePDFExporter = (IDocumentOutputConverter)m_oPDFAExporter;
                }

                List<FakePage> fakePages = new List<FakePage>();

                for (int p = 1; p <= doc.PageCount; p++)
                {
                    DiskPage curPage = doc.GetPage(p);
                    FakePage fakePage = new FakePage(p, curPage.OutputFileName);
                    fakePages.Add(fakePage);
                }

                string tempFolder;
                // Random names are retried until one does not exist yet, so the folder is new and
                // holds only this document's output.
                do
                {
                    tempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                } while (Directory.Exists(tempFolder));
                Directory.CreateDirectory(tempFolder);
                m_strTempPDFFolder = tempFolder;

                // The PDF is named after the document ID. It is handed to the script only if
                // Convert actually produced the file.
                string outPath = Path.Combine(m_strTempPDFFolder, doc.DocumentInfo.DocumentID.ToString() + ".pdf");
                m_oActivePDFExporter.Convert(new FakeDocument(1, fakePages), outPath);

                if (File.Exists(outPath))
                {
                    var oPDFFile = new PDFFileAdapter();
                    oPDFFile.FileName = outPath;

                    m_comReleaseDataAdapter.GaltarixPDFFiles.Add(oPDFFile, oPDFFile.FileName);
                }
            }
        }

        /// <summary>
        /// All exceptions are swallowed, so a failed delete never aborts a document release or the
        /// batch end.
        /// </summary>
        private void CleanupPDFTempFolder()
        {
            try
            {
                if (!string.IsNullOrEmpty(m_strTempPDFFolder))
                {
                    Utilities.DeleteDirectory(m_strTempPDFFolder);
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// This always throws. It reads the connector's localized name and the job name, so
        /// m_oConnector and m_oJob must be set.
        /// </summary>
        private void ThrowReleaseException(ReleaseExceptionEnum exception)
        {
            Dictionary<ReleaseExceptionParamEnum, Object> exceptionParams = new Dictionary<ReleaseExceptionParamEnum, Object>();
            exceptionParams.Add(ReleaseExceptionParamEnum.Name, m_oConnector.LocalizedName);
            exceptionParams.Add(ReleaseExceptionParamEnum.Batch, m_oJob.Name);

            throw ExceptionFactory.CreateException(exception, exceptionParams);
        }

        #region IReleaseScript interface

        
        /// <summary>
        /// Setup and settings customization do nothing here. The setup data used at release time
        /// comes from KCECSetupManager in InitializeReleaseData.
        /// </summary>
        public void Setup(IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData)
        {
        }

        public void CustomizeSettings(IList<IExporter> exporters, IJob job, IApplication licenseData)
        {
        }

        /// <summary>
        /// Forwards to the three-argument overload. licenseData is not used.
        /// </summary>
        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            return StartRelease(exporters, indexFields, releaseData);
        }

        #endregion

        #region IReleaseScript2 interface

        public Guid Id
        {
            get;
            private set;
        }

        public String Name
        {
            get;
            private set;
        }

        public String Description
        {
            get;
            private set;
        }

        public ReleaseMode WorkingMode
        {
            get { return ReleaseMode.MultiPage; }
        }

        /// <summary>
        /// Only MultiPage mode is supported, matching WorkingMode.
        /// </summary>
        public Boolean IsSupported(ReleaseMode mode)
        {
            if (mode != ReleaseMode.MultiPage)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Both exporters are reset first so that exporters from an earlier release are not reused.
        /// When several exporters share an id, the last one wins. No handle is returned.
        /// </summary>
        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData)
        {
            // Keep our exporters for KCEC's PDF Object if enabled
            m_oPDFExporter = null;
            m_oPDFAExporter = null;
            foreach (IExporter exporter in exporters)
            {
                if (exporter.Id.Equals(KCECSetupManager.PDF_EXPORTER_ID))
                    m_oPDFExporter = exporter;
                else if (exporter.Id.Equals(KCECSetupManager.PDFA_EXPORTER_ID))
                    m_oPDFAExporter = exporter;
            }

            return null;
        }

        /// <summary>
        /// Accepts only DiskBatch instances, and any other IBatch fails the cast. The returned
        /// handle is always null.
        /// </summary>
        public object StartBatch(IBatch batch)
        {
            object handle = null;
            this.StartBatch((DiskBatch) batch);
            return handle;
        }

        /// <summary>
        /// Finds the document's zero-based position in its batch from its Number, then releases the
        /// whole document.
        /// </summary>
        public void Release(IDocument doc)
        {
            DiskDocument disktDoc = (DiskDocument)doc;
            DiskBatch disktBatch = disktDoc.OfBatch;

            int index = disktBatch.GetDocumentIndex(disktDoc.Number);
            this.Release(index);
        }

        /// <summary>
        /// Document start, page release and document end do nothing, since all work for a document
        /// happens in Release(IDocument).
        /// </summary>
        public object StartDocument(IDocument doc)
        {
            return null;
        }

        public void Release(IPage page)
        {
        }

        public void EndDocument(IDocument doc, object handle, ReleaseResult result)
        {
        }

        /// <summary>
        /// The handle and result are ignored.
        /// </summary>
        public void EndBatch(IBatch batch, object handle, ReleaseResult result)
        {
            this.EndBatch();
        }

        public void EndRelease(object handle, ReleaseResult result)
        {
        }

        /// <summary>
        /// Settings are neither written nor read by these methods.
        /// </summary>
        public void SerializeSettings(Stream output)
        {
        }

        public void DeserializeSettings(Stream input)
        {
        }

        public void Setup(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData)
        {
        }

        /// <summary>
        /// Only the active PDF exporter is cancelled, and only if it implements ICancelable. With
        /// no PDF in progress, this does nothing.
        /// </summary>
        public void Cancel()
        {
            try
            {
                // try cancelling PDF Object, because if KCEC release script is waiting for it, it won't finish until it's cancelled
                ICancelable cancelable = m_oActivePDFExporter as ICancelable;
                if (cancelable != null)
                {
                    cancelable.Cancel();
                }
            }
            catch
            {
                // just in case, if cancel fails, the release would fail too, so let's just catch it and return
                // we can't do anything if cancelling fails
            }
        }

        #endregion
    }
}
