/*
 * Adds scanned sheets to the current document, handles sheet-side selection, and drives the jobs
 * manager's background work queue, wait dialogs and undo. During a scan, NewInsertSheet records
 * each inserted page in _scannedItems. When the scan stops or fails,
 * EclipseScanManager_ScanStatusChanged wraps those items into one ScanAction on the undo stack,
 * and StartUndo later reverses it by undoing each item. Work items are queued under a lock on
 * _workItems and a ManualResetEvent is set to wake the STA worker started by StartThread.
 * _isCancel is shared with that worker to request cancellation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Runtime.Hosting;
using System.Threading;

using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.ScannerSetting;
using Galtarix.Eclipse.Tools;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseScanManagement;

using Galtarix.Eclipse.EclipseStorage;

namespace Galtarix.Eclipse.JobsManagement
{
	public partial class JobsManager : Galtarix.Eclipse.Tools.IUndoableManager
	{
		#region "Main"
		/// <summary>
		/// Inserts every side of a scanned sheet into the current document at _insertScanPosition
		/// and records each page for undo. It raises page and count events, makes the page current
		/// and, when requestSaveBatch is set, may auto-save the batch. A missing key for a page's
		/// type in barcodesForIndexing makes the SortedList indexer throw.
		/// </summary>
		private void NewInsertSheet(Galtarix.Eclipse.Toolkit.Pages.Sheet sheet, Galtarix.Eclipse.Toolkit.ScannerSetting.SaveMasterImage saveMasterImage, SortedList<Page.Type,List<Galtarix.Eclipse.Toolkit.BarcodeDetected>> barcodesForIndexing, bool requestSaveBatch)
		{
			DiskBatch theBatch = this.CurrentBatch;
			DiskDocument theDocument = this.CurrentDocument;

			// A batch without a current document cannot take pages, so this fails before
			// SheetNumber is touched.
			if (theDocument == null)
			{
				throw Galtarix.Eclipse.CommonException.ExceptionFactory.CreateException(Galtarix.Eclipse.CommonException.DocumentExceptionEnum.CanNotInsertNullDocument);
			}

			// All sides of this sheet share the incremented SheetNumber, which is assigned to each
			// page below.
			theBatch.SheetNumber++;

			// Zero means no insert position is pending, so scanning appends after the last page: a
			// 5-page document starts at 6, and a two-sided sheet then goes to 6 and 7, leaving the
			// position at 8.
			if (this._insertScanPosition == 0)
			{
				this._insertScanPosition = theDocument.PageCount + 1;
			}

			foreach (Page thePage in sheet.Pages)
			{
				DiskDocument.ValidatePageNumber(theDocument.PageCount + 1);
				// When the batch cannot take one more page, the scanner is asked to stop, but the
				// page in hand is still inserted.
				if (!theBatch.ValidatePageCount(theBatch.PageCount + 1))
				{
					_eclipseScanManager.StopScan();
				}

				thePage.SheetNumber = theBatch.SheetNumber;
				// The position is post-incremented so the next side lands right after this one,
				// while the batch-wide PageSeqNumber is pre-incremented to give this page a fresh
				// sequence number.
				DiskPage page = theDocument.InsertPage(_insertScanPosition++, thePage, ++theBatch.PageSeqNumber, saveMasterImage,barcodesForIndexing[thePage.TypeOf], EScanSettingsManager.CurrentScanProfileName);
				SortedList<int, List<DiskPage>> pages = new SortedList<int, List<DiskPage>>(1);
				pages.Add(theDocument.Number, new List<DiskPage>(new DiskPage[] {page}));
				SortedList<int, List<int>> pageNumbers = new SortedList<int, List<int>>(1);
				pageNumbers.Add(theDocument.Number, new List<int>(new int[]{page.Number}));
				ScanPagesAction action = new ScanPagesAction(null, pages, pageNumbers, _viewersManager.GetCurrentViewerState());

				// Consecutive pages scanned into the same document are folded into the last
				// ScanPagesAction, so one undo entry covers the whole run. A page for a different
				// document, or a first page, starts a new entry.
				if ((_scannedItems.Count > 0) && (_scannedItems[_scannedItems.Count - 1] is ScanPagesAction) && ((_scannedItems[_scannedItems.Count - 1] as ScanPagesAction).PageNumbers.Keys[0] == theDocument.Number))
				{
					(_scannedItems[_scannedItems.Count - 1] as ScanPagesAction).PageNumbers.Values[0].Add(page.Number);
					(_scannedItems[_scannedItems.Count - 1] as ScanPagesAction).Pages.Values[0].Add(page);
				}
				else
				{
					_scannedItems.Add(action);
				}

								//Create PageCreatedEventArgs with View Generated thumbnail
								this.OnPageCreated(new PageCreatedEventArgs(theDocument.Number, page, thePage.ThumbnailImage.Bitmap));
				// The batch counters are updated for the new page before listeners are told the
				// page count changed.
				theBatch.RecountPagesAfterInsert(page);
				this.OnBatchPageCountChanged();

				this.SetCurrentPage(page.Number);

				// Auto save currentBatch with number of scanning pages
				if (requestSaveBatch)
				{
					// The counter counts pages across calls, not sheets. With
					// AutoSaveBatchPerScanningPages at 10, the batch is saved after pages 10, 20,
					// 30 and so on.
					m_CounterForAutoSaveBatchPerScanningPages++;
					AppSettingsManager appSettingsManager = AppSettingsManager.GetInstance();

					if (appSettingsManager.AutoSaveBatchPerPages == true && m_CounterForAutoSaveBatchPerScanningPages % appSettingsManager.AutoSaveBatchPerScanningPages == 0)
					{
						this.SaveCurrentBatch();
					}
				}
			}
			// Recounting runs once after all sides are inserted, so the batch's sheet totals
			// reflect the finished sheet.
			theBatch.RecountSheet();
		}

		/// <summary>
		/// Returns every page of the first selected page's document that shares that page's sheet
		/// number, in document order. The list is empty if the document or page cannot be found.
		/// </summary>
		private List<DiskPage> PagesOfFirstSelectedSheet()
		{
			List<DiskPage> pageList = new List<DiskPage>();

			PageID pageID = this.FirstSelectedPage();
			DiskDocument document = this.CurrentBatch.GetDocument(pageID.DocumentNumber);
			if (document != null)
			{
				DiskPage page = document.GetPage(pageID.PageNumber);
				if (page != null)
				{
					foreach (DiskPage pageTemp in document.Pages)
					{
						if (page.SheetNumber == pageTemp.SheetNumber)
						{
							pageList.Add(pageTemp);
						}
					}
				}
			}
			return pageList;
		}

		/// <summary>
		/// Scans documents and pages in order and returns the first selected page it meets, or a
		/// default PageID when nothing is selected.
		/// </summary>
		private PageID FirstSelectedPage()
		{
			foreach (DiskDocument document in this.CurrentBatch.Documents)
			{
				foreach (DiskPage page in document.Pages)
				{
					if (page.Selected == true)
					{
						return new PageID(page.OfDocument.Number, page.Number);
					}
				}
			}
			return new PageID();
		}

		/// <summary>
		/// Extends the selection to the other side of a partly selected sheet by comparing each
		/// page with the page just before it in the same document. For example, if pages 3 and 4
		/// are both on sheet 2 and only 3 is selected, page 4 is collected. If only 4 were
		/// selected, page 3 would be collected. Only neighbouring pages are compared.
		/// </summary>
		private void SelectAllSidesOfSelectedSheets()
		{
			SortedList<int, List<int>> pages = new SortedList<int, List<int>>();
			foreach (DiskDocument document in this.CurrentBatch.Documents)
			{
				DiskPage priorFrontPage = null;
				foreach (DiskPage page in document.Pages)
				{
					if (priorFrontPage != null)
					{
						if ((priorFrontPage.SheetNumber == page.SheetNumber) && (page.Selected != priorFrontPage.Selected))
						{
							if (!pages.ContainsKey(document.Number))
							{
								pages.Add(document.Number, new List<int>());
							}
							// Whichever of the pair is not yet selected is the one added.
							pages[document.Number].Add((page.Selected == true) ? priorFrontPage.Number : page.Number);
						}
					}
					priorFrontPage = page;
				}
			}
			// All collected pages go to SelectPages in a single call, and the call is skipped when
			// nothing needs adding.
			if (0 < pages.Count)
			{
				this.SelectPages(pages);
			}
		}

		/// <summary>
		/// Calls SelectPages once for each page of the document that shares the given page's sheet
		/// number.
		/// </summary>
		private void SelectAllSidesOfSheet(PageID pageID)
		{
			DiskDocument document = this.CurrentBatch.GetDocument(pageID.DocumentNumber);

			if (document != null)
			{
				// GetPage's result is dereferenced directly, so the page number must exist in the
				// document.
				int sheetNumber = document.GetPage(pageID.PageNumber).SheetNumber;
				foreach (DiskPage page in document.Pages)
				{
					if (sheetNumber == page.SheetNumber)
					{
						SortedList<int, List<int>> pageTemp = new SortedList<int, List<int>>();
						pageTemp.Add(document.Number, new List<int>(new int[]{page.Number}));
						this.SelectPages(pageTemp);

					}
				}
			}

		}

		/// <summary>
		/// Turns the pages gathered during a scan into one undoable ScanAction when scanning ends,
		/// and clears the per-scan state so the next scan starts fresh.
		/// </summary>
		private void EclipseScanManager_ScanStatusChanged(object sender, ScanStatusChangedEventArgs e)
		{
			switch (e.Mode)
			{
				case EclipseScanStatus.ScanStopped:
				case EclipseScanStatus.ScanFailed:
					// An entry is also made when no page was kept but pages were deleted during
					// the scan. In that case the last argument passes true because _scannedItems
					// is empty.
					if (_scannedItems.Count > 0 || _vrsDeletedPageCount > 0)
					{
						ScanAction action = new ScanAction(_preScanState, _scannedItems, _vrsDeletedPageCount, _viewersManager.GetCurrentViewerState(),
							_scannedItems.Count == 0);
						_undoRedoManager.Add(this, action);
						_scannedItems.Clear();
						_vrsDeletedPageCount = 0;
						_preScanState = null;
						CurrentBatch.RecountSheet();
					}

					//Only reset when ingested FolderScan pages cannot by detected by JobsManager.
					if (e.Mode == EclipseScanStatus.ScanFailed && EScanSettingsManager.CurrentScannerName == "FolderScan")
						m_FolderScanInputFilePath = string.Empty;

					// After a failed scan the batch goes back to honouring its batching-size stop
					// level.
					if (e.Mode == EclipseScanStatus.ScanFailed)
						CurrentBatch.StopIgnoringBatchingSizeStopLevel();

					break;
				// Starting auto-resolve on the FolderScan scanner also clears the remembered input
				// file path.
				case EclipseScanStatus.AutoResolveStarted:
					if (EScanSettingsManager.CurrentScannerName == "FolderScan")
						m_FolderScanInputFilePath = string.Empty;

					break;
			}
		}

		/// <summary>
		/// Any mismatch notification marks the current job's settings as changed. The guard avoids
		/// setting the flag again once it is already set.
		/// </summary>
		void EScanSettingsManager_IsNotMatchChanged(object sender, EventArgs e)
		{
			if (this.CurrentJob != null && this.CurrentJob.Settings.IsChanged == false)
			{
				this.CurrentJob.Settings.IsChanged = true;
			}
		}

		void EScanSettingsManager_ControllerChanged(object sender, Galtarix.Eclipse.Toolkit.Controllers.ChangedEventArgs e)
		{
			if (this.CurrentJob != null)
			{
				// check if the change is in job settings; if so, set 'changed' flag for job
				Galtarix.Eclipse.EclipseScanManagement.ScanSettingsID controllerType = ((Galtarix.Eclipse.EclipseScanManagement.EclipseController<Galtarix.Eclipse.EclipseScanManagement.ScanSettingsID>) (object) (e.Control)).SettingsType;
				if (e.Changes.ValueChanged)
				{
					Galtarix.Eclipse.EclipseScanManagement.ScanSettingsCategoryID controllerCategory = this.EScanSettingsManager.GetControllerCategory(controllerType);
					// Only value changes in the scan-settings or job-settings categories mark the
					// job as changed. Changes in other categories leave the flag alone.
					if (controllerCategory == ScanSettingsCategoryID.ScanSettings || controllerCategory == ScanSettingsCategoryID.JobSettings)
					{
						if (this.CurrentJob.Settings.IsChanged == false)
						{
							this.CurrentJob.Settings.IsChanged = true;
						}
					}
				}
			}
		}
		#endregion


		#region "Events"
		/// <summary>
		/// Raised through OnWorkItemStarted and OnWorkItemStopped, and only for work on the batch
		/// that is current at the time.
		/// </summary>
		public event System.EventHandler<BatchWorkItemEventArgs> WorkItemStarted;
		public event System.EventHandler<BatchWorkItemStoppedEventArgs> WorkItemStopped;
		#endregion

		#region "Thread functions"
		/// <summary>
		/// Subscribes to the dialog's cancel-all request and starts the worker that consumes
		/// _workItems. The worker runs in a single-threaded apartment and inherits the caller's UI
		/// culture, so resources it loads use the same language as the UI.
		/// </summary>
		private void StartThread()
		{
			this._waitingDialogManager.CancellAllRequested += new System.EventHandler(this.waitingDialogManager_CancellAllRequested);
			this._jobsManagerThreadInstance = new JobsManagerThread(this);
			this._theThread = new Thread(new ThreadStart(this._jobsManagerThreadInstance.ThreadRun));
			_theThread.SetApartmentState(ApartmentState.STA);
			this._theThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			this._theThread.Start();
		}

		public void StopThread()
		{
			// Removing a new delegate instance works because delegates with the same target and
			// method compare equal.
			this._waitingDialogManager.CancellAllRequested -= new System.EventHandler(this.waitingDialogManager_CancellAllRequested);
			// The flags are set and the queue is emptied before Exit, so the worker finds nothing
			// further to run.
			this._isCancel = true;
			this._isStopped = true;
			lock (this._workItems)
			{
				this._workItems.Clear();
			}
			this._jobsManagerThreadInstance.Exit();
		}

		public bool IsRunning
		{
			get
			{
				// Reports ReleaseManager's running state, not the state of _theThread.
				return ReleaseManager.GetInstance().IsRunning;
			}
		}
		#endregion

		#region "WaitDialog functions"
		/// <summary>
		/// May be raised off the UI thread. In that case it re-enters itself on the main form's
		/// thread through Invoke, so CancelAll always runs on the UI thread.
		/// </summary>
		private void waitingDialogManager_CancellAllRequested(object sender, System.EventArgs e)
		{
			if (EclipseToolsManager.GetInstance().MainForm.GetMainForm().InvokeRequired)
			{
				EclipseToolsManager.GetInstance().MainForm.GetMainForm().Invoke(new System.EventHandler(this.waitingDialogManager_CancellAllRequested), new object[] {
					sender,
					e
				});
			}
			else
			{
				this.CancelAll();
			}
		}

		/// <summary>
		/// Shows the progress dialog, clears any earlier cancel request and enqueues the item.
		/// Setting the event under the same lock wakes the worker only once the item is already in
		/// the queue.
		/// </summary>
		public void QueueCountableTask(JobsManager.BatchWorkItem workItem)
		{
			this.ShowWaitingDialog();
			this._isCancel = false;
			lock (this._workItems)
			{
				this._workItems.Enqueue(workItem);
				this._jobsManagerThreadInstance.ManualResetEvent.Set();
			}
		}

		/// <summary>
		/// Same queueing as QueueCountableTask, but it shows the marquee dialog for work whose
		/// length is not known in advance.
		/// </summary>
		public void QueueUncountableTask(JobsManager.BatchWorkItem workItem)
		{
			this.ShowMarqueeDialog();
			this._isCancel = false;
			lock (this._workItems)
			{
				this._workItems.Enqueue(workItem);
				this._jobsManagerThreadInstance.ManualResetEvent.Set();
			}
		}

		/// <summary>
		/// Requests cancellation and wakes the worker without emptying the queue.
		/// </summary>
		public void Cancel()
		{
			this._isCancel = true;
			this._jobsManagerThreadInstance.ManualResetEvent.Set();
		}

		/// <summary>
		/// Unlike Cancel, this also drops every queued item before waking the worker.
		/// </summary>
		public void CancelAll()
		{
			this._isCancel = true;
			lock (this._workItems)
			{
				this._workItems.Clear();
			}
			this._jobsManagerThreadInstance.ManualResetEvent.Set();
		}

		private void OnWorkItemStarted(DiskBatch theBatch)
		{
			// Names are compared with string.Equals, which is ordinal and case-sensitive. Work
			// finishing for a batch that is no longer current raises nothing.
			if ((this.WorkItemStarted != null && this.CurrentBatch != null) && this.CurrentBatch.Name.Equals(theBatch.Name))
			{
				this.WorkItemStarted(this, new BatchWorkItemEventArgs(theBatch));
			}
		}

		private void OnWorkItemStopped(DiskBatch theBatch, Exception exception)
		{
			if ((this.WorkItemStopped != null && this.CurrentBatch != null) && this.CurrentBatch.Name.Equals(theBatch.Name))
			{
				this.WorkItemStopped(this, new BatchWorkItemStoppedEventArgs(theBatch, exception));
			}
		}

		private void ShowWaitingDialog()
		{
			this._waitingDialogManager.ShowDialog();
		}

		private void OnTaskStarted(Galtarix.VRS.UI.Common.Tools.WaitingDialogInfo waitingDialogInfo)
		{
			this.Open(waitingDialogInfo);
		}

		private void OnItemDone(Galtarix.VRS.UI.Common.Tools.WaitingDialogInfo waitingDialogInfo)
		{
			this.Update(waitingDialogInfo);
		}

		private void OnTaskStopped()
		{
			this.Close();
		}

		private void ShowMarqueeDialog()
		{
			this._waitingDialogManager.ShowMarqueeDialog();
		}

		private void OnUncomputableTaskStarted(string caption)
		{
			this._waitingDialogManager.OpenMarquee(caption);
		}

		private void OnUncomputableTaskStopped()
		{
			this._waitingDialogManager.CloseMarquee();
		}

		private void Open(Galtarix.VRS.UI.Common.Tools.WaitingDialogInfo waitingDialogInfo)
		{
			this._waitingDialogManager.Open(waitingDialogInfo);
		}

		private void Update(Galtarix.VRS.UI.Common.Tools.WaitingDialogInfo waitingDialogInfo)
		{
			this._waitingDialogManager.UpdateUI_ActionInProgress(waitingDialogInfo);
		}

		/// <summary>
		/// Both dialog kinds are closed, so this works for countable and uncountable tasks alike.
		/// </summary>
		private void Close()
		{
			this._waitingDialogManager.Close();
			this._waitingDialogManager.CloseMarquee();
		}
		#endregion

		#region "Undo/Redo"
		/// <summary>
		/// Reverses an UndoableBatchAction by running the opposite operation for its concrete type.
		/// It first brings back the viewer's working mode, ribbon tab and image viewer as they were
		/// when the action was recorded. If an exception occurs and the job or batch has become
		/// invalid, the exception is swallowed; otherwise it is rethrown.
		/// </summary>
		public void StartUndo(Galtarix.Eclipse.Tools.CompleteUndoableAction action)
		{
			if (this.IsCurrentJobOrBatchInvalid)
			{
				return;
			}

			// Undo is only feasible for UndoableBatchAction type
			if (!(action is UndoableBatchAction))
			{
				return;
			}

			try
			{
				UndoableBatchAction undoableBatchAction = action as UndoableBatchAction;
				// A stored batch state is cleared before the reversal and restored after it
				// succeeds.
				if (undoableBatchAction.BatchState != null)
				{
					this.ClearCurrentBatchState();
				}

				EclipseWorkingMode workingMode = (action as UndoableBatchAction).ViewerState.WorkingMode;
				if (this._viewersManager.WorkingMode != workingMode && workingMode != Galtarix.Eclipse.EclipseTools.EclipseWorkingMode.None)
				{
					this._viewersManager.SetCurrentWorkingMode(workingMode);
				}

				Galtarix.Eclipse.EclipseTools.EclipseRibbonTabID selectedTab = (action as UndoableBatchAction).ViewerState.SelectedTab;
				// The tab and image viewer are restored only when a real working mode was
				// recorded.
				if (this._viewersManager.CurrentRibbonTabID != selectedTab && workingMode != Galtarix.Eclipse.EclipseTools.EclipseWorkingMode.None)
				{
					this._viewersManager.SetCurrentRibbonTab(selectedTab);
				}

				EclipseImageViewerID selectedImageViewer = (action as UndoableBatchAction).ViewerState.SelectedImageViewer;
				if (this._viewersManager.CurrentImageViewerID != selectedImageViewer && workingMode != Galtarix.Eclipse.EclipseTools.EclipseWorkingMode.None)
				{
					this._viewersManager.SetCurrentImageViewer(selectedImageViewer);
				}

				// undo the action
				if (action is SwapSidesAction)
				{
					this.SwapPageSides(((action as SwapSidesAction).SheetNumbers), false);
				}
				else if (action is ChangePagesOutputColorAction)
				{

					foreach (KeyValuePair<Galtarix.Eclipse.Toolkit.ColorMode,SortedList<int,List<int>>> page in (action as ChangePagesOutputColorAction).PageIDs)
					{
						this.SetOutputColor(page.Value, page.Key, false);
					}
				}
				else if (action is AutoRotatePagesAction)
				{
					this.AutoRotatePages((action as AutoRotatePagesAction).PageIDs, true);
				}
				else if (action is RotatePagesAction)
				{
					// A rotation is undone by its opposite: 90 becomes 270, 270 becomes 90, and
					// any other type becomes 180, so a 180 rotation is repeated.
					Galtarix.Eclipse.EclipseScanManagement.CorrectionsSettingsID rotateType = ((action as RotatePagesAction).RotateType == (Galtarix.Eclipse.EclipseScanManagement.CorrectionsSettingsID.Rotate090)) ? (Galtarix.Eclipse.EclipseScanManagement.CorrectionsSettingsID.Rotate270) : 
																								((action as RotatePagesAction).RotateType == (Galtarix.Eclipse.EclipseScanManagement.CorrectionsSettingsID.Rotate270)) ? (Galtarix.Eclipse.EclipseScanManagement.CorrectionsSettingsID.Rotate090) : (Galtarix.Eclipse.EclipseScanManagement.CorrectionsSettingsID.Rotate180);
					this.RotatePages((action as RotatePagesAction).PageIDs, rotateType, false);
				}
				else if (action is MovePagesAction)
				{
					this.MovePages((action as MovePagesAction).Destination);
				}
				else if (action is CreateDocumentAction)
				{
					this.DeleteDocuments((action as CreateDocumentAction).DocumentNumbers,false,true);
				}
				else if (action is MergeDocumentsAction)
				{
					MergeDocumentsAction mdAction = action as MergeDocumentsAction;
					this.UnmergeDocuments(mdAction.DestinationDocumentNumber, mdAction.PageMap, mdAction.SourceDocumentNumbers, mdAction.DeletedDocuments);
				}
				else if (action is SplitDocumentAction)
				{
					SplitDocumentAction splitDocAction = action as SplitDocumentAction;
					// A split made document N and N+1, so undo merges those two back into N.
					this.MergeDocuments(new List<int>(new int[]{splitDocAction.DocumentNumber, splitDocAction.DocumentNumber + 1}), splitDocAction.DocumentNumber, false);
				}
				else if (action is MergeSegmentsAction)
				{
					MergeSegmentsAction msAction = action as MergeSegmentsAction;
					// Composite actions are undone from last to first, so each inner step is
					// reversed in the state it left behind.
					for (int i = msAction.Actions.Count - 1; i >= 0; i--)
					{
						this.StartUndo(msAction.Actions[i]);
					}
				}
				else if (action is SplitDocumentsAction)
				{
					SplitDocumentsAction msAction = action as SplitDocumentsAction;
					for (int i = msAction.Actions.Count - 1; i >= 0; i--)
					{
						this.StartUndo(msAction.Actions[i]);
					}
				}
				else if (action is CropPagesAction)
				{
					CropPagesAction cpAction = action as CropPagesAction;
					this.UndoRedoCrop(cpAction, true);
				}
				else if (action is CopyDocumentsAction)
				{
					CopyDocumentsAction pasteAction = action as CopyDocumentsAction;
					// Copying changed only the clipboard, so undo just restores the clipboard's
					// previous contents.
					this._clipboardManager.Set(pasteAction.PreviousClipboard, pasteAction.PreviousClipboardCopied);
				}
				else if (action is CutDocumentsAction)
				{
					CutDocumentsAction pasteAction = action as CutDocumentsAction;
					this.UndeleteDocuments(pasteAction.Documents, false);
					this._clipboardManager.Set(pasteAction.PreviousClipboard, pasteAction.PreviousClipboardCopied);
				}
				else if (action is PasteDocumentsAction)
				{
					PasteDocumentsAction pasteAction = action as PasteDocumentsAction;
					// Pasted documents are removed first. Any documents the paste replaced are
					// then brought back, and finally the clipboard is restored.
					this.DeleteDocuments(pasteAction.DocumentNumbers, false, false);
					if (pasteAction.DeleteDocumentsAction != null)
					{
						this.UndeleteDocuments(pasteAction.DeleteDocumentsAction.Documents, false);
					}
					this._clipboardManager.Set(pasteAction.PreviousClipboard, pasteAction.PreviousClipboardCopied);
				}
				else if (action is DeleteDocumentsAction)
				{
					this.UndeleteDocuments((action as DeleteDocumentsAction).Documents, true);
				}
				else if (action is ScanPagesAction)
				{
					this.DeletePages((action as ScanPagesAction).PageNumbers,false,false);
				}
				else if (action is CopyPagesAction)
				{
					CopyPagesAction pasteAction = action as CopyPagesAction;
					this._clipboardManager.Set(pasteAction.PreviousClipboard, pasteAction.PreviousClipboardCopied);
				}
				else if (action is CutPagesAction)
				{
					CutPagesAction pasteAction = action as CutPagesAction;
					this.UndeletePages(pasteAction.Pages, false);
					this._clipboardManager.Set(pasteAction.PreviousClipboard, pasteAction.PreviousClipboardCopied);
				}
				else if (action is PastePagesAction)
				{
					PastePagesAction pasteAction = action as PastePagesAction;
					this.DeletePages(pasteAction.PageNumbers, false, false);
					if (pasteAction.DeletePagesAction != null)
					{
						this.UndeletePages(pasteAction.DeletePagesAction.Pages, false);
					}
					this._clipboardManager.Set(pasteAction.PreviousClipboard, pasteAction.PreviousClipboardCopied);
				}
				else if (action is DeletePagesAction)
				{
					this.UndeletePages((action as DeletePagesAction).Pages, true);
				}
				else if (action is RescanPagesAction)
				{
					RescanPagesAction rescanAction = action as RescanPagesAction;
					Galtarix.Eclipse.Toolkit.ColorMode colorMode = rescanAction.DiskPage.OutputImageColorMode;
					// The page is rescanned back to its old image, sequence number, result and
					// profile, and no master image is saved.
					rescanAction.DiskPage.Rescan(rescanAction.OldPage, rescanAction.OldSeqNumber, SaveMasterImage.Never, rescanAction.OldResult, rescanAction.OldProfile, false);
					// When the restored page has a different output colour mode, the batch's
					// per-colour counts are shifted to match.
					if (colorMode != rescanAction.DiskPage.OutputImageColorMode)
					{
						this.CurrentBatch.RecountPagesAfterChangeOutputColor(rescanAction.DiskPage.OutputImageColorMode, colorMode);
					}
					SortedList<int, List<int>> pageList = new SortedList<int, List<int>>();
					pageList.Add(rescanAction.DiskPage.OfDocument.Number, new List<int>(new int[]{rescanAction.DiskPage.Number}));
					this.OnPagesChanged(new PagesChangedEventArgs(pageList));
				}
				else if (action is ScanAction)
				{
					ScanAction si = action as ScanAction;
					// The deletion count recorded for the scan is taken off the batch, and the
					// scanned items are then undone in reverse order.
					this.CurrentBatch.VRSDeletedPagesCount -= si.VRSDeletedPageCount;
					for (int i = si.ScannedItems.Count - 1; i >= 0; i--)
					{
						if (si.ScannedItems[i] is UndoableBatchAction)
						{
							this.StartUndo(si.ScannedItems[i] as UndoableBatchAction);
						}
					}
				}
				else if (action is SetIndexValueAction)
				{
					SetIndexValueAction sia = action as SetIndexValueAction;
					// The document is made current first, so the old index values are applied to
					// the right document.
					this.SetCurrentDocument(sia.DocumentNumber);
					this.UndoRedoSettingIndexValue(sia.OldIndexValues);
				}

				if (undoableBatchAction.BatchState != null)
				{
					this.RestoreBatchState(undoableBatchAction.BatchState);
				}
			}
			catch
			{
				if (this.IsCurrentJobOrBatchInvalid)
				{
					return;
				}
				throw;
			}
		}

		public void EndUndo(Galtarix.Eclipse.Tools.UndoableAction action)
		{
		}

		public void StartRedo(Galtarix.Eclipse.Tools.UndoableAction action)
		{
		}
		#endregion
	}
}
