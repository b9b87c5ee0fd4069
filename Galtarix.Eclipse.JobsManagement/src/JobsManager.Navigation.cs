/*
 * Moves the current position around a batch of scanned documents, and turns scanner and
 * image-correction events into changes to that batch. Page-by-page moves turn the current document
 * and page into a batch-wide index, shift it, and hand it to MoveToPageIndex. Jumps to a named
 * page go through MoveToPage, which clears the selection, selects just that page and makes it
 * current. The scan handlers append, insert or replace DiskPage objects in CurrentBatch and record
 * each change in _scannedItems as an undo action. They share _insertScanPosition,
 * _firstMultifeedSheet and the auto-save page counter. When a scan handler fails, it shows the
 * error, stops the scan and logs it, unless the job or batch has become invalid, in which case it
 * returns quietly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.ReleaseLib;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.Common.JobBaseManager;


namespace Galtarix.Eclipse.JobsManagement
{
    #region JobsManager class

    public partial class JobsManager : Galtarix.Eclipse.Tools.IUndoableManager
    {
        #region Methods

        #region MoveToNextPage

        /// <summary>
        /// Move to the next page of the batch.
        /// </summary>
        /// <param name="crossDocument">Is allowed to cross document border.</param>
        public void MoveToNextPage(bool crossDocument)
        {
            // The current document and page number become one batch-wide index through
            // GetExtendedIndex, so a step forward can run past the end of a document into the next
            // one.
            if (null == CurrentBatch)
            {
                return;
            }

            // have document 
            int nextPageIndex = CurrentBatch.GetExtendedIndex(new PageID(CurrentDocumentNumber, CurrentPageNumber));
            // With no current document there is no position to step from, so the move starts at
            // the first index of the batch.
            if (null == CurrentDocument)
            {
                // no current page selected
                nextPageIndex = 0;
            }
            else
            {
                nextPageIndex++;
            }
            // When the next index belongs to another document and crossing is not allowed, the
            // position is left as it is. For example, if page 3 of document 2 is at index 7 and
            // index 8 is page 1 of document 3, the call does nothing.
            if (CurrentBatch.GetPageID(nextPageIndex).DocumentNumber != CurrentDocumentNumber && false == crossDocument)
            {
                return;
            }

            // MoveToPageIndex does the actual move for the forward, backward, top and bottom
            // steps.
            MoveToPageIndex(nextPageIndex);
        }
        #endregion MoveToNextPage

        #region MoveToPrevPage

        /// <summary>
        /// Move to the previous page of the batch.
        /// </summary>
        public void MoveToPrevPage()
        {
            // With no argument the backward step may cross into the previous document.
            MoveToPrevPage(true);
        }

        /// <summary>
        /// Move to the previous page of the batch.
        /// </summary>
        /// <param name="crossDocument">Is allowed to cross document border.</param>
        public void MoveToPrevPage(bool crossDocument)
        {
            // Follows the same index scheme as MoveToNextPage, but has three starting cases and
            // clamps at the start of the batch.
            if (null == CurrentBatch)
            {
                return;
            }

            // have document
            int prevPageIndex = CurrentBatch.GetExtendedIndex(new PageID(CurrentDocumentNumber, CurrentPageNumber));
            // With no current document the move goes to the last index. When the document is empty
            // or has a current page, the index steps back by one. A document that has pages but no
            // current page keeps its own index, so the move lands there instead of one before it.
            if (null == CurrentDocument)
            {
                // no current page selected
                prevPageIndex = CurrentBatch.GetExtendedIndexRange() - 1;
            }
            else if (0 == CurrentDocument.PageCount || null != CurrentPage)
            {
                prevPageIndex--;
            }
            // Stepping back from index 0 gives -1. That is clamped to 0, so at the top of the
            // batch the move goes to the first page again instead of wrapping around.
            if (prevPageIndex < 0)
            {
                prevPageIndex = 0;
            }
            // The document check runs after clamping, so a clamped index is still refused if it
            // lies in another document and crossing is off.
            if (CurrentBatch.GetPageID(prevPageIndex).DocumentNumber != CurrentDocumentNumber && false == crossDocument)
            {
                return;
            }

            MoveToPageIndex(prevPageIndex);
        }
        #endregion MoveToPrevPage

        #region MoveToPage

        /// <summary>
        /// Move to a specified page.
        /// </summary>
        /// <param name="documentNumber">Document number.</param>
        /// <param name="pageNumber">Page number.</param>
        public void MoveToPage(int documentNumber, int pageNumber)
        {
            if (null == CurrentBatch)
            {
                return;
            }

            // The old selection is cleared before the single new page is selected. Otherwise the
            // target page would be added to whatever was already selected.
            UnselectPages(SelectedPages());
            SortedList<int, List<int>> pages = new SortedList<int, List<int>>();
            pages.Add(documentNumber, new List<int>(new int[] { pageNumber }));
            SelectPages(pages);
            // SetCurrent runs after SelectPages, so the current page is always among the selected
            // pages when the call finishes.
            SetCurrent(documentNumber, pageNumber);
        }
        #endregion MoveToPage

        #region MoveToTopOfBatch

        /// <summary>
        /// Move to the top of the batch.
        /// </summary>
        public void MoveToTopOfBatch()
        {
            // Index 0 is the first position in the batch-wide ordering.
            MoveToPageIndex(0);
        }
        #endregion MoveToTopOfBatch

        #region MoveToBottomOfBatch

        /// <summary>
        /// Move to the bottom of the batch.
        /// </summary>
        public void MoveToBottomOfBatch()
        {
            if (null == CurrentBatch)
            {
                return;
            }

            // GetExtendedIndexRange gives the number of positions, so the last one is the range
            // minus one. A range of 12 gives index 11.
            MoveToPageIndex(CurrentBatch.GetExtendedIndexRange() - 1);
        }

        #endregion MoveToBottomOfBatch

        #region MoveTolastPage of batch

        public void MoveToLastPageOfBatch(bool isFront)
        {
            if (null == CurrentBatch)
            {
                return;
            }
            // An empty batch has no last document, so the call stops here before GetDocument is
            // asked for it.
            if(CurrentBatch.DocumentCount == 0)
            {
                return ;
            }
            // The document is looked up by LastDocumentNumber, and the isFront flag picks which
            // kind of last page GetLastPage returns.
            DiskDocument doc = CurrentBatch.GetDocument(CurrentBatch.LastDocumentNumber);
            DiskPage lastPage = doc.GetLastPage(isFront);
            if (lastPage != null)
            {
                MoveToPage(CurrentBatch.LastDocumentNumber, lastPage.Number);
            }
            else
            {
                // When the last document has no page of the requested kind, the move falls back to
                // its page 1.
                MoveToPage(CurrentBatch.LastDocumentNumber, 1);
            }
        }

        #endregion MoveTolastPage of batch

        #region MoveToTopOfDoc
        /// <summary>
        /// Move to the top of the document.
        /// </summary>
        public void MoveToTopOfDoc()
        {
            // Page numbers start at 1, so page 1 is the top. An empty document or no current
            // document leaves the position unchanged.
            if (null != CurrentDocument && CurrentDocument.PageCount > 0)
            {
                MoveToPage(CurrentDocumentNumber, 1);
            }
        }
        #endregion MoveToTopOfDoc

        #region MoveToBottomOfDoc

        /// <summary>
        /// Move to the bottom of the document.
        /// </summary>
        public void MoveToBottomOfDoc()
        {
            if (null != CurrentDocument && CurrentDocument.PageCount > 0)
            {
                // The bottom page number equals PageCount. For a document with 5 pages this moves
                // to page 5.
                MoveToPage(CurrentDocumentNumber, CurrentDocument.PageCount);
            }
        }

        #endregion MoveToBottomOfDoc

        #region MoveTolastPageOfDoc

        /// <summary>
        /// Move to the last page of current document.
        /// false: the last back page
        /// true : the last front page
        /// </summary>
        public void MoveToLastPageOfDoc(bool isFront)
        {
            if (null != CurrentDocument && CurrentDocument.PageCount > 0)
            {
                // The isFront flag goes straight to GetLastPage.
                DiskPage lastPage = CurrentDocument.GetLastPage(isFront);
                if (null != lastPage)
                {
                    MoveToPage(CurrentDocument.Number, lastPage.Number);
                }
                else
                {
                    // Page 1 is the fallback when the document has no page of the requested kind.
                    MoveToPage(CurrentDocument.Number, 1);
                }
            }
        }
        #endregion

        #region MoveToNextDoc

        /// <summary>
        /// Move to the next document.
        /// </summary>
        public void MoveToNextDoc()
        {
            if (null == CurrentDocument)
            {
                return;
            }

            // Documents wrap around. With documents numbered 1 to 4, moving on from document 4
            // goes to document 1.
            DiskDocument nextDoc = CurrentDocumentNumber < CurrentBatch.LastDocumentNumber ?
                CurrentBatch.GetDocument(CurrentDocumentNumber + 1) : CurrentBatch.GetDocument(CurrentBatch.FirstDocumentNumber);
            // With no current index field the move goes to page 1. Otherwise it goes to the page
            // the field is on, so the same field stays in view in the next document.
            if (null == CurrentIndexField)
            {
                MoveToPage(nextDoc.Number, 1);
            }
            else
            {
                MoveToPage(nextDoc.Number, CurrentIndexField.OnPage);
            }
        }
        #endregion MoveToNextDoc

        #region MoveToPrevDoc

        /// <summary>
        /// Move to the previous document.
        /// </summary>
        public void MoveToPrevDoc()
        {
            if (null == CurrentDocument)
            {
                return;
            }

            // Moving back from the first document wraps to the last. With documents 1 to 4, moving
            // back from document 1 goes to document 4.
            DiskDocument nextDoc = CurrentDocumentNumber > CurrentBatch.FirstDocumentNumber ?
                CurrentBatch.GetDocument(CurrentDocumentNumber - 1) : CurrentBatch.GetDocument(CurrentBatch.LastDocumentNumber);
            // Uses the same page rule as MoveToNextDoc: page 1, or the current index field's page.
            int pageNumber = null == CurrentIndexField ? 1 : CurrentIndexField.OnPage;
            MoveToPage(nextDoc.Number, pageNumber);
        }
        #endregion MoveToPrevDoc

        #region Event handlers

        #region EclipseScanManager_NewSheetAvailable

        /// <summary>
        /// Runs once per sheet delivered by the scanner. Each page of the sheet is appended to the
        /// end of the current document, recorded for undo, announced, and counted toward auto-save.
        /// </summary>
        private void EclipseScanManager_NewSheetAvailable(object sender, NewSheetAvailableEventArgs e)
        {
            try
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }

                DiskBatch currentBatch = CurrentBatch;

                if (null == CurrentDocument)
                {
                    // A sheet cannot be appended without a current document. The exception thrown
                    // here lands in the catch below, which shows the error and stops the scan.
                    throw ExceptionFactory.CreateException(
                        DocumentExceptionEnum.eDocumentOperation);
                }

                // The expected page count of a sheet is taken as the cast Sides setting plus one.
                // For example, if the cast gives 1, two pages are expected, and a sheet that
                // arrives with one page counts one page as deleted.
                int oldSheetUsage = (int)EScanSettingsManager.ScannerSettingsManager.ScannerSettings.Sides + 1;

                int deletedPages = oldSheetUsage - e.Sheet.Pages.Length;
                this._vrsDeletedPageCount = this._vrsDeletedPageCount + deletedPages;
                // The shortfall is added both to this manager's running count and to the batch's
                // own count.
                currentBatch.VRSDeletedPagesCount += deletedPages;

                bool wasSeparatePage;
                // Separation is checked with the current page count as the position. If the sheet
                // turns out to be a separator page, nothing is appended.
                PerformDocumentSeparation(e.Sheet, e.BarcodeSeparatorFound, CurrentDocument.PageCount, out wasSeparatePage);

                if (wasSeparatePage)
                {
                    return;
                }

                bool autoSave = false;
                // The document is read again after separation, because separation may have changed
                // which document is current.
                DiskDocument currentDocument = CurrentDocument;
                // This is captured before any page is appended. It decides afterwards whether
                // sticky values must be worked out for a new document.
                bool firstSheetOfDocument = (0 == currentDocument.PageCount);
                // The sheet number goes up once per sheet, so both sides of a duplex sheet share
                // one number.
                currentBatch.SheetNumber++;
                foreach (Toolkit.Pages.Page page in e.Sheet.Pages)
                {

                    // Each page number is checked against the document limit before the page is
                    // added. A failure throws and ends the handler through the catch.
                    DiskDocument.ValidatePageNumber(1 + currentDocument.PageCount);
                    if (!currentBatch.ValidatePageCount(1 + currentBatch.PageCount))
                    {
                        // When the batch page limit is reached, the scan is asked to stop, but the
                        // loop goes on and still appends this page.
                        _eclipseScanManager.StopScan();
                    }

                    page.SheetNumber = currentBatch.SheetNumber;

                    // The pre-increment gives every appended page a new sequence number. Barcodes
                    // are chosen by the page's type.
                    DiskPage page1 = currentDocument.AppendPage(page, ++currentBatch.PageSeqNumber,
                        e.SaveMasterImage, e.BarcodesForIndexing[page.TypeOf], this.EScanSettingsManager.CurrentScanProfileName);

                    currentBatch.RecountPagesAfterInsert(page1);

                    SortedList<int, List<DiskPage>> pages1 = new SortedList<int, List<DiskPage>>(1);
                    pages1.Add(currentDocument.Number, new List<DiskPage>(new DiskPage[] { page1 }));
                    SortedList<int, List<int>> pages2 = new SortedList<int, List<int>>(1);
                    pages2.Add(currentDocument.Number, new List<int>(new int[] { page1.Number }));
                    ScanPagesAction item = new ScanPagesAction(null, pages1, pages2, _viewersManager.GetCurrentViewerState());

                    // When the last undo item is a ScanPagesAction for this same document, the
                    // page is added to it. Consecutive pages scanned into one document are then
                    // undone as a single action. Otherwise a new action is pushed.
                    if ((_scannedItems.Count > 0) &&
                        (_scannedItems[_scannedItems.Count - 1] is ScanPagesAction) &&
                        ((_scannedItems[_scannedItems.Count - 1] as ScanPagesAction).PageNumbers.Keys[0] == currentDocument.Number))
                    {
                        (_scannedItems[_scannedItems.Count - 1] as ScanPagesAction).PageNumbers.Values[0].Add(page1.Number);
                        (_scannedItems[_scannedItems.Count - 1] as ScanPagesAction).Pages.Values[0].Add(page1);
                    }
                    else
                    {
                        _scannedItems.Add(item);
                    }

                    // Listeners hear about the new page and the new count before it becomes the
                    // current page.
                    OnPageCreated(new PageCreatedEventArgs(currentDocument.Number, page1, page.ThumbnailImage.Bitmap));
                    OnBatchPageCountChanged();
                    SetCurrentPage(page1.Number);

                    m_CounterForAutoSaveBatchPerScanningPages++;

                    // Auto save batch per pages
                    if (AppSettingsManager.GetInstance().AutoSaveBatchPerPages)
                    {
                        // The page counter goes up on every page, across sheets. With a setting of
                        // 10, the flag is raised when the counter reaches 10, 20 and so on. The
                        // save itself runs only once, after the whole sheet is in.
                        if (this.m_CounterForAutoSaveBatchPerScanningPages % AppSettingsManager.GetInstance().AutoSaveBatchPerScanningPages == 0)
                        {
                            autoSave = true;
                        }
                    }
                }

                if (firstSheetOfDocument)
                {
                    // Sticky values are worked out only for a document's first sheet. The
                    // index-value event with an empty Guid then tells listeners that values
                    // changed.
                    CalculateStickyValues(currentDocument.Number);
                    OnIndexValueChanged(Guid.Empty);
                }

                if (autoSave)
                {
                    SaveCurrentBatch();
                }
            }
            catch (Exception ex)
            {
                // Errors that arrive while the job or batch is invalid are dropped without a
                // message.
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }
                EclipseMessageBox.ShowError(ex.Message);
                _eclipseScanManager.StopScan();
                Galtarix.VRS.UI.Common.Tools.LogManager.GetInstance().Log(this, ex, LogLevel2.Error);
            }
        }
        #endregion

        #region EclipseScanManager_NewMultifeedSheetAvailable

        /// <summary>
        /// Handles sheets in multifeed mode. The first such sheet removes the selected sheet's
        /// pages, and each sheet after that is inserted where they were.
        /// </summary>
        private void EclipseScanManager_NewMultifeedSheetAvailable(object sender, NewSheetAvailableEventArgs e)
        {
            try
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }
                // The flag makes the deletion happen only on the first multifeed sheet. Later
                // sheets are just inserted one after another.
                if (true == _firstMultifeedSheet)
                {
                    _firstMultifeedSheet = false;

                    // The indexing below needs at least one page. When there are two pages, both
                    // must lie in the same document, because the second is added under the first
                    // page's document key.
                    List<DiskPage> pages = PagesOfFirstSelectedSheet();
                    SortedList<int, List<int>> pageIDs = new SortedList<int, List<int>>();
                    pageIDs.Add(pages[0].OfDocument.Number, new List<int>(new int[] { pages[0].Number }));
                    if (1 < pages.Count)
                    {
                        pageIDs[pages[1].OfDocument.Number].Add(pages[1].Number);
                    }
                    // The position is taken before deletion. For example, if pages 4 and 5 are
                    // deleted, the replacement sheet goes in at 4.
                    _insertScanPosition = pages[0].Number; // scan to the position of the first selected page
                    SortedList<int, List<DiskPage>> deletedPages = CurrentBatch.DeletePages(pageIDs, true);
                    if (0 < deletedPages.Count)
                    {
                        // The change events are raised only when something was actually deleted.
                        OnDocumentsChanged(new DocumentsChangedEventArgs(deletedPages.Keys));
                        OnBatchPageCountChanged();
                        OnBatchSelectedPageCountChanged();
                        int docNumber = CurrentDocumentNumber;
                        if ((pageIDs.ContainsKey(docNumber)) &&
                            (pageIDs[docNumber].Contains(CurrentPageNumber)))
                        {
                            // If the current page was one of the deleted pages, it is reset to 0
                            // so that nothing points at a removed page.
                            SetCurrentPage(0);
                        }
                    }

                    // The deletion is recorded for undo even when nothing was deleted, and it is
                    // pushed before the inserts that follow it.
                    DeletePagesAction item = new DeletePagesAction(null, deletedPages, pageIDs, _viewersManager.GetCurrentViewerState());
                    _scannedItems.Add(item);
                }

                bool wasSeparatePage;
                // Separation is checked with the page just before the insert position.
                PerformDocumentSeparation(e.Sheet, e.BarcodeSeparatorFound, _insertScanPosition - 1, out wasSeparatePage);
                // the page wasn't successfully scanned while performing document separation
                if (wasSeparatePage)
                    return;
                // The final true argument is passed the same way as in the single insert handler.
                NewInsertSheet(e.Sheet, e.SaveMasterImage, e.BarcodesForIndexing, true);

                // The next multifeed sheet goes one place after the current page as it stands
                // after the insert. If the current page is then 5, the next sheet goes to 6.
                _insertScanPosition = CurrentPage.Number + 1;
            }
            catch (Exception ex)
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }
                EclipseMessageBox.ShowError(ex.Message);
                _eclipseScanManager.StopScan();
                Galtarix.VRS.UI.Common.Tools.LogManager.GetInstance().Log(this, ex, LogLevel2.Error);
            }
        }
        #endregion

        #region EclipseScanManager_NewRescannedSheetAvailable

        /// <summary>
        /// Replaces the pages of the first selected sheet with newly scanned pages. It handles a
        /// one-page and a two-page selected sheet differently, then refreshes selection, the
        /// current page and auto-index values.
        /// </summary>
        private void EclipseScanManager_NewRescannedSheetAvailable(object sender, NewRescannedSheetAvailableEventArgs e)
        {
            try
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }

                DiskBatch currentBatch = CurrentBatch;
                if (currentBatch != null)
                {
                    bool autoSave = false;
                    Sheet sheet = e.Sheet;
                    string profileName = EScanSettingsManager.CurrentScanProfileName;

                    // The shortfall against the expected pages per sheet is counted the same way
                    // as in the new-sheet handler.
                    int oldSheetUsage = (int)EScanSettingsManager.ScannerSettingsManager.ScannerSettings.Sides + 1;

                    int deletedPages = oldSheetUsage - e.Sheet.Pages.Length;
                    this._vrsDeletedPageCount = this._vrsDeletedPageCount + deletedPages;
                    currentBatch.VRSDeletedPagesCount += deletedPages;

                    // The current page is cleared before any rescan. It is set again only when at
                    // least one page was replaced.
                    SetCurrentPage(0);

                    if (0 < sheet.Pages.Length)
                    {
                        // Sheets with no selected pages, or with more than two, are ignored, so
                        // the rescanned pages are then dropped.
                        List<DiskPage> evenPages = PagesOfFirstSelectedSheet();
                        if (1 <= evenPages.Count && 2 >= evenPages.Count)       // fix bug : can't rescan the single(even) page sheet after the last sheet rescanned 2 times. (Historical : 75831)
                        {
                            // rescan pages
                            DiskPage lastRescanned = null;
                            SortedList<int, List<int>> pageIDs = new SortedList<int, List<int>>();
                            // A one-page selected sheet is replaced by the first scanned page. A
                            // second scanned page, if there is one, is inserted right after it.
                            if (1 == evenPages.Count)
                            {
                                // single sheet, only one page should be rescanned
                                DiskPage selected = evenPages[0];
                                Toolkit.Pages.Page page = sheet.Pages[0];
                                page.SheetNumber = selected.SheetNumber;
                                // Each replaced page is counted as manually deleted.
                                CurrentBatch.ManuallyDeletedPagesCount++;
                                // The undo action keeps the old image, sequence number, barcodes
                                // and profile. It is recorded before the replacement so it still
                                // holds the old values. Its new sequence number, PageSeqNumber +
                                // 1, equals the value the pre-increment below hands to Rescan.
                                RescanPagesAction allRescan = new RescanPagesAction(selected,
                                    selected.Page, selected.PageSeqNumber, selected.BarCodes, selected.ScanProfile,
                                    page, currentBatch.PageSeqNumber + 1,
                                    e.BarcodesForIndexing[Toolkit.Pages.Page.Type.FormFeedAfter], profileName, _viewersManager.GetCurrentViewerState());

                                _scannedItems.Add(allRescan);

                                Toolkit.ColorMode oldMode = selected.OutputImageColorMode;
                                // Barcodes for the first page are always taken from the
                                // FormFeedAfter entry, whatever the scanned page's type.
                                selected.Rescan(page, ++currentBatch.PageSeqNumber,
                                    e.SaveMasterImage, e.BarcodesForIndexing[Toolkit.Pages.Page.Type.FormFeedAfter], profileName, true);

                                // The batch keeps per-color-mode page counts, so a change of
                                // output color mode moves this page from the old count to the new
                                // one.
                                if (oldMode != selected.OutputImageColorMode)
                                {
                                    currentBatch.RecountPagesAfterChangeOutputColor(
                                        selected.OutputImageColorMode, oldMode);
                                }

                                int docNo = selected.OfDocument.Number;
                                if (false == pageIDs.ContainsKey(docNo))
                                {
                                    pageIDs.Add(docNo, new List<int>());
                                }
                                pageIDs[docNo].Add(selected.Number);
                                lastRescanned = selected;

                                m_CounterForAutoSaveBatchPerScanningPages++;

                                // Auto save batch per pages
                                if (AppSettingsManager.GetInstance().AutoSaveBatchPerPages)
                                {
                                    if (this.m_CounterForAutoSaveBatchPerScanningPages % AppSettingsManager.GetInstance().AutoSaveBatchPerScanningPages == 0)
                                    {
                                        autoSave = true;
                                    }
                                }

                                // The extra page is inserted at selected.Number + 1. It gets its
                                // own sequence number and its own ScanPagesAction, and it becomes
                                // lastRescanned so it ends up as the current page.
                                if (2 == sheet.Pages.Length)
                                {
                                    // the sheet rescanned contains 2 pages, and here we need to add the second one as a new page after the selected page.
                                    Toolkit.Pages.Page page1 = sheet.Pages[1];
                                    DiskDocument currentDocument = selected.OfDocument;
                                    DiskDocument.ValidatePageNumber(1 + currentDocument.PageCount);
                                    // As in the append path, reaching the batch page limit only
                                    // asks the scan to stop, and the insert still goes ahead.
                                    if (!currentBatch.ValidatePageCount(1 + currentBatch.PageCount))
                                    {
                                        _eclipseScanManager.StopScan();
                                    }
                                    page1.SheetNumber = selected.SheetNumber;
                                    DiskPage page2 = currentDocument.InsertPage(1 + selected.Number, page1, ++currentBatch.PageSeqNumber,
                                        e.SaveMasterImage, e.BarcodesForIndexing[page1.TypeOf], profileName);

                                    SortedList<int, List<DiskPage>> pages3 = new SortedList<int, List<DiskPage>>(1);
                                    pages3.Add(currentDocument.Number, new List<DiskPage>(new DiskPage[] { page2 }));
                                    SortedList<int, List<int>> pages4 = new SortedList<int, List<int>>(1);
                                    pages4.Add(currentDocument.Number, new List<int>(new int[] { page2.Number }));
                                    ScanPagesAction item = new ScanPagesAction(null, pages3, pages4, _viewersManager.GetCurrentViewerState());
                                    _scannedItems.Add(item);

                                    OnPageCreated(new PageCreatedEventArgs(currentDocument.Number, page2, page1.ThumbnailImage.Bitmap));
                                    currentBatch.RecountPagesAfterInsert(page2);
                                    OnBatchPageCountChanged();
                                    lastRescanned = page2;

                                    m_CounterForAutoSaveBatchPerScanningPages++;

                                    // Auto save batch per pages
                                    if (AppSettingsManager.GetInstance().AutoSaveBatchPerPages)
                                    {
                                        if (this.m_CounterForAutoSaveBatchPerScanningPages % AppSettingsManager.GetInstance().AutoSaveBatchPerScanningPages == 0)
                                        {
                                            autoSave = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // multifeed sheet
                                Toolkit.Pages.Page newPage = sheet.Pages[0];
                                foreach (DiskPage selected in evenPages)
                                {
                                    // The automatic feeder replaces every page of the sheet. The
                                    // flatbed replaces only pages that are selected. For example,
                                    // with pages 7 and 8 and only 8 selected on the flatbed, page
                                    // 7 is skipped and page 8 takes scanned page 0.
                                    if ((Toolkit.ScannerSetting.Feeder.Flatbed != e.RescanFeeder) || // rescan from automatic feeder
                                        (selected.Selected))      // rescan from flatbed, only the selected page will be rescanned.
                                    {
                                        // A null here means the scanned sheet had fewer pages than
                                        // the old one. On the feeder, the old page left over is
                                        // deleted. On the flatbed, it is kept.
                                        if (null == newPage)
                                        {
                                            // no more scanned pages, delete the deprecated pages
                                            if (Toolkit.ScannerSetting.Feeder.Flatbed == e.RescanFeeder)
                                            {
                                                // rescan from flatbed, but not all pages were rescanned
                                                break;
                                            }
                                            // delete all remaining pages
                                            SortedList<int, List<int>> pages1a = new SortedList<int, List<int>>();
                                            pages1a.Add(selected.OfDocument.Number, new List<int>(new int[] { selected.Number }));
                                            DeletePages(pages1a, true, true);
                                            break;
                                        }
                                        // Barcodes are looked up by the scanned page's own type
                                        // before that type is overwritten. The page then takes the
                                        // old page's type and sheet number, so it sits in the old
                                        // page's place.
                                        List<BarcodeDetected> rescanBarcode = e.BarcodesForIndexing[newPage.TypeOf];
                                        // set typeOf and sheetNumber of existing page to aligned with new page
                                        newPage.TypeOf = selected.Page.TypeOf;
                                        newPage.SheetNumber = selected.SheetNumber;
                                        CurrentBatch.ManuallyDeletedPagesCount++;
                                        RescanPagesAction singleRescan = new RescanPagesAction(selected,
                                            selected.Page, selected.PageSeqNumber, selected.BarCodes, selected.ScanProfile,
                                            newPage, currentBatch.PageSeqNumber + 1, rescanBarcode, profileName, _viewersManager.GetCurrentViewerState());
                                        _scannedItems.Add(singleRescan);
                                        // As in the single-page case, the undo action is recorded
                                        // before Rescan changes the page.
                                        selected.Rescan(newPage, ++currentBatch.PageSeqNumber,
                                            e.SaveMasterImage, rescanBarcode, profileName, true);
                                        int docNo = selected.OfDocument.Number;
                                        if (false == pageIDs.ContainsKey(docNo))
                                        {
                                            pageIDs.Add(docNo, new List<int>());
                                        }
                                        pageIDs[docNo].Add(selected.Number);
                                        lastRescanned = selected;

                                        m_CounterForAutoSaveBatchPerScanningPages++;

                                        // Auto save batch per pages
                                        if (AppSettingsManager.GetInstance().AutoSaveBatchPerPages)
                                        {
                                            if (this.m_CounterForAutoSaveBatchPerScanningPages % AppSettingsManager.GetInstance().AutoSaveBatchPerScanningPages == 0)
                                            {
                                                autoSave = true;
                                            }
                                        }

                                        // After the first pairing, the next scanned page is the
                                        // second page of the sheet, or null when the sheet had
                                        // only one page. A null ends the pairing at the next
                                        // matching old page.
                                        if (2 == sheet.Pages.Length)
                                        {
                                            newPage = sheet.Pages[1];
                                        }
                                        else
                                        {
                                            newPage = null;
                                        }
                                    }
                                }
                            }
                            // Nothing is refreshed when no page was replaced, for example when no
                            // page was selected for a flatbed rescan.
                            if (0 < pageIDs.Count)
                            {
                                // Rescanned pages are unselected first. The last page handled then
                                // becomes current, and the current document's auto-index values
                                // are set again from the new images.
                                UnselectPages(pageIDs);
                                OnPagesChanged(new PagesChangedEventArgs(pageIDs));
                                if (null != lastRescanned)
                                {
                                    SetCurrentPage(lastRescanned.Number);
                                }
                                if (null != CurrentDocument)
                                {
                                    CurrentDocument.SetAllAutoIndexValues(true);
                                }
                            }
                            if (autoSave)
                            {
                                SaveCurrentBatch();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }
                EclipseMessageBox.ShowError(ex.Message);
                _eclipseScanManager.StopScan();
                Galtarix.VRS.UI.Common.Tools.LogManager.GetInstance().Log(this, ex, LogLevel2.Error);
            }
        }
        #endregion

        #region EclipseScanManager_NewInsertSheetAvailable

        private void EclipseScanManager_NewInsertSheetAvailable(object sender, NewSheetAvailableEventArgs e)
        {
            try
            {
                if (this.IsCurrentJobOrBatchInvalid)
                {
                    return;
                }

                // The shortfall against the expected pages per sheet is counted the same way as in
                // the new-sheet handler.
                int oldSheetUsage = (int)EScanSettingsManager.ScannerSettingsManager.ScannerSettings.Sides + 1;

                int deletedPages = oldSheetUsage - e.Sheet.Pages.Length;
                this._vrsDeletedPageCount = this._vrsDeletedPageCount + deletedPages;
                this.CurrentBatch.VRSDeletedPagesCount += deletedPages;

                // The sheet goes after the current page: the selected page, then each page inserted.
                _insertScanPosition = CurrentPageNumber + 1;
                bool wasSeparatePage;
                // Separation is checked with the current page itself, one before the insert
                // position. A separator page ends the handler.
                PerformDocumentSeparation(e.Sheet, e.BarcodeSeparatorFound, _insertScanPosition - 1, out wasSeparatePage);
                // the page wasn't successfully scanned while performing document separation
                if(wasSeparatePage)
                    return;

                this.NewInsertSheet(e.Sheet, e.SaveMasterImage, e.BarcodesForIndexing, true);
            }
            catch (Exception ex)
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }
                EclipseMessageBox.ShowError(ex.Message);
                _eclipseScanManager.StopScan();
                Galtarix.VRS.UI.Common.Tools.LogManager.GetInstance().Log(this, ex, LogLevel2.Error);
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Starts the next rescan. Errors are thrown again to the event source unless the job or
        /// batch is invalid.
        /// </summary>
        private void EclipseScanManager_NextRescan(object sender, NextRescanEventArgs e)
        {
            try
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }
                Rescan(false);
            }
            catch
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }
                // A bare rethrow keeps the original exception and its stack trace.
                throw;
            }
        }
        #endregion

        #region EclipseScanManager_ECorrectionsManager_ImageUpdated

        /// <summary>
        /// Passes image updates on with a PageID, so listeners know which batch page the image
        /// belongs to.
        /// </summary>
        private void EclipseScanManager_CorrectionsManagerImageUpdated(object sender, ImageUpdatedEventArgs e)
        {
            try
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }
                Toolkit.Pages.Page page = e.Page;
                if (null != page)
                {
                    // update the selected page
                    if ((null == page.Tag) ||
                        (false == page.Tag is DiskPage))
                    {
                        throw new ArgumentException();
                    }
                    DiskPage diskPage = (page.Tag as DiskPage);
                    if (null == diskPage.OfDocument)
                    {
                        throw new ArgumentException();
                    }
                    PageID pageID = new PageID(diskPage.OfDocument.Number, diskPage.Number);
                    OnImageUpdated(new JobImageUpdatedEventArgs(pageID, e));
                }
                else
                {
                    // no page selected, set the same event args with blank page ID
                    PageID pageID = new PageID(null == CurrentDocument ? 0 : CurrentDocument.Number, 0);
                    // Page number 0 marks an update that belongs to no page. The document number
                    // is 0 when there is no current document.
                    OnImageUpdated(new JobImageUpdatedEventArgs(pageID, e));
                }
            }
            catch
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }
                throw;
            }
        }
        #endregion

        #region ECorrectionsManager_PreviewImageUpdated
        private void EclipseScanManager_PreviewImageUpdated(object sender, ImageUpdatedEventArgs e)
        {
            try
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }
                // The preview update is passed on with this manager as the sender, and only when
                // there are subscribers.
                if (null != PreviewImageUpdated)
                {
                    PreviewImageUpdated(this, e);
                }
            }
            catch
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }
                throw;
            }
        }
        #endregion

        #region ECorrectionsManager_BeforeRedoing

        private void ECorrectionsManager_BeforeRedoing(object sender, RedoingEventArgs e)
        {
            try
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }

                // Only image-correction undo data is accepted here. Any other action type throws
                // ArgumentException.
                if (e.UndoableAction is ECorrectionsSettingsUndoData)
                {
                    // redo image editing
                    ECorrectionsSettingsUndoData undo = e.UndoableAction as ECorrectionsSettingsUndoData;
                    Toolkit.Pages.Page page = undo.Page;
                    if ((null == page.Tag) || (false == page.Tag is DiskPage))
                    {
                        throw new ArgumentException();
                    }
                    DiskPage diskPage = page.Tag as DiskPage;
                    // Moves to the page that owns the edited image, making it current and the only
                    // selected page.
                    this.MoveToPage(diskPage.OfDocument.Number, diskPage.Number);
                }
                else
                {
                    throw new ArgumentException();
                }
            }
            catch
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }
                throw;
            }
        }
        #endregion

        #region ECorrectionsManager_ValueChanged
        private void ECorrectionsManager_ValueChanged(object sender, ValueChangedArgs e)
        {
            try
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }
                // Only output color changes matter here. Other correction settings are ignored.
                if (e.CorrectionsSettingsID == CorrectionsSettingsID.OutputColor)
                {
                    Toolkit.Pages.Page page = e.Page;
                    if ((null == page.Tag) ||
                        (false == page.Tag is DiskPage))
                    {
                        throw new ArgumentException();
                    }
                    DiskPage diskPage = page.Tag as DiskPage;
                    // The old value must be a ColorMode, or the cast throws.
                    Toolkit.ColorMode oldValue = (Toolkit.ColorMode)e.OldValue;
                    // The recount goes to the batch that owns the page, reached through its
                    // document, and not to CurrentBatch. The new mode is read from the page and
                    // the old one comes from the event.
                    diskPage.OfDocument.OfBatch.RecountPagesAfterChangeOutputColor(
                        diskPage.OutputImageColorMode, oldValue);
                }
            }
            catch
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }
                throw;
            }
        }
        #endregion

        #region ECorrectionsManager_BeforeUndoing
        private void ECorrectionsManager_BeforeUndoing(object sender, UndoingEventArgs e)
        {
            try
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }

                // Undo is handled like redo: only image-correction undo data is accepted, and
                // other types throw ArgumentException.
                if (e.UndoableAction is ECorrectionsSettingsUndoData)
                {
                    // undo image editing
                    ECorrectionsSettingsUndoData undo = e.UndoableAction as ECorrectionsSettingsUndoData;
                    Toolkit.Pages.Page page = undo.Page;
                    if ((null == page.Tag) || (false == page.Tag is DiskPage))
                    {
                        throw new ArgumentException();
                    }
                    DiskPage diskPage = page.Tag as DiskPage;
                    // Moves to the page whose image edit is being undone, making it current and
                    // the only selected page.
                    this.MoveToPage(diskPage.OfDocument.Number, diskPage.Number);
                }
                else
                {
                    throw new ArgumentException();
                }
            }
            catch
            {
                if (IsCurrentJobOrBatchInvalid)
                {
                    return;
                }
                throw;
            }
        }
        #endregion
        #endregion

        #endregion
    }
    #endregion JobsManager class
}
