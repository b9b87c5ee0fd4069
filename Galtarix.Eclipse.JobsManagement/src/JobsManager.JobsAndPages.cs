/*
 * Runs job, template and page operations of the JobsManager partial class against the currently
 * open job and its current batch. Job and template calls go through the local-machine IJobStorage
 * and then refresh the job or template lists. Page calls check that a batch is open, change it
 * through DiskBatch methods and then raise the manager's change events so listeners can update.
 * Undoable edits build a BatchState and register an action with _undoRedoManager or a background
 * undo session, while bulk edits on selections are handed to QueueCountableTask as work items.
 * Most operations that touch page images first fetch the image from storage under the page's
 * SyncRoot lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.VRS.UI.Common.DatabaseLookup;
using Galtarix.VRS.UI.Common.IOCR;
using Galtarix.VRS.UI.Common.Tools;
using IUndoableManager = Galtarix.Eclipse.Tools.IUndoableManager;
using UndoSession = Galtarix.Eclipse.Tools.UndoSession;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;

using Galtarix.Eclipse.Tools;
using Galtarix.Eclipse.JobsManagement.KCECRelease;
using Galtarix.Eclipse.NORVOTIA.Adapter;
using Galtarix.Eclipse.Base;
namespace Galtarix.Eclipse.JobsManagement
{
    public partial class JobsManager : Galtarix.Eclipse.Tools.IUndoableManager
    {
        #region Public Methods

        #region Job templates

        /// <summary>
        /// Saves the open job as a template under the trimmed name, then reloads the template list;
        /// it does nothing when no job is open. newJobName must not be null because it is trimmed
        /// before validation. ValidateJobName runs first with true as its last argument, so an
        /// invalid name stops the call before SaveAsTemplate writes anything.
        /// </summary>
        public void SaveCurrentJobAsTemplate(string newJobName, bool overwrite)
        {
            if (_currentJob != null)
            {
                newJobName = newJobName.Trim();

                IJobStorage jobStorage = Storage.GetJob(StorageMode.LocalMachine);
                jobStorage.ValidateJobName(null, newJobName, true);

                _currentJob.SaveAsTemplate(newJobName, overwrite);

                // The list is refreshed after the save so it shows the new or replaced template.
                RefreshJobTemplatesList();
            }
        }

        /// <exception cref="eCaptureException">DISK_COULD_NOT_FIND_JOB_TEMPLATE_IN_XML_EXCP</exception>
        public void DeleteJobTemplate(string jobName)
        {
            // Check if the template exists
            DiskJob diskJob = GetJobTemplate(jobName);
            // A missing template raises DISK_COULD_NOT_FIND_JOB_TEMPLATE_IN_XML with the requested
            // name as the TemplateName parameter, so storage is never asked to delete a template
            // that GetJobTemplate cannot find.
            if (diskJob == null)
            {
                Dictionary<JobExceptionParamEnum, object> dict = new Dictionary<JobExceptionParamEnum, object>();
                dict.Add(JobExceptionParamEnum.TemplateName, jobName);
                throw ExceptionFactory.CreateException(JobExceptionEnum.DISK_COULD_NOT_FIND_JOB_TEMPLATE_IN_XML, dict);
            }

            // Delete the template
            IJobStorage jobStorage = Storage.GetJob(StorageMode.LocalMachine);
            // The template is removed by name from local-machine storage with no batches path and
            // true as the final flag, and the template list is reloaded so it no longer shows the
            // entry.
            jobStorage.DeleteJob(jobName, null, true);

            RefreshJobTemplatesList();
        }

        #endregion Job templates

        #region Job

        /// <summary>
        /// Renames the open job on disk and reopens it under the new name. A missing job is ignored
        /// and a null name throws SVC_JOB_NAME_NULL_EXCP. A name equal to the current one after
        /// trimming returns without touching storage. VerifyRenameJob runs while the job is still
        /// open, so a refused rename leaves the job open and unchanged.
        /// </summary>
        public void RenameCurrentJob(string newName)
        {
            if (_currentJob == null)
                return;

            if (newName == null)
                throw ExceptionFactory.CreateException(JobExceptionEnum.SVC_JOB_NAME_NULL_EXCP);

            IJobStorage jobStorage = Storage.GetJob(StorageMode.LocalMachine);
            // Trimming happens before validation and before the equality test, so "Job1 " counts
            // as the same name as "Job1".
            newName = newName.Trim();
            jobStorage.ValidateJobName(null, newName, false);

            DiskJob job = _currentJob;
            string oldJobName = job.Name;
            if (oldJobName == newName)
                return;
            jobStorage.VerifyRenameJob(newName, job.JobBatchesPath());
            // The job is closed before storage renames it and is reopened only by the new name
            // afterwards. The local job still holds the closed DiskJob, whose Name and Header path
            // are read for the rename.
            CloseJob();
            jobStorage.RenameJob(job.Name, job.Header.JobsBatchesPath, newName);
            RefreshJobsList();
            // Listeners are told the old name was deleted before OpenJob makes the renamed job
            // current, so they see the old name disappear before the new one opens.
            OnJobDeleted(new JobDeletedEventArgs(oldJobName));
            OpenJob(newName);
            // _currentJob is now the freshly opened job. When its release script is a KCEC one,
            // the KCEC setup manager is passed both the old and the new name.
            if (IsReleaseScriptKCEC(_currentJob.Profile.CurrentReleaseScriptId))
            {
                KCECSetupManager.NotifyRenameEvent(_currentJob, oldJobName, newName);
            }
        }

        /// <exception cref="CommonException">IMAGE_DIRECTORY_NOT_EXISTS_CHANGE_SETTING_EXCP</exception>
        public void SetCurrentJobBatchesPath(string newPath)
        {
            // Without an open job the call is ignored. Otherwise the job stores the new path and
            // settings-changed listeners are notified; if SetJobsBatchesPath throws, the event is
            // not raised.
            if (_currentJob == null)
                return;

            _currentJob.SetJobsBatchesPath(newPath);
            OnCurrentJobSettingsChanged();
        }

        /// <summary>
        /// Changes nothing itself; it only raises the settings-changed event so listeners pick up
        /// settings the caller has already changed.
        /// </summary>
        public void ChangeJobSettings()
        {
            OnCurrentJobSettingsChanged();
        }

        /// <summary>
        /// Saves only a job that exists and reports IsOpened. Connectors are refreshed from
        /// KCECRegManager before the save. Obsolete validation scripts are deleted only after Save
        /// returns, so a save that throws leaves them in place.
        /// </summary>
        public void SaveCurrentJob()
        {
            if (CurrentJob != null && CurrentJob.IsOpened)
            {
                KCECRegManager.Instance.RefreshConnectors();
                CurrentJob.Save();
                DeleteObsoleteValidationScripts(CurrentJob);
            }
        }

        /// <summary>
        /// Stores the open job's session under the job's own name; a missing or closed job is
        /// skipped silently.
        /// </summary>
        public void SaveCurrentJobSession()
        {
            if (CurrentJob != null && CurrentJob.IsOpened)
            {
                CurrentJob.SaveJobSession(CurrentJob.Name);
            }
        }

        /// <summary>
        /// Looks the job up with GetJob(jobName, false) and reports false both when it is not found
        /// and when the job refuses saving.
        /// </summary>
        public bool CanSaveJob(string jobName)
        {
            DiskJob job = GetJob(jobName, false);
            return job != null && job.CanSave();
        }

        /// <summary>
        /// Formats a page number as its plain decimal text, e.g. 7 becomes "7".
        /// </summary>
        public static string PageNumber(int pageNumber)
        {
            return pageNumber.ToString();
        }

        /// <summary>
        /// A null page yields an empty string rather than throwing, so callers can pass CurrentPage
        /// without checking it first.
        /// </summary>
        public static string PageNumber(DiskPage page)
        {
            if (page != null)
            {
                return PageNumber(page.Number);
            }

            return String.Empty;
        }

        /// <exception cref="eCaptureException">SVC_PAGE_NUMBER_NOT_EXISTS_ANY_PAGES_EXCP</exception>
        /// <exception cref="eCaptureException">SVC_PAGE_NUMBER_NOT_EXISTS_IN_THIS_DOCUMENT_EXCP</exception>
        /// <exception cref="eCaptureException">SVC_VIEWER_FAILED_CORRECT_INDEX_EXCP (in functions CurrentSheet, CurrentPageNumber)</exception>
        /// <exception cref="eCaptureException">SVC_OPERATION_IMPOSSIBLE_IN_CURRENT_STATE_EXCP</exception>
        /// <exception cref="eCaptureException">JOB_INDEXOUTOFRANGE_EXCP</exception>
        public void SetCurrentPage(int pageNumber)
        {
            // Keeps the current document and changes only the page; SetCurrent does the validation
            // and raises the events.
            SetCurrent(CurrentDocumentNumber, pageNumber);
        }

        /// <exception cref="eCaptureException">SVC_PAGE_NUMBER_NOT_EXISTS_ANY_PAGES_EXCP</exception>
        /// <exception cref="eCaptureException">SVC_PAGE_NUMBER_NOT_EXISTS_IN_THIS_DOCUMENT_EXCP</exception>
        /// <exception cref="eCaptureException">JOB_INDEXOUTOFRANGE_EXCP</exception>
        public void SetCurrentPage(PageID id)
        {
            // Moves to both the document and the page carried by the PageID.
            SetCurrent(id.DocumentNumber, id.PageNumber);
        }

        /// <exception cref="eCaptureException">SVC_PAGE_NUMBER_NOT_EXISTS_ANY_PAGES_EXCP</exception>
        /// <exception cref="eCaptureException">SVC_VIEWER_FAILED_CORRECT_INDEX_EXCP (in functions CurrentSheet, CurrentPageNumber)</exception>
        /// <exception cref="eCaptureException">JOB_INDEXOUTOFRANGE_EXCP</exception>
        public void SetCurrent(int documentNumber, int pageNumber)
        {
            // Sets the current document and page of the open batch and raises the matching events;
            // without a batch nothing happens. Numbers that do not resolve are replaced by 0
            // rather than rejected: an unknown document makes documentNumber 0, and a page not
            // found in the resulting document makes pageNumber 0.
            if (CurrentBatch == null)
                return;

            if (!ValidateDocumentNumber(documentNumber))
                documentNumber = 0;

            // The page is checked against documentNumber after any reset, so a valid page number
            // paired with an unknown document is also reset to 0.
            if (!ValidatePageNumber(documentNumber, pageNumber))
                pageNumber = 0;

            // The old values are captured before the batch changes so the comparisons below can
            // tell which events to raise.
            int oldDocumentNumber = CurrentDocumentNumber;
            int oldPageNumber = CurrentPageNumber;
            string oldScanningDocument = ScanningDocument;

            CurrentBatch.SetCurrent(documentNumber, pageNumber);
            // The scanning document follows the current document as text, e.g. document 3 gives
            // "3"; document 0 clears it to an empty string.
            CurrentBatch.SetScanningDocument(documentNumber != 0 ? documentNumber.ToString() : String.Empty);

            // Only one of these two events is raised. A document change takes precedence, and
            // OnCurrentPageChanged fires only when the document stayed the same but the page
            // moved. The comparisons read the batch's values back, so setting the same position
            // again raises nothing.
            if (oldDocumentNumber != CurrentDocumentNumber)
                OnCurrentDocumentChanged(true, new CurrentDocumentChangedEventArgs(CurrentBatch.GetDocument(oldDocumentNumber), CurrentBatch.GetDocument(CurrentDocumentNumber)));
            else if (oldPageNumber != CurrentPageNumber)
                OnCurrentPageChanged();

            // The scanning-document event does not depend on the two above and fires whenever the
            // text differs from before.
            if (!oldScanningDocument.Equals(ScanningDocument))
                OnScanningDocumentNumberChanged();
        }

        ///<exception cref="CommonException">DISK_COULD_NOT_FIND_BATCH_IN_JOB_EXCP</exception>
        private bool ValidatePageNumber(int documentNumber, int pageNumber)
        {
            // Returns true only when an open batch has the document and that document has the
            // page; every miss returns false instead of throwing.
            if (CurrentBatch == null)
                return false;

            DiskDocument document = CurrentBatch.GetDocument(documentNumber);
            if (document == null)
                return false;

            if (document.GetPage(pageNumber) == null)
                return false;

            return true;
        }

        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_BATCH_IN_JOB_EXCP</exception>
        private bool ValidateDocumentNumber(int documentNumber)
        {
            // True when the current batch has a document with this number; a missing batch or
            // document gives false.
            if (CurrentBatch == null)
                return false;

            DiskDocument document = CurrentBatch.GetDocument(documentNumber);
            if (document == null)
                return false;

            return true;
        }

        /// <exception cref="eCaptureException">SVC_VIEWER_FAILED_CORRECT_INDEX_EXCP (in functions CurrentSheet, CurrentPageNumber)</exception>
        /// <exception cref="eCaptureException">SVC_OPERATION_IMPOSSIBLE_IN_CURRENT_STATE_EXCP</exception>
        /// <exception cref="eCaptureException">JOB_INDEXOUTOFRANGE_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_PAGE_IN_DOCUMENT_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        public void SelectPages(SortedList<int, List<int>> pages)
        {
            // Documents currently selected in the batch are first unselected, then the given pages
            // are marked selected. The batch is updated even for an empty map, but selection
            // events are raised only when pages has at least one document entry.
            if (CurrentBatch != null)
            {
                UnselectDocuments(CurrentBatch.SelectedDocuments());
                CurrentBatch.SelectPages(pages, true);
                if (pages.Count > 0)
                {
                    OnPagesSelected(new PagesSelectedEventArgs(pages));
                    OnBatchSelectedPageCountChanged();
                }
            }
        }

        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_PAGE_IN_DOCUMENT_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        public void UnselectPages(SortedList<int, List<int>> pages)
        {
            // Clears the selection flag on the given pages and leaves other selections alone. As
            // in SelectPages, events are raised only for a non-empty map.
            if (CurrentBatch != null)
            {
                CurrentBatch.SelectPages(pages, false);
                if (pages.Count > 0)
                {
                    OnPagesUnselected(new PagesUnselectedEventArgs(pages));
                    OnBatchSelectedPageCountChanged();
                }
            }
        }

        /// <summary>
        /// Returns the selection as document number to page numbers, or a new empty list when no
        /// batch is open, so callers can iterate without a null check.
        /// </summary>
        public SortedList<int, List<int>> SelectedPages()
        {
            if (CurrentBatch != null)
                return CurrentBatch.SelectedPages();
            else
                return new SortedList<int, List<int>>();
        }

        /// <exception cref="CommonException">SVC_VIEWER_FAILED_CORRECT_INDEX_EXCP</exception>
        public SortedList<int, List<int>> SelectedSheets()
        {
            // Works like SelectedPages but maps each document to sheet numbers; with no batch it
            // returns an empty list.
            if (CurrentBatch != null)
                return CurrentBatch.SelectedSheets();
            else
                return new SortedList<int, List<int>>();
        }


        #region ChangePage

        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_PAGE_IN_DOCUMENT_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        public void DeleteSelectedPages()
        {
            // Deletes the current selection as a manual deletion that is recorded for undo, since
            // both flags are true.
            if (CurrentBatch != null)
            {
                DeletePages(CurrentBatch.SelectedPages(), true, true);
            }
        }

        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_PAGE_IN_DOCUMENT_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        private DeletePagesAction DeletePages(SortedList<int, List<int>> pageIDs, bool? addToUndoList, bool isManualDelete)
        {
            // Deletes pages and builds the undo action, with addToUndoList taking three values.
            // True captures the batch state, cancels any pending cut and registers the action.
            // Null captures the state and returns the action without registering it. False skips
            // the state and returns null after the delete. Without a batch or with an empty map
            // nothing happens and null is returned.
            DiskBatch batch = CurrentBatch;
            if (batch == null || pageIDs.Count == 0)
                return null;

            // The state is taken before the batch is modified, so it records the layout before the
            // delete.
            BatchState beforeChange = !addToUndoList.HasValue || addToUndoList.Value ? new BatchState(batch) : null;

            if (addToUndoList.HasValue && addToUndoList.Value)
                CancelCut();

            // deletedPages holds the removed DiskPage objects per document, the same shape that
            // UndeletePages accepts, and the action keeps it.
            SortedList<int, List<DiskPage>> deletedPages = batch.DeletePages(pageIDs, isManualDelete);
            DeletePagesAction action;
            // Events are raised only if the batch actually removed something; requesting pages
            // that are already gone changes nothing visible.
            if (0 < deletedPages.Count)
            {
                int currentDocumentNumber = CurrentDocumentNumber;
                // If the current page was among those deleted, SetCurrentPage(0) keeps the current
                // document and moves to page 0.
                if (pageIDs.ContainsKey(currentDocumentNumber) && pageIDs[currentDocumentNumber].Contains(CurrentPageNumber))
                    SetCurrentPage(0);

                OnPagesDeleted(new PagesDeletedEventArgs(pageIDs));
                OnDocumentsChanged(new DocumentsChangedEventArgs(deletedPages.Keys));
                OnBatchPageCountChanged();
                OnBatchSelectedPageCountChanged();
            }

            if (addToUndoList.HasValue && !addToUndoList.Value)
                return null;

            // The action stores the viewer state at delete time along with the before-state, the
            // removed pages and the requested IDs.
            action = new DeletePagesAction(beforeChange, deletedPages, pageIDs, _viewersManager.GetCurrentViewerState());
            if (addToUndoList.HasValue)
            {
                // We need to register that the batch has changed, even when we do not want to commit to the undo-redo-queue (this is the case if one of the pages to be deleted is from OCR Proofreading or Verification)
                _undoRedoManager.Add(this, action);
            }
            return action;
        }

        ///<exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        private void UndeletePages(SortedList<int, List<DiskPage>> pages, bool isManuallyDelete)
        {
            // Puts previously deleted pages back into the batch without making an undo entry.
            // Change events are raised for the documents the batch reports as affected, and none
            // when that list is empty.
            DiskBatch batch = CurrentBatch;
            if (batch == null)
                return;

            List<int> documentNumbers = batch.UndeletePages(pages, isManuallyDelete);
            if (0 < documentNumbers.Count)
            {
                OnDocumentsChanged(new DocumentsChangedEventArgs(documentNumbers));
                OnBatchPageCountChanged();
                OnBatchSelectedPageCountChanged();
            }
        }

        /// <exception cref="CommonException">SVC_VIEWER_FAILED_CORRECT_INDEX_EXCP</exception>
        /// <exception cref="CommonException">SVC_NO_ITEM_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_PAGE_IN_DOCUMENT_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        public void DeleteEndOfCurrentDocument(int fromPageNumber)
        {
            // Deletes the current document from fromPageNumber to its last page by building a
            // one-document map and reusing DeleteEndOfDocuments. With no current document nothing
            // happens.
            DiskDocument document = CurrentDocument;
            if (document == null)
                return;

            SortedList<int, List<int>> pageIDs = new SortedList<int, List<int>>();
            pageIDs.Add(document.Number, new List<int>());
            pageIDs[document.Number].Add(fromPageNumber);

            DeleteEndOfDocuments(pageIDs);
        }

        /// <exception cref="CommonException">SVC_VIEWER_FAILED_CORRECT_INDEX_EXCP</exception>
        /// <exception cref="CommonException">SVC_NO_ITEM_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_PAGE_IN_DOCUMENT_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        public void DeleteEndOfDocuments()
        {
            // The selected pages are the start points: in each document the deletion runs from the
            // first selected page to the end.
            DiskBatch batch = CurrentBatch;
            if (batch == null)
                return;

            DeleteEndOfDocuments(batch.SelectedPages());
        }

        /// <exception cref="CommonException">SVC_VIEWER_FAILED_CORRECT_INDEX_EXCP</exception>
        /// <exception cref="CommonException">SVC_NO_ITEM_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_PAGE_IN_DOCUMENT_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        private void DeleteEndOfDocuments(SortedList<int, List<int>> pages)
        {
            // Turns each document's first listed page into a range that reaches the document's
            // last page, then deletes all ranges as one undoable manual deletion. Example:
            // document 2 with 6 pages and entry [3, 5] yields pages 3, 4, 5 and 6. Document
            // entries with no pages are skipped.
            DiskBatch batch = CurrentBatch;
            if (batch == null)
                return;

            SortedList<int, List<int>> deletePages = new SortedList<int, List<int>>();
            foreach (KeyValuePair<int, List<int>> pair in pages)
            {
                int documentNumber = pair.Key;

                if (pair.Value.Count == 0)
                    continue;

                int fromPageNumber = pair.Value[0];
                DiskDocument document = batch.GetDocument(documentNumber);
                // Unlike RotatePages, a document number missing from the batch is an error here.
                // It throws DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP with that number before any
                // page is deleted.
                if (document == null)
                    throw ExceptionFactory.CreateException(DocumentExceptionEnum.DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP, new Dictionary<DocumentExceptionParamEnum, object> {
                    { DocumentExceptionParamEnum.DocumentNumber, documentNumber } });

                deletePages.Add(documentNumber, new List<int>());
                // The loop includes PageCount itself; a start beyond PageCount adds no pages for
                // that document, leaving an empty list for it.
                for (int i = fromPageNumber; i <= document.PageCount; i++)
                {
                    deletePages[documentNumber].Add(i);
                }
            }

            DeletePages(deletePages, true, true);
        }

        ///<exception cref="CommonException">SVC_VIEWER_FAILED_CORRECT_INDEX_EXCP</exception>
        ///<exception cref="CommonException">DISK_COULD_NOT_FIND_PAGE_IN_DOCUMENT_EXCP</exception>
        ///<exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        private void MovePages(MovingPages pages, bool addToUndoList)
        {
            // Moves pages to a destination and can record the move. An empty Sources list does
            // nothing. When MovePagesTo returns null the method returns before any event,
            // current-page change or undo entry.
            if (0 < pages.Sources.Count)
            {
                // The before-state and CancelCut apply only when the move is recorded for undo.
                BatchState beforeChange = addToUndoList ? new BatchState(CurrentBatch) : null;

                if (addToUndoList)
                    CancelCut();

                List<int> documentNumbers;
                MovedPages movedPages = CurrentBatch.MovePagesTo(pages, out documentNumbers);
                if (movedPages == null)
                    return;

                OnDocumentsChanged(new DocumentsChangedEventArgs(documentNumbers));
                // After the move, the current position becomes movedPages.Source, the PageID the
                // batch reports for the moved pages.
                SetCurrentPage(movedPages.Source);
                if (addToUndoList)
                {
                    MovePagesAction action = new MovePagesAction(beforeChange, pages, movedPages, _viewersManager.GetCurrentViewerState());
                    _undoRedoManager.Add(this, action);
                }
            }
        }

        ///<exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        private void MovePages(MovedPages pages)
        {
            // Reverses an earlier move with MovePagesBack and raises one documents-changed event
            // for the documents it reports. It makes no undo entry and does not change the current
            // page.
            if (CurrentBatch == null)
                return;

            List<int> documentNumbers;
            CurrentBatch.MovePagesBack(pages, out documentNumbers);
            OnDocumentsChanged(new DocumentsChangedEventArgs(documentNumbers));
        }

        ///<exception cref="CommonException">SVC_VIEWER_FAILED_CORRECT_INDEX_EXCP</exception>
        ///<exception cref="CommonException">DISK_COULD_NOT_FIND_PAGE_IN_DOCUMENT_EXCP</exception>
        ///<exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        public void MoveSelectedPagesTo(PageID destination)
        {
            // Moves all selected pages to destination as one undoable move; without a batch
            // nothing happens.
            if (CurrentBatch != null)
                MovePages(new MovingPages(CurrentBatch.SelectedPages(), destination), true);
        }

        /// <exception cref="CommonException">SVC_VIEWER_FAILED_CORRECT_INDEX_EXCP</exception>
        /// <exception cref="CommonException">SVC_NO_ITEM_EXCP</exception>
        public bool CanMovePages()
        {
            // Moving is never allowed in OCR proofreading. Otherwise the answer comes from the
            // ViewersMove right of the current role in the application settings.
            if (_viewersManager.WorkingMode == EclipseWorkingMode.OCRProofreading)
                return false;
            return AppSettingsManager.GetInstance().Role.ViewersMove;
        }

        /// <exception cref="CommonException">SVC_VIEWER_FAILED_CORRECT_INDEX_EXCP</exception>
        public bool CanSwap()
        {
            // Swapping needs two sides of one sheet. Outside OCR proofreading it returns true as
            // soon as some selected sheet has two consecutive pages in its document that share
            // that SheetNumber. Example: pages at positions 4 and 5 both on sheet 3, with sheet 3
            // selected, give true; a one-sided sheet gives false.
            if (_viewersManager.WorkingMode == EclipseWorkingMode.OCRProofreading)
                return false;

            DiskBatch sourceBatch = CurrentBatch;
            // With no open batch there is nothing to swap.
            if (sourceBatch == null)
                return false;
            SortedList<int, List<int>> pages = sourceBatch.SelectedSheets();
            foreach (KeyValuePair<int, List<int>> doc in pages)
            {
                DiskDocument sourceDoc = sourceBatch.GetDocument(doc.Key);
                // Document numbers the batch does not know are skipped rather than raising an
                // error.
                if (sourceDoc != null)
                {
                    foreach (int sheet in doc.Value)
                    {
                        // The pageIndex + 1 check means the last page of a document can only be a
                        // second side, never a first.
                        for (int pageIndex = 0; pageIndex < sourceDoc.Pages.Count; ++pageIndex)
                        {
                            DiskPage page = sourceDoc.Pages[pageIndex];
                            if (page.SheetNumber == sheet && pageIndex + 1 < sourceDoc.Pages.Count)
                            {
                                DiskPage sidePage = sourceDoc.Pages[pageIndex + 1];
                                if (sidePage.SheetNumber == sheet)
                                {
                                    return true;
                                }
                            }
                        }
                    }

                }
            }
            return false;
        }

        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_PAGE_IN_DOCUMENT_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        public void SwapPageSidesOfSelectedSheets()
        {
            // Queues the swap of the selected sheets as a countable background task; with no
            // selected sheets nothing is queued.
            if (CurrentBatch != null)
            {
                SortedList<int, List<int>> sheets = CurrentBatch.SelectedSheets();
                if (sheets.Count == 0)
                    return;
                QueueCountableTask(new SwapPagesWorkItem(CurrentBatch, sheets, true));
            }
        }

        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        public void SwapPageSides(SortedList<int, List<int>> sheets)
        {
            // Public entry point that always records the swap for undo.
            SwapPageSides(sheets, true);
        }

        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        private void SwapPageSides(SortedList<int, List<int>> sheets, bool addToUndoList)
        {
            // Swaps the sides of the given sheets and raises a pages-changed event for the pages
            // the batch reports as swapped.
            if (CurrentBatch == null)
                return;

            BatchState beforeChange = addToUndoList ? new BatchState(CurrentBatch) : null;

            SortedList<int, List<int>> swappedPages = CurrentBatch.SwapPageSides(sheets);
            if (swappedPages.Count > 0)
            {
                OnPagesChanged(new PagesChangedEventArgs(swappedPages));
            }

            // Going to page 0 and back changes CurrentPageNumber twice, so SetCurrent raises the
            // page-changed event even though the final page number is the same as before.
            if (CurrentPage != null)
            {
                int pageNumber = CurrentPage.Number;
                SetCurrentPage(0);
                SetCurrentPage(pageNumber);
            }

            // The undo action is recorded only when something was swapped. PagesOfSheets is read
            // after the swap, so it reflects the new page order.
            if (addToUndoList && swappedPages.Count > 0)
            {
                SwapSidesAction action = new SwapSidesAction(beforeChange, sheets, CurrentBatch.PagesOfSheets(sheets), _viewersManager.GetCurrentViewerState());
                _undoRedoManager.Add(this, action);
            }
        }

        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        public void RefreshPageThumbnail(PageID page)
        {
            // The event is raised only when the batch reports that the thumbnail was refreshed,
            // and it names just that one page.
            if (CurrentBatch != null && CurrentBatch.RefreshPageThumbnail(page))
            {
                SortedList<int, List<int>> pages = new SortedList<int, List<int>>();
                pages.Add(page.DocumentNumber, new List<int>(new int[] { page.PageNumber }));
                OnPagesChanged(new PagesChangedEventArgs(pages));
            }
        }

        /// <summary>
        /// Refreshes every thumbnail in the batch; unlike RefreshPageThumbnail, no pages-changed
        /// event is raised here.
        /// </summary>
        public void RefreshAllThumbnails()
        {
            if (CurrentBatch != null)
            {
                CurrentBatch.RefreshAllThumbnails();
            }
        }

        #endregion ChangePage

        #region Save/Load Job State
        ///<exception cref="CommonException">SVC_IMAGE_COULD_NOT_SAVE_OUTPUT_EXCP</exception>
        public void SaveCurrentPageAs(IPageOutputConverter converter, string outputFileName)
        {
            // Exports the current page through a new instance of the converter's type, which needs
            // a public parameterless constructor; the passed converter is used only for its type.
            // Nothing is written without a current page or when the user keeps an existing file.
            if (CurrentPage == null)
                return;

            if (ProcessExistedFile(outputFileName))
                return;

            try
            {
                if (CurrentPage != null && CurrentBatch != null)
                {
                    lock (CurrentPage.SyncRoot)
                    {
                        // The page's output image is fetched from local storage while its SyncRoot
                        // lock is held, before the converter reads the page.
                        Storage.GetImage(StorageMode.LocalMachine).GetPageImage(CurrentBatch.Header.JobName, CurrentBatch.BatchPath, Path.GetFileName(CurrentPage.PageInfo.OutputFileName), PageMetaData.OutputOfPages);
                    }
                }

                IPageOutputConverter pageOutputConverter = Activator.CreateInstance(converter.GetType()) as IPageOutputConverter;
                pageOutputConverter.Convert(CurrentPage, outputFileName);
            }
            catch (Exception ex)
            {
                // Every exception inside the try, including converter failures, is rethrown as
                // SVC_IMAGE_COULD_NOT_SAVE_OUTPUT_EXCP carrying the current document and page
                // numbers and the caught message; the caught exception object itself is not
                // attached.
                throw ExceptionFactory.CreateException(ImageExceptionEnum.SVC_IMAGE_COULD_NOT_SAVE_OUTPUT_EXCP,
                new Dictionary<ImageExceptionParamEnum, object> {
                { ImageExceptionParamEnum.DocumentNumber, CurrentDocumentNumber },
                { ImageExceptionParamEnum.PageNumber, CurrentPageNumber },
                { ImageExceptionParamEnum.ErrorDesc, ex.Message }});
            }
        }

        /// <summary>
        /// Asks the user what to do when the output file already exists. It returns true only when
        /// the user answers No, which makes the caller stop. Yes deletes the file and returns
        /// false, and false is also returned when the file does not exist or the delete throws.
        /// </summary>
        private bool ProcessExistedFile(string outputFileNamePath)
        {
            if (File.Exists(outputFileNamePath))
            {
                string message = String.Format(Properties.Resources.ProcessExistedFile, outputFileNamePath);
                // The prompt is shown over the main form obtained from the ribbon form, with Yes
                // as the default button.
                if (EclipseMessageBox.ShowMessage(((IMainForm)EclipseToolsManager.GetInstance().RibbonForm).GetMainForm(), message, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    try
                    {
                        File.Delete(outputFileNamePath);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        ///<exception cref="CommonException">SVC_IMAGE_COULD_NOT_SAVE_OUTPUT_EXCP</exception>
        public void SaveSelectedPagesAs(IDocumentOutputConverter converter, string outputFileName)
        {
            // Exports all selected pages of the batch as one document through a new instance of
            // the converter's type. Pages are gathered in document and page order into a temporary
            // DiskDocument numbered 0. No file is written when nothing is selected, because the
            // converter runs only for a non-empty export.
            if (CurrentBatch == null)
                return;

            if (ProcessExistedFile(outputFileName))
                return;

            try
            {
                DiskDocument exportedDocument = new DiskDocument(CurrentBatch, 0);
                foreach (DiskDocument document in CurrentBatch.Documents)
                {
                    foreach (DiskPage page in document.Pages)
                    {
                        if (page.Selected)
                        {
                            // Page images are fetched from storage only when the application runs
                            // in Release mode, each under its own page lock.
                            if (CurrentBatch != null && (Storage.AppMode == AppMode.Release))
                            {
                                lock (page.SyncRoot)
                                {
                                    Storage.GetImage(StorageMode.LocalMachine).GetPageImage(CurrentBatch.Header.JobName, CurrentBatch.BatchPath, Path.GetFileName(page.PageInfo.OutputFileName), PageMetaData.OutputOfPages);
                                }
                            }

                            exportedDocument.AppendPage(page);
                        }
                    }
                }

                if (exportedDocument.PageCount > 0)
                {
                    IDocumentOutputConverter oc = Activator.CreateInstance(converter.GetType()) as IDocumentOutputConverter;
                    oc.Convert(exportedDocument, outputFileName);
                }
            }
            catch (Exception ex)
            {
                // Failures are wrapped the same way as in SaveCurrentPageAs and report the current
                // document and page, even though several pages may have been exported.
                throw ExceptionFactory.CreateException(ImageExceptionEnum.SVC_IMAGE_COULD_NOT_SAVE_OUTPUT_EXCP,
                new Dictionary<ImageExceptionParamEnum, object> {
                { ImageExceptionParamEnum.DocumentNumber, CurrentDocumentNumber },
                { ImageExceptionParamEnum.PageNumber, CurrentPageNumber },
                { ImageExceptionParamEnum.ErrorDesc, ex.Message }});
            }
        }

        #endregion Save/Load Job State

        #region Operations on page

        #region Color

        /// <summary>
        /// Changes the output color of the given pages and, when bUndoable, records the change in a
        /// background undo session from the scan manager. Nothing happens without a batch or with
        /// an empty map.
        /// </summary>
        private void SetOutputColor(SortedList<int, List<int>> pages, ColorMode newColorMode, bool bUndoable)
        {
            DiskBatch batch = CurrentBatch;
            if (batch == null || pages.Count == 0)
                return;

            BatchState beforeChange = bUndoable ? new BatchState(batch) : null;

            UndoSession undoSession = null;
            if (bUndoable)
            {
                undoSession = _eclipseScanManager.Vrs_BeginBackgroundUndoSession();
            }


            // oldColors groups the changed pages by their previous color mode. The undo action is
            // added and the session committed only when bUndoable is set and this list is
            // non-empty.
            SortedList<ColorMode, SortedList<int, List<int>>> oldColors = CurrentBatch.SetOutputColor(pages, newColorMode);

            if (bUndoable && oldColors.Count > 0)
            {
                ChangePagesOutputColorAction action = new ChangePagesOutputColorAction(beforeChange, oldColors, newColorMode, _viewersManager.GetCurrentViewerState());
                undoSession.Add(this, action, true);
                _eclipseScanManager.Vrs_CommitBackgroundUndoSession(undoSession);
            }
        }

        /// <exception cref="eCaptureException">JOB_INDEXOUTOFRANGE_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_PAGE_IN_DOCUMENT_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        public void SetOutputColorOfSelectedPages(ColorMode newColorMode, bool bUndoable)
        {
            // Queues the color change of the selection as a countable background task;
            // SelectedPages is read again for the work item.
            if (CurrentBatch != null && CurrentBatch.SelectedPages().Count > 0)
            {
                QueueCountableTask(new SetOutputColorWorkItem(CurrentBatch, CurrentBatch.SelectedPages(), newColorMode, bUndoable));
            }
        }

        /// <exception cref="eCaptureException">JOB_INDEXOUTOFRANGE_EXCP</exception>
        public bool SetOutputColor(DiskPage diskPage, ColorMode newColorMode)
        {
            // Applies a new output color to one page and returns whether it was applied. It
            // returns false when the page already has that mode or when Utils.IsAvailableFromColor
            // refuses the change. The check uses the master image's color mode, or the output
            // image's when there is no master image.
            if (diskPage.OutputImageColorMode == newColorMode)
                return false;

            Page page = (Page)diskPage.Page;
            if ((page.MasterImage != null && Utils.IsAvailableFromColor(newColorMode, page.MasterImage.ColorMode)) ||
            (page.MasterImage == null && Utils.IsAvailableFromColor(newColorMode, page.OutputImage.ColorMode)))
            {
                // The DiskPage must be the Tag of its Page; a mismatch throws ArgumentException
                // before anything is fetched or changed.
                if (diskPage != page.Tag)
                    throw new ArgumentException();

                if (page != null && CurrentBatch != null)
                {
                    lock (diskPage.SyncRoot)
                    {
                        // The master image is fetched from storage under the page's lock before
                        // the correction value is set.
                        Storage.GetImage(StorageMode.LocalMachine).GetPageImage(CurrentBatch.Header.JobName, CurrentBatch.BatchPath, Path.GetFileName(page.MasterImage.Filename), PageMetaData.MasterPage);
                    }
                }

                EBackgroundCorrectionsManager.SetBackgroundCorrectionsValue(page, CorrectionsSettingsID.OutputColor, newColorMode);
                return true;
            }
            return false;
        }

        /// <exception cref="eCaptureException">JOB_INDEXOUTOFRANGE_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_PAGE_IN_DOCUMENT_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        public void SetOutputColorOfCurrentPage(ColorMode newColorMode, bool bUndoable)
        {
            // Applies the color to the current document and page synchronously rather than as a
            // queued task.
            if (CurrentBatch != null)
            {
                SetOutputColor(CurrentBatch.CurrentDocumentAndPage(), newColorMode, bUndoable);
            }
        }


        #endregion Color

        #region Rotate

        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_PAGE_IN_DOCUMENT_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        /// <exception cref="eCaptureException">JOB_INDEXOUTOFRANGE_EXCP</exception>
        public void AutoRotateSelectedPages()
        {
            if (CurrentBatch != null)
            {
                // Maps each selected document to its page numbers, each paired with empty
                // correction data, and queues the auto-rotation as a countable task.
                SortedList<int, List<KeyValuePair<int, VrsCorrectionData>>> pagesSelected = new SortedList<int, List<KeyValuePair<int, VrsCorrectionData>>>();
                foreach (KeyValuePair<int, List<int>> it in CurrentBatch.SelectedPages())
                {
                    pagesSelected.Add(it.Key, new List<KeyValuePair<int, VrsCorrectionData>>());
                    foreach (int pageNumber in it.Value)
                    {
                        pagesSelected[it.Key].Add(new KeyValuePair<int, VrsCorrectionData>(pageNumber, new VrsCorrectionData(null, null)));
                    }
                }
                QueueCountableTask(new AutoRotatePagesWorkItem(CurrentBatch, pagesSelected, true));
            }
        }

        private void AutoRotatePages(SortedList<int, List<KeyValuePair<int, VrsCorrectionData>>> pages, bool isUndoAction)
        {
            // Auto-rotates each listed page that still exists, skipping unknown documents and
            // pages. With isUndoAction, each entry's stored OldSettingValues are passed back;
            // otherwise null settings are passed.
            DiskBatch batch = CurrentBatch;
            if (batch == null || pages.Count == 0)
                return;

            foreach (KeyValuePair<int, List<KeyValuePair<int, VrsCorrectionData>>> pair in pages)
            {
                DiskDocument document = batch.GetDocument(pair.Key);
                if (document != null)
                {
                    foreach (KeyValuePair<int, VrsCorrectionData> pageNumber in pair.Value)
                    {
                        DiskPage diskPage = document.GetPage(pageNumber.Key);
                        if (diskPage != null)
                        {
                            if (isUndoAction)
                            {
                                AutoRotate(diskPage, pageNumber.Value.OldSettingValues);
                            }
                            else
                            {
                                AutoRotate(diskPage, null);
                            }
                        }
                    }
                }
            }
        }

        /// <exception cref="eCaptureException">JOB_INDEXOUTOFRANGE_EXCP</exception>        
        internal VrsCorrectionData AutoRotate(DiskPage diskPage, ControllerState settings)
        {
            // Auto-orients one page and returns the correction data produced by the background
            // corrections manager. As in SetOutputColor, it throws ArgumentException when the
            // DiskPage is not the Page's Tag and fetches the master image under the page's lock
            // first.
            Page page = (Page)diskPage.Page;

            if (diskPage != page.Tag)
                throw new ArgumentException();

            if (page != null && CurrentBatch != null)
            {
                lock (diskPage.SyncRoot)
                {
                    Storage.GetImage(StorageMode.LocalMachine).GetPageImage(CurrentBatch.Header.JobName, CurrentBatch.BatchPath, Path.GetFileName(page.MasterImage.Filename), PageMetaData.MasterPage);
                }
            }

            return EBackgroundCorrectionsManager.SetBackgroundCorrectionsValue(page, CorrectionsSettingsID.AutoOrient, settings);
        }

        /// <exception cref="eCaptureException">JOB_INDEXOUTOFRANGE_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_PAGE_IN_DOCUMENT_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        public void RotateCurrentPage(CorrectionsSettingsID rotateAngle)
        {
            if (CurrentBatch != null)
            {
                // Rotates the current document and page synchronously and records the rotation for
                // undo.
                RotatePages(CurrentBatch.CurrentDocumentAndPage(), rotateAngle, true);
            }
        }

        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_PAGE_IN_DOCUMENT_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        /// <exception cref="eCaptureException">JOB_INDEXOUTOFRANGE_EXCP</exception>
        public void RotateSelectedPages(CorrectionsSettingsID rotateAngle)
        {
            // Queues rotation of the selection as a countable background task; nothing is queued
            // without a selection.
            if (CurrentBatch != null && CurrentBatch.SelectedPages().Count > 0)
            {
                QueueCountableTask(new RotatePagesWorkItem(CurrentBatch, CurrentBatch.SelectedPages(), rotateAngle, true));
            }
        }

        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_PAGE_IN_DOCUMENT_EXCP</exception>
        /// <exception cref="CommonException">DISK_COULD_NOT_FIND_DOCUMENT_IN_BATCH_EXCP</exception>
        /// <exception cref="CommonException">JOB_INDEXOUTOFRANGE_EXCP</exception>
        private void RotatePages(SortedList<int, List<int>> pages, CorrectionsSettingsID rotateAngle, bool addToUndoList)
        {
            // Rotates each listed page that exists, skipping unknown documents and pages silently,
            // then can register a RotatePagesAction holding the angle and the page map.
            DiskBatch batch = CurrentBatch;
            if (batch == null || pages.Count == 0)
                return;

            foreach (KeyValuePair<int, List<int>> pair in pages)
            {
                DiskDocument document = batch.GetDocument(pair.Key);
                if (document != null)
                {
                    foreach (int pageNumber in pair.Value)
                    {
                        DiskPage page = document.GetPage(pageNumber);
                        if (page != null)
                        {
                            Rotate(page, rotateAngle);
                        }
                    }
                }
            }

            BatchState beforeChange = addToUndoList ? new BatchState(batch) : null;
            if (addToUndoList)
            {
                RotatePagesAction action = new RotatePagesAction(beforeChange, pages, rotateAngle, _viewersManager.GetCurrentViewerState());
                _undoRedoManager.Add(this, action);
            }
        }

        /// <exception cref="eCaptureException">JOB_INDEXOUTOFRANGE_EXCP</exception>
        internal void Rotate(DiskPage diskPage, CorrectionsSettingsID rotateAngle)
        {
            // Applies the rotation to one page. The angle is itself the correction setting ID,
            // passed with a null value.
            Page page = (Page)diskPage.Page;

            if (diskPage != page.Tag)
                throw new ArgumentException();

            if (page != null && CurrentBatch != null)
            {
                lock (diskPage.SyncRoot)
                {
                    Storage.GetImage(StorageMode.LocalMachine).GetPageImage(CurrentBatch.Header.JobName, CurrentBatch.BatchPath, Path.GetFileName(page.MasterImage.Filename), PageMetaData.MasterPage);
                }
            }

            EBackgroundCorrectionsManager.SetBackgroundCorrectionsValue(page, rotateAngle, null);

            // In OCR proofreading, the OCR-rotated event is raised after the rotation is applied.
            if (_viewersManager.WorkingMode == EclipseWorkingMode.OCRProofreading) //  OCR Proofreading Mode
            {              
                OnOcrRotatedPage();
            }
        }

        #endregion Rotate

        #endregion Operations on page

        #region Page Navigation

        /// <summary>
        /// Converts an index into a PageID through the batch and moves there; a PageID of document
        /// 0 and page 0 counts as no page and is ignored. An open batch is required.
        /// </summary>
        private void MoveToPageIndex(int extendedIndex)
        {
            PageID pageID = CurrentBatch.GetPageID(extendedIndex);
            if (pageID.DocumentNumber != 0 || pageID.PageNumber != 0)
                MoveToPage(pageID.DocumentNumber, pageID.PageNumber);
        }

        /// <summary>
        /// Moves forward one page, passing true to the overload.
        /// </summary>
        public void MoveToNextPage()
        {
            MoveToNextPage(true);
        }

        #endregion Page Navigation

        #endregion Job

        #endregion Public Methods

    }
}
