/*
 * Coordinates jobs, batches, documents and pages through one lazily created instance. The state
 * properties walk from the current job to its batch, document, page and index field, and each
 * yields null, 0 or an empty string when a link is missing. Copy, Cut and Paste only queue work
 * items. The internal CopyX, CutX, PasteX and PasteFiles methods take the same arguments as those
 * work items and make the changes. Each of them snapshots a BatchState, changes the batch, raises
 * change events and registers one undo action. The clipboard content and the cut marks on
 * documents and pages are shared between these methods: a cut made by marking is completed by the
 * next paste, which deletes the marked originals. Crop and Rescan follow the same pattern of
 * snapshotting and then changing the batch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement.KCECRelease;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Tools;
using Galtarix.VRS.UI.Common.Tools;
using IUndoableManager = Galtarix.Eclipse.Tools.IUndoableManager;
using UndoRedoManager = Galtarix.Eclipse.Tools.UndoRedoManager;
using Image = Galtarix.Eclipse.Toolkit.Pages.Image;

namespace Galtarix.Eclipse.JobsManagement
{
    /// <summary>
    /// The jobs manager's core: the singleton, its state, its events and the clipboard, import and
    /// crop operations.
    /// </summary>
    public partial class JobsManager : IUndoableManager
    {
        #region Fields

        /// <summary>
        /// Exporters loaded from the program's folder.
        /// </summary>
        private List<IExporter> _exporters = new List<IExporter>();

        /// <summary>
        /// Release scripts loaded from the program's folder.
        /// </summary>
        private List<IReleaseScript> _releaseScripts = new List<IReleaseScript>();

        /// <summary>
        /// Undoable items created during the running scan; folded into one ScanAction when it ends.
        /// </summary>
        private List<object> _scannedItems = new List<object>();

        /// <summary>
        /// Work items waiting for the jobs manager thread.
        /// </summary>
        private Queue<BatchWorkItem> _workItems = new Queue<BatchWorkItem>();

        /// <summary>
        /// Guards the jobs list.
        /// </summary>
        private readonly object m_JobsListLock = new object();

        /// <summary>
        /// TRUE once the zonal OCR engine and the classifier are initialized.
        /// </summary>
        private bool m_ocrEngineInitialized = false;

        /// <summary>
        /// Input file of the last page a folder scan delivered.
        /// </summary>
        private string m_FolderScanInputFilePath = string.Empty;

        /// <summary>
        /// Release script that exports through a registered connector.
        /// </summary>
        private KCECReleaseManager m_KCECReleaseScript = new KCECReleaseManager();

        #endregion

        #region Construction

        /// <summary>
        /// Private so that instances come only from GetInstance; the collaborating singletons are
        /// fetched once here, so every method works with the same clipboard, undo/redo, viewers and
        /// waiting-dialog managers.
        /// </summary>
        private JobsManager()
        {
            _jobs = new List<DiskJob>();
            _jobTemplates = new List<DiskJob>();
            _clipboardManager = ClipboardManager.GetInstance();
            _undoRedoManager = UndoRedoManager.GetInstance();
            _viewersManager = EclipseViewersManager.GetInstance();
            _waitingDialogManager = VRS.UI.Common.Tools.WaitingDialogManager.GetInstance();
        }

        /// <summary>
        /// Returns the jobs manager, creating it on first use and again after Exit.
        /// </summary>
        public static JobsManager GetInstance()
        {
            if (_jobsManager == null)
            {
                _jobsManager = new JobsManager();
            }
            return _jobsManager;
        }

        #endregion

        #region State

        /// <summary>
        /// The user jobs and batches are opened for.
        /// </summary>
        private string _userName
        {
            // Read from Storage on every access and never cached, so a user change made there
            // applies to the next job or batch opened, without any notice to this class.
            get { return Storage.UserName; }
        }

        public DiskJob CurrentJob
        {
            get { return _currentJob; }
        }

        public DiskBatch CurrentBatch
        {
            // Every property below goes through this one, so none of them is non-null or non-zero
            // while there is no current job.
            get { return _currentJob != null ? _currentJob.CurrentBatch : null; }
        }

        public DiskDocument CurrentDocument
        {
            // CurrentBatch is read once into a local, so the null test and the member read use the
            // same batch even if the current batch changes in between.
            get { DiskBatch batch = CurrentBatch; return batch != null ? batch.CurrentDocument : null; }
        }

        public DiskPage CurrentPage
        {
            get { DiskBatch batch = CurrentBatch; return batch != null ? batch.CurrentPage : null; }
        }

        public int CurrentDocumentNumber
        {
            // 0 stands for no current document only when there is no batch; with a batch open, the
            // batch's own number is returned unchanged.
            get { DiskBatch batch = CurrentBatch; return batch != null ? batch.CurrentDocumentNumber : 0; }
        }

        public int CurrentPageNumber
        {
            get { DiskBatch batch = CurrentBatch; return batch != null ? batch.CurrentPageNumber : 0; }
        }

        public IndexField CurrentIndexField
        {
            get { return _currentJob != null ? _currentJob.CurrentIndexField : null; }
        }

        /// <summary>
        /// The document the next scanned pages go to: the batch's, or the job session's while no
        /// batch is open. Never null.
        /// </summary>
        public string ScanningDocument
        {
            get
            {
                string value = null;
                // An open batch takes precedence: once a batch exists, the session's document is
                // not consulted, even when the batch returns null (which then yields an empty
                // string).
                if (CurrentBatch != null)
                {
                    value = CurrentBatch.ScanningDocument;
                }
                else if (_currentJob != null)
                {
                    value = _currentJob.Session.ScanningDocument;
                }
                return value ?? string.Empty;
            }
        }

        /// <summary>
        /// The index fields of the current job, or null without a current job.
        /// </summary>
        public IndexField[] IndexFieldsList
        {
            get { return _currentJob != null ? _currentJob.IndexFields : null; }
        }

        public List<DiskJob> JobsList
        {
            get { return _jobs; }
        }

        public List<DiskJob> JobTemplatesList
        {
            get { return _jobTemplates; }
        }

        /// <summary>
        /// The batches of every job in the jobs list.
        /// </summary>
        public List<DiskBatch> BatchesList
        {
            get
            {
                // A new list is built on each call under m_JobsListLock, so callers can enumerate
                // it while jobs are added or removed; the DiskBatch objects in it are the live
                // ones, not copies.
                List<DiskBatch> batches = new List<DiskBatch>();
                lock (m_JobsListLock)
                {
                    foreach (DiskJob job in _jobs)
                    {
                        batches.AddRange(job.Batches);
                    }
                }
                return batches;
            }
        }

        public List<IExporter> Exporters
        {
            get { return _exporters; }
        }

        public List<IReleaseScript> ReleaseScripts
        {
            get { return _releaseScripts; }
        }

        /// <summary>
        /// Name of the next batch of the current job, or an empty string without a current job.
        /// </summary>
        public string NextBatchName
        {
            get { return _currentJob != null ? _currentJob.Header.NextBatchName : string.Empty; }
        }

        /// <summary>
        /// Set when the server reports that the current job no longer exists for this station.
        /// </summary>
        public bool IsCurrentJobInvalid { get; set; }

        /// <summary>
        /// Set when the server reports that the current batch is gone or held by another station.
        /// </summary>
        public bool IsCurrentBatchInvalid { get; set; }

        public bool IsCurrentJobOrBatchInvalid
        {
            // CanPaste and CanCreateBatch test this single flag, so either kind of invalidity
            // blocks pasting and creating batches.
            get { return IsCurrentJobInvalid || IsCurrentBatchInvalid; }
        }

        /// <summary>
        /// IsCopying, IsCutting and IsPasting are true only while the matching internal method
        /// runs, and are reset in its finally block, so handlers of events raised during the
        /// operation can tell why the batch changed.
        /// </summary>
        public bool IsCopying { get; private set; }

        public bool IsCutting { get; private set; }

        public bool IsPasting { get; private set; }

        public EScanSettingsManager EScanSettingsManager
        {
            // Fetched from the scan manager singleton on each access rather than held in a field.
            get { return EclipseScanManager.GetInstance().EScanSettingsManager; }
        }

        public ECorrectionsManager ECorrectionsManager
        {
            get { return EclipseScanManager.GetInstance().ECorrectionsManager; }
        }

        public EBackgroundCorrectionsManager EBackgroundCorrectionsManager
        {
            get { return EclipseScanManager.GetInstance().EBackgroundCorrectionsManager; }
        }

        #endregion

        #region Events

        public event EventHandler<BatchLoadingEventArgs> BatchLoading;
        public event EventHandler BatchLoaded;
        public event EventHandler<BatchClosingEventArgs> BatchClosing;
        public event EventHandler<BatchClosedEventArgs> BatchClosed;
        public event EventHandler<DocumentThumbnailImagesLoadedSavedEventArgs> DocumentThumbnailImagesLoaded;
        public event EventHandler<DocumentThumbnailImagesLoadedSavedEventArgs> DocumentThumbnailImagesSaved;
        public event EventHandler<JobsListChangedEventArgs> JobsListChanged;
        public event EventHandler JobTemplatesListChanged;
        public event EventHandler<JobCreatedEventArgs> JobCreated;
        public event EventHandler<JobDeletedEventArgs> JobDeleted;
        public event EventHandler CurrentJobChanged;
        public event EventHandler CurrentJobClosing;
        public event EventHandler NextBatchNameChanged;
        public event EventHandler ScanningDocumentNumberChanged;
        public event EventHandler CurrentReleaseScriptChanged;
        public event EventHandler IndexFieldsListChanged;
        public event EventHandler CurrentIndexFieldChanged;
        public event EventHandler<IndexFieldSettingChangedEventArgs> CurrentIndexFieldSettingsChanged;
        public event EventHandler CurrentJobSettingsChanged;
        public event EventHandler<BatchesListChangedEventArgs> BatchesListChanged;
        public event EventHandler<BatchCreatedEventArgs> BatchCreated;
        public event EventHandler<BatchesRefreshedEventArgs> BatchesRefreshed;
        public event EventHandler<BatchDeletedEventArgs> BatchDeleted;
        public event EventHandler<BatchRenamedEventArgs> BatchRenamed;
        public event EventHandler<BatchStatusChangedEventArgs> BatchStatusChanged;
        public event EventHandler CurrentBatchClosing;
        public event EventHandler CurrentBatchChanged;
        public event EventHandler CurrentBatchChangeCompleted;
        public event EventHandler<BatchDocumentCountChangedEventArgs> BatchDocumentCountChanged;
        public event EventHandler<BatchPageCountChangedEventArgs> BatchPageCountChanged;
        public event EventHandler<BatchDocumentCountChangedEventArgs> BatchSelectedDocumentCountChanged;
        public event EventHandler<BatchPageCountChangedEventArgs> BatchSelectedPageCountChanged;
        public event EventHandler<CurrentDocumentChangedEventArgs> CurrentDocumentChanged;
        public event EventHandler<IndexValueChangedEventArgs> IndexValueChanged;
        public event EventHandler<DocumentsChangedEventArgs> DocumentsChanged;
        public event EventHandler<DocumentsCreatedEventArgs> DocumentsCreated;
        public event EventHandler<DocumentsDeletedEventArgs> DocumentsDeleted;
        public event EventHandler<DocumentsUnselectedEventArgs> DocumentsUnselected;
        public event EventHandler<DocumentsSelectedEventArgs> DocumentsSelected;
        public event EventHandler CurrentPageChanged;
        public event EventHandler<PagesChangedEventArgs> PagesChanged;
        public event EventHandler<PagesDeletedEventArgs> PagesDeleted;
        public event EventHandler<JobImageUpdatedEventArgs> ImageUpdated;
        public event EventHandler<ImageUpdatedEventArgs> PreviewImageUpdated;
        public event EventHandler<PageCreatedEventArgs> PageCreated;
        public event EventHandler<PagesUnselectedEventArgs> PagesUnselected;
        public event EventHandler<PagesSelectedEventArgs> PagesSelected;
        public event EventHandler ValidationScriptsChanged;

        #endregion

        #region Batch rules

        /// <summary>
        /// A batch that is exporting or waits in the export queue is not opened for editing.
        /// </summary>
        private bool CanOpenBatch(string jobName, string batchName)
        {
            return !IsExportingOrQueued(jobName, batchName);
        }

        /// <summary>
        /// A new batch can be created in a job of the jobs list while the current job and batch are
        /// valid.
        /// </summary>
        public bool CanCreateBatch(string jobName)
        {
            // Both conditions must hold: a job name that is not in the jobs list gives false even
            // when the current job and batch are valid.
            return !IsCurrentJobOrBatchInvalid && GetJob(jobName, false) != null;
        }

        /// <summary>
        /// Saves the current batch with its index values.
        /// </summary>
        public void SaveCurrentBatch()
        {
            DiskBatch batch = CurrentBatch;
            if (batch == null)
            {
                return;
            }
            // Index values are applied before Save, so the saved batch includes the values just
            // entered.
            SetAllIndexValues();
            batch.Save();
        }

        #endregion

        #region Batch state

        /// <summary>
        /// Unselects every document and page and removes all cut marks.
        /// </summary>
        private void ClearCurrentBatchState()
        {
            if (CurrentBatch == null)
            {
                return;
            }
            // Selections are cleared first and marks second; an empty list with false clears every
            // mark, because MarkDocuments and MarkPages compute each target as mark && listed.
            UnselectDocuments(SelectedDocuments());
            UnselectPages(SelectedPages());
            MarkDocuments(new List<int>(), false);
            MarkPages(new SortedList<int, List<int>>(), false);
        }

        /// <summary>
        /// Puts back the selection, current position, current index field and marks of a state.
        /// </summary>
        private void RestoreBatchState(BatchState state)
        {
            if (CurrentBatch == null || state == null)
            {
                return;
            }
            // Documents and pages are selected exclusively, so only one of the two is restored.
            if (state.SelectedDocuments.Count > 0)
            {
                SelectDocuments(state.SelectedDocuments);
            }
            else if (state.SelectedPages.Count > 0)
            {
                SelectPages(state.SelectedPages);
            }
            // The current document and page are restored even when the snapshot had no selection.
            SetCurrent(state.CurrentDocumentNumber, state.CurrentPageNumber);
            // A snapshot may name an index field that was deleted since; such a field is skipped,
            // and Guid.Empty means no field was current.
            if (state.CurrentIndexFieldId != Guid.Empty && _currentJob.GetIndexField(state.CurrentIndexFieldId) != null)
            {
                SetCurrentIndexField(state.CurrentIndexFieldId, true);
            }
            MarkDocuments(state.MarkedDocuments, true);
            MarkPages(state.MarkedPages, true);
        }

        /// <summary>
        /// Clears the mark of every document, then sets the given documents to mark.
        /// </summary>
        private void MarkDocuments(List<int> documentNumbers, bool mark)
        {
            DiskBatch batch = CurrentBatch;
            if (batch == null)
            {
                return;
            }
            List<int> changed = new List<int>();
            foreach (DiskDocument document in batch.Documents)
            {
                // The input replaces all marks rather than adding to them. Example: documents 1, 2
                // and 3 with 2 marked; MarkDocuments([3], true) unmarks 2 and marks 3, giving
                // changed = [2, 3] and one DocumentsChanged event.
                bool marked = mark && documentNumbers.Contains(document.Number);
                if (document.Marked != marked)
                {
                    document.Marked = marked;
                    changed.Add(document.Number);
                }
            }
            // No event is raised when nothing changed, so clearing already clear marks is quiet.
            if (changed.Count > 0)
            {
                OnDocumentsChanged(new DocumentsChangedEventArgs(changed));
            }
        }

        /// <summary>
        /// Clears the mark of every page, then sets the given pages to mark.
        /// </summary>
        private void MarkPages(SortedList<int, List<int>> pages, bool mark)
        {
            DiskBatch batch = CurrentBatch;
            if (batch == null)
            {
                return;
            }
            SortedList<int, List<int>> changed = new SortedList<int, List<int>>();
            foreach (DiskDocument document in batch.Documents)
            {
                foreach (DiskPage page in document.Pages)
                {
                    // The ContainsKey test comes before the indexer because a SortedList indexer
                    // throws KeyNotFoundException for a missing key.
                    bool marked = mark && pages.ContainsKey(document.Number) && pages[document.Number].Contains(page.Number);
                    if (page.Marked != marked)
                    {
                        page.Marked = marked;
                        // Changed pages are grouped by document number, the same shape as the
                        // input, for a single PagesChanged event.
                        if (!changed.ContainsKey(document.Number))
                        {
                            changed.Add(document.Number, new List<int>());
                        }
                        changed[document.Number].Add(page.Number);
                    }
                }
            }
            if (changed.Count > 0)
            {
                OnPagesChanged(new PagesChangedEventArgs(changed));
            }
        }

        #endregion

        #region Clipboard

        /// <summary>
        /// TRUE when the clipboard holds documents, pages (with a current document to receive them)
        /// or files of the system clipboard.
        /// </summary>
        public bool CanPaste()
        {
            if (CurrentBatch == null || IsCurrentJobOrBatchInvalid)
            {
                return false;
            }
            object content = _clipboardManager.Get();
            // Documents can be pasted without a current document, since PasteDocuments then
            // appends them; pages and files need a document to receive them.
            if (content is List<DiskDocument>)
            {
                return true;
            }
            if (CurrentDocument == null)
            {
                return false;
            }
            // The system clipboard is checked last; a file drop list counts here even when its
            // files later turn out not to be importable.
            return (content is SortedList<int, List<DiskPage>>) || Clipboard.ContainsFileDropList();
        }

        /// <summary>
        /// Copies the selected documents, else the selected pages, else the current page.
        /// </summary>
        public void Copy()
        {
            DiskBatch batch = CurrentBatch;
            if (batch == null)
            {
                return;
            }
            // Selected documents take precedence over selected pages, and selected pages over the
            // current page (see PagesToWorkOn).
            if (batch.SelectedDocumentCount > 0)
            {
                // Nothing on the clipboard changes in this method; the change happens only when
                // the queued item is processed.
                QueueUncountableTask(new CopyDocumentsWorkItem(batch, batch.SelectedDocuments(), true));
            }
            else
            {
                SortedList<int, List<int>> pages = PagesToWorkOn(batch);
                // With no selected page and no current page, the list is empty and nothing is
                // queued.
                if (pages.Count > 0)
                {
                    QueueUncountableTask(new CopyPagesWorkItem(batch, pages, true));
                }
            }
        }

        /// <summary>
        /// Cuts the selected documents, else the selected pages, else the current page.
        /// </summary>
        public void Cut()
        {
            DiskBatch batch = CurrentBatch;
            if (batch == null)
            {
                return;
            }
            // Same precedence as Copy, but the cut work item removes the originals from the batch.
            if (batch.SelectedDocumentCount > 0)
            {
                QueueUncountableTask(new CutDocumentsWorkItem(batch, batch.SelectedDocuments(), true));
            }
            else
            {
                SortedList<int, List<int>> pages = PagesToWorkOn(batch);
                if (pages.Count > 0)
                {
                    QueueUncountableTask(new CutPagesWorkItem(batch, pages, true));
                }
            }
        }

        /// <summary>
        /// Pastes the clipboard's documents after the current document, its pages after the given
        /// page of the current document, or the files of the system clipboard after that page.
        /// Files that cannot be imported are reported with ImageImportException once the others
        /// are queued.
        /// </summary>
        public void Paste(int pageNumber)
        {
            DiskBatch batch = CurrentBatch;
            if (batch == null)
            {
                return;
            }
            object content = _clipboardManager.Get();
            // Documents on the application clipboard take precedence over both pages and files on
            // the system clipboard.
            if (content is List<DiskDocument>)
            {
                QueueUncountableTask(new PasteDocumentsWorkItem(batch, (List<DiskDocument>)content, true));
                return;
            }
            if (CurrentDocument == null)
            {
                return;
            }
            if (content is SortedList<int, List<DiskPage>>)
            {
                // The current page is moved first because PastePages inserts after
                // CurrentPageNumber, not after a page passed to it.
                if (pageNumber != CurrentPageNumber)
                {
                    SetCurrentPage(pageNumber);
                }
                QueueUncountableTask(new PastePagesWorkItem(batch, (SortedList<int, List<DiskPage>>)content, true));
                return;
            }
            if (!Clipboard.ContainsFileDropList())
            {
                return;
            }

            // compatible keeps paths in drop order, table holds every file with an empty string or
            // its reason, and incompatible holds only the rejected files keyed by path.
            List<string> compatible = new List<string>();
            SortedList<string, string> table = new SortedList<string, string>();
            SortedList<string, string> incompatible = new SortedList<string, string>();
            foreach (string file in Clipboard.GetFileDropList())
            {
                // Each file is opened here on the calling thread to test that it is readable,
                // before anything is queued.
                string reason = ImportProblem(file);
                table[file] = reason ?? string.Empty;
                if (reason == null)
                {
                    compatible.Add(file);
                }
                else
                {
                    incompatible[file] = reason;
                }
            }
            // Readable files are queued before the exception is thrown, so a mixed drop still
            // imports what it can. Example: three files with one unreadable queue two files, then
            // throw with CompatibleImages = 2.
            if (compatible.Count > 0)
            {
                QueueUncountableTask(new PasteFilesWorkItem(batch, compatible, pageNumber, true));
            }
            if (incompatible.Count > 0)
            {
                throw ExceptionFactory.CreateException(ImageExceptionEnum.ImageImportException,
                    new Dictionary<ImageExceptionParamEnum, object> {
                        { ImageExceptionParamEnum.Table, table },
                        { ImageExceptionParamEnum.IncompatibleImages, incompatible },
                        { ImageExceptionParamEnum.CompatibleImages, compatible.Count } });
            }
        }

        /// <summary>
        /// The selected pages, or the current page when none is selected.
        /// </summary>
        private static SortedList<int, List<int>> PagesToWorkOn(DiskBatch batch)
        {
            SortedList<int, List<int>> pages = batch.SelectedPages();
            // When no page is selected, the method falls back to the current document and page.
            // With neither, the list is empty and the callers queue nothing.
            return pages.Count > 0 ? pages : batch.CurrentDocumentAndPage();
        }

        /// <summary>
        /// Ends a pending cut: the marks of cut documents and pages are removed, so a later paste
        /// no longer moves them.
        /// </summary>
        private void CancelCut()
        {
            // A copy leaves no marks behind (CopyDocuments and CopyPages mark only when isCopied
            // is false), so there is nothing to clear.
            if (CurrentBatch == null || _clipboardManager.IsCopied())
            {
                return;
            }
            MarkDocuments(new List<int>(), false);
            MarkPages(new SortedList<int, List<int>>(), false);
        }

        /// <summary>
        /// Deletes the files of clipboard content that no undo step or clipboard holds any more.
        /// </summary>
        private void CleanupClipboardContent(object content)
        {
            if (content is List<DiskDocument>)
            {
                // Whole documents are deleted for document content, while for page content only
                // the images of each page are deleted.
                foreach (DiskDocument document in (List<DiskDocument>)content)
                {
                    document.Delete();
                }
            }
            else if (content is SortedList<int, List<DiskPage>>)
            {
                foreach (KeyValuePair<int, List<DiskPage>> pair in (SortedList<int, List<DiskPage>>)content)
                {
                    foreach (DiskPage page in pair.Value)
                    {
                        page.DeleteImages();
                    }
                }
            }
        }

        /// <summary>
        /// Puts copies of documents on the clipboard. isCopied FALSE makes it a cut that the next
        /// paste completes by deleting the marked documents.
        /// </summary>
        internal void CopyDocuments(List<int> documentNumbers, bool isCopied)
        {
            DiskBatch batch = CurrentBatch;
            if (batch == null || documentNumbers.Count == 0)
            {
                return;
            }
            IsCopying = true;
            try
            {
                // The snapshot is taken before any mark or clipboard change, so undo can restore
                // the selection, the position and the earlier marks.
                BatchState state = new BatchState(batch);
                List<DiskDocument> copies = batch.CopyDocuments(documentNumbers);
                // The previous content and its copied flag are stored in the undo action, so undo
                // can put them back on the clipboard.
                object previous = _clipboardManager.Get();
                bool previousCopied = _clipboardManager.IsCopied();

                _clipboardManager.Set(copies, isCopied);
                // With isCopied true, every mark is cleared; with false, exactly these documents
                // are marked and earlier marks are dropped. Example: CopyDocuments([2], false)
                // marks document 2 for the next paste to delete.
                MarkDocuments(documentNumbers, !isCopied);
                // Page marks are cleared so that only one kind of cut is pending at a time.
                MarkPages(new SortedList<int, List<int>>(), false);

                _undoRedoManager.Add(this, new CopyDocumentsAction(state, copies, previous, previousCopied, isCopied,
                    new List<int>(documentNumbers), _viewersManager.GetCurrentViewerState()));
            }
            finally
            {
                // Reset in finally, so an exception from the batch or the clipboard does not leave
                // IsCopying set.
                IsCopying = false;
            }
        }

        /// <summary>
        /// Puts copies of pages on the clipboard, as CopyDocuments does for documents.
        /// </summary>
        internal void CopyPages(SortedList<int, List<int>> pages, bool isCopied)
        {
            DiskBatch batch = CurrentBatch;
            if (batch == null || pages.Count == 0)
            {
                return;
            }
            IsCopying = true;
            try
            {
                BatchState state = new BatchState(batch);
                SortedList<int, List<DiskPage>> copies = batch.CopyPages(pages);
                // An empty copy result returns before the clipboard or the marks are touched; the
                // finally block still resets IsCopying.
                if (copies.Count == 0)
                {
                    return;
                }
                object previous = _clipboardManager.Get();
                bool previousCopied = _clipboardManager.IsCopied();

                _clipboardManager.Set(copies, isCopied);
                // The mirror of CopyDocuments: document marks are cleared and the given pages take
                // the cut marks.
                MarkDocuments(new List<int>(), false);
                MarkPages(pages, !isCopied);

                _undoRedoManager.Add(this, new CopyPagesAction(state, copies, previous, previousCopied, isCopied,
                    pages, _viewersManager.GetCurrentViewerState()));
            }
            finally
            {
                IsCopying = false;
            }
        }

        /// <summary>
        /// Moves documents to the clipboard: copies go on the clipboard and the documents leave the
        /// batch.
        /// </summary>
        internal void CutDocuments(List<int> documentNumbers, bool undoable)
        {
            DiskBatch batch = CurrentBatch;
            if (batch == null || documentNumbers.Count == 0)
            {
                return;
            }
            IsCutting = true;
            try
            {
                // The pending marks of an earlier cut are cleared, so the next paste does not
                // delete those documents as well.
                if (undoable)
                {
                    CancelCut();
                }
                BatchState state = new BatchState(batch);
                // Copies are taken before the originals are deleted, because the clipboard has to
                // hold the content after it has left the batch.
                List<DiskDocument> copies = batch.CopyDocuments(documentNumbers);
                object previous = _clipboardManager.Get();
                bool previousCopied = _clipboardManager.IsCopied();

                // The returned DeleteDocumentsAction is not registered itself; its documents and
                // numbers go into the cut's own action, so the whole cut undoes as one step.
                DeleteDocumentsAction deleted = DeleteDocuments(documentNumbers, null, false);
                // The content is flagged as not copied, which makes the next PasteDocuments look
                // for marked originals to delete.
                _clipboardManager.Set(copies, false);

                CutDocumentsAction action = new CutDocumentsAction(state, deleted.Documents, deleted.DocumentNumbers,
                    copies, previous, previousCopied, _viewersManager.GetCurrentViewerState());
                // The action is always built, but it is registered only when undoable.
                if (undoable)
                {
                    _undoRedoManager.Add(this, action);
                }
            }
            finally
            {
                IsCutting = false;
            }
        }

        /// <summary>
        /// Moves pages to the clipboard, as CutDocuments does for documents.
        /// </summary>
        internal void CutPages(SortedList<int, List<int>> pages, bool undoable)
        {
            DiskBatch batch = CurrentBatch;
            if (batch == null || pages.Count == 0)
            {
                return;
            }
            IsCutting = true;
            try
            {
                if (undoable)
                {
                    CancelCut();
                }
                BatchState state = new BatchState(batch);
                SortedList<int, List<DiskPage>> copies = batch.CopyPages(pages);
                // An empty copy result returns before any page is deleted.
                if (copies.Count == 0)
                {
                    return;
                }
                object previous = _clipboardManager.Get();
                bool previousCopied = _clipboardManager.IsCopied();

                DeletePagesAction deleted = DeletePages(pages, null, false);
                _clipboardManager.Set(copies, false);

                CutPagesAction action = new CutPagesAction(state, deleted.Pages, deleted.PageNumbers, copies,
                    previous, previousCopied, _viewersManager.GetCurrentViewerState());
                if (undoable)
                {
                    _undoRedoManager.Add(this, action);
                }
            }
            finally
            {
                IsCutting = false;
            }
        }

        /// <summary>
        /// Inserts copies of the clipboard documents after the current document. When the clipboard
        /// holds a cut whose documents are still marked, those are deleted first and the clipboard
        /// is emptied.
        /// </summary>
        internal void PasteDocuments(List<DiskDocument> documents, bool undoable)
        {
            DiskBatch batch = CurrentBatch;
            if (batch == null || documents.Count == 0)
            {
                return;
            }
            IsPasting = true;
            try
            {
                BatchState state = new BatchState(batch);
                object previous = _clipboardManager.Get();
                bool previousCopied = _clipboardManager.IsCopied();

                DeleteDocumentsAction deleteAction = null;
                // Only cut content deletes originals, and only those still marked; deleting them
                // here is what turns the paste into a move.
                if (!previousCopied)
                {
                    List<int> marked = new List<int>();
                    foreach (DiskDocument document in batch.Documents)
                    {
                        if (document.Marked)
                        {
                            marked.Add(document.Number);
                        }
                    }
                    if (marked.Count > 0)
                    {
                        MarkDocuments(new List<int>(), false);
                        deleteAction = DeleteDocuments(marked, null, false);
                    }
                }

                // The copies go after the current document, or at the end when there is none.
                int position = CurrentDocument != null ? batch.GetDocumentIndex(CurrentDocumentNumber) + 1 : batch.DocumentCount;
                SortedList<int, DiskDocument> pasted = new SortedList<int, DiskDocument>();
                foreach (DiskDocument document in documents)
                {
                    // Every paste clones again, so the clipboard documents stay untouched and can
                    // be pasted more than once.
                    DiskDocument copy = document.Clone(null);
                    pasted.Add(position++, copy);
                }
                // pasted is keyed by target index, with copies in clipboard order, which is the
                // shape UndeleteDocuments receives.
                UndeleteDocuments(pasted, false);
                foreach (DiskDocument document in pasted.Values)
                {
                    foreach (DiskPage page in document.Pages)
                    {
                        // Each pasted page gets the next value of the batch's page sequence
                        // counter before its file names are corrected.
                        page.PageSeqNumber = ++batch.PageSeqNumber;
                        page.CorrectFileNames();
                    }
                }
                if (deleteAction != null)
                {
                    // The clipboard is emptied only after a cut has been completed, so moved
                    // documents cannot be pasted a second time; copied content stays for further
                    // pastes.
                    _clipboardManager.Set(null, true);
                }

                List<int> numbers = new List<int>();
                foreach (DiskDocument document in pasted.Values)
                {
                    numbers.Add(document.Number);
                }
                // numbers is never empty here, because documents.Count > 0 and each document
                // produces one clone.
                MoveToDocument(numbers[0]);

                if (undoable)
                {
                    _undoRedoManager.Add(this, new PasteDocumentsAction(state, pasted, numbers, previous, previousCopied,
                        deleteAction, _viewersManager.GetCurrentViewerState()));
                }
            }
            finally
            {
                IsPasting = false;
            }
        }

        /// <summary>
        /// Inserts copies of the clipboard pages after the current page of the current document.
        /// A pending cut is completed as in PasteDocuments.
        /// </summary>
        internal void PastePages(SortedList<int, List<DiskPage>> pages, bool undoable)
        {
            DiskBatch batch = CurrentBatch;
            if (batch == null || CurrentDocument == null || pages.Count == 0)
            {
                return;
            }
            IsPasting = true;
            try
            {
                BatchState state = new BatchState(batch);
                object previous = _clipboardManager.Get();
                bool previousCopied = _clipboardManager.IsCopied();

                DeletePagesAction deleteAction = null;
                if (!previousCopied)
                {
                    SortedList<int, List<int>> marked = new SortedList<int, List<int>>();
                    foreach (DiskDocument document in batch.Documents)
                    {
                        foreach (DiskPage page in document.Pages)
                        {
                            if (page.Marked)
                            {
                                if (!marked.ContainsKey(document.Number))
                                {
                                    marked.Add(document.Number, new List<int>());
                                }
                                marked[document.Number].Add(page.Number);
                            }
                        }
                    }
                    if (marked.Count > 0)
                    {
                        // The marks are cleared before the marked pages are deleted, as in
                        // PasteDocuments.
                        MarkPages(new SortedList<int, List<int>>(), false);
                        deleteAction = DeletePages(marked, null, false);
                    }
                }

                // Read again after the deletion above; if that deletion leaves no current
                // document, nothing is inserted.
                DiskDocument target = CurrentDocument;
                if (target == null)
                {
                    return;
                }
                int count = 0;
                foreach (List<DiskPage> list in pages.Values)
                {
                    count += list.Count;
                }
                // The total of all clipboard pages is validated against the target before any copy
                // is inserted.
                DiskDocument.ValidatePageCount(target.PageCount + count);

                // Pages from every source document are flattened in key order and numbered after
                // the current page. Example: current page 2 and three clipboard pages give the
                // numbers 3, 4 and 5.
                int position = CurrentPageNumber;
                List<DiskPage> copies = new List<DiskPage>();
                List<int> numbers = new List<int>();
                foreach (List<DiskPage> list in pages.Values)
                {
                    foreach (DiskPage page in list)
                    {
                        DiskPage copy = page.Clone();
                        copy.Number = ++position;
                        copy.OfDocument = target;
                        copy.PageSeqNumber = ++batch.PageSeqNumber;
                        copies.Add(copy);
                        numbers.Add(copy.Number);
                    }
                }
                SortedList<int, List<DiskPage>> pasted = new SortedList<int, List<DiskPage>>();
                pasted.Add(target.Number, copies);
                SortedList<int, List<int>> pageNumbers = new SortedList<int, List<int>>();
                pageNumbers.Add(target.Number, numbers);

                // All copies are inserted into the current document at the numbers they were
                // given.
                UndeletePages(pasted, false);
                foreach (DiskPage copy in copies)
                {
                    copy.CorrectFileNames();
                }
                if (deleteAction != null)
                {
                    _clipboardManager.Set(null, true);
                }

                // The old selection is replaced by the pasted pages, and the last of them becomes
                // current, so a further paste goes after it.
                UnselectPages(SelectedPages());
                SelectPages(pageNumbers);
                SetCurrentPage(numbers[numbers.Count - 1]);

                if (undoable)
                {
                    _undoRedoManager.Add(this, new PastePagesAction(state, pasted, pageNumbers, previous, previousCopied,
                        deleteAction, _viewersManager.GetCurrentViewerState()));
                }
            }
            finally
            {
                IsPasting = false;
            }
        }

        #endregion

        #region Import

        /// <summary>
        /// Why a file cannot be imported as page images, or null when it can.
        /// </summary>
        private static string ImportProblem(string file)
        {
            if (!File.Exists(file))
            {
                // A path that no longer exists gets the resource message and not an exception
                // message.
                return Properties.Resources.JobsManager_ImportedFilesFailed;
            }
            try
            {
                // Image.FromStream with validateImageData false reads little more than the header,
                // so the test stays cheap. Any exception counts as a problem, and its message
                // becomes the reason.
                using (FileStream stream = File.OpenRead(file))
                using (System.Drawing.Image.FromStream(stream, false, false))
                {
                }
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Imports image files as pages of the current document, after page insertionPoint. Each
        /// file is split into page images by ImgConv; the import undoes as one step.
        /// </summary>
        internal void PasteFiles(List<string> files, int insertionPoint, bool undoable)
        {
            DiskBatch batch = CurrentBatch;
            DiskDocument document = CurrentDocument;
            if (batch == null || document == null || files.Count == 0)
            {
                return;
            }
            IsPasting = true;
            // Each call gets its own folder under the temp path, which the finally block deletes
            // with its contents even when the import fails.
            string workFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                // A snapshot is needed only for the undo action.
                BatchState state = undoable ? new BatchState(batch) : null;
                if (undoable)
                {
                    CancelCut();
                }
                string tempFolder = Path.Combine(workFolder, TEMP_IMAGE_IMPORTING_DIR);
                if (!CreateDirectory(tempFolder))
                {
                    throw ExceptionFactory.CreateException(ImageExceptionEnum.ImageImportException,
                        new Dictionary<ImageExceptionParamEnum, object> { { ImageExceptionParamEnum.ErrorMessage,
                            string.Format(Properties.Resources.JobsManager_CannotCreateSubDir, tempFolder) } });
                }

                // The insertion point is clamped to the document. Example: 7 in a five-page
                // document becomes 5, and -1 becomes 0; the first imported page then gets number
                // position + 1.
                int position = Math.Max(0, Math.Min(insertionPoint, document.PageCount));
                SortedList<int, List<DiskPage>> imported = new SortedList<int, List<DiskPage>>();
                SortedList<int, List<int>> importedNumbers = new SortedList<int, List<int>>();
                imported.Add(document.Number, new List<DiskPage>());
                importedNumbers.Add(document.Number, new List<int>());

                foreach (string file in files)
                {
                    foreach (string imageFile in ConvertImportedFile(file, tempFolder))
                    {
                        // The batch limit is checked before each insert, not once for the whole
                        // import.
                        batch.ValidatePageCount(batch.PageCount + 1);
                        Page page = new Page(new Image(imageFile), Page.ImageType.Output);
                        page.ThumbnailImage = new Image();
                        page.InputFilePath = file;
                        page.TypeOf = Page.Type.Front;
                        // Each image becomes a new front-side sheet with the next sheet number of
                        // the batch.
                        page.SheetNumber = ++batch.SheetNumber;

                        DiskPage diskPage = document.InsertPage(++position, page, ++batch.PageSeqNumber,
                            Toolkit.ScannerSetting.SaveMasterImage.Never, new List<BarcodeDetected>(), string.Empty);
                        batch.RecountPagesAfterInsert(diskPage);
                        imported[document.Number].Add(diskPage);
                        importedNumbers[document.Number].Add(diskPage.Number);
                        OnPageCreated(new PageCreatedEventArgs(document.Number, diskPage, null));
                    }
                }
                batch.RecountSheet();
                // When no image came out of the files, no event is raised, no undo entry is added
                // and the current page stays where it was.
                if (importedNumbers[document.Number].Count == 0)
                {
                    return;
                }

                OnDocumentsChanged(new DocumentsChangedEventArgs(new List<int>(new int[] { document.Number })));
                OnBatchPageCountChanged();
                // After the loop, position is the number of the last inserted page.
                SetCurrentPage(position);

                if (undoable)
                {
                    // The pages are wrapped in a ScanPagesAction inside an ImportAction, in the
                    // same form as a scan's items, so the whole import undoes as one step.
                    ScanPagesAction pagesAction = new ScanPagesAction(null, imported, importedNumbers, _viewersManager.GetCurrentViewerState());
                    _undoRedoManager.Add(this, new ImportAction(state, new List<object>(new object[] { pagesAction }),
                        _viewersManager.GetCurrentViewerState()));
                }
            }
            finally
            {
                IsPasting = false;
                // Deleted recursively; an exception from Directory.Delete would replace any
                // exception thrown above.
                if (Directory.Exists(workFolder))
                {
                    Directory.Delete(workFolder, true);
                }
            }
        }

        /// <summary>
        /// ImgConv output type: one single-page TIFF file a page.
        /// </summary>
        private const int ImgConvSinglePageTiff = 1;

        /// <summary>
        /// Splits a file into page images in the given folder and returns their paths.
        /// </summary>
        private static List<string> ConvertImportedFile(string file, string outFolder)
        {
            int pageCount;
            StringBuilder outFiles = new StringBuilder(32768);
            // The buffer's capacity is passed as its size; the names come back separated by ';'.
            // Any return value other than 1 throws, with the file path as the message.
            if (ImgConvProcess(file, outFolder, ImgConvSinglePageTiff, 0, string.Empty, out pageCount, outFiles, outFiles.Capacity, 0) != 1)
            {
                throw ExceptionFactory.CreateException(ImageExceptionEnum.ImageImportException,
                    new Dictionary<ImageExceptionParamEnum, object> { { ImageExceptionParamEnum.ErrorMessage, file } });
            }
            List<string> result = new List<string>();
            foreach (string name in outFiles.ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Names that are not rooted are taken as relative to outFolder.
                result.Add(Path.IsPathRooted(name) ? name : Path.Combine(outFolder, name));
            }
            return result;
        }

        /// <summary>
        /// Any exception is turned into false; the caller reports it as ImageImportException with
        /// the folder path.
        /// </summary>
        private static bool CreateDirectory(string path)
        {
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Crop and rescan

        /// <summary>
        /// Crops the output image of a page to a rectangle of its pixels. The page is replaced by a
        /// cropped copy, so undo and redo only swap the two.
        /// </summary>
        public void Crop(DiskPage diskPage, Rectangle rect)
        {
            DiskBatch batch = CurrentBatch;
            if (batch == null || diskPage == null || diskPage.OfDocument == null)
            {
                return;
            }
            Size oldSize = diskPage.OutputImageSize;
            // The rectangle is clipped to the image. Example: (90, 90, 50, 50) on a 100×100 page
            // becomes (90, 90, 10, 10), and a rectangle entirely outside becomes empty, which
            // returns below without changes.
            rect.Intersect(new Rectangle(Point.Empty, oldSize));
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }

            BatchState state = new BatchState(batch);
            // CancelCut runs after the snapshot, so undo restores any cut marks it clears.
            CancelCut();

            DiskPage cropped = diskPage.Clone();
            // The image files of the clone are rewritten under the clone's SyncRoot; the original
            // page keeps its own files for undo.
            lock (cropped.SyncRoot)
            {
                CropImageFile(cropped.Page.OutputImage.Filename, rect);
                // The rectangle is in output-image pixels, so the master image is cropped only
                // when it has the same size as the output image.
                if (cropped.Page.MasterImage != null && cropped.Page.MasterImage.SizeInPixels == oldSize)
                {
                    CropImageFile(cropped.Page.MasterImage.Filename, rect);
                    cropped.Page.MasterImage.SizeInPixels = rect.Size;
                }
                cropped.Page.OutputImage.SizeInPixels = rect.Size;
                cropped.IsCropped = true;
            }
            // The cropped copy gets a new sequence number before it replaces the page and before
            // its file names are corrected.
            cropped.PageSeqNumber = ++batch.PageSeqNumber;
            ReplacePage(diskPage, cropped);
            cropped.CorrectFileNames();
            RefreshPageThumbnail(new PageID(cropped.OfDocument.Number, cropped.Number));

            // The action holds both pages, so undo and redo only swap them through UndoRedoCrop
            // without cropping again.
            _undoRedoManager.Add(this, new CropPagesAction(state, diskPage, cropped, rect, oldSize, _viewersManager.GetCurrentViewerState()));
        }

        /// <summary>
        /// Undo puts the page from before the crop back in place of the cropped one; redo the
        /// reverse.
        /// </summary>
        private void UndoRedoCrop(CropPagesAction action, bool isUndo)
        {
            if (isUndo)
            {
                ReplacePage(action.NewPage, action.OldPage);
            }
            else
            {
                ReplacePage(action.OldPage, action.NewPage);
            }
        }

        /// <summary>
        /// Puts replacement at the position of current in current's document.
        /// </summary>
        private void ReplacePage(DiskPage current, DiskPage replacement)
        {
            DiskBatch batch = CurrentBatch;
            DiskDocument document = current.OfDocument;
            int number = current.Number;

            SortedList<int, List<int>> ids = new SortedList<int, List<int>>();
            ids.Add(document.Number, new List<int>(new int[] { number }));
            // The page is deleted and its replacement inserted under the same document and number,
            // so its neighbours keep their numbers.
            batch.DeletePages(ids, false);

            replacement.Number = number;
            replacement.OfDocument = document;
            SortedList<int, List<DiskPage>> pages = new SortedList<int, List<DiskPage>>();
            pages.Add(document.Number, new List<DiskPage>(new DiskPage[] { replacement }));
            batch.UndeletePages(pages, false);

            OnPagesChanged(new PagesChangedEventArgs(ids));
            // When the replaced page was current, the current position is set again and
            // CurrentPageChanged is raised, so viewers switch to the replacement.
            if (CurrentDocumentNumber == document.Number && CurrentPageNumber == number)
            {
                batch.SetCurrent(document.Number, number);
                OnCurrentPageChanged();
            }
        }

        private static void CropImageFile(string fileName, Rectangle rect)
        {
            Bitmap cropped;
            ImageFormat format;
            // The bitmap is read through a stream and cloned, and both are closed before Save, so
            // the file is no longer open when it is overwritten.
            using (FileStream stream = File.OpenRead(fileName))
            using (Bitmap bitmap = new Bitmap(stream))
            {
                // RawFormat is kept so the cropped image is saved in the file's original format.
                format = bitmap.RawFormat;
                cropped = bitmap.Clone(rect, bitmap.PixelFormat);
            }
            using (cropped)
            {
                cropped.Save(fileName, format);
            }
        }

        /// <summary>
        /// Rescans the selected sheets, or the sheet of the current page when nothing is selected.
        /// </summary>
        public void Rescan()
        {
            Rescan(true);
        }

        /// <summary>
        /// Starts the rescan of the selected sheets. Each rescanned sheet is unselected when its
        /// pages arrive, so a call for the next sheet rescans what is still selected.
        /// </summary>
        private void Rescan(bool firstSheet)
        {
            DiskBatch batch = CurrentBatch;
            if (batch == null)
            {
                return;
            }
            // Only the first call selects the current sheet when nothing is selected; later calls
            // rescan only what is still selected.
            if (firstSheet && batch.SelectedPageCount == 0 && CurrentPage != null)
            {
                SelectAllSidesOfSheet(new PageID(CurrentDocumentNumber, CurrentPageNumber));
            }
            int sheetCount = 0;
            foreach (List<int> sheets in SelectedSheets().Values)
            {
                sheetCount += sheets.Count;
            }
            // With no sheet selected, nothing is rescanned and no state is captured.
            if (sheetCount == 0)
            {
                return;
            }
            if (firstSheet)
            {
                // Captured only on the first call, so later calls for each sheet keep the state
                // from before the whole rescan.
                _preScanState = new BatchState(batch);
            }
            // The scan manager receives only the number of sheets; which sheets are replaced
            // follows from the selection.
            EclipseScanManager.GetInstance().Rescan(sheetCount);
        }

        #endregion
    }
}
