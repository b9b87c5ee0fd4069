using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.Tools;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.JobsManagement.KCECRelease;

namespace Galtarix.Eclipse.JobsManagement
{
    /// <summary>
    /// Class representing a jobs management component.
    /// </summary>
    public partial class JobsManager : IUndoableManager
    {
        /// <summary>
        /// Name of the destination directory used while importing images.
        /// </summary>
        private const string DES_IMAGE_IMPORTING_DIR = "DD";

        /// <summary>
        /// Name of the temporary directory used while importing images.
        /// </summary>
        private const string TEMP_IMAGE_IMPORTING_DIR = "TD";

        /// <summary>
        /// Reference to the jobs manager singleton object.
        /// </summary>
        private static JobsManager _jobsManager;

        /// <summary>
        /// Reference to the clipboard manager object.
        /// </summary>
        private ClipboardManager _clipboardManager;

        /// <summary>
        /// Reference to the current job.
        /// </summary>
        private DiskJob _currentJob;

        /// <summary>
        /// Reference to the scan manager.
        /// </summary>
        private EclipseScanManager _eclipseScanManager;

        /// <summary>
        /// Reference to the tools manager.
        /// </summary>
        internal EclipseToolsManager _eclipseToolsManager;

        // Multifeed sheet a first page of a file
        private bool _firstMultifeedSheet = false;

        /// <summary>
        /// INSERT scan position.
        /// - if it is less than 0, then scan is in END_OF_DOCUMENT mode
        /// - otherwise scan is in INSERT mode. 0 - for insert on the 1-st page, n - after page №n.
        /// </summary>
        private int _insertScanPosition = -1;

        /// <summary>
        /// Internal jobs list.
        /// </summary>
        private List<DiskJob> _jobs;

        /// <summary>
        /// Internal jobs templates list.
        /// </summary>
        private List<DiskJob> _jobTemplates;

        /// <summary>
        /// Opened state. TRUE, when the jobs manager is opened; otherwise, FALSE.
        /// </summary>
        private bool _opened = false;

        /// <summary>
        /// State of batch before scanning started.
        /// </summary>
        private BatchState _preScanState = null;
        
        /// <summary>
        /// The deleted pages
        /// </summary>
        private int _vrsDeletedPageCount = 0;

        /// <summary>
        /// Reference to the undo/redo manager.
        /// </summary>
        private UndoRedoManager _undoRedoManager;

        /// <summary>
        /// Reference to the viewers manager.
        /// </summary>
        internal EclipseViewersManager _viewersManager;

        /// <summary>
        /// Reference to the waiting dialog manager.
        /// </summary>
        private VRS.UI.Common.Tools.WaitingDialogManager _waitingDialogManager;
        /// <summary>
        /// Counter for auto-saving the batch per scanned pages.
        /// </summary>
        internal int m_CounterForAutoSaveBatchPerScanningPages;

        #region BatchWorkflowUse

        private bool _isCancel, _isStopped, _isInProgress;
        /// <summary>
        /// EScan service thread.
        /// </summary>
        private System.Threading.Thread _theThread;

        /// <summary>
        /// EScan service thread instance.
        /// </summary>
        private JobsManagerThread _jobsManagerThreadInstance;

        #endregion BatchWorkflowUse

        /// <summary>
        /// Indicates whether OCR is running.
        /// </summary>
        private bool _ocrRunning;

        #region ImgConv.dll definition

        /// <summary>
        /// Import "ImgConvProcess" function from "ImgConv" for page decompression.
        /// </summary>
        /// <param name="szInFilename">in parameter, path of file to extract image</param>
        /// <param name="szOutDirname">in parameter, path of folder containing extracted image(s)</param>
        /// <param name="nOutType">in parameter, specifies which image format to extract to </param>
        /// <param name="nCompressionQuality">in parameter, specifies the requantization table quality to use for JPEG compression</param>
        /// <param name="ip_ops">in parameter, extended parameter (see description for usage)</param>
        /// <param name="nNumPages">out parameter, the number of pages processed</param>
        /// <param name="sbOutFileBuf">in/out parameter, the buffer to be filled with output file names  </param>
        /// <param name="nOutFileBufLen">in parameter, the size of the output file name buffer</param>
        /// <param name="nNameType">in parameter</param>
        /// <returns>1, successful; otherwise 0</returns>
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        [DllImport("ImgConv.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int ImgConvProcess([MarshalAs(UnmanagedType.LPStr)] string szInFilename, [MarshalAs(UnmanagedType.LPStr)] string szOutDirname, int nOutType, int nCompressionQuality, [MarshalAs(UnmanagedType.LPStr)] string ip_ops, out int nNumPages, [MarshalAs(UnmanagedType.LPStr)] StringBuilder sbOutFileBuf, int nOutFileBufLen, int nNameType);

        /// <summary>
        /// Retrieves the short path form of the specified path.
        /// </summary>
        /// <param name="lpszLongPath">The path string.</param>
        /// <param name="lpszShortPath">The buffer for the short path.</param>
        /// <param name="cchBuffer">The size of the buffer.</param>
        /// <returns>The size of the buffer.</returns>
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern uint GetShortPathName([MarshalAs(UnmanagedType.LPTStr)] string lpszLongPath, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder lpszShortPath, uint cchBuffer);

        #endregion ImgConv.dll definition

        #region Batch Workflow

        internal void OnBatchLoading(string jobName, string batchName, int images)
        {
            if (this.BatchLoading != null)
            {
                this.BatchLoading(this, new BatchLoadingEventArgs(jobName, batchName, images));
            }
        }
        internal void OnBatchClosing(string jobName, string batchName, int images)
        {
            if (this.BatchClosing != null)
            {
                this.BatchClosing(this, new BatchClosingEventArgs(jobName, batchName, images));
            }
        }
        internal void OnBatchClosed(BatchClosedEventArgs e)
        {
            if (this.BatchClosed != null)
            {
                this.BatchClosed(this, e);
            }
        }
        internal void OnBatchLoaded()
        {
            // The auto-save page counter starts over each time a batch is loaded, so saves during
            // scanning count pages from the loaded batch only.
            m_CounterForAutoSaveBatchPerScanningPages = 0;
            if (this.BatchLoaded != null)
            {
                this.BatchLoaded(this, new EventArgs());
            }
        }

        internal void OnDocumentThumbnailImagesLoaded(string jobName, string batchName)
        {
            if (this.DocumentThumbnailImagesLoaded != null)
            {
                this.DocumentThumbnailImagesLoaded(this, new DocumentThumbnailImagesLoadedSavedEventArgs(jobName, batchName));
            }
        }

        internal void OnDocumentThumbnailImagesSaved(string jobName, string batchName)
        {
            if (this.DocumentThumbnailImagesSaved != null)
            {
                this.DocumentThumbnailImagesSaved(this, new DocumentThumbnailImagesLoadedSavedEventArgs(jobName, batchName));
            }
        }
        #endregion

        /// <summary>
        /// Raises the <see cref="JobsListChanged"/> event.
        /// </summary>
        /// <param name="e"><see cref="JobsListChangedEventArgs"/> instance containing event data.</param>
        protected virtual void OnJobsListChanged(JobsListChangedEventArgs e)
        {
            if (this.JobsListChanged != null)
            {
                this.JobsListChanged(this, e);
            }
        }

        #region Event handlers

        /// <summary>
        /// Raises the <see cref="JobTemplatesListChanged"/> event.
        /// </summary>
        protected virtual void OnJobTemplatesListChanged()
        {
            if (this.JobTemplatesListChanged != null)
            {
                this.JobTemplatesListChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the <see cref="JobCreated"/> event.
        /// </summary>
        /// <param name="e"><see cref="JobCreatedEventArgs"/> instance containing event data.</param>
        protected virtual void OnJobCreated(JobCreatedEventArgs e)
        {
            if (this.JobCreated != null)
            {
                this.JobCreated(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="JobDeleted"/> event.
        /// </summary>
        /// <param name="e"><see cref="JobDeletedEventArgs"/> instance containing event data.</param>
        protected virtual void OnJobDeleted(JobDeletedEventArgs e)
        {
            if (this.JobDeleted != null)
            {
                this.JobDeleted(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="CurrentJobChanged"/> event.
        /// </summary>
        /// <param name="updateChildren">Indicates whether to notify children objects of the event</param>
        protected virtual void OnCurrentJobChanged(bool updateChildren)
        {
            // Connectors are refreshed before listeners run so handlers see the ones for the new
            // job.
            KCECRegManager.Instance.RefreshConnectors();
            // now the job changes, so we fire the event latter, we can get the new value as we need.
            if (this.CurrentJobChanged != null)
            {
                this.CurrentJobChanged(this, EventArgs.Empty);
            }

            // send update notifications if needed
            if (updateChildren)
            {
                this.OnNextBatchNameChanged();
                this.OnCurrentReleaseScriptChanged();
                this.OnIndexFieldsListChanged();
                this.OnCurrentIndexFieldChanged();
                this.OnCurrentJobSettingsChanged();
                // Headers are gathered from every job, not just the current one.
                this.OnBatchesListChanged(new BatchesListChangedEventArgs(
                    GetAllBatchHeaders(_jobs)));
                // The batch event comes last so its handlers see the job-level values already
                // sent.
                this.OnCurrentBatchChanged(true);
            }
        }

        /// <summary>
        /// Raises the <see cref="CurrentJobClosing"/> event.
        /// </summary>
        protected virtual void OnCurrentJobClosing()
        {
            if (this.CurrentJobClosing != null)
            {
                this.CurrentJobClosing(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the <see cref="NextBatchNameChanged"/> event.
        /// </summary>
        protected virtual void OnNextBatchNameChanged()
        {
            if (this.NextBatchNameChanged != null)
            {
                this.NextBatchNameChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnScanningDocumentNumberChanged()
        {
            if (this.ScanningDocumentNumberChanged != null)
            {
                this.ScanningDocumentNumberChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the <see cref="CurrentReleaseScriptChanged"/> event.
        /// </summary>
        protected virtual void OnCurrentReleaseScriptChanged()
        {
            if (this.CurrentReleaseScriptChanged != null)
            {
                this.CurrentReleaseScriptChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the <see cref="IndexFieldsListChanged"/> event.
        /// </summary>
        protected virtual void OnIndexFieldsListChanged()
        {
            if (this.IndexFieldsListChanged != null)
            {
                this.IndexFieldsListChanged(this, EventArgs.Empty);
            }
            // Undo history is cleared whenever the index field list changes, so undo steps never
            // point at fields that may have changed.
            UndoRedoManager.GetInstance().Clear();
        }

        /// <summary>
        /// Raises the <see cref="CurrentIndexFieldChanged"/> event.
        /// </summary>
        protected virtual void OnCurrentIndexFieldChanged()
        {
            if (this.CurrentIndexFieldChanged != null)
            {
                // The default value mask is set only when someone is listening, before they are
                // notified.
                if (CurrentJob != null && CurrentJob.CurrentIndexField != null)
                {
                    SetCurrentIndexFieldDefaultValueMask(CurrentJob.CurrentIndexField.FieldType);
                }
                this.CurrentIndexFieldChanged(this, EventArgs.Empty);
            }
            // The settings event is raised even when nobody listens to CurrentIndexFieldChanged.
            this.OnCurrentIndexFieldSettingsChanged(IndexFieldSettingChangedType.CurrentIndexChanged);
        }

        /// <summary>
        /// Raises the <see cref="CurrentIndexFieldSettingsChanged"/> event.
        /// </summary>
        /// <param name="changedType">Properity type changed</param>
        protected virtual void OnCurrentIndexFieldSettingsChanged(
            IndexFieldSettingChangedType changedType)
        {
            // Changing a field's default value drops every auto index value in the current batch
            // so they are worked out again from the new default.
            if (changedType == IndexFieldSettingChangedType.DefaultValue)
            {
                if (this.CurrentBatch != null)
                {
                    foreach (DiskDocument doc in this.CurrentBatch.Documents)
                    {
                        doc.ClearAutoIndexValues();
                    }
                }
            }
            if (CurrentIndexField != null)
            {
                // Any settings change, including a current field switch, turns sticky values on
                // for the current field.
                CurrentIndexField.StickyEnabled = true;
            }
            if (this.CurrentIndexFieldSettingsChanged != null)
            {
                this.CurrentIndexFieldSettingsChanged(
                    this, new IndexFieldSettingChangedEventArgs(changedType));
            }
        }

        /// <summary>
        /// Raises the <see cref="CurrentJobSettingsChanged"/> event.
        /// </summary>
        protected virtual void OnCurrentJobSettingsChanged()
        {
            if (this.CurrentJobSettingsChanged != null)
            {
                this.CurrentJobSettingsChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the <see cref="BatchesListChanged"/> event.
        /// </summary>
        /// <param name="e"><see cref="BatchesListChangedEventArgs"/> instance containing event data.</param>
        protected virtual void OnBatchesListChanged(BatchesListChangedEventArgs e)
        {
            if (this.BatchesListChanged != null)
            {
                this.BatchesListChanged(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="BatchCreated"/> event.
        /// </summary>
        /// <param name="e"><see cref="BatchCreatedEventArgs"/> instance containing event data.</param>
        protected virtual void OnBatchCreated(BatchCreatedEventArgs e)
        {
            if (this.BatchCreated != null)
            {
                this.BatchCreated(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="BatchesRefreshed"/> event.
        /// </summary>
        /// <param name="e"><see cref="BatchesRefreshedEventArgs"/> instance containing event data.</param>
        protected virtual void OnBatchesRefreshed(BatchesRefreshedEventArgs e)
        {
            if (this.BatchesRefreshed != null)
            {
                this.BatchesRefreshed(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="BatchDeleted"/> event.
        /// </summary>
        /// <param name="e"><see cref="BatchDeletedEventArgs"/> instance containing event data.</param>
        protected virtual void OnBatchDeleted(BatchDeletedEventArgs e)
        {
            if (this.BatchDeleted != null)
            {
                this.BatchDeleted(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="BatchRenamed"/> event.
        /// </summary>
        /// <param name="e"><see cref="BatchRenamedEventArgs"/> instance containing event data.</param>
        protected virtual void OnBatchRenamed(BatchRenamedEventArgs e)
        {
            if (this.BatchRenamed != null)
            {
                this.BatchRenamed(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="BatchStatusChanged"/> event.
        /// </summary>
        /// <param name="e"><see cref="BatchStatusChangedEventArgs"/> instance containing event data.</param>
        internal virtual void OnBatchStatusChanged(BatchStatusChangedEventArgs e)
        {
            if (this.BatchStatusChanged != null)
            {
                this.BatchStatusChanged(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="CurrentBatchClosing"/> event.
        /// </summary>
        protected virtual void OnCurrentBatchClosing()
        {
            if (this.CurrentBatchClosing != null)
            {
                // Scanner state is reset only when there are listeners; with none subscribed the
                // last page scanned stays set.
                EScanSettingsManager.ClearLastPageScanned();
                CurrentBatchClosing(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the <see cref="CurrentBatchChanged"/> event.
        /// </summary>
        /// <param name="updateChildren">Indicates whether to notify children objects of the event</param>
        protected virtual void OnCurrentBatchChanged(bool updateChildren)
        {
            KCECRegManager.Instance.RefreshConnectors();
            // The target page is checked before CurrentBatchChanged so handlers see it already
            // updated.
            Vrs_ChecktoUpdateTargetPage();
            if (this.CurrentBatchChanged != null)
            {
                this.CurrentBatchChanged(this, EventArgs.Empty);
            }

            // send update notifications if needed
            if (updateChildren)
            {
                // Child events run before CurrentBatchChangeCompleted, which is raised last
                // whether or not updateChildren is set.
                this.OnBatchDocumentCountChanged();
                this.OnBatchPageCountChanged();
                this.OnBatchSelectedDocumentCountChanged();
                this.OnBatchSelectedPageCountChanged();
                // The previous document is given as null because the batch itself has changed.
                this.OnCurrentDocumentChanged(true, new CurrentDocumentChangedEventArgs(null,
                    this.CurrentDocument));
                this.OnScanningDocumentNumberChanged();
            }
            if (this.CurrentBatchChangeCompleted != null)
            {
                this.CurrentBatchChangeCompleted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the <see cref="BatchDocumentCountChanged"/> event.
        /// </summary>
        protected virtual void OnBatchDocumentCountChanged()
        {
            if (this.BatchDocumentCountChanged != null && this.CurrentBatch != null)
            {
                // The thumbnail visual range is corrected only when there is a listener and a
                // current batch.
                ThumbDbManager.Instance.CorrectVisualRange();
                this.BatchDocumentCountChanged(this,
                    new BatchDocumentCountChangedEventArgs(
                        this.CurrentBatch.DocumentCount));
            }
        }

        /// <summary>
        /// Raises the <see cref="BatchPageCountChanged"/> event.
        /// </summary>
        protected virtual void OnBatchPageCountChanged()
        {
            if (this.BatchPageCountChanged != null && this.CurrentBatch != null)
            {
                // The invalid image count is refreshed before the page count goes out.
                this.CurrentBatch.RefreshInvalidImageCount();
                this.BatchPageCountChanged(this,
                    new BatchPageCountChangedEventArgs(
                        this.CurrentBatch.PageCount));
            }
        }

        /// <summary>
        /// Raises the <see cref="BatchSelectedDocumentCountChanged"/> event.
        /// </summary>
        protected virtual void OnBatchSelectedDocumentCountChanged()
        {
            if (this.BatchSelectedDocumentCountChanged != null && this.CurrentBatch != null)
            {
                this.BatchSelectedDocumentCountChanged(this,
                    new BatchDocumentCountChangedEventArgs(this.CurrentBatch.
                        SelectedDocumentCount));
            }
        }

        /// <summary>
        /// Raises the <see cref="BatchSelectedPageCountChanged"/> event.
        /// </summary>
        protected virtual void OnBatchSelectedPageCountChanged()
        {
            if (this.BatchSelectedPageCountChanged != null && this.CurrentBatch != null)
            {
                this.BatchSelectedPageCountChanged(this,
                    new BatchPageCountChangedEventArgs(this.CurrentBatch.
                        SelectedPageCount));
            }
        }

        /// <summary>
        /// Raises the <see cref="CurrentDocumentChanged"/> event.
        /// </summary>
        /// <param name="updateChildren">Indicates whether to notify children objects of the event</param>
        /// <param name="e"><see cref="CurrentDocumentChangedEventArgs"/> instance containing event data.</param>
        protected virtual void OnCurrentDocumentChanged(bool updateChildren,
            CurrentDocumentChangedEventArgs e)
        {
            if (this.CurrentDocumentChanged != null)
            {
                this.CurrentDocumentChanged(this, e);
            }

            if (updateChildren)
            {
                // Guid.Empty marks that no single field changed, so all index values should be
                // read again.
                this.OnIndexValueChanged(
                    Guid.Empty);

                // Update values of the associated page.
                this.OnCurrentPageChanged();
            }
        }

        /// <summary>
        /// Raises the <see cref="IndexValueChanged"/> event.
        /// </summary>
        /// <param name="indexFieldID">ID of index field with modified value.</param>
        protected virtual void OnIndexValueChanged(Guid indexFieldID)
        {
            if (this.IndexValueChanged != null)
            {
                this.IndexValueChanged(this, new IndexValueChangedEventArgs(indexFieldID));
            }
        }

        /// <summary>
        /// Raises the <see cref="DocumentsChanged"/> event.
        /// </summary>
        /// <param name="e"><see cref="DocumentsChangedEventArgs"/> instance containing event data.</param>
        protected virtual void OnDocumentsChanged(DocumentsChangedEventArgs e)
        {
            if (CurrentDocument != null)
            {
                CurrentDocument.ClearCachedValues();
                // Sticky values are worked out again only when the event lists document numbers;
                // cached and auto index values are reset either way. This assumes CurrentJob is
                // set whenever CurrentDocument is.
                if (e.DocumentNumbers.Count > 0)
                {
                    foreach (IndexField indexField in CurrentJob.IndexFields)
                    {
                        CalculateStickyValue(CurrentDocument,
                            indexField);
                    }
                }
                CurrentDocument.SetAllAutoIndexValues();
            }
            if (this.DocumentsChanged != null)
            {
                this.DocumentsChanged(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="DocumentsCreated"/> event.
        /// </summary>
        /// <param name="e"><see cref="DocumentsCreatedEventArgs"/> instance containing event data.</param>
        protected virtual void OnDocumentsCreated(DocumentsCreatedEventArgs e)
        {
            if (this.DocumentsCreated != null)
            {
                this.DocumentsCreated(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="DocumentsDeleted"/> event.
        /// </summary>
        /// <param name="e"><see cref="DocumentsDeletedEventArgs"/> instance containing event data.</param>
        protected virtual void OnDocumentsDeleted(DocumentsDeletedEventArgs e)
        {
            if (this.DocumentsDeleted != null)
            {
                this.DocumentsDeleted(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="DocumentsUnselected"/> event.
        /// </summary>
        /// <param name="e"><see cref="DocumentsUnselectedEventArgs"/> instance containing event data.</param>
        protected virtual void OnDocumentsUnselected(DocumentsUnselectedEventArgs e)
        {
            if (this.DocumentsUnselected != null)
            {
                this.DocumentsUnselected(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="DocumentsSelected"/> event.
        /// </summary>
        /// <param name="e"><see cref="DocumentsSelectedEventArgs"/> instance containing event data.</param>
        protected virtual void OnDocumentsSelected(DocumentsSelectedEventArgs e)
        {
            if (this.DocumentsSelected != null)
            {
                this.DocumentsSelected(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="CurrentPageChanged"/> event.
        /// </summary>
        protected virtual void OnCurrentPageChanged()
        {
            Vrs_ChecktoUpdateTargetPage();
            if (this.CurrentPageChanged != null)
            {
                this.CurrentPageChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the <see cref="PagesChanged"/> event.
        /// </summary>
        /// <param name="e"><see cref="PagesChangedEventArgs"/> instance containing event data.</param>
        protected virtual void OnPagesChanged(PagesChangedEventArgs e)
        {
            Vrs_ChecktoUpdateTargetPage();
            if (this.PagesChanged != null)
            {
                this.PagesChanged(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="PagesDeleted"/> event.
        /// </summary>
        /// <param name="e"><see cref="PagesDeletedEventArgs"/> instance containing event data.</param>
        protected virtual void OnPagesDeleted(PagesDeletedEventArgs e)
        {
            if (this.PagesDeleted != null)
            {
                this.PagesDeleted(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="ImageUpdated"/> event.
        /// </summary>
        /// <param name="e"><see cref="JobImageUpdatedEventArgs"/> instance containing event data.</param>
        protected virtual void OnImageUpdated(JobImageUpdatedEventArgs e)
        {
            // The thumbnail is refreshed before listeners hear of the image update.
            RefreshPageThumbnail(e.PageID);
            if (this.ImageUpdated != null)
            {
                this.ImageUpdated(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="PageCreated"/> event.
        /// </summary>
        /// <param name="e"><see cref="PageCreatedEventArgs"/> instance containing event data.</param>
        protected virtual void OnPageCreated(PageCreatedEventArgs e)
        {
            if (CurrentDocument != null)
            {
                // A new page sets auto index values with false passed, unlike the call with no
                // argument in OnDocumentsChanged.
                CurrentDocument.SetAllAutoIndexValues(false);
            }
            if (this.PageCreated != null)
            {
                this.PageCreated(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="PagesUnselected"/> event.
        /// </summary>
        /// <param name="e"><see cref="PagesUnselectedEventArgs"/> instance containing event data.</param>
        protected virtual void OnPagesUnselected(PagesUnselectedEventArgs e)
        {
            if (this.PagesUnselected != null)
            {
                this.PagesUnselected(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="PagesSelected"/> event.
        /// </summary>
        /// <param name="e"><see cref="PagesSelectedEventArgs"/> instance containing event data.</param>
        protected virtual void OnPagesSelected(PagesSelectedEventArgs e)
        {
            if (this.PagesSelected != null)
            {
                this.PagesSelected(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="ValidationScriptsChanged"/> event.
        /// </summary>
        protected virtual void OnValidationScriptsChanged()
        {
            if (this.ValidationScriptsChanged != null)
            {
                this.ValidationScriptsChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Public methods

        public BatchHeader ProcessBatchWorkflow()
        {
            BatchHeader toReturn = null;
            if (CurrentBatch == null)
            {
                return toReturn;
            }

            // Job name and path are read before CloseBatch, since CurrentBatch is no longer set
            // once the batch is closed.
            string jobName = CurrentBatch.OfJob.Name;
            string batchPath = CurrentBatch.BatchPath;

            // The batch is closed and saved before it is handed on, because the workflow works on
            // the batch files at batchPath and so the batch must not stay open here.
            CloseBatch(true, true, false, false);

            // The last opened batch is cleared so the job does not reopen a batch that has moved
            // on in the workflow.
            CurrentJob.Session.LastBatchOpened = String.Empty;
            CurrentJob.SaveJobSession(CurrentJob.Name);

            toReturn = BatchWorkflowClient.ProcessBatch(jobName, batchPath);

            return toReturn;
        }

        public BatchHeader ProcessBatchWorkflow(string jobName, string batchPath)
        {
            BatchHeader toReturn = null;

            DiskJob curJob = GetJob(jobName, false);

            toReturn = BatchWorkflowClient.ProcessBatch(jobName, batchPath);

            // The session is cleared only when the processed batch is the one the job last had
            // open; a null result leaves the session as it was. If GetJob returns null for this
            // jobName, the dereference here throws after the workflow has already run.
            if (toReturn != null && curJob.Session.LastBatchOpened.Equals(toReturn.BatchName))
            {
                curJob.Session.LastBatchOpened = String.Empty;
                curJob.SaveJobSession(curJob.Name);
            }

            return toReturn;
        }

        public BatchHeader ProcessBatch(string jobName, string batchName)
        {
            BatchHeader toReturn = null;

            // Only when the batch to process is the one open now is it closed first; any other
            // batch is handed on while this manager keeps its current batch.
            if (CurrentBatch != null && CurrentBatch.OfJob.Name.Equals(jobName) && CurrentBatch.Name.Equals(batchName))
            {
                CloseBatch(true, true, false, false);
            }

            DiskJob curJob = GetJob(jobName, false);
            string batchPath = Paths.GetBatchPath(curJob.JobBatchesPath(), batchName);

            toReturn = BatchWorkflowClient.ProcessBatch(jobName, batchPath);

            // The session is saved only when this batch was the last one opened, so later starts
            // do not try to reopen it.
            if (curJob.Session.LastBatchOpened.Equals(batchName))
            {
                curJob.Session.LastBatchOpened = String.Empty;
                curJob.SaveJobSession(curJob.Name);
            }

            // The returned header is stored in memory only, without writing it back through
            // storage, and a status change event is raised for it.
            if (toReturn != null)
            {
                SaveBatchHeader(jobName, batchName, toReturn, true);
            }
            return toReturn;
        }

        public void SuspendBatchWorkflow()
        {
            if (CurrentBatch == null)
            {
                return;
            }

            // Suspending closes and saves the current batch and clears it from the session, so it
            // is not reopened automatically.
            CloseBatch(true, true, false, false);

            CurrentJob.Session.LastBatchOpened = String.Empty;
            CurrentJob.SaveJobSession(CurrentJob.Name);
        }

        public BatchHeader NextBatchWorkflow(FindNextBatchOptions opts)
        {
            return BatchWorkflowClient.NextBatch(opts);
        }

        /// <summary>
        /// Get all batchheaders for each job.
        /// </summary>
        private Dictionary<string, List<BatchHeader>> GetAllBatchHeaders(List<DiskJob> jobs)
        {
            Dictionary<string, List<BatchHeader>> result = new Dictionary<string, List<BatchHeader>>();
            foreach (DiskJob job in jobs)
            {
                try
                {
                    // Add throws on a duplicate job name, and the catch above treats that like any
                    // other failure.
                    result.Add(job.Name, new List<BatchHeader>());

                    foreach (DiskBatch batch in job.Batches)
                    {
                        result[job.Name].Add(batch.Header);
                    }
                }
                catch
                {
                    if (IsCurrentJobOrBatchInvalid)
                    {
                        continue;
                    }
                    throw;
                }
            }
            return result;
        }

        public void SaveBatchHeader(string jobName, string batchName, BatchHeader newHeader, bool ignoreSave)
        {
            DiskJob curJob = GetJob(jobName, false);
            if (curJob != null)
            {
                DiskBatch batch = curJob.GetBatch(batchName);
                if (batch != null)
                {
                    // With ignoreSave false the header is saved through storage; with true it only
                    // replaces the in-memory header. The status event is raised in both cases.
                    if (!ignoreSave)
                    {
                        batch.SaveBatchHeader(newHeader, TransactionInfo.Default);
                    }
                    else
                    {
                        batch.Header = newHeader;
                    }

                    // Send an event of BatchStatusChangedEventArgs
                    OnBatchStatusChanged(new BatchStatusChangedEventArgs(batch));
                }
            }
        }

        private BatchHeader GetBatchHeader(string jobName, string batchName)
        {
            DiskJob curJob = GetJob(jobName, false);
            // GetBatch is called twice; a null job or a missing batch returns null, which
            // OpenBatch treats as a batch that does not exist.
            if (curJob != null && curJob.GetBatch(batchName) != null)
            {
                return curJob.GetBatch(batchName).Header;
            }
            return null;
        }

        private void RefreshBatchesList(bool updateCurrentBatch)
        {
            if (_currentJob == null)
            {
                return;
            }

            this.UpdateBatchList();

            // if current batch no longer exists, open another one
            if (updateCurrentBatch && CurrentBatch != null && !this.IsExistedBatch(CurrentBatch) && this.BatchesList.Count > 0)
            {
                CurrentJob.OpenBatch(this.BatchesList[0].Name);
                this.OnCurrentBatchChanged(true);
            }
        }

        /// <summary>
        /// Update the list of batch
        /// </summary>
        private void UpdateBatchList()
        {
            // The whole refresh runs under the jobs list lock so _jobs cannot change while each
            // job rebuilds its batch list.
            lock (m_JobsListLock)
            {
                List<DiskBatch> updatedBatchesList = new List<DiskBatch>();
                Dictionary<string, List<string>> tempExceptionResult = new Dictionary<string, List<string>>();
                foreach (DiskJob job in _jobs)
                {
                    List<string> exceptionResult;
                    List<DiskBatch> tempResult;
                    job.UpdateBatchList(out tempResult, out exceptionResult);
                    // Every job gets an entry in the error map, even when its list of errors is
                    // empty.
                    tempExceptionResult.Add(job.Name, exceptionResult);
                    updatedBatchesList.AddRange(tempResult);
                }
                this.OnBatchesRefreshed(new BatchesRefreshedEventArgs(updatedBatchesList, tempExceptionResult));
            }
        }

        /// <summary>
        /// Whether the batch(CurrentBatch) is an existed one in the current jobs.
        /// </summary>
        /// <param name="CurrentBatch">batch instance will be checked.</param>
        /// <returns></returns>
        private bool IsExistedBatch(DiskBatch CurrentBatch)
        {
            foreach (DiskBatch batch in BatchesList)
            {
                // Batches are matched by name only, across the list of all jobs, so a batch with
                // the same name in another job also counts as existing.
                if (batch.Name == CurrentBatch.Name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the name of the next batch to be scanned.
        /// </summary>
        /// <param name="batchName">Name of batch to be scanned in batch mode.</param>
        /// <param name="autoName">Indicates name of new batch is automatically generated.</param>
        public void SetNextBatch(string batchName, bool autoName)
        {
            if (this.CurrentJob == null)
            {
                return;
            }

            // The name is trimmed before validation so surrounding spaces neither fail validation
            // nor count as a change from NextBatchName.
            batchName = batchName.Trim();
            // Validation runs before the equality check, so an invalid name throws even when it
            // equals the stored next batch name.
            Storage.GetBatch(StorageMode.Primary).ValidateBatchName(
                this._currentJob.Name, this._currentJob.JobBatchesPath(), batchName);

                // while scanning only the jobsmanger should call chage to next batch name
            if (!batchName.Equals(this.CurrentJob.Header.NextBatchName))
            {
                this.CurrentJob.Header.NextBatchName = batchName;

                // mark the job as changed to avoid the test of no new batches in the job
                // when we close the last batch. However, system default means it's autoName
                // and so we should also set to changed in OCP for this name
                if (Storage.AppMode == AppMode.OCP || !autoName)
                {
                    this.CurrentJob.IsChanged = true;
                }

                if (Storage.AppMode == AppMode.OCP)
                {
                    this.SaveCurrentJob();
                }

                // The event is raised only when the name really changes; setting the same name
                // again is silent.
                OnNextBatchNameChanged();
            }
        }

        /// <summary>
        /// Opens an existing batch.
        /// </summary>
        /// <param name="batchName">Name of batch to open.</param>
        public void OpenBatch(string batchName)
        {
            this.OpenBatch(batchName, false);
        }

        public void OpenBatch(string batchName, bool cleanup)
        {
            batchName = batchName.Trim();
            OpenBatch(batchName, cleanup, true);
        }

        private void OpenBatch(string batchName, bool cleanup,
            bool sendUpdates)
        {
            batchName = batchName.Trim();
            if (_currentJob == null)
            {
                return;
            }

            // The current job is checked again inside the lock because another thread may have
            // cleared it between the first check and taking the lock.
            lock (_currentJob)
            {
                if (_currentJob == null)
                {
                    return;
                }

                // If there are unsaved changes, they are discarded
                if (_currentJob.CurrentBatch != null
                    && _currentJob.CurrentBatch.Name != batchName)
                {
                    this.CloseBatch(true, true, false, false);
                }

                EScanSettingsManager.LastBarcodeDetectedForSeparation = string.Empty;

                // if the specified batch does not exist, update the list of batches and
                // throw exception
                BatchHeader batchHeader = GetBatchHeader(_currentJob.Name, batchName);
                // An empty batch name is let through here without a header, so only a named but
                // missing batch refreshes the list and throws OPEN_INVALID_BATCH.
                if ((batchHeader == null) && !string.IsNullOrEmpty(batchName))
                {
                    // The list is refreshed before throwing so listeners stop showing the batch
                    // that no longer exists on disk.
                    this.RefreshBatchesList(false);

                    Dictionary<BatchExceptionParamEnum, object> parameters =
                        new Dictionary<BatchExceptionParamEnum, object>();
                    parameters.Add(BatchExceptionParamEnum.NAME, batchName);
                    parameters.Add(BatchExceptionParamEnum.JOB_NAME, this._currentJob.Name);

                    throw (ExceptionFactory.CreateException(BatchExceptionEnum.OPEN_INVALID_BATCH,
                        parameters));
                }

                // Job settings are reloaded before the open check so CanOpenBatch and the scan
                // profile list see the current settings.
                ReloadCurrentJobSettings(false);
                // When the batch may not be opened the method returns quietly; any batch closed
                // above stays closed and no change event is raised.
                if (!CanOpenBatch(_currentJob.Name, batchName))
                {
                    return;
                }

                if (EScanSettingsManager != null)
                {
                    this.EScanSettingsManager.RefreshScanProfilesList();
                }

                this._currentJob.OpenBatch(batchName, cleanup);
                // Unused index values are removed after the job opens the batch so they are pruned
                // against the batch that is now current.
                this.RemoveUnusedIndexValues();
                if (sendUpdates)
                {
                    this.OnCurrentBatchChanged(true);
                }
                if (_currentJob.CurrentBatch != null)
                {
                    OnBatchStatusChanged(new BatchStatusChangedEventArgs(_currentJob.CurrentBatch));
                }
            }
        }

        /// <summary>
        /// Close current batch with unlock state setting.
        /// </summary>
        /// <param name="sendUpdates">Indicates events should be sent to listeners</param>
        /// <param name="saveChanges">Indicates all unsaved changes should be saved</param>
        /// <param name="resetCurrentInfo">Indicates ask user for input values when next batch is opened</param>
        /// <param name="bKeepLocked">whether or not to keep locked state.</param>
        public void CloseBatch(bool sendUpdates, bool saveChanges,
            bool resetCurrentInfo, bool bKeepLocked)
        {
            if (this._currentJob == null || this._currentJob.CurrentBatch == null)
            {
                return;
            }

            // Unused index values are removed and the remaining ones set before the closing event,
            // so listeners and the save below see the final index data.
            this.RemoveUnusedIndexValues();
            this.SetAllIndexValues();
                        this.OnCurrentBatchClosing();
            // Undo history and clipboard content refer to the batch being closed, so both are
            // cleared before the job closes it.
            this._undoRedoManager.Clear();
            this.CleanupClipboardContent(this._clipboardManager.Get());
            this._clipboardManager.Set(null, true);

            // The job session is saved before the batch closes, while it still records this batch
            // as current.
            this._currentJob.SaveJobSession(this._currentJob.Name);
            this._currentJob.CloseBatch(saveChanges, resetCurrentInfo, bKeepLocked);

            if (sendUpdates)
            {
                this.OnCurrentBatchChanged(true);
            }
                        // A collection is forced after the batch is released, since a closed batch
                        // can leave large page and image objects behind.
                        RunGC();
        }

        /// <summary>
        /// Renames specified batch to a specified name. It must be an existing batch of the current job.
        /// If it is the current batch then it is closed and then reopened. Unsaved changes are discarded.
        /// </summary>
        /// <param name="currentBatchName">The current name of the batch to be renamed.</param>
        /// <param name="newBatchName">The new name of the batch.</param>
        public void RenameBatch(string currentBatchName, string newBatchName)
        {
            this.Rename(currentBatchName, newBatchName);
        }

        /// <summary>
        /// Renames specified batch to a specified name. It must be an existing batch of the current job.
        /// If it is the current batch then it is closed and then reopened. Unsaved changes are discarded.
        /// </summary>
        /// <param name="currentBatchName">The current name of the batch to be renamed.</param>
        /// <param name="newBatchName">The new name of the batch.</param>
        private void Rename(string currentBatchName, string newBatchName)
        {
            if (this._currentJob == null)
            {
                return;
            }

            currentBatchName = currentBatchName.Trim();
            newBatchName = newBatchName.Trim();

            // Names are compared after trimming, so " B1" and "B1" count as the same name and
            // nothing is closed or renamed.
            if (currentBatchName == newBatchName)
            {
                return;
            }

            string nameReopen = string.Empty;
            if (this._currentJob.CurrentBatch != null
                && this._currentJob.CurrentBatch.Name == currentBatchName)
            {
                // The batch being renamed is closed first, with changes saved and no events
                // raised, because the storage rename works on a batch that is not open; it is
                // reopened in the finally block.
                this.CloseBatch(false, true, false, false);
                nameReopen = currentBatchName;
            }

            try
            {
                // The header is cloned before the rename so the event can carry the old values;
                // without the clone both arguments could end up reflecting the renamed batch.
                BatchHeader preHeader = this._currentJob.GetBatch(currentBatchName).Header.Clone();

                this._currentJob.RenameBatch(currentBatchName, newBatchName);

                BatchHeader currentHeader = _currentJob.GetBatch(newBatchName).Header.Clone();

                this.OnBatchRenamed(new BatchRenamedEventArgs(preHeader, currentHeader));

                if (string.Empty != nameReopen)
                {
                    nameReopen = newBatchName;
                }
            }
            finally
            {
                // The reopen runs in finally so the batch closed above is opened again even when
                // the rename throws; nameReopen still holds the old name in that case, because it
                // only switches to the new name after the rename and the event have both
                // succeeded.
                if (string.Empty != nameReopen)
                {
                    this.OpenBatch(nameReopen, false, true);
                }
            }
        }

        /// <summary>
        /// Creates a new batch.
        /// </summary>
        /// <param name="requestOpen">Indicates new batch should be open</param>
        public void NewBatch(bool requestOpen)
        {
            ReloadCurrentJobSettings(false);
            this.NewBatch(this.NextBatchName, requestOpen,
                (EclipseViewersManager.GetInstance().WorkingMode != EclipseWorkingMode.HIGHWAY_TOLL_CAPTURE));
        }

        /// <summary>
        /// Creates a new batch with given batch name.
        /// </summary>
        /// <param name="jobName">Job name of batch</param>
        /// <param name="batchName">batch name</param>
        public void NewBatch(string jobName, string batchName)
        {
            DiskJob job = GetJobForOpen(jobName);
            if (job == null)
            {
                throw ExceptionFactory.CreateException(JobExceptionEnum.JOB_NOT_EXIST,
                  new Dictionary<JobExceptionParamEnum, object> { { JobExceptionParamEnum.NAME, jobName } });
            }
            if (string.IsNullOrEmpty(batchName))
            {
                throw ExceptionFactory.CreateException(BatchExceptionEnum.DEFAULTEXPORT_BATCH_NOT_EXIST);
            }

            batchName = batchName.Trim();
            DiskBatch newBatch;
            try
            {
                newBatch = job.NewBatch(batchName);
            }
            catch (EclipseCommonException ex)
            {
                // For batch exists condition, append to the batch
                if (ex.ErrorCode == (int)BatchExceptionEnum.BATCH_ALREADY_EXISTS
                    || ex.ErrorCode == (int)BatchExceptionEnum.BATCH_NAME_ERROR)
                {
                    newBatch = job.AppendNewBatch();
                }
                else
                {
                    // Rethrowing with "throw ex" resets the stack trace to this line.
                    throw ex;
                }
            }
            this.OnBatchCreated(new BatchCreatedEventArgs(newBatch));
        }

        /// <summary>
        /// Creates a new batch and optionnaly opens it.
        /// </summary>
        /// <param name="batchName">Name of new batch to create.</param>
        /// <param name="requestOpen">Indicates new batch should be open</param>
        /// <param name="requestRefresh">Indicates new batch should be open</param>
        private void NewBatch(string batchName, bool requestOpen,
            bool requestRefresh)
        {
            // Only null is rejected here; an empty or blank name goes on to the job's NewBatch,
            // which decides the outcome.
            if (batchName == null)
            {
                throw ExceptionFactory.CreateException(BatchExceptionEnum.DEFAULTEXPORT_BATCH_NOT_EXIST);
            }
            batchName = batchName.Trim();

            DiskBatch newBatch;
            try
            {
                newBatch = _currentJob.NewBatch(batchName);
            }
            catch (EclipseCommonException ex)
            {
                // For batch exists condition, append to the batch
                if (ex.ErrorCode == (int)BatchExceptionEnum.BATCH_ALREADY_EXISTS
                    || ex.ErrorCode == (int)BatchExceptionEnum.BATCH_NAME_ERROR)
                {
                    newBatch = _currentJob.AppendNewBatch();
                }
                else
                {
                    throw ex;
                }
            }
            this.OnBatchCreated(new BatchCreatedEventArgs(newBatch));

            if (requestOpen)
            {
                this.OpenBatch(newBatch.Name, false, true);
            }

            // The next batch name is derived from the batch actually created and passed as an
            // automatic name, so in non-OCP mode it does not mark the job as changed.
            this.SetNextBatch(
                DiskJob.IncBatchCounter(newBatch.Name, false),
                true);

            // A scanning document saved in the session is applied again after the new batch is
            // created, so it carries over into that batch.
            if (!string.IsNullOrEmpty(_currentJob.Session.ScanningDocument))
            {
                this.SetScanningDocument(_currentJob.Session.ScanningDocument);
            }
        }

        /// <summary>
        /// Validate job name is valid or not.
        /// </summary>
        /// <param name="ofJob">job name to be validated.</param>
        /// <param name="newBatchName">batch name to be validated.</param>
        public void ValidateBatchName(DiskJob ofJob, string newBatchName)
        {
            if (ofJob != null)
            {
                Storage.GetBatch(StorageMode.Primary).ValidateBatchName(
                    ofJob.Name, ofJob.JobBatchesPath(), newBatchName);
            }
        }

        /// <summary>
        /// Deletes the specified batch.
        /// </summary>
        /// <param name="jobName">Name of the job holding the batch.</param>
        /// <param name="batchName">Name of batch to delete.</param>
        public void DeleteBatch(string jobName, string batchName)
        {
            DiskJob curJob = GetJob(jobName, false);
            // An unknown job makes the delete return quietly instead of throwing.
            if (curJob == null)
            {
                return;
            }
            batchName = batchName.Trim();

            // check to see if the deleted batch is the current batch
            bool reopenCurrentBatch = false;
            // The delete is compared against the current job and batch by name; only then is the
            // batch closed, without saving, before its files are removed.
            if (_currentJob != null && _currentJob.CurrentBatchName.Equals(batchName) && _currentJob.Name.Equals(jobName))
            {
                reopenCurrentBatch = true;
                // Changes are discarded on close because the batch is about to be deleted.
                this.CloseBatch(true, false, false, false);
            }

            curJob.DeleteBatch(batchName);
            this.OnBatchDeleted(new BatchDeletedEventArgs(curJob.Name, batchName));

            // reopen current batch if needed
            if (reopenCurrentBatch)
            {
                // After the current batch is deleted, listeners are told again so they show that
                // no batch is open; no other batch is opened here.
                this.OnCurrentBatchChanged(true);
            }
            RunGC();
        }

        /// <summary>
        /// Repairs the specified batch.
        /// </summary>
        /// <param name="batchName">Name of batch to repair.</param>
        public void RepairBatch(string batchName)
        {
            if (_currentJob == null)
            {
                return;
            }

            this._currentJob.RepairBatch(batchName.Trim());
        }

        #endregion

    }

}
