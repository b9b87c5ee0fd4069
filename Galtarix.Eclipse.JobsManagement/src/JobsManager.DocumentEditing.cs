using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.ServiceModel.Description;
using System.ServiceModel.Configuration;
using System.ServiceModel;
using System.Data;

using EclipseTools         = Galtarix.Eclipse.EclipseTools;
using CommonException      = Galtarix.Eclipse.CommonException;
using Toolkit              = Galtarix.Eclipse.Toolkit;
using EclipseStorage       = Galtarix.Eclipse.EclipseStorage;

using Base = Galtarix.Eclipse.Base;

using Entities = Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Utils = Galtarix.VRS.UI.Common.DatabaseLookup.Utils;
using System.Net.Cache;
using Galtarix.Eclipse.EclipseStorage.Metadata;

namespace Galtarix.Eclipse.JobsManagement
{
    #region JobsManager

    /// <summary>
    /// CDS Job manager class. Manager for undoable actions = document undoable actions, metadata undoable actions, viewer state
    /// undoable actions
    /// </summary>
    public partial class JobsManager : Tools.IUndoableManager
    {
        #region InsertDocumentBefore

        /// <summary>
        /// Inserts a document ahead of docNumber and treats the new document as number docNumber:
        /// sticky values, the created event and the new current document all use that number. The
        /// undo action is registered only when addToUndoList is true; nothing is returned either
        /// way.
        /// </summary>
        private void InsertDocumentBefore(int docNumber, bool addToUndoList)
        {
            DiskBatch diskBatch = CurrentBatch;
            if (diskBatch == null) return;

            // The snapshot must be taken before the batch is modified, so undo can restore the
            // earlier state; it stays null when no undo entry will be made.
            BatchState oldBatchState = (addToUndoList) ? new BatchState(diskBatch) : null;

            // Create new page and documents
            SortedList<int, int> oldPageMap;
            // oldPageMap is filled by the batch and passed on unchanged to listeners in the
            // created event.
            DiskDocument doc = diskBatch.InsertDocumentBefore(docNumber, out oldPageMap);

            // The key is the new document's index in Documents, so the undo action can put the
            // document back at the same place.
            int position = diskBatch.Documents.IndexOf(doc);
            SortedList<int, DiskDocument> tempDocsList = new SortedList<int, DiskDocument>();
            tempDocsList.Add(position, doc);

            List<int> actualListDocs = new List<int>();
            actualListDocs.Add(docNumber);

            // Calculate sticky values for the new document
            CalculateStickyValues(docNumber);

            List<int> docNumbers = new List<int>();
            docNumbers.Add(docNumber);

            // Send notification about new document created
            OnDocumentsCreated(new DocumentsCreatedEventArgs(docNumbers, oldPageMap));
            // The count event follows the created event, so listeners see the document before they
            // see the new count.
            OnBatchDocumentCountChanged();

            // Set as current new document
            SetCurrentDocument(docNumber);

            // The viewer state is read after SetCurrentDocument, so the undo record holds the view
            // with the new document shown.
            if (addToUndoList)
            {
                // Add create document action to undo list
                CreateDocumentAction undoAction = new CreateDocumentAction(oldBatchState, tempDocsList, actualListDocs,
                                                                           _viewersManager.GetCurrentViewerState());
                _undoRedoManager.Add(this, undoAction);
            }
        }

        #endregion

        #region InsertDocumentAfter

        /// <summary>
        /// Inserts a document after docNumber; the new document is numbered docNumber + 1. With
        /// addToUndoList true the action is registered and the out value stays null. With false, an
        /// action with no batch snapshot is returned through undoAction so the caller can bundle
        /// it.
        /// </summary>
        private void InsertDocumentAfter(int docNumber, bool addToUndoList, out CreateDocumentAction undoAction)
        {
            undoAction = null;

            DiskBatch diskBatch = CurrentBatch;
            if (diskBatch == null) return;

            BatchState oldBatchState = (addToUndoList) ? new BatchState(diskBatch) : null;

            // Create new page and documents
            SortedList<int, int> oldPageMap;
            // Any entry for docNumber is dropped from the returned map on the next line, so the
            // anchor document is not reported to listeners as remapped.
            DiskDocument doc = diskBatch.InsertDocumentAfter(docNumber, out oldPageMap);
            
            // Preserve the 1st one in the list 
            oldPageMap.Remove(docNumber);
            int position = diskBatch.Documents.IndexOf(doc);
            SortedList<int, DiskDocument> tempDocsList = new SortedList<int, DiskDocument>();
            tempDocsList.Add(position, doc);

            List<int> actualListDocs = new List<int>();
            actualListDocs.Add(docNumber + 1);//the list of created documents is represented by one only


            List<int> docNumbers = new List<int>();
            docNumbers.Add(docNumber + 1);
            // Send notification about new document created
            OnDocumentsCreated(new DocumentsCreatedEventArgs(docNumbers, oldPageMap));
            // Unlike InsertDocumentBefore, sticky values here are calculated after the events, and
            // MoveToDocument is used instead of SetCurrentDocument.
            OnBatchDocumentCountChanged();

            // Calculate sticky values for the new document
            CalculateStickyValues(docNumber + 1);

            // Set as current new document
            MoveToDocument(docNumber + 1);

            if (addToUndoList)
            {
                // Add create document action to undo list
                CreateDocumentAction CreateAction = new CreateDocumentAction(oldBatchState, tempDocsList,
                                                                             actualListDocs, _viewersManager.GetCurrentViewerState());
                _undoRedoManager.Add(this, CreateAction);
            }
            else
            {
                // Batch state is null because no snapshot is taken when addToUndoList is false.
                undoAction = new CreateDocumentAction(null, tempDocsList, actualListDocs, _viewersManager.GetCurrentViewerState());
            }
        }

        #endregion

        #region GetAvailableColors

        /// <summary>
        /// Reports the color modes for the selected pages, or an empty list when no batch is open.
        /// </summary>
        public List<Toolkit.ColorMode> GetAvailableColorsOfSelectedPages()
        {
            if (CurrentBatch != null)
            {
                return CurrentBatch.GetAvailableColors(CurrentBatch.SelectedPages());
            }
            return new List<Toolkit.ColorMode>();
        }

        /// <summary>
        /// Same as the selected-pages query, but for the current document and page only.
        /// </summary>
        public List<Toolkit.ColorMode> GetAvailableColorsOfCurrentPage()
        {
            if (CurrentBatch != null)
            {
                return CurrentBatch.GetAvailableColors(CurrentBatch.CurrentDocumentAndPage());
            }
            return new List<Toolkit.ColorMode>();
        }

        // Get list of color modes available for certain pages.
        public List<Toolkit.ColorMode> GetAvailableColors(SortedList<int,List<int>> pages)
        {
            if (CurrentBatch != null)
            {
                return CurrentBatch.GetAvailableColors(pages);
            }
            return new List<Toolkit.ColorMode>();
        }

        /// <summary>
        /// Returns ColorMode.None when there is no batch; otherwise the batch decides from the
        /// selected pages.
        /// </summary>
        public Toolkit.ColorMode GetSelectedColor()
        {
            if (CurrentBatch != null)
            {
                return CurrentBatch.GetSelectedColor(CurrentBatch.SelectedPages());
            }
            return Toolkit.ColorMode.None;
        }

        #endregion

        #region DeleteDocument

        /// <summary>
        /// Passes true for undo and true for manual delete, so the deletion is always registered as
        /// one undo entry.
        /// </summary>
        public void DeleteSelectedDocuments()
        {
            if (CurrentBatch != null)
            { 
                DeleteDocuments(CurrentBatch.SelectedDocuments(), true, true);
            }
        }

        /// <summary>
        /// Does nothing in Review mode. When at least one document is selected, whole documents are
        /// deleted and selected pages are ignored; otherwise only the selected pages are deleted.
        /// </summary>
        public void DeleteSelected()
        {
            if (_viewersManager.WorkingMode == EclipseTools.EclipseWorkingMode.Review) return;
            if (CurrentBatch == null) return;

            // Delete selected document where
            if (CurrentBatch.SelectedDocumentCount > 0)
                DeleteSelectedDocuments();
            else
                // Delete selected pages
                DeleteSelectedPages();
        }

        /// <summary>
        /// addToUndoList is three-way. With true, it cancels cut or copy, snapshots the batch,
        /// registers the action and returns it. With null, it snapshots and returns the action
        /// without registering it, for a caller that bundles actions. With false, it takes no
        /// snapshot and returns null. isManualDelete is passed through to the batch.
        /// </summary>
        private DeleteDocumentsAction DeleteDocuments(List<int> documentNumbers, bool? addToUndoList, bool isManualDelete)
        {
            DiskBatch diskBatch = CurrentBatch;
            // An empty list returns null before any snapshot or event.
            if (diskBatch == null || documentNumbers.Count == 0) return null;

            // Read before deleting, because the batch renumbers documents afterwards.
            bool deleteCurrentDocument = documentNumbers.Contains(CurrentDocumentNumber);

            BatchState oldBatchState = ((!addToUndoList.HasValue) || addToUndoList.Value) ? new BatchState(diskBatch) : null;

            if (addToUndoList.HasValue && addToUndoList.Value)
                // Cancel cut or copy
                CancelCut();

            SortedList<int, int> oldPageMap;
            SortedList<int, DiskDocument> deletedDocs = diskBatch.DeleteDocuments(documentNumbers, out oldPageMap, isManualDelete);

            OnDocumentsDeleted(new DocumentsDeletedEventArgs(documentNumbers, oldPageMap));
            OnBatchDocumentCountChanged();
            OnBatchPageCountChanged();
            OnBatchSelectedDocumentCountChanged();
            OnBatchSelectedPageCountChanged();

            // When the current document was deleted, the current number becomes 0. Otherwise the
            // same number is passed back to SetCurrentDocument after the batch has changed.
            if (deleteCurrentDocument)
                SetCurrentDocument(0);
            else
                SetCurrentDocument(CurrentDocumentNumber);

            if (addToUndoList.HasValue && !addToUndoList.Value) return null;

            DeleteDocumentsAction undoAction = new DeleteDocumentsAction(oldBatchState, deletedDocs, documentNumbers,
                                                                         _viewersManager.GetCurrentViewerState());
            if (addToUndoList.HasValue)
                _undoRedoManager.Add(this, undoAction);
            return undoAction;
        }

        /// <summary>
        /// Restores previously deleted documents through the batch and reports the numbers the
        /// batch returns as created. The restored documents then become the only selection. No undo
        /// entry is made here.
        /// </summary>
        private void UndeleteDocuments(SortedList<int, DiskDocument> deletedDocuments, bool isManualDelete)
        {
            DiskBatch diskBatch = CurrentBatch;
            if (diskBatch == null) return;

            SortedList<int, int> oldPageMap;
            List<int> deletedDocumentNumbers = diskBatch.UndeleteDocuments(deletedDocuments, out oldPageMap, isManualDelete);

            OnDocumentsCreated(new DocumentsCreatedEventArgs(deletedDocumentNumbers, oldPageMap));

            OnBatchDocumentCountChanged();
            OnBatchPageCountChanged();
            OnBatchSelectedDocumentCountChanged();
            OnBatchSelectedPageCountChanged();

            // The existing selection is cleared first, so only the restored documents stay
            // selected.
            UnselectDocuments(SelectedDocuments());
            SelectDocuments(deletedDocumentNumbers);
        }
        #endregion

        #region MergeDocument

        /// <summary>
        /// Merges docNumbers into dest. It returns null and does nothing when there is no batch,
        /// the list is empty, or the list holds only dest. With addToUndoList it cancels cut or
        /// copy and returns an action, but it never registers that action itself; the calling
        /// command registers a composite.
        /// </summary>
        private MergeDocumentsAction MergeDocuments(List<int> docNumbers, int dest, bool addToUndoList)
        {
            DiskBatch diskBatch = CurrentBatch;
            if (diskBatch == null || docNumbers.Count == 0 ||
                (docNumbers.Count == 1 && docNumbers[0] == dest)) return null;

            BatchState oldBatchState = (addToUndoList) ? new BatchState(diskBatch) : null;

            if (addToUndoList)
                // Cancel cut or copy
                CancelCut();

            SortedList<int, int> oldPageMap;
            List<int> deletedDocNumbers;
            SortedList<int, DiskDocument> deletedDocs;

            // The returned map is stored in the undo action for a later unmerge. The out
            // oldPageMap only feeds the deleted event.
            SortedList<int, int> oldPageMapDelDoc = diskBatch.MergeDocuments(docNumbers, dest, out deletedDocNumbers, out deletedDocs, out oldPageMap);

            List<int> docNumbersForEventChange = new List<int>(new int[] { dest });
            // dest is reported as changed before the absorbed documents are reported as deleted.
            OnDocumentsChanged(new DocumentsChangedEventArgs(docNumbersForEventChange));

            OnDocumentsDeleted(new DocumentsDeletedEventArgs(deletedDocNumbers, oldPageMap));
            OnBatchDocumentCountChanged();

            OnBatchSelectedDocumentCountChanged();
            UnselectDocuments(SelectedDocuments());

            // dest becomes current after the selection is cleared.
            SetCurrentDocument(dest);

            if (addToUndoList)
            {
                MergeDocumentsAction undoAction = new MergeDocumentsAction(oldBatchState, docNumbers, dest, oldPageMapDelDoc,
                                                                           deletedDocs, _viewersManager.GetCurrentViewerState());
                return undoAction;
            }
            return null;
        }

        /// <summary>
        /// Reverses a merge from the data a MergeDocumentsAction holds. Documents the batch
        /// recreates are reported as created, and the documents in pageMap's keys as changed.
        /// Selection and the undo list are left alone.
        /// </summary>
        private void UnmergeDocuments(int source, SortedList<int, int> pageMap, List<int> docNumbers, SortedList<int, DiskDocument> deletedDocs)
        {
            DiskBatch diskBatch = CurrentBatch;
            if (diskBatch == null) return;

            SortedList<int, int> oldPageMap;
            List<int> createdDocNumbers;
            diskBatch.UnmergeDocuments(source, pageMap, docNumbers, deletedDocs, out createdDocNumbers, out oldPageMap);

            OnDocumentsCreated(new DocumentsCreatedEventArgs(createdDocNumbers, oldPageMap));
            OnDocumentsChanged(new DocumentsChangedEventArgs(pageMap.Keys));

            OnBatchDocumentCountChanged();
            OnBatchSelectedDocumentCountChanged();
        }

        /// <summary>
        /// Merges every selected segment that has more than one document into that segment's first
        /// document. For example, segments [2,3] and [6] merge 3 into 2, and [6] is skipped.
        /// </summary>
        public void MergeSelectedDocuments()
        {
            if (CurrentBatch == null)
                return;

            // One snapshot covers the whole command; each merge step also keeps its own snapshot
            // inside its action.
            BatchState oldBatchState = new BatchState(CurrentBatch);

            List<MergeDocumentsAction> mergeDocumentsActions = new List<MergeDocumentsAction>();

            List<List<int>> segments = CurrentBatch.SelectedSegments();

            // Segments are processed from last to first.
            for (int i = segments.Count - 1; i >= 0; i--)
            {
                if (segments[i].Count > 1)
                {
                    // Merge selected documents
                    MergeDocumentsAction mergeAction;

                    mergeAction = MergeDocuments(segments[i], segments[i][0], true);

                    mergeDocumentsActions.Add(mergeAction);
                }
            }

            // Nothing is registered when no segment was merged.
            if (mergeDocumentsActions.Count > 0)
            {
                // Add merge document segment action in undo list
                MergeSegmentsAction mergeSegmentsAction = new MergeSegmentsAction(oldBatchState,
                                                      mergeDocumentsActions, _viewersManager.GetCurrentViewerState());
                _undoRedoManager.Add(this, mergeSegmentsAction);
            }
        }

        /// <summary>
        /// Extends each selected segment with the document after its last one and merges the result
        /// into the segment's first document. Example: segment [4,5] with LastDocumentNumber 9
        /// becomes [4,5,6] merged into 4; a segment ending at 9 is skipped. Single-document
        /// segments qualify here.
        /// </summary>
        public void MergeWithNextDocument()
        {
            BatchState oldBatchState = new BatchState(CurrentBatch);

            List<MergeDocumentsAction> mergeDocumentsActions = new List<MergeDocumentsAction>();

            List<List<int>> segments = CurrentBatch.SelectedSegments();

            for (int i = segments.Count - 1; i >= 0; i--)
            {
                if (segments[i].Count > 0)
                {
                    // The segment list from SelectedSegments is changed in place before being
                    // handed to MergeDocuments.
                    int docNumber = segments[i][segments[i].Count - 1] + 1;
                    if (docNumber <= CurrentBatch.LastDocumentNumber)
                    {
                        segments[i].Add(docNumber);

                        // Merge selected documents
                        MergeDocumentsAction mergeAction = MergeDocuments(segments[i], segments[i][0], true);
                        mergeDocumentsActions.Add(mergeAction);
                    }
                }
            }

            if (mergeDocumentsActions.Count > 0)
            {
                // Add merge document segment action in undo list
                MergeSegmentsAction mergeSegmentsAction = new MergeSegmentsAction(oldBatchState,
                                                      mergeDocumentsActions, _viewersManager.GetCurrentViewerState());
                _undoRedoManager.Add(this, mergeSegmentsAction);
            }
        }

        /// <summary>
        /// Adds the document before each segment and makes it the destination. Example: [4,5]
        /// becomes [4,5,3] with dest 3; a segment starting at FirstDocumentNumber is skipped.
        /// </summary>
        public void MergeWithPreviousDocument()
        {
            BatchState oldBatchState = new BatchState(CurrentBatch);

            List<MergeDocumentsAction> mergeDocumentsActions = new List<MergeDocumentsAction>();

            List<List<int>> segments = CurrentBatch.SelectedSegments();

            for (int i = segments.Count - 1; i >= 0; i--)
            {
                if (segments[i].Count > 0)
                {
                    int docNumber = segments[i][0] - 1;
                    if (docNumber >= CurrentBatch.FirstDocumentNumber)
                    {
                        segments[i].Add(docNumber);

                        // Merge selected documents
                        MergeDocumentsAction mergeAction = MergeDocuments(segments[i], docNumber, true);
                        mergeDocumentsActions.Add(mergeAction);
                    }
                }
            }

            if (mergeDocumentsActions.Count > 0)
            {
                // Add merge document segment action in undo list
                MergeSegmentsAction mergeSegmentsAction = new MergeSegmentsAction(oldBatchState,
                                                      mergeDocumentsActions, _viewersManager.GetCurrentViewerState());
                _undoRedoManager.Add(this, mergeSegmentsAction);
            }
        }

        /// <summary>
        /// Sets three flags for enabling merge commands, each true if any selected segment allows
        /// it. Example: with documents 1 to 5 and a single segment [1], only mergeWithNext is true.
        /// </summary>
        public void AvailableMerges(out bool merge, out bool mergeWithPrev, out bool mergeWithNext)
        {
            merge = mergeWithPrev = mergeWithNext = false;

            List<List<int>> selectedSegments = CurrentBatch.SelectedSegments();
            for (int i = selectedSegments.Count - 1; i >= 0; i--)
            {
                if (selectedSegments[i].Count > 0)
                {
                    mergeWithPrev = mergeWithPrev || (selectedSegments[i][0] - 1) >= CurrentBatch.FirstDocumentNumber;
                    mergeWithNext = mergeWithNext || (selectedSegments[i][selectedSegments[i].Count - 1] + 1) <=
                                    CurrentBatch.LastDocumentNumber;
                }
                // merge needs a segment of at least two documents, and it is checked even for
                // empty segments.
                merge = merge || (selectedSegments[i].Count > 1);
            }
        }
        #endregion

        #region SplitDocument

        /// <summary>
        /// Splits docNumber at pageNumber; the new document is docNumber + 1. Document number 0 is
        /// ignored. The selection is cleared and page 1 of the new document becomes current. The
        /// returned action has no snapshot and is not registered; SplitFromPages bundles it.
        /// </summary>
        private void SplitDocument(int docNumber, int pageNumber, out SplitDocumentAction undoAction)
        {
            undoAction = null;

            DiskBatch diskBatch = CurrentBatch;
            if (diskBatch == null || docNumber == 0) return;

            // Split document on pageNumber
            SortedList<int, int> oldPageMap;
            diskBatch.SplitDocument(docNumber, pageNumber, out oldPageMap);

            List<int> docNumbers = new List<int>(new int[] { docNumber + 1 });
            OnDocumentsCreated(new DocumentsCreatedEventArgs(docNumbers, oldPageMap));
            // Both halves are reported as changed, because the original document lost the pages
            // that moved to the new one.
            OnDocumentsChanged(new DocumentsChangedEventArgs(new List<int>(new int[] { docNumber, docNumber + 1 })));

            OnBatchDocumentCountChanged();
            OnBatchSelectedDocumentCountChanged();

            // Calculate sticky values
            CalculateStickyValues(docNumber + 1);

            UnselectDocuments(SelectedDocuments());
            UnselectPages(SelectedPages());

            // Select first page of new document
            SetCurrentPage(new PageID(docNumber + 1, 1));
            // The viewer state is read after SetCurrentPage, so it shows the new document.
            undoAction = new SplitDocumentAction(null, docNumber, pageNumber,
                                                         _viewersManager.GetCurrentViewerState());
        }

        /// <summary>
        /// Split document by pageNumber on pages with pageNumber and pageNumber + 1
        /// </summary>
        public void SplitFrom(int pageNumber)
        {
            // Only the current document is split. The split point is the page that
            // GetFirstPageFrom returns for the given page, not pageNumber itself.
            if (CurrentDocument == null) return;

            DiskPage page = CurrentDocument.GetPage(pageNumber);
            if (page == null) return;

            SortedList<int, List<int>> pages = new SortedList<int, List<int>>();
            pages.Add(CurrentDocument.Number, new List<int>());

            pages[CurrentDocument.Number].Add(CurrentDocument.GetFirstPageFrom(page));

            SplitFromPages(pages);
        }

        /// <summary>
        /// Split points are the first pages of the selected sheets, grouped by document number.
        /// </summary>
        public void SplitFromSelectedPages()
        {
            if (CurrentBatch == null) return;

            SplitFromPages(CurrentBatch.FirstPagesOfSelectedSheets());
        }

        /// <summary>
        /// Keys are document numbers and values are page numbers to split at. Both are walked
        /// backwards, so later split points run first. Example: {2:[3,5]} splits document 2 at page
        /// 5, then at page 3. Page numbers of 1 or less are skipped. The snapshot is taken and cut
        /// or copy is cancelled even when nothing is split.
        /// </summary>
        private void SplitFromPages(SortedList<int, List<int>> pages)
        {
            if (CurrentBatch == null) return;

            BatchState oldBatchState = new BatchState(this.CurrentBatch);
            List<SplitDocumentAction> splitDocumentActions = new List<SplitDocumentAction>();

            // Cancel cut or copy
            CancelCut();

            for (int i = pages.Count - 1; i >= 0; i--)
            {
                for (int j = pages.Values[i].Count - 1; j >= 0; j--)
                {
                    if (pages.Values[i][j] > 1)
                    {
                        SplitDocumentAction action;

                        SplitDocument(pages.Keys[i], pages.Values[i][j], out action);

                        splitDocumentActions.Add(action);
                    }
                }
            }

            // The step actions are registered as one composite action, so one undo reverses every
            // split.
            if (splitDocumentActions.Count > 0)
            {
                // Add split document pages action in undo list
                SplitDocumentsAction splitDocumentsAction = new SplitDocumentsAction(oldBatchState, splitDocumentActions,
                                                                _viewersManager.GetCurrentViewerState());
                _undoRedoManager.Add(this, splitDocumentsAction);
            }
        }

        /// <summary>
        /// Returns false in Review and Indexing modes. Otherwise it returns true when any selected
        /// page number is above 2, or is page 2 on a different sheet from page 1. A selection of
        /// page 1 alone never allows a split.
        /// </summary>
        public bool CanSplit()
        {
            if (_viewersManager.WorkingMode == EclipseTools.EclipseWorkingMode.Review) return false;

            if (_viewersManager.WorkingMode == EclipseTools.EclipseWorkingMode.Indexing)
                return false;

            foreach (KeyValuePair<int, List<int>> docItem in SelectedPages())
            {
                foreach (int page in docItem.Value)
                {
                    if (page > 2)
                        return true;
                    else if (page == 2 && CurrentBatch.GetDocument(docItem.Key).GetPage(page).SheetNumber !=
                             CurrentBatch.GetDocument(docItem.Key).GetPage(page - 1).SheetNumber)
                        return true;
                }
            }
            return false;
        }
        #endregion

        #region SaveDocumentAs

        /// <summary>
        /// Trims the file name, and saves nothing when ProcessExistedFile returns true. Any failure
        /// during preparation or conversion is rethrown as E_COULD_NOT_SAVE_DOCUMENT, with the
        /// document number and the original message.
        /// </summary>
        public void SaveCurrentDocumentAs(Base.IDocumentOutputConverter converter, string outputFileName)
        {
            if (CurrentDocument == null) return;

            // Remove leading & trailing spaces
            outputFileName = outputFileName.Trim();

            if (ProcessExistedFile(outputFileName))
                return;

            try
            {
                // Prompt the user when the PDF or TIFF conversion fails
                //       Begin
                if (EclipseStorage.Storage.AppMode == EclipseStorage.AppMode.Eclipse)
                {
                    // In Eclipse app mode, each page image is fetched from local storage under the
                    // page's lock before conversion; the fetched result itself is not used.
                    foreach (DiskPage nPage in CurrentDocument.Pages)
                    {

                        if (CurrentBatch != null)
                        {
                            lock (nPage.SyncRoot)
                            {
                                EclipseStorage.Storage.GetImage(EclipseStorage.StorageMode.LocalFileSystem).GetPageImage(CurrentBatch.Header.JobName,
                                                                    CurrentBatch.BatchPath, Path.GetFileName(nPage.PageInfo.OutputFileName),
                                                                    EclipseStorage.PageMetaData.None);
                            }
                        }
                    }
                }
                //       End
                var conv = Activator.CreateInstance(converter.GetType()) as Base.IDocumentOutputConverter;

                conv.Convert(CurrentDocument, outputFileName);
            }
            catch (Exception e)
            {
                throw CommonException.ExceptionFactory.CreateException(CommonException.DocumentExceptionEnum.E_COULD_NOT_SAVE_DOCUMENT,
                                  new Dictionary<CommonException.DocumentExceptionParamEnum, object> 
                                     { { CommonException.DocumentExceptionParamEnum.DOCUMENT_NUMBER, CurrentDocumentNumber },
                                       { CommonException.DocumentExceptionParamEnum.ERROR_MESSAGE,    e.Message } } );
            }
        }
        #endregion

        #region IndexValue, MaskValue

        /// <summary>
        /// For every document and every job index field with neither a manual nor an auto value,
        /// sets the auto value from GetIndexValueData. If that call throws, a null auto value is
        /// set instead.
        /// </summary>
        public void SetAllIndexValues()
        {
            foreach (DiskDocument doc in CurrentBatch.Documents)
            {
                foreach (IndexField field in CurrentJob.IndexFields)
                {
                    if (!doc.DocumentInfo.IndexValues.ContainsKey(field.Id) && !doc.DocumentInfo.AutoIndexedValues.ContainsKey(field.Id))
                    {
                        try
                        {
                            EclipseStorage.Metadata.IndexValueData indexValueData = doc.GetIndexValueData(field.Id);
                            doc.SetAutoIndexValueData(field.Id, indexValueData.Value);
                        }
                        catch
                        {
                            doc.SetAutoIndexValueData(field.Id, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each document drops its own unused values; nothing happens without a batch.
        /// </summary>
        public void RemoveUnusedIndexValues()
        {
            if (CurrentBatch == null) return;

            foreach (DiskDocument doc in CurrentBatch.Documents)
            {
                doc.RemoveUnusedIndexValues();
            }
        }

        /// <summary>
        /// The public entry point always records an undo entry.
        /// </summary>
        public void SetIndexValue(Guid guid, string value, int nConfidence, bool validate)
        {
            SetIndexValue(guid, value, nConfidence, validate, true);
        }

        /// <summary>
        /// Writes one index value of the current document and records before and after values for
        /// undo. For DatabaseLookup fields, every document field with a reference to the job's
        /// default ODBC setting is recorded too, since a lookup can change those fields.
        /// </summary>
        private void SetIndexValue(Guid guid, string value, int nConfidence, bool validate, bool addToUndoList)
        {
            if (CurrentDocument == null) return;

            BatchState oldBatchState = (addToUndoList) ? new BatchState(CurrentBatch) : null;

            IndexField field = CurrentJob.GetIndexField(guid);
            string oldValue = string.Empty;
            SortedList<Guid, string> beforeValues = new SortedList<Guid, string>();
            SortedList<Guid, string> afterValues = new SortedList<Guid, string>();
            int oldConfidence = 0;

            if (addToUndoList)
            {
                EclipseStorage.Metadata.IndexValueData currentIndexValue = CurrentDocument.GetINDEXEDValueData(guid);
                oldValue = currentIndexValue.Value ?? string.Empty;
                // The edited field's entry keeps the raw value, which may be null; related entries
                // below store null as the empty string.
                beforeValues.Add(currentIndexValue.Id, currentIndexValue.Value);
                if (field.FieldType == EclipseStorage.Metadata.IndexFieldInfo.Type.DatabaseLookup)
                {
                    foreach (IndexField relatedField in CurrentDocument.IndexFields)
                    {
                        if (relatedField.HasDbReference (CurrentDocument.OfBatch.OfJob.DefaultIndexValue.Odbc))
                        {
                            EclipseStorage.Metadata.IndexValueData otherRelatedIndex = CurrentDocument.GetINDEXEDValueData(relatedField.Id);
                            beforeValues.Add(otherRelatedIndex.Id, otherRelatedIndex.Value ?? string.Empty);
                        }
                    }
                }
                oldConfidence = currentIndexValue.Confidence;
                // The only early exit: a non-lookup field whose non-empty value and confidence are
                // both unchanged. Lookup fields are always written again.
                if (field.FieldType != EclipseStorage.Metadata.IndexFieldInfo.Type.DatabaseLookup && !string.IsNullOrEmpty(oldValue) && oldValue.Equals(value) && oldConfidence == nConfidence)
                {
                    return;
                }
            }

            CurrentDocument.SetIndexValue(guid, value, nConfidence, validate, true);
           

            OnIndexValueChanged(guid);

            if (addToUndoList)
            {
                afterValues.Add(guid, value);
                if (field.FieldType == EclipseStorage.Metadata.IndexFieldInfo.Type.DatabaseLookup)
                {
                    foreach (IndexField relatedField in CurrentDocument.IndexFields)
                    {
                        if (relatedField.HasDbReference (CurrentDocument.OfBatch.OfJob.DefaultIndexValue.Odbc))
                        {
                            EclipseStorage.Metadata.IndexValueData otherRelatedIndex = CurrentDocument.GetINDEXEDValueData(relatedField.Id);
                            afterValues.Add(otherRelatedIndex.Id, otherRelatedIndex.Value ?? string.Empty);
                        }
                    }
                }
                // oldValue is never null here. For example, old "A" and new "A" for a lookup field
                // is not a change by itself, but a related field going from "X" to "Y" makes it
                // one.
                bool isChangedValueAction = !oldValue.Equals(value);
                if (!isChangedValueAction)
                {
                    foreach (IndexField relatedField in CurrentDocument.IndexFields)
                    {
                        if (relatedField.HasDbReference (CurrentDocument.OfBatch.OfJob.DefaultIndexValue.Odbc))
                        {
                            string old;
                            beforeValues.TryGetValue(relatedField.Id, out old);
                            string after;
                            afterValues.TryGetValue(relatedField.Id, out after);
                            // A null before or after value, such as a missing entry or the edited
                            // field's raw null, is left out of the comparison.
                            if (old != null && after != null && !old.Equals(after))
                            {
                                isChangedValueAction = true;
                                break;
                            }
                        }

                    }
                    
                }
                if (isChangedValueAction)
                {
                    // Add set index value action in undo list
                    SetIndexValueAction undoAction = new SetIndexValueAction(oldBatchState, oldValue, value, guid,
                                                    CurrentJob.GetIndexField(guid).Label, CurrentDocument.Number, beforeValues, afterValues,
                                                    _viewersManager.GetCurrentViewerState());
                    _undoRedoManager.Add(this, undoAction);
                }
            }
        }

        /// <summary>
        /// Keeps the field's current confidence rather than taking one from the caller.
        /// </summary>
        private void SetIndexValue(Guid guid, string value, bool validate, bool addToUndoList)
        {            
            int nConfidence = CurrentDocument.GetConfidenceValue(guid);
            SetIndexValue(guid, value, nConfidence, validate, addToUndoList);
        }

        /// <summary>
        /// Writes back a Guid-to-value map of the shape SetIndexValue builds. It uses each field's
        /// current confidence and passes validate false, re-checks the matching database row, and
        /// raises a change event per field. No undo entry is added.
        /// </summary>
        private void UndoRedoSettingIndexValue(SortedList<Guid, string> indexValues)
        {
            foreach (KeyValuePair<Guid,string> index in indexValues)
            {
                int nConfidence = CurrentDocument.GetConfidenceValue(index.Key);
                CurrentDocument.SetIndexValue(index.Key, index.Value, nConfidence, false, false);
                CurrentDocument.ValidateMatchingRowValue (index.Key, index.Value, false);
                OnIndexValueChanged(index.Key);
            }
        }
        #endregion

        #region Document navigator related

        /// <summary>
        /// The navigation checks return false without a batch, when the target is missing, or when
        /// the target is the current document object itself.
        /// </summary>
        public bool CanGotoLastDocument()
        {
            if (CurrentBatch == null) return false;
            DiskDocument doc = CurrentBatch.GetDocument(CurrentBatch.LastDocumentNumber);
            return doc != null && doc != CurrentDocument;
        }

        public bool CanGotoNextDocument()
        {
            if (CurrentBatch == null) return false;
            DiskDocument doc = CurrentBatch.GetNextDocument(CurrentDocumentNumber);
            return doc != null && doc != CurrentDocument;
        }

        public bool CanGotoPreviousDocument()
        {
            if (CurrentBatch == null) return false;
            DiskDocument doc = CurrentBatch.GetPreviousDocument(CurrentDocumentNumber);
            return doc != null && doc != CurrentDocument;
        }

        public bool CanGotoFirstDocument()
        {
            if (CurrentBatch == null) return false;
            DiskDocument doc = CurrentBatch.GetDocument(CurrentBatch.FirstDocumentNumber);
            return doc != null && doc != CurrentDocument;
        }

        #endregion

        #region ForceUpdateOdbc

        /// <summary>
        /// Fills the current document's ODBC values and refreshes the related fields. When
        /// DataHelper reports the source empty, it fetches a table for the value and takes row 0; a
        /// null table leaves the values untouched. Otherwise it takes the row in the active table
        /// that matches the value exactly.
        /// </summary>
        private void ForceUpdateOdbc(Entities.DataSourceObject dataSource, string value)
        {
            if (Utils.DataHelper.DataSourceIsEmpty (dataSource))
            {
                DataTable row = Utils.DataHelper.GetExistedFieldDataTable (value, dataSource);
                Entities.TableObject table = new Entities.TableObject ();
                table.Data = row;
                if (row != null)
                {
                    CurrentDocument.OdbcIndexValues.Clear ();
                    CurrentDocument.OdbcIndexValues = table.ExtractRowValue (0);
                    CurrentDocument.UpdateRelatedDbIndexFields();
                }
            }
            else
            {
                CurrentDocument.OdbcIndexValues.Clear();
                int index = dataSource.ActiveTable.FindItemExaclty (value);
                CurrentDocument.OdbcIndexValues = dataSource.ActiveTable.ExtractRowValue (index);
                CurrentDocument.UpdateRelatedDbIndexFields ();
            }
        }
        #endregion

        #region Index field related

        /// <summary>
        /// The event fires only if the position read back from the job after the assignment differs
        /// from the old one.
        /// </summary>
        public void SetCurrentIndexFieldPosition(int pos)
        {
            if (CurrentJob == null) return;

            int oldPos = CurrentJob.CurrentIndexFieldPosition;
            CurrentJob.CurrentIndexFieldPosition = pos;

            if (oldPos != CurrentJob.CurrentIndexFieldPosition)
                OnCurrentIndexFieldChanged();
        }

        public void SetCurrentIndexField(Guid guid)
        {
            SetCurrentIndexField (guid, false);
        }

        /// <summary>
        /// sendUpdate forces the event even when the position did not change.
        /// </summary>
        public void SetCurrentIndexField(Guid guid, Boolean sendUpdate)
        {
            if (CurrentJob == null) return;

            int oldPos = CurrentJob.CurrentIndexFieldPosition;
            CurrentJob.SetCurrentIndexField(guid);

            if ((oldPos != CurrentJob.CurrentIndexFieldPosition) || (sendUpdate))
                OnCurrentIndexFieldChanged();
        }

        /// <summary>
        /// A real move raises both the list-changed and the current-field-changed events.
        /// </summary>
        public void MoveCurrentIndexFieldTo(int index)
        {
            if (CurrentJob == null) return;

            int oldPos = CurrentJob.CurrentIndexFieldPosition;
            CurrentJob.MoveCurrentIndexFieldTo(index);

            if (oldPos != CurrentJob.CurrentIndexFieldPosition)
            {
                OnIndexFieldsListChanged();
                OnCurrentIndexFieldChanged();
            }
        }

        public void NewIndexField()
        {
            if (CurrentJob == null) return;

            CurrentJob.NewIndexField();

            OnIndexFieldsListChanged();
            OnCurrentIndexFieldChanged();
        }

        /// <summary>
        /// Deleting a DatabaseLookup field resets the job's default ODBC setting and refreshes the
        /// masks of single-line fields. Any template zone image file is deleted, and a failed
        /// delete is ignored. Stored values of the removed field are purged from documents.
        /// Template zones are switched off when no fields remain.
        /// </summary>
        public void DeleteCurrentIndexField()
        {
            if (CurrentJob == null) return;
            bool isDelDBField = false;
            if (CurrentJob.CurrentIndexField.FieldType == EclipseStorage.Metadata.IndexFieldInfo.Type.DatabaseLookup)
            {
                CurrentJob.DefaultIndexValue.ResetOdbc();
                isDelDBField = true;

            }
            CurrentJob.CurrentIndexField.DataSource = null;
            if (GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones) != null)
            {
                //Fix: 899 - Begin
                string TemplateFile = GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones).Image;
                if (!String.IsNullOrEmpty(TemplateFile) && File.Exists(TemplateFile))
                {
                    try
                    {
                        File.Delete(TemplateFile);
                    }
                    catch { }
                }
                //Fix: 899 - End
            }

            // Captured before deletion, because CurrentIndexField changes afterwards and the label
            // is still needed for the KCEC notification.
            IndexField fField = CurrentJob.CurrentIndexField;

            CurrentJob.DeleteCurrentIndexField();
            RemoveUnusedIndexValues();
            if (isDelDBField)
            {
                foreach (IndexField field in CurrentJob.IndexFields)
                {
                    if (field.FieldType == EclipseStorage.Metadata.IndexFieldInfo.Type.SingleLine)
                    {

                        field.UpdateElementMask();
                    }
                }
            }
            OnIndexFieldsListChanged();
            OnCurrentIndexFieldChanged();

            // Check for KCEC delete fields to backup data files
            if ((CurrentJob != null) && (IsReleaseScriptKCEC(CurrentJob.Profile.CurrentReleaseScriptId)))
            {
                Galtarix.Eclipse.JobsManagement.KCECRelease.KCECSetupManager.NotifyIndexDeleteEvent (CurrentJob, fField.Label);
            }

            // Reset the template zones if there is no index present
            if(CurrentJob.IndexFields == null || CurrentJob.IndexFields.Length == 0)
            {
                CurrentJob.Profile.OCRSettings.TemplateZones = false;
            }
        }

        public bool NewIndexFieldAllowed()
        {
            return (CurrentJob != null);
        }

        /// <summary>
        /// Changing ReadOnly clears the whole undo history; changing ShowInDocTitle does not.
        /// </summary>
        public void SetCurrentIndexFieldReadOnly(bool value)
        {
            if (CurrentIndexField != null && CurrentIndexField.ReadOnly != value)
            {
                CurrentIndexField.ReadOnly = value;
                OnCurrentIndexFieldSettingsChanged(IndexFieldSettingChangedType.ReadOnly);
                _undoRedoManager.Clear();
            }
        }

        public void SetCurrentIndexFieldShowInDocTitle(bool value)
        {
            if (CurrentIndexField != null && CurrentIndexField.ShowInDocTitle != value)
            {
                CurrentIndexField.ShowInDocTitle = value;
                OnCurrentIndexFieldSettingsChanged(IndexFieldSettingChangedType.ShowInDocTitle);
            }
        }

        /// <summary>
        /// A label that differs from the current one only in case, under the current culture, is
        /// accepted without checks. Example: "Invoice" to "INVOICE" passes. Any other new label
        /// throws E_INDEX_FIELD_ALREADY_EXISTS when a field with that label exists, and is then
        /// checked by ValidateLabel.
        /// </summary>
        public void ValidateIndexField(string value)
        {
            if (!CurrentIndexField.Label.Equals(value, StringComparison.CurrentCultureIgnoreCase))
            {
                if (CurrentJob.IndexFieldExists(value))
                {
                    throw CommonException.ExceptionFactory.CreateException(CommonException.IndexingExceptionEnum.E_INDEX_FIELD_ALREADY_EXISTS,
                              new Dictionary<CommonException.IndexingExceptionParamEnum, object> { { CommonException.IndexingExceptionParamEnum.INDEX_NAME, value } });
                }
                CurrentIndexField.ValidateLabel(value);
            }
        }
        #endregion
    }
    #endregion
}
