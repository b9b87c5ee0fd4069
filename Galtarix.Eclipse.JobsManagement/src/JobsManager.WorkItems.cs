/*
 * Defines the batch work items for cut, copy, paste, undo and redo, and the worker that drains
 * JobsManager's queue of work items one at a time. ThreadRun waits on a manual reset event, takes
 * items off Manager._workItems under the queue's lock, and hands each one to DoWorkItem.
 * DoWorkItem marks the manager in progress, brackets the item with ImageStorage.Initialize and
 * Terminate, raises started and stopped notifications, and picks a Run method by the item's
 * runtime type. Each Run method wraps one manager or batch call in task started and stopped
 * notifications. The computable ones report progress through WaitingDialogInfo and poll
 * HandleActionCallBack for cancellation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.JobsManagement.Properties;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.Eclipse.Tools;
using ICallbackResult = Galtarix.VRS.UI.Common.Tools.ICallbackResult;
using WaitingDialogInfo = Galtarix.VRS.UI.Common.Tools.WaitingDialogInfo;

namespace Galtarix.Eclipse.JobsManagement
{
    public partial class JobsManager : IUndoableManager
    {
        #region Work item classes

        /// <summary>
        /// Asks for whole documents to be cut from TheBatch by number. RunCutDocuments drops the
        /// item when the list is empty and passes Undoable on to Manager.CutDocuments.
        /// </summary>
        public class CutDocumentsWorkItem : BatchWorkItem
        {
            public readonly List<int> DocumentNumbers;
            public readonly bool Undoable;
            
            public CutDocumentsWorkItem(DiskBatch theBatch, List<int> documentNumbers, bool bUndoable)
                : base(theBatch)
            {
                DocumentNumbers = documentNumbers;
                Undoable = bUndoable;
            }
        }

        /// <summary>
        /// Holds page numbers grouped under an int key, to be copied by RunCopyPages. The item is
        /// dropped when Pages has no keys.
        /// </summary>
        public class CopyPagesWorkItem : BatchWorkItem
        {
            public readonly SortedList<int, List<int>> Pages;
            public readonly bool Undoable;

            public CopyPagesWorkItem(DiskBatch theBatch, SortedList<int, List<int>> pages, bool bUndoable)
                : base(theBatch)
            {
                Pages = pages;
                Undoable = bUndoable;
            }
        }

        /// <summary>
        /// Holds document numbers to be copied by RunCopyDocuments. The item is ignored when the
        /// list is empty.
        /// </summary>
        public class CopyDocumentsWorkItem : BatchWorkItem
        {
            public readonly List<int> DocumentNumbers;
            public readonly bool Undoable;

            public CopyDocumentsWorkItem(DiskBatch theBatch, List<int> documentNumbers, bool bUndoable)
                : base(theBatch)
            {
                DocumentNumbers = documentNumbers;
                Undoable = bUndoable;
            }
        }

        /// <summary>
        /// Holds DiskPage objects, not page numbers, grouped under an int key. RunPastePages also
        /// needs the batch to have a current document, or it returns without any notification.
        /// </summary>
        public class PastePagesWorkItem : BatchWorkItem
        {
            public readonly SortedList<int, List<DiskPage>> Pages;
            public readonly bool Undoable;

            public PastePagesWorkItem(DiskBatch theBatch, SortedList<int, List<DiskPage>> pages, bool bUndoable)
                : base(theBatch)
            {
                Pages = pages;
                Undoable = bUndoable;
            }
        }

        /// <summary>
        /// Holds file paths to paste and the insertion point, which RunPasteFiles passes unchanged
        /// to Manager.PasteFiles. The item is ignored when the path list is empty or the batch has
        /// no current document.
        /// </summary>
        public class PasteFilesWorkItem : BatchWorkItem
        {
            public readonly List<string> CopiedListFiles;
            public readonly int InsertionPoint;
            public readonly bool Undoable;

            public PasteFilesWorkItem(DiskBatch theBatch, List<string> copiedListFiles, int insertionPoint, bool bUndoable)
                : base(theBatch)
            {
                CopiedListFiles = copiedListFiles;
                InsertionPoint = insertionPoint;
                Undoable = bUndoable;
            }
        }

        public class PasteDocumentsWorkItem : BatchWorkItem
        {
            /// <summary>
            /// Despite its name, this field holds DiskDocument instances, which are handed as they
            /// are to Manager.PasteDocuments.
            /// </summary>
            public readonly List<DiskDocument> DocumentNumbers;
            public readonly bool Undoable;

            public PasteDocumentsWorkItem(DiskBatch theBatch, List<DiskDocument> documentNumbers, bool bUndoable)
                : base(theBatch)
            {
                DocumentNumbers = documentNumbers;
                Undoable = bUndoable;
            }
        }

        /// <summary>
        /// Asks the given UndoRedoManager to undo Count steps on the worker thread. Message becomes
        /// the waiting text while that runs. A zero Count or a null manager makes the item do
        /// nothing.
        /// </summary>
        public class UndoActionsWorkItem : BatchWorkItem
        {
            public readonly UndoRedoManager UndoRedoManager;
            public readonly int Count;
            public readonly string Message;

            public UndoActionsWorkItem(DiskBatch theBatch, UndoRedoManager undoRedoManager, int count, string message)
                : base(theBatch)
            {
                UndoRedoManager = undoRedoManager;
                Count = count;
                Message = message;
            }
        }

        /// <summary>
        /// The redo counterpart of UndoActionsWorkItem, with the same Count, Message and null
        /// rules.
        /// </summary>
        public class RedoActionsWorkItem : BatchWorkItem
        {
            public readonly UndoRedoManager UndoRedoManager;
            public readonly int Count;
            public readonly string Message;

            public RedoActionsWorkItem(DiskBatch theBatch, UndoRedoManager undoRedoManager, int count, string message)
                : base(theBatch)
            {
                UndoRedoManager = undoRedoManager;
                Count = count;
                Message = message;
            }
        }

        #endregion

        #region Jobs Manager Thread Class

        /// <summary>
        /// Runs the consumer loop for the manager's work queue. The ManualResetEvent here is the
        /// only thing that wakes the loop once it is blocked.
        /// </summary>
        internal class JobsManagerThread
        {
            private readonly JobsManager Manager;

            public JobsManagerThread(JobsManager manager)
            {
                // Created unsignaled, so ThreadRun blocks on its first pass until an item is
                // queued or Exit is called.
                ManualResetEvent = new ManualResetEvent(false);
                Manager = manager;
            }

            public ManualResetEvent ManualResetEvent;

            /// <summary>
            /// Only wakes the loop. ThreadRun returns only when it reaches the top of the loop
            /// while Manager._isStopped is already true. When it wakes and finds the queue empty,
            /// it resets the event and checks that flag again.
            /// </summary>
            internal void Exit()
            {
                ManualResetEvent.Set();
            }

            public void ThreadRun()
            {
                // The stop flag is checked before the wait. A stop set while the loop is blocked
                // is seen only after the event is signaled.
                while (true)
                {
                    if (Manager._isStopped)
                    {
                        return;
                    }

                    // While the event stays set, WaitOne returns at once, so the loop keeps
                    // dequeuing until the queue is empty.
                    ManualResetEvent.WaitOne();

                    BatchWorkItem theItem = null;

                    // The queue is read under its own lock, which producers hold while they
                    // enqueue and set the event, so no item comes between this check and Reset.
                    lock (Manager._workItems)
                    {
                        if (Manager._workItems.Count > 0)
                        {
                            theItem = Manager._workItems.Dequeue();
                        }

                        if (theItem == null)
                        {
                            // Resetting only when the queue is empty, and while holding its lock,
                            // means the next enqueue sets the event again and wakes the loop.
                            ManualResetEvent.Reset();
                            continue;
                        }
                    }
                    // Called outside the queue lock, so producers can enqueue while an item runs.
                    // Items are still handled one at a time, in queue order.
                    DoWorkItem(theItem);
                }
            }

            /// <summary>
            /// Runs one item under the manager's lock. If the current job or batch is already
            /// invalid, the item is dropped before any started or stopped notification and before
            /// storage is touched.
            /// </summary>
            private void DoWorkItem(BatchWorkItem item)
            {
                lock(Manager)
                {
                    if(Manager.IsCurrentJobOrBatchInvalid)
                    {
                        return;
                    }
                    // Set under the same lock as the validity check, so other code locking Manager
                    // sees the flag together with the decision to run.
                    Manager._isInProgress = true;
                }
                // Initializes the storage.
                Exception exception = null;
                try
                {
                    // Initialized for every item and paired with Terminate in the finally block.
                    // If Initialize throws, the catch still runs and the finally still terminates
                    // storage.
                    ImageStorage.Initialize();
                    lock(Manager)
                    {
                        Manager.OnWorkItemStarted(item.TheBatch);
                    }

                    // The whole operation runs holding the Manager lock, so any other code that
                    // locks Manager waits until the operation ends. An item whose type matches
                    // none of these branches does nothing, but it still gets the started and
                    // stopped notifications.
                    lock(Manager)
                    {
                        if (item is OpenBatchWorkItem)
                        {
                            RunOpenBatch(item as OpenBatchWorkItem);
                        }
                        else if (item is RenameBatchWorkItem)
                        {
                            RunRenameBatch(item as RenameBatchWorkItem);
                        }
                        else if (item is SetOutputColorWorkItem)
                        {
                            RunSetOutputColor(item as SetOutputColorWorkItem);
                        }
                        else if (item is RotatePagesWorkItem)
                        {
                            RunRotatePages(item as RotatePagesWorkItem);
                        }
                        else if (item is AutoRotatePagesWorkItem)
                        {
                            RunAutoRotatePages(item as AutoRotatePagesWorkItem);
                        }
                        else if (item is SwapPagesWorkItem)
                        {
                            RunSwapPages(item as SwapPagesWorkItem);
                        }
                        else if (item is CutPagesWorkItem)
                        {
                            RunCutPages(item as CutPagesWorkItem);
                        }
                        else if (item is CutDocumentsWorkItem)
                        {
                            RunCutDocuments(item as CutDocumentsWorkItem);
                        }
                        else if (item is CopyPagesWorkItem)
                        {
                            RunCopyPages(item as CopyPagesWorkItem);
                        }
                        else if (item is CopyDocumentsWorkItem)
                        {
                            RunCopyDocuments(item as CopyDocumentsWorkItem);
                        }
                        else if (item is PastePagesWorkItem)
                        {
                            RunPastePages(item as PastePagesWorkItem);
                        }
                        else if (item is PasteDocumentsWorkItem)
                        {
                            RunPasteDocuments(item as PasteDocumentsWorkItem);
                        }
                        else if (item is PasteFilesWorkItem)
                        {
                            RunPasteFiles(item as PasteFilesWorkItem);
                        }
                        else if (item is UndoActionsWorkItem)
                        {
                            RunUndoActions(item as UndoActionsWorkItem);
                        }
                        else if (item is RedoActionsWorkItem)
                        {
                            RunRedoActions(item as RedoActionsWorkItem);
                        }
                    }
                }
                catch(Exception e)
                {
                    // The exception is kept so it can be passed to OnWorkItemStopped, and it is
                    // not rethrown, so ThreadRun goes on to the next item. CancelAll runs before
                    // Close. A Run method that throws midway skips its own TaskStopped call, so
                    // those paths end here instead.
                    exception = e;

                    lock(Manager)
                    {
                        Manager.CancelAll();
                        Manager.Close();
                    }
                }
                finally
                {
                    lock(Manager)
                    {
                        // Close in the catch, or the operation itself, can leave the job or batch
                        // invalid. In that case no stopped notification is raised, but
                        // _isInProgress is still cleared.
                        if (!Manager.IsCurrentJobOrBatchInvalid)
                        {
                            Manager.OnWorkItemStopped(item.TheBatch, exception);
                        }
                        Manager._isInProgress = false;
                    }
                    ImageStorage.Terminate();
                }
            }

            /// <summary>
            /// Used as the progress callback for batch operations. It returns false once
            /// Manager._isCancel is set, so the operation sees the cancellation. Otherwise it
            /// passes the progress to Manager.Update. A t that is not a WaitingDialogInfo reaches
            /// Update as null.
            /// </summary>
            private bool HandleActionCallBack<T>(T t)
            {
                WaitingDialogInfo state = t as WaitingDialogInfo;

                if (Manager._isCancel)
                {
                    return false;
                }
                Manager.Update(state);
                return true;
            }

            private void RunOpenBatch(OpenBatchWorkItem item)
            {
                // The waiting text is built from the batch and job names. OpenBatch gets the
                // item's Cleanup and SendUpdates flags.
                Manager.OnUncomputableTaskStarted(string.Format(
                    Resources.Waiting_OpenBatch,
                    item.TheBatch.Name, item.TheBatch.OfJob.Name));
                Manager.OpenBatch(item.TheBatch.Name, item.Cleanup, item.SendUpdates);
                Manager.OnUncomputableTaskStopped();
            }

            private void RunRenameBatch(RenameBatchWorkItem item)
            {
                Manager.OnUncomputableTaskStarted(string.Format(
                    Resources.Waiting_OpenBatch,
                    item.NewName, item.TheBatch.OfJob.Name));
                // The rename is done by names, not through TheBatch. OnUncomputableTaskStopped is
                // reached only if Rename returns normally.
                Manager.Rename(item.CurrentName, item.NewName);
                Manager.OnUncomputableTaskStopped();
            }

            /// <summary>
            /// Changes the output color mode of the listed pages, with a progress dialog and an
            /// optional background undo session.
            /// </summary>
            private void RunSetOutputColor(SetOutputColorWorkItem item)
            {
                DiskBatch batch = item.TheBatch;
                // This check comes before any notification, so an empty request shows no dialog.
                // It also guards the Values[0] index used just below.
                if (batch == null || item.Pages.Count == 0)
                {
                    return;
                }
                ActionCallBack<ICallbackResult> callBack = HandleActionCallBack;
                // For example, Pages {1:[1,2,3], 4:[2]} where document 4 is missing gives
                // TotalTasks 2 and TotalItemsOfCurrentTask 3. The loop below then makes TotalItems
                // 3, because missing documents add nothing.
                WaitingDialogInfo progressInfo = new WaitingDialogInfo
                {
                    ActionDialogName = Resources.Waiting_SetOutputColor,
                    TotalTasks = item.Pages.Keys.Count,
                    TotalItemsOfCurrentTask = item.Pages.Values[0].Count,
                    TotalItems = 0,
                };
                // Calculate the total count.
                foreach (KeyValuePair<int, List<int>> pair in item.Pages)
                {
                    DiskDocument document = batch.GetDocument(pair.Key);
                    if (document != null)
                    {
                        progressInfo.TotalItems += pair.Value.Count;
                    }
                }

                Manager.OnTaskStarted(progressInfo);

                // The snapshot must be taken before the change, so the undo action can restore the
                // earlier state. No snapshot is taken when undo is off.
                BatchState backup = item.Undoable ? new BatchState(batch) : null;

                UndoSession undoSession = null;

                if (item.Undoable)
                {
                    // The session is opened before the change and committed only when status
                    // reports changed pages, together with the action built from them.
                    undoSession = EclipseScanManager.GetInstance().Vrs_BeginBackgroundUndoSession();
                }

                // Returns the affected pages grouped by ColorMode and then by the int key. An
                // empty result means no undo action is recorded.
                SortedList<ColorMode, SortedList<int, List<int>>> status = batch.SetOutputColor(callBack, item.Pages, item.NewColorMode);

                if(item.Undoable && status.Count > 0)
                {
                    ChangePagesOutputColorAction action = new ChangePagesOutputColorAction(backup, status, item.NewColorMode, Manager._viewersManager.GetCurrentViewerState());
                    undoSession.Add(Manager, action, true);
                    EclipseScanManager.GetInstance().Vrs_CommitBackgroundUndoSession(undoSession);
                }
                Manager.OnTaskStopped();
            }

            /// <summary>
            /// Rotates the listed pages by RotateAngle, with the same progress counting and backup
            /// snapshot as RunSetOutputColor.
            /// </summary>
            private void RunRotatePages(RotatePagesWorkItem item)
            {
                DiskBatch batch = item.TheBatch;
                if (batch == null || item.Pages.Count == 0)
                {
                    return;
                }
                ActionCallBack<ICallbackResult> callBack = HandleActionCallBack;

                WaitingDialogInfo progressInfo = new WaitingDialogInfo
                {
                    ActionDialogName = Resources.Waiting_RotatePages,
                    TotalTasks = item.Pages.Keys.Count,
                    TotalItemsOfCurrentTask = item.Pages.Values[0].Count,
                    TotalItems = 0,
                };

                // Calculates the total count.
                foreach (KeyValuePair<int, List<int>> pair in item.Pages)
                {
                    DiskDocument document = batch.GetDocument(pair.Key);
                    if (document != null)
                    {
                        progressInfo.TotalItems += pair.Value.Count;
                    }
                }

                Manager.OnTaskStarted(progressInfo);

                BatchState backup = item.Undoable ? new BatchState(batch) : null;

                // Does the rotation.
                SortedList<int, List<int>> pages = batch.RotatePages(callBack, item.Pages, item.RotateAngle);

                // Adds the undoable action.

                if (item.Undoable)
                {
                    RotatePagesAction action = new RotatePagesAction(backup, pages, item.RotateAngle, Manager._viewersManager.GetCurrentViewerState());
                    UndoRedoManager.GetInstance().Add(Manager, action);
                }

                Manager.OnTaskStopped();
            }

            /// <summary>
            /// Rotates pages using the VrsCorrectionData paired with each page number. Counting,
            /// backup and undo recording follow RunRotatePages.
            /// </summary>
            private void RunAutoRotatePages(AutoRotatePagesWorkItem item)
            {
                DiskBatch batch = item.TheBatch;
                if (batch == null || item.Pages.Count == 0)
                {
                    return;
                }
                ActionCallBack<ICallbackResult> callBack = HandleActionCallBack;

                WaitingDialogInfo progressInfo = new WaitingDialogInfo
                {
                    ActionDialogName = Resources.Waiting_AutoRotatePages,
                    TotalTasks = item.Pages.Keys.Count,
                    TotalItemsOfCurrentTask = item.Pages.Values[0].Count,
                    TotalItems = 0,
                };

                // Calculates the total count.
                foreach (KeyValuePair<int, List<KeyValuePair<int, VrsCorrectionData>>> pair in item.Pages)
                {
                    DiskDocument document = batch.GetDocument(pair.Key);
                    if (document != null)
                    {
                        progressInfo.TotalItems += pair.Value.Count;
                    }
                }

                Manager.OnTaskStarted(progressInfo);

                BatchState backup = item.Undoable ? new BatchState(batch) : null;

                // Does the rotation.
                SortedList<int, List<KeyValuePair<int, VrsCorrectionData>>> pages = batch.AutoRotatePages(callBack, item.Pages);

                // Adds the undoable action.

                if (item.Undoable)
                {
                    AutoRotatePagesAction action = new AutoRotatePagesAction(backup, pages, Manager._viewersManager.GetCurrentViewerState());
                    UndoRedoManager.GetInstance().Add(Manager, action);
                }

                Manager.OnTaskStopped();
            }

            /// <summary>
            /// Swaps the sides of the listed sheets. It then refreshes the affected pages and the
            /// current page before recording undo.
            /// </summary>
            private void RunSwapPages(SwapPagesWorkItem item)
            {
                DiskBatch batch = item.TheBatch;
                if (batch == null || item.Sheets.Count == 0)
                {
                    return;
                }
                ActionCallBack<ICallbackResult> callBack = HandleActionCallBack;

                WaitingDialogInfo progressInfo = new WaitingDialogInfo
                {
                    ActionDialogName = Resources.Waiting_SwapPages,
                    TotalTasks = item.Sheets.Keys.Count,
                    TotalItemsOfCurrentTask = item.Sheets.Values[0].Count,
                    TotalItems = 0
                };

                // Calculates the total count.
                foreach (KeyValuePair<int, List<int>> pair in item.Sheets)
                {
                    DiskDocument document = batch.GetDocument(pair.Key);
                    if (document != null)
                    {
                        progressInfo.TotalItems += pair.Value.Count;
                    }
                }

                Manager.OnTaskStarted(progressInfo);

                BatchState backup = item.Undoable ? new BatchState(batch) : null;
                SortedList<int, List<int>> sheets = batch.SwapPageSides(callBack, item.Sheets);

                // PagesChanged is raised only when the swap reports changed sheets.
                if(sheets.Count > 0)
                {
                    // Raises the pages have been changed event.
                    Manager.OnPagesChanged(new PagesChangedEventArgs(sheets));
                }
                // Setting page 0 and then the saved number makes the current page be selected
                // again after its sides change.
                if(Manager.CurrentPage != null)
                {
                    int pageNumber = Manager.CurrentPage.Number;
                    Manager.SetCurrentPage(0);
                    Manager.SetCurrentPage(pageNumber);
                }
                if(item.Undoable && sheets.Count > 0)
                {
                    // PagesOfSheets is evaluated after the swap, so the action gets the requested
                    // sheets plus their pages as they are now.
                    SwapSidesAction action = new SwapSidesAction(backup, item.Sheets, batch.PagesOfSheets(item.Sheets), Manager._viewersManager.GetCurrentViewerState());
                    UndoRedoManager.GetInstance().Add(Manager, action);
                }
                Manager.OnTaskStopped();
            }

            private void RunCutPages(CutPagesWorkItem item)
            {
                DiskBatch batch = item.TheBatch;
                if (batch == null || item.Pages.Count == 0)
                {
                    return;
                }

                // Cutting shows only an indeterminate waiting state. Manager.CutPages does the
                // work and gets the item's Undoable flag.
                Manager.OnUncomputableTaskStarted(Resources.Waiting_CutPages);

                Manager.CutPages(item.Pages, item.Undoable);

                Manager.OnUncomputableTaskStopped();
            }

            private void RunCutDocuments(CutDocumentsWorkItem item)
            {
                DiskBatch batch = item.TheBatch;
                if (batch == null || item.DocumentNumbers.Count == 0)
                {
                    return;
                }

                Manager.OnUncomputableTaskStarted(Resources.Waiting_CutDocuments);

                Manager.CutDocuments(item.DocumentNumbers, item.Undoable);

                Manager.OnUncomputableTaskStopped();
            }

            private void RunCopyPages(CopyPagesWorkItem item)
            {
                DiskBatch batch = item.TheBatch;
                if (batch == null || item.Pages.Count == 0)
                {
                    return;
                }

                Manager.OnUncomputableTaskStarted(Resources.Waiting_CopyPages);

                // The second argument is the literal true, not item.Undoable.
                Manager.CopyPages(item.Pages, true);

                Manager.OnUncomputableTaskStopped();
            }

            private void RunCopyDocuments(CopyDocumentsWorkItem item)
            {
                DiskBatch batch = item.TheBatch;
                if (batch == null || item.DocumentNumbers.Count == 0)
                {
                    return;
                }

                Manager.OnUncomputableTaskStarted(Resources.Waiting_CopyDocuments);

                // As in RunCopyPages, the second argument is the literal true.
                Manager.CopyDocuments(item.DocumentNumbers, true);

                Manager.OnUncomputableTaskStopped();
            }

            private void RunPastePages(PastePagesWorkItem item)
            {
                DiskBatch batch = item.TheBatch;
                if (batch == null || item.Pages.Count == 0)
                {
                    return;
                }

                // Without a current document nothing is pasted, and no waiting state is shown.
                DiskDocument currentDocument = batch.CurrentDocument;
                if (currentDocument == null)
                {
                    return;
                }

                Manager.OnUncomputableTaskStarted(Resources.Waiting_PastePages);

                Manager.PastePages(item.Pages, item.Undoable);

                Manager.OnUncomputableTaskStopped();
            }

            private void RunPasteFiles(PasteFilesWorkItem item)
            {
                DiskBatch batch = item.TheBatch;
                if (batch == null || item.CopiedListFiles.Count == 0)
                {
                    return;
                }

                DiskDocument currentDocument = batch.CurrentDocument;
                if (currentDocument == null)
                {
                    return;
                }

                // The same waiting text as page pasting is shown while the files are pasted at
                // item.InsertionPoint.
                Manager.OnUncomputableTaskStarted(Resources.Waiting_PastePages);

                Manager.PasteFiles(item.CopiedListFiles, item.InsertionPoint, item.Undoable);

                Manager.OnUncomputableTaskStopped();
            }

            private void RunPasteDocuments(PasteDocumentsWorkItem item)
            {
                DiskBatch batch = item.TheBatch;
                if (batch == null || item.DocumentNumbers.Count == 0)
                {
                    return;
                }

                Manager.OnUncomputableTaskStarted(Resources.Waiting_PasteDocuments);

                Manager.PasteDocuments(item.DocumentNumbers, item.Undoable);

                Manager.OnUncomputableTaskStopped();
            }

            /// <summary>
            /// Undoes item.Count steps on the item's own UndoRedoManager, then refreshes the view.
            /// </summary>
            private void RunUndoActions(UndoActionsWorkItem item)
            {
                if (item.Count == 0 || item.UndoRedoManager == null)
                {
                    return;
                }

                Manager.OnUncomputableTaskStarted(item.Message);

                item.UndoRedoManager.Undo(item.Count);

                Manager.OnUncomputableTaskStopped();

                // Runs after the waiting state ends, so the page refresh is not shown under the
                // waiting dialog.
                RefreshUIAfterUndoRedo();
            }

            /// <summary>
            /// Mirrors RunUndoActions but calls Redo. The view is refreshed only if Redo returns
            /// normally.
            /// </summary>
            private void RunRedoActions(RedoActionsWorkItem item)
            {
                if (item.Count == 0 || item.UndoRedoManager == null)
                {
                    return;
                }

                Manager.OnUncomputableTaskStarted(item.Message);

                item.UndoRedoManager.Redo(item.Count);

                Manager.OnUncomputableTaskStopped();

                RefreshUIAfterUndoRedo();
            }

            /// <summary>
            /// Refreshes the current page after an undo or redo, unless the selected tab keeps it.
            /// </summary>
            private void RefreshUIAfterUndoRedo()
            {
                EclipseViewersManager viewersManager = EclipseViewersManager.GetInstance();
                // The null check is on the first GetInstance result, and the switch calls
                // GetInstance again.
                if (viewersManager != null)
                {
                    switch (EclipseViewersManager.GetInstance().GetCurrentImageViewerState().SelectedTab)
                    { 
                        // The current page is not changed on these tabs.
                        case EclipseRibbonTabID.Modify:
                            {
                                break;
                            }
                        case EclipseRibbonTabID.Batch:
                            {
                                break;
                            }
                        default:
                            {
                                // Only tabs other than Modify and Batch get a current-page
                                // notification after an undo or redo.
                                Manager.OnCurrentPageChanged();
                                break;
                            }
                    }
                }
            }
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Progress callback type for batch operations. HandleActionCallBack returns false from it
        /// to signal cancellation.
        /// </summary>
        public delegate bool ActionCallBack<T>(T item);

        /// <summary>
        /// Takes the progress state of a running batch operation.
        /// </summary>
        public delegate void BatchCallback(WaitingDialogInfo waitingDialogInfo);

        public delegate void BatchStartedCallback(WaitingDialogInfo waitingDialogInfo);

        /// <summary>
        /// Takes no arguments, since it only marks the end of a batch operation.
        /// </summary>
        public delegate void BatchStoppedCallback();

        /// <summary>
        /// Private callback that receives an ExportDataCollection and returns a bool result.
        /// </summary>
        private delegate bool ExportDelegate(ExportDataCollection exportData);

        /// <summary>
        /// Gets the batch name and whether updates should be sent.
        /// </summary>
        public delegate void OpenBatchCallback(string batchName, bool sendUpdate);

        /// <summary>
        /// Gets the batch and an exception, which may be null.
        /// </summary>
        public delegate void OpenBatchWorkItemCallback(DiskBatch theBatch, Exception exception);

        #endregion
    }
}
