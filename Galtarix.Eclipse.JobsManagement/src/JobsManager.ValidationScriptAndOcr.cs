/*
 * Replays and cleans up undoable batch actions, manages a job's single validation-script project,
 * and pushes zonal OCR settings into the shared OCR engine. EndRedo re-applies an action by type
 * after it has rebuilt batch and viewer state from the action's snapshot. StartCleanup removes
 * disk data and clipboard content that an action made obsolete, and its done flag selects which
 * side to remove. The validation-script methods keep the job's profile (and, when creating, the
 * session) script lists in step, set job.IsChanged and raise OnValidationScriptsChanged. The OCR
 * members read and write the current job's OCRSettings and configure the engine from
 * OCREngineLoader, and runtime updates are gated by m_ocrEngineInitialized.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Xml.Schema;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement.Properties;
using Galtarix.Eclipse.Scripting.NetScript;
using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS.UI.Common.IOCR;
using Galtarix.VRS.UI.Common.IOCR.Exceptions;
using Galtarix.VRS.UI.Common.OCR;
using Galtarix.VRS.UI.Common.Tools;
using Storage = Galtarix.Eclipse.EclipseStorage.Storage;
using Toolkitv   = Galtarix.Eclipse.Toolkit;
using EclipseTools = Galtarix.Eclipse.EclipseTools;

namespace Galtarix.Eclipse.JobsManagement
{
    public partial class JobsManager: Galtarix.Eclipse.Tools.IUndoableManager
    {
        #region IUndoableManager Members

        /// <summary>
        /// Re-applies an undone batch action in three stages: it clears the batch and restores the
        /// action's snapshot, restores the recorded viewer mode, tab and image viewer, and then
        /// runs the branch for the action's concrete type. The type tests are checked in order and
        /// only the first match runs.
        /// </summary>
        public void EndRedo(Galtarix.Eclipse.Tools.CompleteUndoableAction action)
        {
            // When the current job or batch is invalid, nothing is replayed.
            if (IsCurrentJobOrBatchInvalid)
                return;

            // Only batch actions carry batch and viewer state, so any other action is ignored.
            if(!(action is UndoableBatchAction))
                return;            

            // A failure is rethrown unless the job or batch became invalid during the replay, in
            // which case it is swallowed.
            try
            {
                UndoableBatchAction undoableBatchAction = action as UndoableBatchAction;
                #region Clear current batch state
                // Clearing comes before the restore so that the snapshot is rebuilt on an empty
                // batch. Without a snapshot, the batch stays cleared.
                ClearCurrentBatchState();
                #endregion                

                if(undoableBatchAction.BatchState != null)
                {
                    RestoreBatchState(undoableBatchAction.BatchState);
                }

                // A recorded mode of Unknown gates the next two steps as well as this one. Such an
                // entry leaves the working mode, ribbon tab and image viewer all unchanged, even
                // if the tab or viewer differ.
                EclipseWorkingMode workingMode = (action as UndoableBatchAction).ViewerState.WorkingMode;
                if(_viewersManager.WorkingMode != workingMode &&  workingMode != EclipseWorkingMode.Unknown)
                {
                    _viewersManager.SetCurrentWorkingMode(workingMode);
                }

                EclipseRibbonTabID selectedTab = (action as UndoableBatchAction).ViewerState.SelectedTab;
                if(_viewersManager.CurrentRibbonTabID != selectedTab &&  workingMode != EclipseWorkingMode.Unknown)
                {
                _viewersManager.SetCurrentRibbonTab(selectedTab);
                }

                EclipseImageViewerID selectedImageViewerID = (action as UndoableBatchAction).ViewerState.SelectedImageViewer;
                if(_viewersManager.CurrentImageViewerID != selectedImageViewerID &&  workingMode != EclipseWorkingMode.Unknown)
                {
                    _viewersManager.SetCurrentImageViewer(selectedImageViewerID);
                }
            
                // A pending cut is cancelled before every action other than a cut, so a redone cut
                // keeps its own cut state.
                if(!(action is CutDocumentsAction) && !(action is CutPagesAction))
                {
                    CancelCut();
                }

                if(action is SwapSidesAction)
                {
                    SwapPageSides(((SwapSidesAction) action).SheetNumbers, false);
                }
                else if(action is ChangePagesOutputColorAction)
                {
                    ChangePagesOutputColorAction changeAction = action as ChangePagesOutputColorAction;
                    // Every color-mode group gets the same NewColor. The dictionary key is not
                    // read here, only each group's document-to-pages list.
                    foreach(KeyValuePair<ColorMode, SortedList<int, List<int>>> docsPagesPair in changeAction.PageIDs)
                    {
                        //Change output Color
                        SetOutputColor(docsPagesPair.Value, changeAction.NewColor , false);
                    }
                }
                else if(action is AutoRotatePagesAction)
                {
                    AutoRotatePages(((AutoRotatePagesAction) action).PageIDs, false);
                }
                else if(action is RotatePagesAction)
                {
                    RotatePages(((RotatePagesAction) action).PageIDs, ((RotatePagesAction) action).RotateType, false);
                }
                else if(action is MovePagesAction)
                {
                    MovePages(((MovePagesAction) action).Source, false);
                }
                else if(action is CreateDocumentAction)
                {
                    CreateDocumentAction createDocumentAction = action as CreateDocumentAction;
                    // The created documents are restored from storage and the view moves to the
                    // first one. This needs at least one entry in DocumentNumbers.
                    UndeleteDocuments(createDocumentAction.Documents, true);
                    MoveToDocument(createDocumentAction.DocumentNumbers[0]); 
                }
                else if(action is MergeDocumentsAction)
                {
                    MergeDocumentsAction mergeDocumentsAction = action as MergeDocumentsAction;
                    MergeDocuments(mergeDocumentsAction.SourceDocumentNumbers,
                                   mergeDocumentsAction.DestinationDocumentNumber,
                                   false);
                }
                else if(action is SplitDocumentAction)
                {
                    SplitDocumentAction splitDocumentAction = action as SplitDocumentAction;
                    SplitDocumentAction redoAction;
                    // The split is performed again. The action that SplitDocument produces through
                    // the out parameter is not used.
                    SplitDocument(splitDocumentAction.DocumentNumber, splitDocumentAction.PageNumber, out redoAction);
                }
                else if(action is MergeSegmentsAction)
                {
                    MergeSegmentsAction mergeSegmentsAction = action as MergeSegmentsAction;
                    // Each child goes through EndRedo recursively, so each one clears the batch
                    // again and restores its own snapshot and viewer state before its branch runs.
                    foreach(MergeDocumentsAction action2 in mergeSegmentsAction.Actions)
                        EndRedo(action2);
                }
                else if(action is SplitDocumentsAction)
                {
                    SplitDocumentsAction splitDocumentsAction = action as SplitDocumentsAction;
                    foreach(SplitDocumentAction action2 in splitDocumentsAction.Actions)
                        EndRedo(action2);
                }
                else if(action is CropPagesAction)
                {
                    UndoRedoCrop(action as CropPagesAction, false);
                }
                else if(action is CopyDocumentsAction)
                {
                    CopyDocumentsAction copyDocumentsAction = action as CopyDocumentsAction;
                    // The clipboard is replaced with the action's new content. The documents are
                    // marked with the inverse of IsCopied, and page marks are cleared by passing
                    // an empty list with false.
                    _clipboardManager.Set(copyDocumentsAction.NewClipboard, copyDocumentsAction.IsCopied);
                    MarkDocuments(copyDocumentsAction.CopiedDocuments, !copyDocumentsAction.IsCopied);
                    MarkPages(new SortedList<int, List<int>>(), false);
                }
                else if(action is CutDocumentsAction)
                {
                    CutDocumentsAction cutDocumentsAction = action as CutDocumentsAction;
                    // The cut documents are removed first, and then the clipboard takes the cut
                    // content.
                    DeleteDocuments(cutDocumentsAction.DocumentNumbers, false, false);
                    _clipboardManager.Set(cutDocumentsAction.NewClipboard, false);
                }
                else if(action is PasteDocumentsAction)
                {
                    PasteDocumentsAction pasteDocumentsAction = action as PasteDocumentsAction;
                    // When the paste carries a delete action, those documents are deleted again
                    // and the clipboard is emptied. The pasted documents are then restored and the
                    // view moves to the first one.
                    if(pasteDocumentsAction.DeleteDocumentsAction != null)
                        DeleteDocuments(pasteDocumentsAction.DeleteDocumentsAction.DocumentNumbers, false, false);
                    if(pasteDocumentsAction.DeleteDocumentsAction != null)
                        _clipboardManager.Set(null, true);
                    UndeleteDocuments(pasteDocumentsAction.Documents, false);
                    MoveToDocument(pasteDocumentsAction.DocumentNumbers[0]);
                }
                else if(action is DeleteDocumentsAction)
                {
                    // The third argument is true here, while the cut and paste branches pass
                    // false.
                    DeleteDocuments(((DeleteDocumentsAction) action).DocumentNumbers, false, true);
                }
                else if(action is ScanPagesAction)
                {
                    ScanPagesAction scanPagesAction = action as ScanPagesAction;
                    UndeletePages(scanPagesAction.Pages, false);
                    // The current page becomes the last page listed for the lowest-numbered
                    // document. For example, PageNumbers {3:[1,2,4], 5:[1]} gives page 4. This
                    // needs a non-empty list.
                    SetCurrentPage(scanPagesAction.PageNumbers.Values[0][scanPagesAction.PageNumbers.Values[0].Count - 1]);
                }
                else if(action is CopyPagesAction)
                {
                    CopyPagesAction copyPagesAction = action as CopyPagesAction;
                    _clipboardManager.Set(copyPagesAction.NewClipboard, copyPagesAction.IsCopied);
                    MarkDocuments(new List<int>(), false);
                    MarkPages(copyPagesAction.CopiedPages, !copyPagesAction.IsCopied);
                }
                else if(action is CutPagesAction)
                {
                    CutPagesAction cutPagesAction = action as CutPagesAction;
                    DeletePages(cutPagesAction.PageNumbers, false, false);
                    _clipboardManager.Set(cutPagesAction.NewClipboard, false);
                }
                else if(action is PastePagesAction)
                {
                    PastePagesAction pastePagesAction = action as PastePagesAction;
                    if (pastePagesAction.DeletePagesAction != null)
                        DeletePages(pastePagesAction.DeletePagesAction.PageNumbers, false, false);
                    if(pastePagesAction.DeletePagesAction != null)
                        _clipboardManager.Set(null, true);
                    UndeletePages(pastePagesAction.Pages, false);
                    // The existing selection is replaced by exactly the pasted pages before the
                    // current page moves to the last of them.
                    UnselectPages(SelectedPages());
                    SelectPages(pastePagesAction.PageNumbers);
                    SetCurrentPage(pastePagesAction.PageNumbers.Values[0][pastePagesAction.PageNumbers.Values[0].Count-1]);
                }
                else if(action is DeletePagesAction)
                {
                    DeletePages(((DeletePagesAction) action).PageNumbers, false, true);
                }
                else if(action is RescanPagesAction)
                {
                    //Rescan action (in edit mode)
                    RescanPagesAction rescanPagesAction = action as RescanPagesAction;
                    
                    // The color mode is captured before the rescan so that a change in output
                    // color can be detected afterwards.
                    ColorMode colorModeBeforeRescan = rescanPagesAction.DiskPage.OutputImageColorMode;

                    // The page takes the new image, sequence number, result and profile, and the
                    // master image is always saved.
                    rescanPagesAction.DiskPage.Rescan(rescanPagesAction.NewPage, rescanPagesAction.NewSeqNumber,
                        Toolkit.ScannerSetting.SaveMasterImage.Always,
                        rescanPagesAction.NewResult, rescanPagesAction.NewProfile,
                        false);

                    //Check if the Output Image is changed from Bitonal to Gray(or Color)
                    if (colorModeBeforeRescan != rescanPagesAction.DiskPage.OutputImageColorMode)
                    {
                        // Batch page counts are recounted from the old mode to the new one only
                        // when the rescan changed the mode.
                        CurrentBatch.RecountPagesAfterChangeOutputColor(rescanPagesAction.DiskPage.OutputImageColorMode, colorModeBeforeRescan);                        
                    }
                    
                    // PagesChanged is raised for just the rescanned page, keyed by its document
                    // number.
                    SortedList<int, List<int>> rescanPages = new SortedList<int, List<int>>();
                    rescanPages.Add(rescanPagesAction.DiskPage.OfDocument.Number,
                                new List<int>(new int[] { rescanPagesAction.DiskPage.Number }));
                    OnPagesChanged(new PagesChangedEventArgs(rescanPages));
                }
                else if(action is ScanAction)
                {
                    ScanAction scanAction = action as ScanAction;
                    // The VRS-deleted count is added back. Scanned items are redone in list order,
                    // and items that are not batch actions are skipped.
                    CurrentBatch.VRSDeletedPagesCount += scanAction.VRSDeletedPageCount;
                    for(int i = 0; i < scanAction.ScannedItems.Count; i++)
                    {
                        if(scanAction.ScannedItems[i] is UndoableBatchAction)
                            EndRedo(scanAction.ScannedItems[i] as UndoableBatchAction);
                    }
                }
                else if(action is SetIndexValueAction)
                {
                    SetIndexValueAction setIndexValueAction = action as SetIndexValueAction;
                    // The index values stored in the action as its new values are applied again.
                    UndoRedoSettingIndexValue(setIndexValueAction.NewIndexValues);
                }
            }
            catch
            {
                if(IsCurrentJobOrBatchInvalid)
                    return;
                throw;
            }
        }


        /// <summary>
        /// Removes data that an action has made unnecessary. With done true, it mostly removes what
        /// the action replaced: merged-away or deleted documents, deleted page images, the old
        /// rescan image and the previous clipboard. With done false, it mostly removes what the
        /// action added: pasted documents and pages, scanned page images, the new rescan image and
        /// the new clipboard.
        /// </summary>
        public void StartCleanup(Galtarix.Eclipse.Tools.CompleteUndoableAction action, bool done)
        {
            if(!(action is UndoableBatchAction))
                return;

            // Documents absorbed by a merge are deleted only when done is true. Otherwise nothing
            // is removed.
            if(action is MergeDocumentsAction)
            {
                if(!done)
                    return;
                foreach(KeyValuePair<int, DiskDocument> pair in ((MergeDocumentsAction) action).DeletedDocuments)
                    pair.Value.Delete();                
            }
            else if(action is CopyDocumentsAction)
            {                
                // done true frees the clipboard content this copy replaced. done false frees the
                // content it introduced.
                CopyDocumentsAction copyDocumentsAction = action as CopyDocumentsAction;
                if(done)
                    CleanupClipboardContent(copyDocumentsAction.PreviousClipboard);
                else
                    CleanupClipboardContent(copyDocumentsAction.NewClipboard);
            }
            else if(action is PasteDocumentsAction)
            {
                PasteDocumentsAction pasteDocumentsAction = action as PasteDocumentsAction;
                // A paste without a delete action passes null here, and the recursive call returns
                // at its first type test.
                StartCleanup(pasteDocumentsAction.DeleteDocumentsAction, done);
                if(done)
                {
                    // The previous clipboard is freed only for a paste that carried a delete
                    // action.
                    if(pasteDocumentsAction.DeleteDocumentsAction != null)
                        CleanupClipboardContent(pasteDocumentsAction.PreviousClipboard);
                }
                else
                {
                    foreach(KeyValuePair<int, DiskDocument> pair in pasteDocumentsAction.Documents)
                        pair.Value.Delete();
                }
            }
            else if(action is DeleteDocumentsAction)
            {
                // When done is false, the deleted documents are kept, and only a cut's new
                // clipboard content is freed.
                if(!done)
                {
                    if(action is CutDocumentsAction)
                        CleanupClipboardContent(((CutDocumentsAction) action).NewClipboard);
                    return;
                }

                // Documents of a create action are not deleted here, although the create action
                // still reaches the cut check below.
                if(!(action is CreateDocumentAction))
                    foreach(KeyValuePair<int, DiskDocument> pair in ((DeleteDocumentsAction) action).Documents)
                        pair.Value.Delete();

                if(action is CutDocumentsAction)
                    CleanupClipboardContent(((CutDocumentsAction) action).PreviousClipboard);
            }
            else if(action is ScanPagesAction)
            {                
                // Scanned page images are deleted only when done is false. When done is true,
                // nothing is removed.
                if(done)
                    return;
                foreach(KeyValuePair<int, List<DiskPage>> pair in ((ScanPagesAction) action).Pages)
                    foreach (DiskPage p in pair.Value)
                        p.DeleteImages();               
            }
            else if(action is CopyPagesAction)
            {                
                CopyPagesAction copyPagesAction = action as CopyPagesAction;
                if(done)
                    CleanupClipboardContent(copyPagesAction.PreviousClipboard);
                else
                    CleanupClipboardContent(copyPagesAction.NewClipboard);
            }
            else if(action is PastePagesAction)
            {
                PastePagesAction pastePagesAction = action as PastePagesAction;
                StartCleanup(pastePagesAction.DeletePagesAction, done);
                if(done)
                {
                    if(pastePagesAction.DeletePagesAction != null)
                        CleanupClipboardContent(pastePagesAction.PreviousClipboard);
                }
                else
                {
                    // When done is false, the images of every pasted page are deleted.
                    foreach(KeyValuePair<int, List<DiskPage>> pair in pastePagesAction.Pages)
                        foreach (DiskPage p in pair.Value)
                            p.DeleteImages();                 
                }
            }
            else if(action is DeletePagesAction)
            {
                if(!done)
                {
                    if(action is CutPagesAction)
                        CleanupClipboardContent(((CutPagesAction) action).NewClipboard);
                    return;
                }

                // When done is true, the images of every deleted page are removed, followed by a
                // cut's previous clipboard.
                foreach(KeyValuePair<int, List<DiskPage>> pair in ((DeletePagesAction) action).Pages)
                    foreach(DiskPage p in pair.Value)
                        p.DeleteImages();

                if(action is CutPagesAction)
                    CleanupClipboardContent(((CutPagesAction) action).PreviousClipboard);
            }
            else if(action is RescanPagesAction)
            {
                RescanPagesAction rescanPagesAction = action as RescanPagesAction;
                // The page's SyncRoot is held during deletion, so this cannot interleave with
                // other code locking the same page. done true deletes the old image set, and done
                // false deletes the new one, both tagged with the page's cleanup job name and
                // batch path.
                lock (rescanPagesAction.DiskPage.SyncRoot)
                {
                    if (done)
                        Storage.DeletePageImages(
                            rescanPagesAction.OldPage, rescanPagesAction.DiskPage.CleanupTagJobName, rescanPagesAction.DiskPage.CleanupTagBatchPath);
                    else
                        Storage.DeletePageImages(rescanPagesAction.NewPage, rescanPagesAction.DiskPage.CleanupTagJobName, rescanPagesAction.DiskPage.CleanupTagBatchPath);
                }
            }
            else if(action is ScanAction)
            {
                // Cleanup recurses into every scanned item that is a batch action, with the same
                // done flag.
                foreach(Object obj in ((ScanAction) action).ScannedItems)
                    if(obj is UndoableBatchAction)
                        StartCleanup(obj as UndoableBatchAction, done);
            }
        }

        /// <summary>
        /// The method body is empty, so it performs no work for any action.
        /// </summary>
        public void EndCleanup(Galtarix.Eclipse.Tools.UndoableAction action, bool done)
        {
        }

        #endregion

        #region Validation Script

        /// <summary>
        /// Create new Script project and copy all index fields TO the document script
        /// </summary>
        /// <param name="job"></param>
        /// <param name="validationScripType"></param>
        public void NewValidationScript(DiskJob job, ScriptType validationScripType)
        {
            // A null job makes this a no-op.
            if (job == null)
                return;

            try
            {
                // The random file name serves as the script ID. DeleteValidationScript later
                // removes the directory ScriptsPath\ScriptID.
                string scriptID = Path.GetRandomFileName();
                INetScriptGenerator dsNetScript = new NetScriptGenerator();
                // The script project is generated from the job's module index fields, and job.Name
                // is passed for two parameters.
                dsNetScript.GenerateDocumentScript(Storage.StorageInfo.ScriptsPath, job.Name, job.Name,
                                                   job.EclipseModuleIndexFields, scriptID);

                //Remove old script ID
                job.Profile.ValidationScripts.Clear();


                // Both lists are emptied and then receive the same script instance, so at most one
                // validation script is kept. Later methods read it at index 0.
                job.Session.ValidationScripts.Clear();

                // Add the new Script
                ValidationScript script = new ValidationScript();
                script.ScriptType = ScriptType.Validation;
                script.ScriptID = scriptID;
                // Edit and compile checks pass this sanitized name as the project name. For
                // example, "Tax Form-2" becomes "Tax_Form_2".
                script.ProjectName = ReplaceNonAlphanumericCharacters(job.Name);
                job.Profile.ValidationScripts.Add(script);
                job.Session.ValidationScripts.Add(script);

                job.IsChanged = true;

                OnValidationScriptsChanged();
            }
            catch (Exception ex)
            {
                // Error code 593 is shown as a warning and the method returns normally. Every
                // other failure is wrapped, and only the inner message is kept.
                if (ex is EclipseCommonException && (ex as EclipseCommonException).ErrorCode == 593)
                    EclipseMessageBox.ShowWarning(ex.Message, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1);
                else
                    throw ExceptionFactory.CreateException(ValidationScriptExceptionEnum.ApplicationNewValidationScriptError,
                                                    new Dictionary
                                                        <ValidationScriptExceptionParamEnum, object>()
                                                             {{ValidationScriptExceptionParamEnum.InnerExceptionMessage, ex.Message}});
                
            }
        }

        public void EditValidationScript(DiskJob job, ScriptType validationScripType)
        {
            if (job == null)
                return;

            try
            {
                // Reads the single script at index 0, so a script must exist beforehand (see
                // ValidationScriptExists).
                string scriptID = job.Profile.ValidationScripts[0].ScriptID;
                string projectName = job.Profile.ValidationScripts[0].ProjectName;
                INetScriptGenerator dsNetScript = new NetScriptGenerator();
                dsNetScript.EditDocumentScript(Storage.StorageInfo.ScriptsPath, projectName, projectName, scriptID);

                // Both the script entry and the job are flagged as changed before listeners are
                // notified.
                job.Profile.ValidationScripts[0].IsChanged = true;

                job.IsChanged = true;
                OnValidationScriptsChanged();
            }
            catch (Exception ex)
            {
                // Unlike NewValidationScript, error code 593 is rethrown unchanged here instead of
                // shown.
                if (ex is EclipseCommonException && (ex as EclipseCommonException).ErrorCode == 593)
                    throw;
                else
                    throw ExceptionFactory.CreateException(ValidationScriptExceptionEnum.ApplicationEditValidationScriptError,
                                                    new Dictionary
                                                        <ValidationScriptExceptionParamEnum, object>()
                                                             {{ValidationScriptExceptionParamEnum.InnerExceptionMessage, ex.Message}});
                
            }
        }

        public void DeleteValidationScript(DiskJob job, ScriptType validationScripType)
        {
            if (job == null)
                return;
            try
            {
                // With no script in the profile, nothing is deleted and no event is raised.
                if (job.Profile.ValidationScripts.Count > 0)
                {
                    // The path is the scripts root plus the script ID, matching the directory
                    // named in NewValidationScript.
                    string scriptDir = string.Format(@"{0}\{1}", Storage.StorageInfo.ScriptsPath, job.Profile.ValidationScripts[0].ScriptID);
                    Utilities.DeleteDirectory(scriptDir);

                    // The ID is queued in _deletedScriptIDs so that
                    // DeleteObsoleteValidationScripts can later remove the stored copy through
                    // disk storage.
                    job._deletedScriptIDs.Add(job.Profile.ValidationScripts[0].ScriptID);

                    job.Profile.ValidationScripts.Clear();

                    job.IsChanged = true;
                    OnValidationScriptsChanged();
                }
            }
            catch (Exception ex)
            {
                throw ExceptionFactory.CreateException(ValidationScriptExceptionEnum.ApplicationDelValidationScriptError,
                                                    new Dictionary
                                                        <ValidationScriptExceptionParamEnum, object>()
                                                             {{ValidationScriptExceptionParamEnum.InnerExceptionMessage, ex.Message}});
                
            }
        }

        public bool ValidationScriptExists(DiskJob job, ScriptType validationScripType)
        {
            // This reads job.Profile directly, so job must not be null.
            if (job.Profile.ValidationScripts.Count > 0)
                return true;
            return false;
        }


        public bool IsValidationScriptCompiled(DiskJob job, ScriptType validationScripType)
        {
            // A null job is reported as compiled.
            if (job == null)
                return true;
            try
            {
                

                // The compile check is skipped, and true returned, in StandAlone mode or when the
                // profile has no script.
                if (Storage.AppMode != AppMode.StandAlone && job.Profile.ValidationScripts.Count > 0)
                {
                    string projectName = job.Profile.ValidationScripts[0].ProjectName;
                    INetScriptGenerator dsNetScript = new NetScriptGenerator();
                    if (!dsNetScript.IsDocumentScriptCompiled(Storage.StorageInfo.ScriptsPath, projectName, projectName,
                                                              job.Profile.ValidationScripts[0].ScriptID))
                    {
                        // The exception is caught below. Any exception ends in false, and only
                        // error code 597 also shows the compile-required warning.
                        throw ExceptionFactory.CreateException(
                            ValidationScriptExceptionEnum.DocumentScriptNotCompiledError);                        
                    }                    
                }
                return true;
            }
            catch (Exception ex)
            {
                if (ex is EclipseCommonException && (ex as EclipseCommonException).ErrorCode == 597)
                    EclipseMessageBox.ShowWarning(Resources.Warning_CompileValidationScriptRequired, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1);
            }
            return false;
        }


        private void DeleteObsoleteValidationScripts(DiskJob currentJob)
        {
            // Each queued ID is deleted from disk storage only if it exists there. A failure is
            // logged and the loop moves on to the next ID, and the list itself is left as is.
            foreach (string scriptID in currentJob._deletedScriptIDs)
            {
                try
                {
                if (Storage.GetJob(StorageMode.Disk).ValidationScriptExists(currentJob.Name, false, scriptID))
                    Storage.GetJob(StorageMode.Disk).DeleteValidationScript(currentJob.Name, false, scriptID);
            }
                catch (Exception ex)
                {
                    LogManager.GetInstance().Log(this, ex, LogLevel2.Error);
                }
            }
        }

        private string ReplaceNonAlphanumericCharacters(string strSource)
        {
            // \W matches any character outside letters, digits and underscore. Each match becomes
            // one underscore.
            System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex(@"\W");
            string result = rgx.Replace(strSource, "_");
            return result;
        }
        #endregion

        /// <summary>
        /// Returns <c>true</c> if the OCR engine is initialized. Otherwise, <c>false</c>.
        /// </summary>
        public bool OcrEngineInitialized
        {
            get
            {
                // Holds the outcome of the last attempt: InitOCREngineAndClassifier sets it to
                // true and InitializeOCRSettings clears it on failure.
                return m_ocrEngineInitialized;
            }
        }

        #region Zonal OCR
        /// <summary>
        /// Recognize all languages to load the engine and the first DataSource.
        /// </summary>
        public void InitOCREngineAndClassifier()
        {
            try
            {
                // Running OCR on the bundled sample bitmap loads the engine before the classifier
                // is initialized. The flag becomes true only if both calls succeed, and any
                // exception is swallowed, leaving the flag as it was.
                Bitmap ba = Resources.sample_bw;
                ZonalOCRHelper.DoZonalOCR(ba, false);

                ZonalOCRHelper.InitializeClassifier();
                m_ocrEngineInitialized = true;
            }
            catch { }
        }

        /// <summary>
        /// Initialize ocr settings and data sources from current job.
        /// </summary>
        public void InitializeOCRSettings()
        {
            // Without a current job, the engine is left untouched.
            if (CurrentJob == null)
                return;
            try
            {
                ZonalOCRSettings settings = CurrentJob.Profile.OCRSettings;        

                // Get and init ocr engine
                IOCREngine ocrEngine = OCREngineLoader.GetInstance().GetOCREngine();
                // This throw is caught below, where it leads to a log entry and a cleared
                // initialization flag.
                if (ocrEngine == null)
                {                    
                    throw new Exception(Resources.Ex_ZonalOCR_EngineNotLoaded);
                }


                //Set JPeg Quality
                ocrEngine.Settings.JpegQualityForExportPDF = AppSettingsManager.GetInstance().JpegQualityForExportPDF;               

                // Set languages from job
                ocrEngine.Settings.Languages.Clear();
                // The language list is rebuilt from the job, skipping unknown names and languages
                // with an empty DisplayName. A null or empty job list leaves the engine with no
                // languages at all.
                if (settings.Languages != null && settings.Languages.Count > 0)
                {
                    foreach (string langname in settings.Languages)
                    {
                        OCRLanguage l = OCREngineLoader.GetInstance().GetLanguage(langname);
                        // we make sure to not add "internal" languages (ex. Latin which intended for internal use)
                        if(l !=null && !string.IsNullOrEmpty(l.DisplayName)) 
                        ocrEngine.Settings.Languages.Add(l);
                    }
                }
                // Here the print type is always AUTO, whatever the job settings say. Only FastMode
                // is taken from them.
                ocrEngine.Settings.PrintType = PrintTypeEnum.AUTO;                
                ocrEngine.Settings.FastMode = settings.FastMode;
            }
            catch (Exception ex)
            {
                // After any failure, m_ocrEngineInitialized is false, so runtime calls to
                // SaveOCRSettings and UpdateOCREngineSettings do nothing until initialization
                // succeeds again. A LoadEngineException also shows an error box.
                LogManager.GetInstance().Log(this, ex.Message, LogLevel2.Warning);
                if (ex is LoadEngineException)
                {
                    EclipseMessageBox.ShowError(Resources.Ex_ZonalOCR_EngineNotLoaded);
                }
                m_ocrEngineInitialized = false;
            }
        }

        /// <summary>
        /// Set the new settings to current job, called from dialog
        /// </summary>
        /// <param name="settings">New settings affected to job</param>
        public void SaveOCRSettings(ZonalOCRSettings settings, bool isIndexFieldSettings, bool runtime)
        {
            // Unless runtime is true and the engine is initialized, the settings are discarded.
            if (runtime && m_ocrEngineInitialized)
            {
                if (isIndexFieldSettings)
                {
                    // Field-level settings are stored for the current index field according to the
                    // job's TemplateZones mode.
                    SetIndexFieldSettingsByMode(CurrentIndexField.Id, settings, CurrentJob.Profile.OCRSettings.TemplateZones);
                }
                else
                {
                    CurrentJob.Profile.OCRSettings = settings;
                }
            }
        }
        /// <summary>
        /// false returns the job-level settings. true returns the current field's settings for the
        /// TemplateZones mode, which requires CurrentIndexField to be set.
        /// </summary>
        public ZonalOCRSettings GetZonalOCRSetting(bool ofIndexField)
        {
            if (ofIndexField == false)
            {
                return CurrentJob.Profile.OCRSettings;
            }
            ZonalOCRSettings settings = GetIndexFieldSettingsByMode(CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones);

            return settings;
        }

        /// <summary>
        /// Re-applies the current field's zone: the document's adjusted zone for that field, or
        /// Rectangle.Empty when no document is open. It then raises the field-changed event.
        /// </summary>
        public void OCRSettingsChanged(bool bNeedClassify)
        {
              if (CurrentIndexField != null)
            {
                Guid id =CurrentIndexField.Id;
                Rectangle zone =Rectangle.Empty;
                if (CurrentDocument != null)
                    zone = CurrentDocument.GetIndexAdjustedZone(id);
                SetCurrentIndexFieldZone(zone,false);
                OnCurrentIndexFieldChanged();
            }
        }
        /// <summary>
        /// Update OCR Engine Sessings to current job, called from dialog
        /// </summary>
        /// <param name="settings">New settings affected to job</param>
        /// <param name="runtime">If it's runtime, OCR Engine Sessings also affected</param>
        public void UpdateOCREngineSettings(ZonalOCRSettings settings, bool runtime)
        {
            if (CurrentJob == null)
                return;

            // Only runtime calls with an initialized engine reach the engine, so every other call
            // changes nothing.
            if (runtime && m_ocrEngineInitialized)
            {
                try
                {
                    // Get OCR Enging
                    IOCREngine ocrEngine = OCREngineLoader.GetInstance().GetOCREngine();
                    if (ocrEngine == null)
                    {
                        throw new Exception(Resources.Ex_ZonalOCR_EngineNotLoaded);
                    }


                    //Set JPeg Quality
                    ocrEngine.Settings.JpegQualityForExportPDF = AppSettingsManager.GetInstance().JpegQualityForExportPDF;                    


                    // Set languages from job                    
                    ocrEngine.Settings.Languages.Clear();
                    // Unlike InitializeOCRSettings, settings.Languages must not be null here. An
                    // empty list falls back to the engine's default language.
                    if (settings.Languages.Count > 0)
                    {
                        foreach (string langname in settings.Languages)
                        {
                            // Names are trimmed before lookup, so " eng " and "eng" resolve to the
                            // same language.
                            string langNew = langname.Trim();
                            OCRLanguage language = OCREngineLoader.GetInstance().GetLanguage(langNew);
                            
                            //Add languages into engine if languages recognized
                            if (language != null && !string.IsNullOrEmpty(language.DisplayName))
                            {
                                if (runtime)
                                {
                                    ocrEngine.Settings.Languages.Add(language);
                                }
                            }
                        }
                    }
                    else
                    {
                        ocrEngine.Settings.Languages.Add(ocrEngine.Capabilities.DefaultLanguage);
                    }


                    // Set other
                    ocrEngine.Settings.FastMode = settings.FastMode;

                    // Set print type
                    OCRPrintType printType = settings.PrintType;
                    // ICR turns on ICR with the field's marking type and cell count and clears
                    // auto-detect and both MICR flags. Any other type turns ICR off, resets the
                    // cell count to 1 and sets exactly the matching flag: Auto sets OCRAutoDetect,
                    // CMC7 sets MICR_CMC7 and E13B sets MICR_E13B.
                    if (printType == OCRPrintType.ICR)
                    {
                        ocrEngine.Settings.ICR = true;
                        ocrEngine.Settings.ICRFieldMarkingTypeEnum = settings.ICRType;
                        ocrEngine.Settings.ICRCellCount = settings.CellCount;
                        ocrEngine.Settings.OCRAutoDetect = false;
                        ocrEngine.Settings.MICR_CMC7 = false;
                        ocrEngine.Settings.MICR_E13B = false;
                    }
                    else
                    {
                        ocrEngine.Settings.ICR = false;
                        ocrEngine.Settings.ICRFieldMarkingTypeEnum = FieldMarkingType.FMT_UNKNOWN;
                        ocrEngine.Settings.ICRCellCount = 1;
                        ocrEngine.Settings.OCRAutoDetect = (printType == OCRPrintType.Auto);
                        ocrEngine.Settings.MICR_CMC7 = (printType == OCRPrintType.CMC7);
                        ocrEngine.Settings.MICR_E13B = (printType == OCRPrintType.E13B);
                    }

                    // Set OCR type
                    ocrEngine.Settings.OCRContent = settings.OCRContent;

                    // Set OCR Confidence level
                    ocrEngine.Settings.IndexFieldThresholdSetting = settings.IndexFieldConfidenceThreshold;
                }
                catch (Exception ex)
                {
                    // Failures are logged as warnings and not rethrown, and settings applied
                    // before the failure stay in place.
                    LogManager.GetInstance().Log(this, ex.Message, LogLevel2.Warning);
                }
            }
        }

        /// <summary>
        /// Update memorize zone settings to current job, called from dialog
        /// </summary>
        /// <param name="memorizeZones">New memorize zones value</param>        
        /// <param name="runtime">Whether the call happens at runtime</param>
        public void UpdateOCRSettingsMemorizeZones(bool memorizeZones, bool runtime)
        {
            if (CurrentJob == null)
                return;

                // The profile value is written only when it differs from the requested value.
                if (CurrentJob.Profile.OCRSettings.MemorizeZones != memorizeZones)
                {
                    CurrentJob.Profile.OCRSettings.MemorizeZones = memorizeZones;
                }
        }

        public void UpdateOCRSettingsTemplateMode(bool isTemplateMode)
        {
            if (CurrentJob == null)
                return;
            // move session zones values to profile
            if (isTemplateMode)
            {
                foreach(IndexField field in CurrentJob.IndexFields)
                {
                    // Session.OCRZonesInfo must hold an entry for every index field's Id.
                    SetIndexFieldZoneInfoByMode(field.Id, CurrentJob.Session.OCRZonesInfo[field.Id], isTemplateMode);
                }
            }
            // move profile zones values to session
            else
            {
                foreach (IndexField field in CurrentJob.IndexFields)
                {
                    SetIndexFieldZoneInfoByMode(field.Id, field.ZoneInfo, isTemplateMode);
                }
            }
            // The TemplateZones flag is updated only after the zones have been copied for the new
            // mode.
            if (CurrentJob.Profile.OCRSettings.TemplateZones != isTemplateMode)
            {
                CurrentJob.Profile.OCRSettings.TemplateZones= isTemplateMode;
                
            }
                      
        }
        #endregion     
  
    }
}
