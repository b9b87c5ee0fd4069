/*
 * Maps each ribbon item to what it needs before it can run and to the action that runs it, and
 * carries out those actions through the jobs, scan, viewer and release managers. GetCommand only
 * builds delegates, choosing by item and passing unlisted items to GetSettingCommand; nothing runs
 * until the caller invokes the result. CommandIDs asks GetCommand once about every item to learn
 * which items have a command. GetCommandNeeds classifies an item by the setting tables first and
 * by a switch second. Shortcut keys reach the same commands through sm_keysCommands, or through
 * GetKeysCommand when a key has no ribbon item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.GeneralUI;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.VRS.UI.Common.Tools;
using ScanMode = Galtarix.VRS.UI.Common.Tools.ScanMode;

namespace Galtarix.Eclipse.MainForm
{
    /// <summary>
    /// What each ribbon command does, and what it needs to run.
    /// </summary>
    public partial class RibbonBarManager
    {
        /// <summary>
        /// What a command needs: nothing, an open job, the job's scan settings, an open batch,
        /// scanning into the batch, pages in the batch, or pages to view.
        /// </summary>
        public enum CommandNeeds
        {
            /// <summary>
            /// Items that run with no job open: choosing a job, help, registration, options, about,
            /// exit and scanner selection.
            /// </summary>
            Nothing,
            /// <summary>
            /// Also the answer for every item that GetCommandNeeds does not list.
            /// </summary>
            Job,
            ScanSettings,
            Batch,
            /// <summary>
            /// Scan One, Scan All and the three rescan items.
            /// </summary>
            Scan,
            /// <summary>
            /// Also every item found in the corrections tables.
            /// </summary>
            Pages,
            /// <summary>
            /// Viewer modes other than VRS, the zoom modes, pan, zoom on a rectangle and the zoom
            /// scale bar.
            /// </summary>
            View
        }

        /// <summary>
        /// Filled on the first read of CommandIDs and kept for the rest of the process; null until
        /// then.
        /// </summary>
        private static EclipseRibbonItemID[] sm_commandIDs;

        /// <summary>
        /// The ribbon items that have a command, found once.
        /// </summary>
        private static EclipseRibbonItemID[] CommandIDs
        {
            get
            {
                if (sm_commandIDs == null)
                {
                    // A fresh instance is used only to ask GetCommand which items have a command;
                    // the delegates it returns here are dropped without being run.
                    RibbonBarManager manager = new RibbonBarManager();
                    // Enum.GetValues repeats a value once for each name that aliases it, so
                    // Distinct keeps one entry per value and each value is tested once.
                    sm_commandIDs = Enum.GetValues(typeof(EclipseRibbonItemID)).Cast<EclipseRibbonItemID>().Distinct()
                        .Where(id => manager.GetCommand(id) != null).ToArray();
                }
                return sm_commandIDs;
            }
        }

        /// <summary>
        /// Whether a ribbon item has a command (false: its doing exists nowhere in the program).
        /// </summary>
        public static bool HasCommand(EclipseRibbonItemID id)
        {
            // A linear search over the cached array; the first call also pays for building that
            // array.
            return Array.IndexOf(CommandIDs, id) >= 0;
        }

        public static CommandNeeds GetCommandNeeds(EclipseRibbonItemID id)
        {
            // The setting tables are checked before the switch, so an item found in one of them
            // takes the table's answer even when a case below lists it too.
            if (sm_scanSettingsButtons.ContainsKey(id) || sm_scanSettingsEdits.ContainsKey(id) || sm_scannerButtons.ContainsKey(id))
            {
                return CommandNeeds.ScanSettings;
            }
            if (sm_correctionsButtons.ContainsKey(id) || sm_correctionsEdits.ContainsKey(id))
            {
                return CommandNeeds.Pages;
            }
            switch (id)
            {
                case EclipseRibbonItemID.OpenJob:
                case EclipseRibbonItemID.NewJob:
                case EclipseRibbonItemID.BarEditItemCurrentJob:
                case EclipseRibbonItemID.DeleteJobTemplate:
                case EclipseRibbonItemID.ApplicationMenuAbout:
                case EclipseRibbonItemID.ApplicationMenuExit:
                case EclipseRibbonItemID.Options:
                case EclipseRibbonItemID.Help:
                case EclipseRibbonItemID.HelpContents:
                case EclipseRibbonItemID.HelpIndex:
                case EclipseRibbonItemID.HelpSearch:
                case EclipseRibbonItemID.ImprintingHelp:
                case EclipseRibbonItemID.BarStaticItemBarCodesTutorial:
                case EclipseRibbonItemID.RegisterNow:
                case EclipseRibbonItemID.RegistrationRegister:
                case EclipseRibbonItemID.RegistrationActivate:
                case EclipseRibbonItemID.RegistrationDeactivate:
                case EclipseRibbonItemID.ScanSettingsSelectScanner:
                    // Scanner selection sits with the items that need nothing, although the other
                    // scan items below need the scan settings.
                    return CommandNeeds.Nothing;

                case EclipseRibbonItemID.ScanSettings:
                case EclipseRibbonItemID.VRSScanReset:
                case EclipseRibbonItemID.VRSScanSettings:
                case EclipseRibbonItemID.VRSScanColorSettings:
                case EclipseRibbonItemID.NewScanProfile:
                case EclipseRibbonItemID.SaveScanProfile:
                case EclipseRibbonItemID.SaveScanProfileAs:
                case EclipseRibbonItemID.PublishScanProfiles:
                case EclipseRibbonItemID.NewScanProfileButton:
                case EclipseRibbonItemID.SaveScanProfileButton:
                case EclipseRibbonItemID.SaveScanProfileAsButton:
                case EclipseRibbonItemID.DeleteScanProfile:
                case EclipseRibbonItemID.DeleteScanProfileButton:
                case EclipseRibbonItemID.barButtonItemRenameScanProfile:
                    // Saving, renaming, deleting and publishing scan profiles need the job's scan
                    // settings, like the items in the setting tables.
                    return CommandNeeds.ScanSettings;

                case EclipseRibbonItemID.NewBatch:
                case EclipseRibbonItemID.Next:
                case EclipseRibbonItemID.Close:
                case EclipseRibbonItemID.Suspend:
                case EclipseRibbonItemID.DeleteBatch:
                case EclipseRibbonItemID.ReleaseBatch:
                case EclipseRibbonItemID.NewDocument:
                case EclipseRibbonItemID.NewDocumentSmallButton:
                case EclipseRibbonItemID.Paste:
                case EclipseRibbonItemID.BarEditScanningDocument:
                    // One case group gives two answers: NewBatch needs only an open job, and every
                    // other item in the group needs an open batch. For example, Paste gives Batch.
                    return id == EclipseRibbonItemID.NewBatch ? CommandNeeds.Job : CommandNeeds.Batch;

                case EclipseRibbonItemID.ScanOne:
                case EclipseRibbonItemID.ScanAll:
                case EclipseRibbonItemID.Rescan:
                case EclipseRibbonItemID.RescanMultifeed:
                case EclipseRibbonItemID.RescanInsert:
                    return CommandNeeds.Scan;

                case EclipseRibbonItemID.DocumentEditingSplitDocument:
                case EclipseRibbonItemID.DocumentEditingMergeWithPreviousDocument:
                case EclipseRibbonItemID.DocumentEditingMergeWithNextDocument:
                case EclipseRibbonItemID.DocumentEditingMergeDocuments:
                case EclipseRibbonItemID.DocumentEditingDeleteDocument:
                case EclipseRibbonItemID.DocumentEditingDeleteEndOfDocument:
                case EclipseRibbonItemID.PageEditingRotateLeft:
                case EclipseRibbonItemID.PageEditingRotateRight:
                case EclipseRibbonItemID.PageEditingRotate180:
                case EclipseRibbonItemID.PageEditingCrop:
                case EclipseRibbonItemID.PageEditingCropSubmit:
                case EclipseRibbonItemID.PageEditingCropCancel:
                case EclipseRibbonItemID.VRSColorCorrectionsSwitchToBlackAndWhite:
                case EclipseRibbonItemID.VRSColorCorrectionsSwitchToGrayscale:
                case EclipseRibbonItemID.VRSColorCorrectionsSwitchToColor:
                case EclipseRibbonItemID.VRSAutoRotate:
                case EclipseRibbonItemID.VRSCorrectionsReset:
                case EclipseRibbonItemID.VRSCorrectionsSettings:
                case EclipseRibbonItemID.VRSCorrectionsColorSettings:
                // ViewerModeVRS counts as a Pages item, not as a View item like the other viewer
                // modes.
                case EclipseRibbonItemID.ViewerModeVRS:
                case EclipseRibbonItemID.Cut:
                case EclipseRibbonItemID.Copy:
                case EclipseRibbonItemID.IndexKeyfromImage:
                case EclipseRibbonItemID.ZonalOCRDrawZone:
                case EclipseRibbonItemID.ZonalOCRRemoveZone:
                case EclipseRibbonItemID.BarEditItemCurrentDocument:
                case EclipseRibbonItemID.BarEditItemCurrentImageIndex:
                    return CommandNeeds.Pages;

                case EclipseRibbonItemID.ViewerModeThumbnail:
                case EclipseRibbonItemID.ViewerModeCompactThumbnail:
                case EclipseRibbonItemID.ViewerModeSingleImage:
                case EclipseRibbonItemID.ZoomModePageFit:
                case EclipseRibbonItemID.ZoomModeHorizontalFit:
                case EclipseRibbonItemID.ZoomModeVerticalFit:
                case EclipseRibbonItemID.ZoomModeFullSize:
                case EclipseRibbonItemID.ViewModePan:
                case EclipseRibbonItemID.ViewModeZoomOnRectangle:
                case EclipseRibbonItemID.BarEditItemTrackBarImageZoomScale:
                    // These need pages to view rather than pages to edit.
                    return CommandNeeds.View;

                default:
                    // Any item not listed, such as CloseJob, SaveJobAs, Undo or the index setup
                    // items, needs an open job. This includes items that have no command at all.
                    return CommandNeeds.Job;
            }
        }

        /// <summary>
        /// The command of a ribbon item, or null when the program has none.
        /// </summary>
        private Action GetCommand(EclipseRibbonItemID id)
        {
            // Returns a delegate or null and runs nothing itself. The lambdas read manager fields
            // and the current job, batch or page only when invoked, so a command acts on whatever
            // is open at the moment it runs.
            switch (id)
            {
                // Jobs
                case EclipseRibbonItemID.OpenJob: return OpenJobDialog;
                case EclipseRibbonItemID.NewJob: return NewJobDialog;
                case EclipseRibbonItemID.CloseJob: return CloseJob;
                case EclipseRibbonItemID.SaveJobAs: return SaveJobAs;
                case EclipseRibbonItemID.SaveJobAsTemplate: return SaveJobAsTemplate;
                // Publish saves the open job as it is, while the Save As variants ask for a new
                // name first.
                case EclipseRibbonItemID.PublishJob: return () => m_jobsManager.SaveCurrentJob();
                case EclipseRibbonItemID.PublishJobAsTemplate: return () => m_jobsManager.SaveCurrentJobAsTemplate(m_jobsManager.CurrentJob.Name, true);
                case EclipseRibbonItemID.DeleteJob: return DeleteJob;
                case EclipseRibbonItemID.DeleteJobTemplate: return DeleteJobTemplate;
                case EclipseRibbonItemID.RemoveJobsFromList: return RenameJob;
                case EclipseRibbonItemID.JobSettingsBrowBatchPath: return BrowseBatchesPath;

                // Batches and release
                case EclipseRibbonItemID.NewBatch: return () => m_jobsManager.NewBatch(true);
                // Neither Close nor Suspend asks anything first; they go straight to the jobs
                // manager's workflow calls.
                case EclipseRibbonItemID.Close: return () => m_jobsManager.ProcessBatchWorkflow();
                case EclipseRibbonItemID.Suspend: return () => m_jobsManager.SuspendBatchWorkflow();
                // Next also hands the current batch on before opening another; see NextBatch.
                case EclipseRibbonItemID.Next: return NextBatch;
                case EclipseRibbonItemID.DeleteBatch: return DeleteBatch;
                case EclipseRibbonItemID.ReleaseBatch: return ReleaseBatch;
                // ReleaseWithoutExport switches the AutoExport setting on or off.
                case EclipseRibbonItemID.ReleaseWithoutExport: return ToggleAutoExport;
                case EclipseRibbonItemID.ReleaseScript: return () => m_jobsManager.SetupCurrentReleaseScript();

                // Scanning
                case EclipseRibbonItemID.ScanOne: return () => Scan(ScanMode.Page);
                // Scan One maps to ScanMode.Page and Scan All to ScanMode.AtomicScan. Both go
                // through Scan, which starts a document when none is current.
                case EclipseRibbonItemID.ScanAll: return () => Scan(ScanMode.AtomicScan);
                case EclipseRibbonItemID.StopScan: return () => m_eclipseScanManager.StopScan();
                case EclipseRibbonItemID.Rescan: return () => m_jobsManager.Rescan();
                case EclipseRibbonItemID.RescanMultifeed: return () => m_eclipseScanManager.RescanMultifeed();
                case EclipseRibbonItemID.RescanInsert: return () => m_eclipseScanManager.RescanInsert();
                // Selects the scanner named in the preference setting as it stands when the
                // command runs.
                case EclipseRibbonItemID.ScanSettingsSelectScanner: return () => m_eclipseScanManager.SelectScanner(m_appSettingsManager.PreferenceScannerName);
                case EclipseRibbonItemID.ScanSettings: return () => m_eclipseScanManager.EScanSettingsManager.PushController(ScanSettingsID.DisplayDriverDialog, true);
                case EclipseRibbonItemID.VRSScanReset: return () => m_eclipseScanManager.EScanSettingsManager.LoadOriginalScanSettings(true);
                case EclipseRibbonItemID.VRSScanSettings:
                // Both VRS scan items open the same VRS scan settings view.
                case EclipseRibbonItemID.VRSScanColorSettings: return () => m_viewersManager.SwitchToVRSScanSetting();
                case EclipseRibbonItemID.NewScanProfile:
                case EclipseRibbonItemID.NewScanProfileButton:
                case EclipseRibbonItemID.SaveScanProfileAsButton:
                // New and Save As share one command: both ask for a name and save the current scan
                // settings to a new profile.
                case EclipseRibbonItemID.SaveScanProfileAs: return SaveScanProfileAs;
                case EclipseRibbonItemID.barButtonItemRenameScanProfile: return RenameScanProfile;
                case EclipseRibbonItemID.DeleteScanProfile:
                // Delete, like Save As and Rename, goes through ScanSettingsManager directly
                // rather than the scan manager's EScanSettingsManager.
                case EclipseRibbonItemID.DeleteScanProfileButton: return () => ScanSettingsManager.DeleteCurrentScanProfile();
                case EclipseRibbonItemID.SaveScanProfileButton:
                case EclipseRibbonItemID.SaveScanProfile: return () => m_eclipseScanManager.EScanSettingsManager.SaveCurrentScanSettingsToCurrentScanProfile(true);
                case EclipseRibbonItemID.PublishScanProfiles: return () => m_eclipseScanManager.EScanSettingsManager.PublishCurrentScanProfile();

                // Documents and pages
                case EclipseRibbonItemID.NewDocument:
                case EclipseRibbonItemID.NewDocumentSmallButton: return () => m_jobsManager.NewDocument();
                case EclipseRibbonItemID.DocumentEditingSplitDocument: return () => m_jobsManager.SplitFromSelectedPages();
                case EclipseRibbonItemID.DocumentEditingMergeWithPreviousDocument: return () => m_jobsManager.MergeWithPreviousDocument();
                case EclipseRibbonItemID.DocumentEditingMergeWithNextDocument: return () => m_jobsManager.MergeWithNextDocument();
                case EclipseRibbonItemID.DocumentEditingMergeDocuments: return () => m_jobsManager.MergeSelectedDocuments();
                case EclipseRibbonItemID.DocumentEditingDeleteDocument: return DeleteDocuments;
                case EclipseRibbonItemID.DocumentEditingDeleteEndOfDocument: return () => m_jobsManager.DeleteEndOfDocuments();
                case EclipseRibbonItemID.PageEditingRotateLeft: return () => m_jobsManager.RotateSelectedPages(CorrectionsSettingsID.Rotate270);
                case EclipseRibbonItemID.PageEditingRotateRight: return () => m_jobsManager.RotateSelectedPages(CorrectionsSettingsID.Rotate090);
                case EclipseRibbonItemID.PageEditingRotate180: return () => m_jobsManager.RotateSelectedPages(CorrectionsSettingsID.Rotate180);
                // Crop, zone drawing, pan and zoom on a rectangle are mouse tools of the single
                // image viewer, so they go through ViewerCommand, which shows that viewer first.
                case EclipseRibbonItemID.PageEditingCrop: return () => ViewerCommand(EclipseViewerCommand.cmdDrawCropRectangle);
                // Submit and cancel act on the crop rectangle that the crop tool drew, directly on
                // the single image viewer, without switching viewers.
                case EclipseRibbonItemID.PageEditingCropSubmit: return () => m_singleImageViewerManager.SingleImageViewerUI.ImageViewer.CropArea();
                case EclipseRibbonItemID.PageEditingCropCancel: return () => m_singleImageViewerManager.SingleImageViewerUI.ImageViewer_ClearCropping();
                case EclipseRibbonItemID.VRSColorCorrectionsSwitchToBlackAndWhite: return () => m_jobsManager.SetOutputColorOfSelectedPages(ColorMode.BW, true);
                case EclipseRibbonItemID.VRSColorCorrectionsSwitchToGrayscale: return () => m_jobsManager.SetOutputColorOfSelectedPages(ColorMode.Grayscale, true);
                case EclipseRibbonItemID.VRSColorCorrectionsSwitchToColor: return () => m_jobsManager.SetOutputColorOfSelectedPages(ColorMode.Color, true);
                case EclipseRibbonItemID.VRSAutoRotate: return () => m_jobsManager.AutoRotateSelectedPages();
                // The reset presses the corrections manager's OriginalSettings controller as if
                // its button had been clicked.
                case EclipseRibbonItemID.VRSCorrectionsReset: return () => ((ButtonController)m_eclipseScanManager.ECorrectionsManager.GetController(CorrectionsSettingsID.OriginalSettings)).Push();
                case EclipseRibbonItemID.VRSCorrectionsSettings:
                case EclipseRibbonItemID.VRSCorrectionsColorSettings:
                // The two corrections settings items and the VRS viewer mode all open the same
                // corrections view.
                case EclipseRibbonItemID.ViewerModeVRS: return () => m_viewersManager.SwitchToVRSCorrection(true);
                case EclipseRibbonItemID.Cut: return () => m_jobsManager.Cut();
                case EclipseRibbonItemID.Copy: return () => m_jobsManager.Copy();
                // Pastes at the current page number, read when the command runs.
                case EclipseRibbonItemID.Paste: return () => m_jobsManager.Paste(m_jobsManager.CurrentPageNumber);
                // Undo and Redo each step one action at a time.
                case EclipseRibbonItemID.Undo: return () => Undo(1);
                case EclipseRibbonItemID.Redo: return () => Redo(1);

                // Index setup, keying from the image, zonal OCR
                case EclipseRibbonItemID.IndexKeyfromImage: return ToggleKeyFromImage;
                case EclipseRibbonItemID.IndexSetupNewIndexField: return () => m_jobsManager.NewIndexField();
                case EclipseRibbonItemID.BarButtonItemIndexSetupDeleteIndexField: return () => m_jobsManager.DeleteCurrentIndexField();
                // Toggles: reads the current field's Sticky flag and sets the opposite.
                case EclipseRibbonItemID.IndexSetupStickyValue: return () => m_jobsManager.SetCurrentIndexFieldSticky(!m_jobsManager.CurrentIndexField.Sticky);
                case EclipseRibbonItemID.IndexSetupTypeSetup: return SetupCurrentIndexFieldType;
                // The three validation script items act on the open job's Validation script, with
                // the job read when the command runs.
                case EclipseRibbonItemID.NewValidationScript: return () => m_jobsManager.NewValidationScript(m_jobsManager.CurrentJob, ScriptType.Validation);
                case EclipseRibbonItemID.EditValidationScript: return () => m_jobsManager.EditValidationScript(m_jobsManager.CurrentJob, ScriptType.Validation);
                case EclipseRibbonItemID.DeleteValidationScript: return () => m_jobsManager.DeleteValidationScript(m_jobsManager.CurrentJob, ScriptType.Validation);
                case EclipseRibbonItemID.ZonalOCRDrawZone: return () => ViewerCommand(EclipseViewerCommand.cmdDrawZone);
                case EclipseRibbonItemID.ZonalOCRRemoveZone: return () => m_jobsManager.RemoveCurrentIndexFieldZone();
                case EclipseRibbonItemID.ZonalOCR:
                // ZonalOCR and HomeZonalOCROptions open the same OCR setup form.
                case EclipseRibbonItemID.HomeZonalOCROptions: return () => m_jobsManager.RaiseOCRSetupForm(false);
                // These two read the ribbon item's checked state when the command runs and pass it
                // on to the jobs manager.
                case EclipseRibbonItemID.ZonalOCRKeepZones: return () => m_jobsManager.UpdateOCRSettingsMemorizeZones(RibbonForm.IsChecked(EclipseRibbonItemID.ZonalOCRKeepZones), false);
                case EclipseRibbonItemID.ViewModeTemplate: return () => m_jobsManager.UpdateOCRSettingsTemplateMode(RibbonForm.IsChecked(EclipseRibbonItemID.ViewModeTemplate));

                // Viewers and zoom
                case EclipseRibbonItemID.ViewerModeThumbnail: return () => m_viewersManager.SetCurrentImageViewer(EclipseImageViewerID.BatchThumbnail);
                case EclipseRibbonItemID.ViewerModeCompactThumbnail: return () => m_viewersManager.SetCurrentImageViewer(EclipseImageViewerID.CompactBatchThumbnail);
                case EclipseRibbonItemID.ViewerModeSingleImage: return () => m_viewersManager.SetCurrentImageViewer(EclipseImageViewerID.SingleImage);
                case EclipseRibbonItemID.ZoomModePageFit: return () => Zoom(EclipseZoomMode.PageFit);
                case EclipseRibbonItemID.ZoomModeHorizontalFit: return () => Zoom(EclipseZoomMode.HorizontalFit);
                case EclipseRibbonItemID.ZoomModeVerticalFit: return () => Zoom(EclipseZoomMode.VerticalFit);
                case EclipseRibbonItemID.ZoomModeFullSize: return () => Zoom(EclipseZoomMode.FullSize);
                case EclipseRibbonItemID.ViewModePan: return () => ViewerCommand(EclipseViewerCommand.cmdPan);
                case EclipseRibbonItemID.ViewModeZoomOnRectangle: return () => ViewerCommand(EclipseViewerCommand.cmdZoomOnRectangle);

                // Application, help and licence
                case EclipseRibbonItemID.Options: return EclipseOptions_Click;
                case EclipseRibbonItemID.ApplicationMenuExit: return Exit_Click;
                case EclipseRibbonItemID.ApplicationMenuAbout: return ShowAbout;
                case EclipseRibbonItemID.Help:
                // Help and Help Contents both show the user manual.
                case EclipseRibbonItemID.HelpContents: return () => m_helpManager.ShowHelp(HelpID.UserManual);
                case EclipseRibbonItemID.HelpIndex: return () => m_helpManager.ShowHelp(HelpID.HelpTabIndex);
                case EclipseRibbonItemID.HelpSearch: return () => m_helpManager.ShowHelp(HelpID.HelpTabSearch);
                case EclipseRibbonItemID.ImprintingHelp: return () => m_helpManager.ShowHelp(HelpID.JobSetupTab);
                // The tutorial item opens a URL through URLManager rather than through the help
                // manager.
                case EclipseRibbonItemID.BarStaticItemBarCodesTutorial: return () => URLManager.Open(URLId.Tutorial);
                case EclipseRibbonItemID.RegisterNow:
                // Register Now and Registration Register run the same licence registration.
                case EclipseRibbonItemID.RegistrationRegister: return () => m_eclipseScanManager.RegisterLicense();
                case EclipseRibbonItemID.RegistrationActivate: return () => m_eclipseScanManager.ActivateLicense();
                case EclipseRibbonItemID.RegistrationDeactivate: return () => m_eclipseScanManager.DeactivateLicense();

                default:
                    // Every item not listed here goes to GetSettingCommand, and its result, null
                    // included, becomes this method's result.
                    return GetSettingCommand(id);
            }
        }

        /// <summary>
        /// The shortcut keys' actions that are ribbon commands.
        /// </summary>
        private static readonly Dictionary<EclipseKeysAction, EclipseRibbonItemID> sm_keysCommands = new Dictionary<EclipseKeysAction, EclipseRibbonItemID>
        {
            { EclipseKeysAction.OptionsDialog, EclipseRibbonItemID.Options },
            { EclipseKeysAction.KeyFromImage, EclipseRibbonItemID.IndexKeyfromImage },
            { EclipseKeysAction.ReleaseBatch, EclipseRibbonItemID.ReleaseBatch },
            { EclipseKeysAction.Help, EclipseRibbonItemID.Help },
            { EclipseKeysAction.NewBatch, EclipseRibbonItemID.NewBatch },
            { EclipseKeysAction.NextBatch, EclipseRibbonItemID.Next },
            { EclipseKeysAction.CloseBatch, EclipseRibbonItemID.Close },
            { EclipseKeysAction.SuspendBatch, EclipseRibbonItemID.Suspend },
            { EclipseKeysAction.RotateRight, EclipseRibbonItemID.PageEditingRotateRight },
            { EclipseKeysAction.RotateLeft, EclipseRibbonItemID.PageEditingRotateLeft },
            { EclipseKeysAction.Rotate180, EclipseRibbonItemID.PageEditingRotate180 },
            { EclipseKeysAction.CropTool, EclipseRibbonItemID.PageEditingCrop },
            { EclipseKeysAction.NewDocument, EclipseRibbonItemID.NewDocument },
            { EclipseKeysAction.Undo, EclipseRibbonItemID.Undo },
            { EclipseKeysAction.Redo, EclipseRibbonItemID.Redo },
            { EclipseKeysAction.OpenJob, EclipseRibbonItemID.OpenJob },
            { EclipseKeysAction.CloseJob, EclipseRibbonItemID.CloseJob },
            { EclipseKeysAction.NewJob, EclipseRibbonItemID.NewJob },
            { EclipseKeysAction.SaveJobAs, EclipseRibbonItemID.SaveJobAs },
            { EclipseKeysAction.SaveJobAsTemplate, EclipseRibbonItemID.SaveJobAsTemplate },
            { EclipseKeysAction.SaveScanProfile, EclipseRibbonItemID.SaveScanProfile },
            { EclipseKeysAction.SaveScanProfileAs, EclipseRibbonItemID.SaveScanProfileAs },
            { EclipseKeysAction.NewScanProfile, EclipseRibbonItemID.NewScanProfile },
            { EclipseKeysAction.PublishScanProfiles, EclipseRibbonItemID.PublishScanProfiles },
            { EclipseKeysAction.PublishJob, EclipseRibbonItemID.PublishJob },
            { EclipseKeysAction.PublishJobAsTemplate, EclipseRibbonItemID.PublishJobAsTemplate },
            { EclipseKeysAction.Rescan, EclipseRibbonItemID.Rescan },
            { EclipseKeysAction.RescanMultifeed, EclipseRibbonItemID.RescanMultifeed },
            { EclipseKeysAction.RescanInsert, EclipseRibbonItemID.RescanInsert },
            { EclipseKeysAction.ScanOne, EclipseRibbonItemID.ScanOne },
            { EclipseKeysAction.ScanAll, EclipseRibbonItemID.ScanAll },
            { EclipseKeysAction.StopScanning, EclipseRibbonItemID.StopScan },
            { EclipseKeysAction.PageFit, EclipseRibbonItemID.ZoomModePageFit },
            { EclipseKeysAction.HorizontalFit, EclipseRibbonItemID.ZoomModeHorizontalFit },
            { EclipseKeysAction.VerticalFit, EclipseRibbonItemID.ZoomModeVerticalFit },
            { EclipseKeysAction.FullSize, EclipseRibbonItemID.ZoomModeFullSize },
            { EclipseKeysAction.ZoomOnRectangle, EclipseRibbonItemID.ViewModeZoomOnRectangle },
            { EclipseKeysAction.PanTool, EclipseRibbonItemID.ViewModePan },
            { EclipseKeysAction.DrawOCRZone, EclipseRibbonItemID.ZonalOCRDrawZone },
            { EclipseKeysAction.RemoveOCRZone, EclipseRibbonItemID.ZonalOCRRemoveZone },
            { EclipseKeysAction.ThumbnailViewer, EclipseRibbonItemID.ViewerModeThumbnail },
            { EclipseKeysAction.CompactThumbnailViewer, EclipseRibbonItemID.ViewerModeCompactThumbnail },
            { EclipseKeysAction.SingleImageViewer, EclipseRibbonItemID.ViewerModeSingleImage },
            { EclipseKeysAction.SplitDocument, EclipseRibbonItemID.DocumentEditingSplitDocument },
            { EclipseKeysAction.SwitchToColor, EclipseRibbonItemID.VRSColorCorrectionsSwitchToColor },
            { EclipseKeysAction.SwitchToGrayscale, EclipseRibbonItemID.VRSColorCorrectionsSwitchToGrayscale },
            { EclipseKeysAction.SwitchToBW, EclipseRibbonItemID.VRSColorCorrectionsSwitchToBlackAndWhite },
        };

        /// <summary>
        /// The shortcut keys' actions that no ribbon item has.
        /// </summary>
        private Action GetKeysCommand(EclipseKeysAction action)
        {
            // Two key actions lead to each zoom step: ZoomIn and ZoomIn_2 zoom in, and ZoomOut and
            // ZoomOut_2 zoom out.
            switch (action)
            {
                case EclipseKeysAction.ZoomIn:
                case EclipseKeysAction.ZoomIn_2: return () => m_singleImageViewerManager.Zoom_ZoomIn(true);
                case EclipseKeysAction.ZoomOut:
                case EclipseKeysAction.ZoomOut_2: return () => m_singleImageViewerManager.Zoom_ZoomOut(true);
                // Goes to the next invalid index field anywhere in the batch, not only in the
                // current document.
                case EclipseKeysAction.NextInvalidIndexField: return () => m_keyFromImageManager.GoToNextInvalidFieldInBatch(true);
                // Only leaves key-from-image mode; the check keeps the exit key from turning the
                // mode on when it is off.
                case EclipseKeysAction.ExitKFI: return () => { if (m_viewersManager.WorkingMode == EclipseWorkingMode.KeyFromImage) ToggleKeyFromImage(); };
                case EclipseKeysAction.ExitVrsCorrections:
                // Both exit keys return to the home view, whichever VRS view is open.
                case EclipseKeysAction.ExitVrsScanSettings: return () => m_viewersManager.SwitchToHome();
                default: return null;
            }
        }

        #region Jobs

        /// <summary>
        /// Opens a job, asking first whether the changes of the open one are published.
        /// </summary>
        public void OpenJob(string jobName)
        {
            // Reopening the job that is already open does nothing. This method does not call
            // AskAndPublish itself, so a caller that needs the publish question asks it first, as
            // OpenJobDialog does.
            if (m_jobsManager.CurrentJob != null && m_jobsManager.CurrentJob.Name == jobName)
            {
                return;
            }
            Run(() => m_jobsManager.OpenJob(jobName));
        }

        /// <summary>
        /// Asks for a job of the jobs list and opens it.
        /// </summary>
        public void OpenJobDialog()
        {
            // Nothing is asked about publishing until a job has been picked. Cancelling either the
            // pick or the publish question leaves the open job as it is.
            string jobName = JobDialogs.PickName(RibbonForm.GetMainForm(), "Open Job", m_jobsManager.JobsList.Select(job => job.Name));
            if (jobName != null && m_jobsManager.AskAndPublish() != DialogResult.Cancel)
            {
                OpenJob(jobName);
            }
        }

        /// <summary>
        /// Asks for the new job's name and, optionally, the job template it starts from; the new
        /// job is then the open one.
        /// </summary>
        public void NewJobDialog()
        {
            string templateName;
            // The name box starts with the name that PossibleNewJobName suggests. templateName
            // comes back null when no template was chosen or the dialog was cancelled.
            string jobName = JobDialogs.NewJob(RibbonForm.GetMainForm(), m_jobsManager.PossibleNewJobName(),
                m_jobsManager.JobTemplatesList.Select(job => job.Name), out templateName);
            if (jobName == null || m_jobsManager.AskAndPublish() == DialogResult.Cancel)
            {
                return;
            }
            // The lambda captures both names. templateName chooses between a new empty job and one
            // built from the template.
            Run(() =>
            {
                if (templateName == null)
                {
                    m_jobsManager.NewJob(jobName);
                }
                else
                {
                    m_jobsManager.NewJobFromTemplate(jobName, templateName);
                }
            });
        }

        private void CloseJob()
        {
            // Cancel on the publish question keeps the job open.
            if (m_jobsManager.AskAndPublish() != DialogResult.Cancel)
            {
                m_jobsManager.CloseJob();
            }
        }

        private void SaveJobAs()
        {
            // A cancelled dialog or a blank name gives null, and then nothing is saved.
            string jobName = JobDialogs.AskName(RibbonForm.GetMainForm(), "Save Job As", m_jobsManager.PossibleNameSaveAsJob());
            if (jobName != null)
            {
                m_jobsManager.SaveCurrentJobAs(jobName, false);
            }
        }

        private void SaveJobAsTemplate()
        {
            string templateName = JobDialogs.AskName(RibbonForm.GetMainForm(), "Save Job As Template", m_jobsManager.PossibleNameSaveAsJobTemplate());
            if (templateName != null)
            {
                m_jobsManager.SaveCurrentJobAsTemplate(templateName, false);
            }
        }

        private void RenameJob()
        {
            string jobName = JobDialogs.AskName(RibbonForm.GetMainForm(), "Rename Job", m_jobsManager.CurrentJob.Name);
            // Typing the same name, even with surrounding spaces that AskName trims, renames
            // nothing.
            if (jobName != null && jobName != m_jobsManager.CurrentJob.Name)
            {
                m_jobsManager.RenameCurrentJob(jobName);
            }
        }

        private void SaveScanProfileAs()
        {
            // blank is true, so an all-space name reaches ScanSettingsManager as "" instead of
            // ending the command.
            string profileName = JobDialogs.AskName(RibbonForm.GetMainForm(), "Save Scan Profile As", ScanSettingsManager.CurrentScanProfileName, true);
            if (profileName != null)
            {
                ScanSettingsManager.SaveCurrentScanSettingsToNewScanProfile(profileName);
            }
        }

        private void RenameScanProfile()
        {
            // As with Save As, a blank name passes through as "".
            string profileName = JobDialogs.AskName(RibbonForm.GetMainForm(), "Rename Scan Profile", ScanSettingsManager.CurrentScanProfileName, true);
            if (profileName != null)
            {
                ScanSettingsManager.RenameCurrentScanProfileAs(profileName);
            }
        }

        private void DeleteJob()
        {
            // The question shows the job's name. Only Yes deletes, and No is the default answer.
            if (JobDialogs.Confirm(RibbonForm.GetMainForm(), "Delete the job " + m_jobsManager.CurrentJob.Name + "?"))
            {
                m_jobsManager.DeleteCurrentJob();
            }
        }

        private void DeleteJobTemplate()
        {
            // Picks from the template list, not from the open job; GetCommandNeeds gives this item
            // Nothing, so it can run with no job open.
            string templateName = JobDialogs.PickName(RibbonForm.GetMainForm(), "Delete Job Template", m_jobsManager.JobTemplatesList.Select(job => job.Name));
            if (templateName != null)
            {
                // Only a picked name is deleted; Cancel, or OK with no selection, gives null.
                m_jobsManager.DeleteJobTemplate(templateName);
            }
        }

        private void BrowseBatchesPath()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // The browser opens at the job's current batches path, and only OK stores the new
                // folder.
                dialog.SelectedPath = m_jobsManager.CurrentJob.JobBatchesPath();
                if (dialog.ShowDialog(RibbonForm.GetMainForm()) == DialogResult.OK)
                {
                    m_jobsManager.SetCurrentJobBatchesPath(dialog.SelectedPath);
                }
            }
        }

        public void EclipseOptions_Click()
        {
            Run(() => m_appOptionsDialogManager.ShowDialog(RibbonForm.GetMainForm()));
        }

        /// <summary>
        /// Asks the main window to close (it checks for a running scan or release first).
        /// </summary>
        public void Exit_Click()
        {
            m_eclipseToolsManager.RequestExit();
        }

        private void ShowAbout()
        {
            EclipseMessageBox.ShowMessage(RibbonForm.GetMainForm(), string.Format("{0} {1}{2}{2}{3}", m_oemResourceManager.ApplicationName,
                m_oemResourceManager.ProductVersion, Environment.NewLine, m_oemResourceManager.FullCopyright),
                m_oemResourceManager.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        #endregion

        #region Batches

        /// <summary>
        /// Hands the batch on (closing it) and opens the next batch the workflow gives this station;
        /// a standalone station, which has no workflow server, starts the job's next batch.
        /// </summary>
        private void NextBatch()
        {
            // The job name is read before ProcessBatchWorkflow runs, and that name, not whichever
            // job is current afterwards, limits the search for the next batch.
            string jobName = m_jobsManager.CurrentJob.Name;
            m_jobsManager.ProcessBatchWorkflow();
            FindNextBatchOptions options = new FindNextBatchOptions();
            options.JobName = jobName;
            options.AllUsers = m_appSettingsManager.AllUsers;
            options.Lock = true;
            options.LicenseLevel = ToolkitManager.GetLicenseLevel(false);
            // Asks the workflow for the next batch that matches these options; null when there is
            // none.
            BatchHeader next = m_jobsManager.NextBatchWorkflow(options);
            // When no batch comes back, a standalone station starts a new batch in the current
            // job; any other mode does nothing more.
            if (next != null)
            {
                // Opens the job and batch named in the returned header.
                m_jobsManager.OpenJob(next.JobName, next.BatchName, true);
            }
            else if (Storage.AppMode == AppMode.Standalone)
            {
                m_jobsManager.NewBatch(true);
            }
        }

        /// <summary>
        /// Scans into the current document; the jobs manager appends scanned sheets only to a
        /// current document, so in an empty batch a new document (the scanning document) is
        /// started first. Scan One scans one sheet (Page), Scan All what the feeder holds (AtomicScan).
        /// </summary>
        private void Scan(ScanMode scanMode)
        {
            if (m_jobsManager.CurrentDocument == null)
            {
                // A current document, when there is one, receives the scan as it is; no new
                // document is started for it.
                m_jobsManager.NewDocument();
            }
            m_eclipseScanManager.Scan(scanMode);
        }

        private void DeleteBatch()
        {
            // The batch is read once, before the question, so the batch named in the question is
            // the one deleted.
            DiskBatch batch = m_jobsManager.CurrentBatch;
            if (JobDialogs.Confirm(RibbonForm.GetMainForm(), "Delete the batch " + batch.Name + "?"))
            {
                // Deletion goes by job and batch name, both taken from that batch.
                m_jobsManager.DeleteBatch(batch.OfJob.Name, batch.Name);
            }
        }

        /// <summary>
        /// Closes the batch and releases it with the job's release script, in the background;
        /// the release window follows it.
        /// </summary>
        private void ReleaseBatch()
        {
            // Both names are read before CloseBatch, while the batch is still current; from here
            // on the export refers to the batch only by these names.
            string jobName = m_jobsManager.CurrentJob.Name;
            string batchName = m_jobsManager.CurrentBatch.Name;
            m_jobsManager.CloseBatch(true, true, false, false);
            ExportDataCollection exportData = new ExportDataCollection();
            // The collection holds just this one batch, named by its job and batch.
            exportData.AddItem(new ExportDataItem(jobName, batchName));
            // Each export item takes its job's export settings before the export begins.
            exportData.UpdateItemsWithJobExportSettings();
            // The window is shown before BeginExport, so the first release lines appear in a
            // window already on screen.
            ReleaseFormManager.GetInstance().ShowReleaseForm();
            m_jobsManager.BeginExport(exportData);
        }

        /// <summary>
        /// Automatic export on or off: closed batches of the job are released as they come.
        /// </summary>
        private void ToggleAutoExport()
        {
            m_appSettingsManager.AutoExport = !m_appSettingsManager.AutoExport;
            // The new setting is saved before the release manager is started or stopped.
            m_appSettingsManager.SaveSettings();
            if (m_appSettingsManager.AutoExport)
            {
                // Turning automatic export on also shows the release window.
                ReleaseFormManager.GetInstance().ShowReleaseForm();
                m_releaseManager.StartAutoExport();
            }
            else
            {
                // Turning it off leaves the release window as it is.
                m_releaseManager.StopAutoExport();
            }
        }

        #endregion

        #region Documents, pages, viewers

        /// <summary>
        /// Deletes the selected documents, or the current one when none is selected.
        /// </summary>
        private void DeleteDocuments()
        {
            // With nothing selected, the current document is selected first: if document 3 is
            // current, the selection becomes [3] and document 3 is deleted. With neither a
            // selection nor a current document, the delete runs on the empty selection.
            if (m_jobsManager.SelectedDocuments().Count == 0 && m_jobsManager.CurrentDocument != null)
            {
                m_jobsManager.SelectDocuments(new List<int> { m_jobsManager.CurrentDocumentNumber });
            }
            m_jobsManager.DeleteSelectedDocuments();
        }

        /// <summary>
        /// A mouse tool of the single image viewer (pan, zoom on a rectangle, zone, crop); the
        /// single image is shown for it.
        /// </summary>
        private void ViewerCommand(EclipseViewerCommand command)
        {
            // Switches viewer only when needed, so a tool chosen while the single image is already
            // shown leaves that view as it is.
            if (m_viewersManager.CurrentImageViewerID != EclipseImageViewerID.SingleImage)
            {
                m_viewersManager.SetCurrentImageViewer(EclipseImageViewerID.SingleImage);
            }
            m_singleImageViewerManager.OnCommand(command);
        }

        private void Zoom(EclipseZoomMode zoomMode)
        {
            // Zoom modes apply to the single image view, which is shown first, as for the mouse
            // tools.
            if (m_viewersManager.CurrentImageViewerID != EclipseImageViewerID.SingleImage)
            {
                m_viewersManager.SetCurrentImageViewer(EclipseImageViewerID.SingleImage);
            }
            m_singleImageViewerManager.Zoom_SetZoomMode(zoomMode);
        }

        /// <summary>
        /// Keying from the image on (the key-from-image pane shows beside the single image) or off.
        /// </summary>
        private void ToggleKeyFromImage()
        {
            // The current working mode decides the direction, and the ribbon form's key-from-image
            // pane is hidden or shown after the mode changes.
            if (m_viewersManager.WorkingMode == EclipseWorkingMode.KeyFromImage)
            {
                m_viewersManager.SetCurrentWorkingMode(EclipseWorkingMode.Normal);
                RibbonForm.HideKFIViewer();
            }
            else
            {
                m_viewersManager.SetCurrentWorkingMode(EclipseWorkingMode.KeyFromImage);
                RibbonForm.ShowKFIViewer();
            }
        }

        #endregion
    }
}
