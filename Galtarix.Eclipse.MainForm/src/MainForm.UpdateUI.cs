/*
 * Part of the main ribbon form that prepares ribbon chrome, shuts the application down, and keeps
 * skins and visible commands in step with the current mode. On the ribbon side, it clears key
 * tips, records each item's normal supertip, and rebuilds supertips so that most commands show
 * their configured shortcut keys. Shutdown in Exit runs in a fixed order: first persist settings,
 * then close the job, then stop each manager and null its reference, and finally release the
 * toolkit, thumbnail database and storage. The log manager is released last, in a finally block.
 * Theme selection, read from AppSettingsManager and the Windows high-contrast state, runs both at
 * startup and whenever system colors change. Two mirror-image methods switch the ribbon between
 * the regular scan-profile controls and the express ones.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.MainForm.Properties;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Tools;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.OEMBase;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;



namespace Galtarix.Eclipse.MainForm
{
    public partial class MainForm : RibbonForm, IRibbonForm, Galtarix.VRS.UI.Common.Tools.IMainForm, IMessageFilter
    {
        #region MainFormOtherMethods Methods

        /// <summary>
        /// Removes every key tip from the ribbon by walking each ribbon-item, tab and tab-group
        /// enum value and clearing whatever GetRibbonItem, GetRibbonTab or GetRibbonTabGroup
        /// returns for it. IDs with no matching control come back null and are skipped, so the
        /// enums may list entries this form does not contain.
        /// </summary>
        void Initialize_ClearAllKeyTips()
        {
            ribbonControlMain.ApplicationButtonKeyTip = string.Empty;

            foreach (EclipseRibbonItemID ribbonItemID in Enum.GetValues(typeof(EclipseRibbonItemID)))
            {
                BarItem ribbonItem = GetRibbonItem(ribbonItemID);
                if (ribbonItem != null)
                {
                    // A bar item can appear in several places at once, such as a ribbon group and
                    // the quick access toolbar, and each placement is a separate link with its own
                    // key tip, so every link is cleared rather than the item alone.
                    foreach (BarItemLink barItemLink in ribbonItem.Links)
                    {
                        barItemLink.KeyTip = string.Empty;
                    }
                }
            }

            foreach (EclipseRibbonTabID tabID in Enum.GetValues(typeof(EclipseRibbonTabID)))
            {
                RibbonPage ribbonTab = GetRibbonTab(tabID);
                if (ribbonTab != null)
                {
                    ribbonTab.KeyTip = string.Empty;
                }
            }

            foreach (EclipseRibbonTabGroupID ribbonTabGroupID in Enum.GetValues(typeof(EclipseRibbonTabGroupID)))
            {
                RibbonPageGroup ribbonTabGroup = GetRibbonTabGroup(ribbonTabGroupID);
                if (ribbonTabGroup != null)
                {
                    ribbonTabGroup.KeyTip = string.Empty;
                }
            }
        }

        /// <summary>
        /// Captures the current normal supertip of every ribbon item into
        /// m_OriginalRibbonItemsSuperTips, keyed by item ID, before other code appends shortcut
        /// text to those supertips.
        /// </summary>
        void Initalize_StoreAllSuperTips()
        {
            // Enum.GetValues yields one entry per name, so two names sharing a numeric value would
            // give the same key twice. Distinct collapses them so each key is added once.
            foreach (EclipseRibbonItemID ribbonItemID in Enum.GetValues(typeof(EclipseRibbonItemID)).Cast<EclipseRibbonItemID>().Distinct())
            {
                // Store Mainfom Original SuperTip .
                m_OriginalRibbonItemsSuperTips.Add(ribbonItemID, GetSupertip(ribbonItemID, SupertipType.NORMAL));
            }
        }

        /// <summary>
        /// Initialize Supertip for all of UI elements (Root, Tab, Groups, Buttons, Toolbar) within all ribbons.
        /// </summary>
        public void Initalize_SuperTip()
        {
            // Unlike the storing pass, this loop does not deduplicate, so aliased enum values are
            // processed once per name.
            foreach (EclipseRibbonItemID ribbonItemID in Enum.GetValues(typeof(EclipseRibbonItemID)))
            {
                Initalize_SuperTip(ribbonItemID);
            }
        }

        /// <summary>
        /// Rebuilds one item's supertip. Most cases delegate to UpdateSuperTipContents with the
        /// shortcut scope and action whose keys should be shown. A few cases build the text
        /// directly: they take the normal supertip, append the bracketed keys of two actions, and
        /// write it back with SetSupertipContents.
        /// </summary>
        public void Initalize_SuperTip(EclipseRibbonItemID ribbonItemID)
        {
            // This relies on the declared order of EclipseRibbonItemID. Every ID numerically
            // between JSE_pgg_kvlAutofootTyping and JSE_pgg_rg_setupAction_kvlNone (bounds
            // included) is left untouched, apart from JSE_pgg_rg_DocSecurity_kvl, which falls
            // through to the switch below. Reordering the enum changes which items are skipped.
            if (ribbonItemID >= EclipseRibbonItemID.JSE_pgg_kvlAutofootTyping
                && ribbonItemID <= EclipseRibbonItemID.JSE_pgg_rg_setupAction_kvlNone)
            {
                if (ribbonItemID != EclipseRibbonItemID.JSE_pgg_rg_DocSecurity_kvl)
                {
                    return;
                }
            }

            string supertipString = string.Empty;
            string title = string.Empty;
            string description = string.Empty;

            // Page-strategy actions such as the typing modes and query navigation look up keys in
            // the MainFormPageStrategies scope. General commands such as paste, new batch, export
            // and rerun use MainFormGeneral. A wrong scope would show another scope's keys or
            // none.
            switch (ribbonItemID)
            {
                case EclipseRibbonItemID.LargeButtonItemID_SetupActionTyping:
                    UpdateSuperTipContents(ribbonItemID, EclipseKeysActionScope.MainFormPageStrategies, EclipseKeysAction.GotoTyping);
                    return;

                case EclipseRibbonItemID.LargeButtonItemID_NumericTyping:
                    UpdateSuperTipContents(ribbonItemID, EclipseKeysActionScope.MainFormPageStrategies, EclipseKeysAction.ActNumType);
                    return;

                case EclipseRibbonItemID.LargeButtonItemID_SeparatorTyping:
                    UpdateSuperTipContents(ribbonItemID, EclipseKeysActionScope.MainFormPageStrategies, EclipseKeysAction.ActSepType);
                    return;

                case EclipseRibbonItemID.LargeButtonItemID_AlphabeticTyping:
                    UpdateSuperTipContents(ribbonItemID, EclipseKeysActionScope.MainFormPageStrategies, EclipseKeysAction.ActAlphType);
                    return;

                case EclipseRibbonItemID.LargeButtonItemID_PasteValue:
                    UpdateSuperTipContents(ribbonItemID, EclipseKeysActionScope.MainFormGeneral, EclipseKeysAction.PasteKeys);
                    return;

                // The empty-value button answers to two actions, SetEmptyValue and ActEmptyValue,
                // so both sets of keys are appended to the existing normal text in a single
                // bracketed string.
                case EclipseRibbonItemID.LargeButtonItemID_SetupActionTyping_kvlEmptyValue:
                    supertipString = GetSupertip(ribbonItemID, SupertipType.NORMAL);
                    supertipString += ShortcutKeysManager.GetStringShortcutKeysWithBrackets(EclipseKeysActionScope.MainFormPageStrategies, EclipseKeysAction.SetEmptyValue, EclipseKeysAction.ActEmptyValue);
                    SetSupertipContents(ribbonItemID, supertipString);
                    return;

                case EclipseRibbonItemID.LargeButtonItemID_NewBatch:
                    UpdateSuperTipContents(ribbonItemID, EclipseKeysActionScope.MainFormGeneral, EclipseKeysAction.NewBatch);
                    return;

                case EclipseRibbonItemID.LargeButtonItemID_SetupActionDisplayOnlyPrimary:
                    UpdateSuperTipContents(ribbonItemID, EclipseKeysActionScope.MainFormPageStrategies, EclipseKeysAction.ActSeePri);
                    return;

                case EclipseRibbonItemID.LargeButtonItemID_SetupActionDisplayOnlySecondary:
                    UpdateSuperTipContents(ribbonItemID, EclipseKeysActionScope.MainFormPageStrategies, EclipseKeysAction.ActSeeSec);
                    return;

                case EclipseRibbonItemID.LargeButtonItemID_TypingLog:
                    UpdateSuperTipContents(ribbonItemID, EclipseKeysActionScope.MainFormGeneral, EclipseKeysAction.ViewTyping);
                    return;

                case EclipseRibbonItemID.LargeButtonItemID_ReRun:
                    UpdateSuperTipContents(ribbonItemID, EclipseKeysActionScope.MainFormGeneral, EclipseKeysAction.ReRun);
                    return;

                case EclipseRibbonItemID.MainForm_ribbonPageGroupCurJob_BatchControl_DeleteLog:
                    UpdateSuperTipContents(ribbonItemID, EclipseKeysActionScope.MainFormGeneral, EclipseKeysAction.ClearTypingLog);
                    return;

                case EclipseRibbonItemID.LargeButtonItemID_NextQueryID:
                    UpdateSuperTipContents(ribbonItemID, EclipseKeysActionScope.MainFormPageStrategies, EclipseKeysAction.NextQueryId);
                    return;

                case EclipseRibbonItemID.LargeButtonItemID_PrevQueryID:
                    UpdateSuperTipContents(ribbonItemID, EclipseKeysActionScope.MainFormPageStrategies, EclipseKeysAction.PrevQueryId);
                    return;

                case EclipseRibbonItemID.LargeButtonItemID_ExportBatch:
                    UpdateSuperTipContents(ribbonItemID, EclipseKeysActionScope.MainFormGeneral, EclipseKeysAction.Export);
                    return;

                case EclipseRibbonItemID.JSE_pgg_UsageLog:
                    // Keep the supertip as it is
                    return;

                // Both document-security IDs get the same text, and the Protect and Unprotect keys
                // are appended together. The _kvl ID arrives here only because the range check
                // above lets it through.
                case EclipseRibbonItemID.JSE_pgg_rg_DocSecurity_kvl:
                case EclipseRibbonItemID.LargeButtonItemID_DocSecurity:
                    supertipString = GetSupertip(ribbonItemID, SupertipType.NORMAL);
                    supertipString += ShortcutKeysManager.GetStringShortcutKeysWithBrackets(EclipseKeysActionScope.MainFormGeneral, EclipseKeysAction.Protect, EclipseKeysAction.Unprotect);
                    SetSupertipContents(ribbonItemID, supertipString);
                    return;

                // Any item not listed falls to the generic overload, which is passed true.
                default:
                    UpdateSuperTipContents(ribbonItemID, true);
                    return;
            }
        }

        /// <summary>
        /// Shuts the form's subsystems down in order. The status becomes Exiting first, then
        /// settings and state are saved while the managers that supply them still exist, and then
        /// each manager is stopped and its reference nulled so later code sees it as gone. Every
        /// manager is null-checked, so Exit tolerates a partly initialised form. If an exception
        /// escapes any step, the remaining steps are skipped, the status becomes Error, and the
        /// exception is logged and shown.
        /// </summary>
        public void Exit()
        {
            // Set before anything else so code reacting to status changes can tell a shutdown is
            // in progress.
            ApplicationStatus = InitStatus.Exiting;
            
            try
            {
                // Automatic export is stopped only for a client-mode installation running as
                // ExportProcessor. In other configurations ReleaseManager is exited later without
                // this step.
                if (Storage.AppMode == AppMode.Client)
                {
                    if (AppSettingsManager.GetInstance().RoleType == RoleType.ExportProcessor)
                    {
                        ReleaseManager.StopAutoExport();
                    }
                }

                // Stops clipboard monitoring and detaches the handler before dropping the
                // reference, so clipboard events stop reaching this form once shutdown begins.
                if (clipChange != null)
                { 
                    clipChange.Exit();
                    clipChange.ClipboardChanged -= new EventHandler(clipChange_ClipboardChanged);
                    clipChange = null; 
                }
                // Toolbar position, ribbon minimised state and the batch list's settings are all
                // written into the settings store before SaveAppSettings runs. Moving any of them
                // after that call would leave it unsaved.
                Save_ToolbarLocation();
                AppSettingsManager.IsRibbonMinimized = ribbonControlMain.Minimized;
                //// Update the check status, ie fill-down selected or not
                if (BatchesListManager != null)
                {
                    BatchesListManager.UpdateAppSetting();
                }

                SaveAppSettings();

                // The open job is closed while all other managers are still alive. JobsManager
                // itself is exited much later in the sequence.
                if (JobsManager != null)
                {
                    JobsManager.CloseJob();
                }

                LogManager.Log(this, "Exiting all managers", LogLevel2.INFORM);

                if (RecentJobsManager != null)
                {
                    RecentJobsManager.Exit();
                    RecentJobsManager = null;
                }

                if (RibbonBarManager != null)
                {
                    RibbonBarManager.Exit();
                    RibbonBarManager = null;
                }

                if (KeyFromImageManager != null)
                {
                    KeyFromImageManager.Exit();
                    KeyFromImageManager = null;
                }

                // The viewer managers are held through a more general type, and Exit is reached
                // through the EclipseImageViewersManager cast. A held object of another type would
                // throw InvalidCastException here and abort the rest of the shutdown.
                if (SingleImageViewerManager != null)
                {
                    ((EclipseImageViewersManager)SingleImageViewerManager).Exit();
                    SingleImageViewerManager = null;
                }

                if (BatchThumbnailViewerManager != null)
                {
                    ((EclipseImageViewersManager)BatchThumbnailViewerManager).Exit();
                    BatchThumbnailViewerManager = null;
                }

                if (StatusBarManager != null)
                {
                    StatusBarManager.Exit();
                    StatusBarManager = null;
                }

                if (PerformanceManager != null)
                {
                    PerformanceManager.Exit();
                    PerformanceManager = null;
                }

                // Notify all thumbnails to unload image
                if (BatchesListManager != null)
                {
                    BatchesListManager.Exit();
                    BatchesListManager = null;
                }

                if (HelpManager != null)
                {
                    HelpManager.Exit();
                    HelpManager = null;
                }

                if (JobsManager != null)
                {
                    JobsManager.Exit();
                    JobsManager = null;
                }

                if (EclipseScanManager != null)
                {
                    EclipseScanManager.Exit();
                    EclipseScanManager = null;
                }

                if (UndoRedoManager != null)
                {
                    UndoRedoManager.Exit();
                    UndoRedoManager = null;
                }

                if (WaitingDialogManager != null)
                {
                    WaitingDialogManager.Exit();
                    WaitingDialogManager = null;
                }

                if (ReleaseFormManager != null)
                {
                    ReleaseFormManager.Exit();
                    ReleaseFormManager = null;
                }

                if (ReleaseManager != null)
                {
                    ReleaseManager.Exit();
                    ReleaseManager = null;
                }

                if (ViewersManager != null)
                {
                    ViewersManager.Exit();
                    ViewersManager = null;
                }

                if (EclipseToolsManager != null)
                {
                    EclipseToolsManager.Exit();
                    EclipseToolsManager = null;
                }

                // This is the shared singleton from Galtarix.VRS.UI.Common.Tools. It is separate
                // from the EclipseToolsManager member exited just above, so both are stopped.
                Galtarix.VRS.UI.Common.Tools.EclipseToolsManager.GetInstance().Exit();

                if (ShortcutKeysManager != null)
                {
                    ShortcutKeysManager.Exit();
                    ShortcutKeysManager = null;
                }

                LogManager.Log(this, "All managers exited successfully", LogLevel2.INFORM);
                
                // Release any OCR obtained from OCRWatcher
                EclipseUtilities.DisposeOCR();

                // The status reaches Exited after the toolkit is terminated, while the thumbnail
                // database and storage are released in the steps that follow it.
                ToolkitManager.TerminateToolkit();
                ApplicationStatus = InitStatus.Exited;

                // Terminate main's db connection
                ThumbDbManager.Exit();

                // Ensure batch storage is exited
                TerminateStorage();

                // Unsubscribe from event
                SystemColorsChanged -= new EventHandler(MainForm_SystemColorsChanged);

                LogManager.Log(this, "Exiting all managers finished successfully!", LogLevel2.INFORM);
            }
            catch (EclipseException eclipseException)
            {
                ApplicationStatus = InitStatus.Error;
                LogManager.Log(this, "Failure to exit all managers", LogLevel2.INFORM);
                LogManager.Log(this, eclipseException.Message, LogLevel2.SERIOUS);
                
                EclipseMessageBox.ShowException(this, eclipseException);
            }
            catch (Exception ex)
            {
                ApplicationStatus = InitStatus.Error;
                LogManager.Log(this, "Failure to exit all managers", LogLevel2.INFORM);
                LogManager.Log(this, ex.Message, LogLevel2.SERIOUS);
                
                EclipseMessageBox.ShowException(this, ex);
            }
            finally
            {
                // Releasing the log manager in finally keeps it available to both catch blocks,
                // and it is released whether or not shutdown succeeded.
                if (LogManager != null)
                {
                    LogManager.Exit();
                    LogManager = null;
                }
            }
        }

        /// <summary>
        /// Detaches storage callbacks before terminating storage, so the two steps happen in that
        /// order at the end of Exit.
        /// </summary>
        private void TerminateStorage()
        {
            Storage.UnregisterCallBacks(); // OK to call regardless of mode
            Storage.Terminate(); // OK to call regardless of mode
        }

        /// <summary>
        /// Close must run on the UI thread. When called from another thread, the method queues
        /// itself through BeginInvoke and returns at once without waiting for the form to close.
        /// </summary>
        private void CloseMainForm()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new CloseMainFormCallback(CloseMainForm));
                return;
            }
            
            Close();
        }

        #endregion MainFormOtherMethods Methods

        /// <summary>
        /// When user changes skin settings, the images of the large ribbon buttons are redrawn
        /// so that ribbon buttons are updated accordingly.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event data associated with the event.</param>
        private void Default_StyleChanged(object sender, EventArgs e)
        {
            // Rewrites part of the ribbon skin's split-button bitmaps so large split buttons look
            // like plain large buttons. It takes frame 4 of the LargeButton image list and paints
            // it over the LargeSplitButton2 and LargeSplitButton images, then forces a
            // look-and-feel refresh so the altered bitmaps are drawn.
            string orgSkinName = UserLookAndFeel.Default.ActiveSkinName;
            SkinElement largeSplitButton2Skin = SkinManager.GetSkinElement(SkinProductId.Ribbon, UserLookAndFeel.Default, "LargeSplitButton2");
            SkinElement largeButtonSkin = SkinManager.GetSkinElement(SkinProductId.Ribbon, UserLookAndFeel.Default, "LargeButton");

            // Get the images defined in the theme
            Images images = largeButtonSkin.Image.GetImages().Images;

            // The copied frame is drawn at x 0 and y equal to 2 times the frame height. With
            // frames 40 pixels high, for example, it lands at point (0, 80) on the target bitmap.
            int widthMultiplier = 4;
            Images widthImages = largeSplitButton2Skin.Image.GetImages().Images;
            int heightCount = 2;

            // Draw the large button image on to the split button image
            Image drawableImage = images[widthMultiplier];
            Size drawableImageSize = drawableImage.Size;
            // SourceCopy replaces the target pixels, alpha included, rather than blending over
            // them, so no trace of the old split-button artwork shows through transparent areas.
            using (Graphics g = Graphics.FromImage(largeSplitButton2Skin.Image.Image))
            {
                g.CompositingMode = CompositingMode.SourceCopy;
                g.DrawImage(drawableImage, new Point(0 * drawableImageSize.Width, heightCount * drawableImageSize.Height));
                // Turning off solid colors makes the skin element paint from its image, so the
                // modified bitmap is what appears.
                largeSplitButton2Skin.ActualInfo.UseSolidColors = false;
            }

            // The same variable is reused for the second element, and the same frame and offset
            // are painted onto it.
            largeSplitButton2Skin = SkinManager.GetSkinElement(SkinProductId.Ribbon, UserLookAndFeel.Default, "LargeSplitButton");
            widthImages = largeSplitButton2Skin.Image.GetImages().Images;

            drawableImage = images[widthMultiplier];
            drawableImageSize = drawableImage.Size;
            using (Graphics g = Graphics.FromImage(largeSplitButton2Skin.Image.Image))
            {
                g.CompositingMode = CompositingMode.SourceCopy;
                g.DrawImage(drawableImage, new Point(0 * drawableImageSize.Width, heightCount * drawableImageSize.Height));
                largeSplitButton2Skin.ActualInfo.UseSolidColors = false;
            }
            // The bitmaps were changed in place without the skin raising any event, so a default
            // look-and-feel change is raised to make ribbon controls repaint with them.
            DevExpress.LookAndFeel.LookAndFeelHelper.ForceDefaultLookAndFeelChanged();
        }

     
        #region Update UI Methods

        /// <summary>
        /// Update UI_ShowScanProfileItems
        /// </summary>
        public void UpdateUI_ShowScanProfileItems(bool bShowCombobox, bool bShowButtons)
        {
            // Sets the regular scan-profile combo boxes and buttons to the visibility the caller
            // asks for. It always hides the express scan-profile group, its controls and the
            // autofoot typing item, and takes the express toolbar out of indexing mode.
            // UpdateUI_ShowKFIItems performs the reverse.
            this.SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupScanProfile_JSE_pgg_kvlScanProfileCombo, bShowCombobox);
            this.SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupCurJob_CurrentJob_kvlScanProfileCurJob, bShowCombobox);
            this.SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupCurJob_JobEnd_kvlScanProfileEndJob, bShowCombobox);

            SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupScanProfile_JSE_pgg_kvlNewScanProfile, bShowButtons);
            SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupScanProfile_JSE_pgg_kvlEditScanProfile, bShowButtons);
            SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupScanProfile_JSE_pgg_kvlManageScanProfile, bShowButtons);
            SetToolStripItemVisible(EclipseRibbonItemID.LargeButtonItemID_StartScanningItem, bShowButtons); 
            SetToolStripItemVisible(EclipseRibbonItemID.LargeButtonItemID_ForceScanJob, bShowButtons);
            // The demo force-scan button needs all three conditions: buttons requested, a
            // non-standalone app mode, and the Indexer role. Otherwise it stays hidden even when
            // bShowButtons is true.
            SetToolStripItemVisible(EclipseRibbonItemID.LargeButtonItemID_ForceScanJobForDemo, bShowButtons && Storage.AppMode != AppMode.Standalone && AppSettingsManager.RoleType == RoleType.Indexer);

            // Hide the combobox and buttons on KJE CONTEXTUAL ribbon
            SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupExpressScanProfile_JSE_pgg_GroupExpressScanProfile_kvl, false);
            SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupExpressScanProfile_JSE_pgg_kvlExpressScanProfileCombo, false);
            SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupExpressScanProfile_JSE_pgg_kvlEditExpressScanProfile, false);
            SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupExpressScanProfile_JSE_pgg_kvlManageExpressScanProfile, false);

            this.SetToolStripItemVisible(EclipseRibbonItemID.JSE_pgg_kvlAutofootTyping, false);

            // Let expressScanProfileToolbar exit index mode
            expressScanProfileToolbar.ExitIndexingMode();

        }
        /// <summary>
        ///  Update UI_ShowKFIItems
        /// </summary>
        public void UpdateUI_ShowKFIItems()
        {
            // Hide MainForm's scan profile combobox and buttons
            this.SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupScanProfile_JSE_pgg_kvlScanProfileCombo, false);
            // Hides every regular scan-profile control, including the force-scan buttons,
            // regardless of role or mode. It then shows the express set and puts the express
            // toolbar into indexing mode.
            this.SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupCurJob_CurrentJob_kvlScanProfileCurJob, false);
            this.SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupCurJob_JobEnd_kvlScanProfileEndJob, false);
            this.SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupScanProfile_JSE_pgg_kvlNewScanProfile, false);
            this.SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupScanProfile_JSE_pgg_kvlEditScanProfile, false);
            this.SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupScanProfile_JSE_pgg_kvlManageScanProfile, false);
            this.SetToolStripItemVisible(EclipseRibbonItemID.LargeButtonItemID_StartScanningItem, false);
            this.SetToolStripItemVisible(EclipseRibbonItemID.LargeButtonItemID_ForceScanJob, false);
            this.SetToolStripItemVisible(EclipseRibbonItemID.LargeButtonItemID_ForceScanJobForDemo, false);

            // Show the combobox and buttons on KJE CONTEXTUAL ribbon
            this.SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupExpressScanProfile_JSE_pgg_GroupExpressScanProfile_kvl, true);
            this.SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupExpressScanProfile_JSE_pgg_kvlExpressScanProfileCombo, true);
            this.SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupExpressScanProfile_JSE_pgg_kvlEditExpressScanProfile, true);
            this.SetToolStripItemVisible(EclipseRibbonItemID.MainForm_ribbonPageGroupExpressScanProfile_JSE_pgg_kvlManageExpressScanProfile, true);
            this.SetToolStripItemVisible(EclipseRibbonItemID.JSE_pgg_kvlAutofootTyping, true);

            // Let expressScanProfileToolbar enter index mode
            expressScanProfileToolbar.EnterIndexingMode();

            // When user switch to KFI contextual ribbon after batches loaded in DV, the 
            // RibbonBarManager needs to update the tooltips of EclipseKeysAction.ToKeyEntry(Autofoot) and EclipseKeysAction.ToScan(ScanProfileCombo)
            RibbonBarManager.UpdateUI_KeyButtons();
        }
        /// <summary>
        /// UpdateUI_Misc
        /// </summary>
        private void UpdateUI_Misc()
        {
            // Adds any extra quick access toolbar buttons named in settings. IDs with no matching
            // ribbon item are skipped.
            List<EclipseRibbonItemID> additionalRibbonItemIDs = ParseAdditionalQATRibbonItemIDString(AppSettingsManager.AdditionalQATButtons);
            foreach (EclipseRibbonItemID itemID in additionalRibbonItemIDs)
            {
                BarItem ribbonItem = GetRibbonItem(itemID);
                if (ribbonItem != null)
                {
                    ribbonControlMain.Toolbar.ItemLinks.Add(ribbonItem);
                }
            }

            // String.Split on an empty setting returns one empty string, not an empty array, so
            // InitializeMostRecentItems receives a single blank entry when nothing was saved.
            string[] mostRecentItemsChecked = AppSettingsManager.RecentJobsChecked.Split(',');
            RecentJobsManager.InitializeMostRecentItems(mostRecentItemsChecked);
            
            // Change ribbon themes, if high contrast mode is enabled, then change to correct theme
            string themeName = AppSettingsManager.ThemeName;
            // In high-contrast mode the saved theme is replaced. A white Window system color
            // selects the white high-contrast theme, and any other color selects the black one.
            if (SystemInformation.HighContrast)
            {
                // High Contrast White
                // High Contrast Black
                // Invert-colors could be an accessibility-friendly, indirect way of checking for High Contrast Black
                if (Color.FromKnownColor(KnownColor.Window).ToArgb() == Color.White.ToArgb())
                {
                    themeName = HIGH_CONTRAST_WHITE_THEME_NAME;
                }
                else 
                {
                    themeName = HIGH_CONTRAST_BLACK_THEME_NAME;
                }
            }

            // Change the application menu draw mode for standalone installations
            if (Toolkit.Utils.GetInstallationType() == "STANDALONE")
            {
                // The comparison is exact and case-sensitive, so only the literal value STANDALONE
                // switches the application menu to large images with descriptions.
                menuApplication.MenuDrawMode = MenuDrawMode.LargeImagesTextDescription;
            }

            // The theme is loaded first and only then announced, so listeners handling the change
            // event see it already applied.
            ThemesManager.LoadTheme(themeName);
            ThemesManager.RaiseThemeChanged(themeName);

            // These ribbon items take their supertip text and shortcut from the matching
            // application-menu buttons, so both entry points show the same text and keys.
            CopyRibbonItemTooltipAndShortcutkeys(EclipseRibbonItemID.MainForm_ribbonPageGroupScanProfile_JSE_pgg_kvlNewScanProfileItem, barButtonItemNewScanProfile);
            CopyRibbonItemTooltipAndShortcutkeys(EclipseRibbonItemID.MainForm_ribbonPageGroupScanProfile_JSE_pgg_kvlSaveScanProfile, barButtonItemSaveScanProfile);
            CopyRibbonItemTooltipAndShortcutkeys(EclipseRibbonItemID.MainForm_ribbonPageGroupScanProfile_JSE_pgg_kvlSaveScanProfileAs, barButtonItemSaveScanProfileAs);
        }

        /// <summary>
        /// Copies the normal supertip from barItemCopyFrom onto the ribbon item for the given ID.
        /// If the source has a shortcut, the shortcut is assigned to the target and its text is
        /// appended in parentheses. If no ribbon item matches the ID, nothing happens.
        /// </summary>
        private void CopyRibbonItemTooltipAndShortcutkeys(EclipseRibbonItemID eclipseRibbonItemID, BarItem barItemCopyFrom)
        {
            string supertipString = string.Empty; 
            BarItem barItemToBeChange = GetRibbonItem(eclipseRibbonItemID);
            if (barItemToBeChange != null)
            {
                Galtarix.VRS.UI.Common.Tools.EclipseToolsManager.GetSupertip(barItemCopyFrom, SupertipType.NORMAL, out supertipString);
                if (barItemCopyFrom.ItemShortcut != null && barItemCopyFrom.ItemShortcut.IsExist)
                {
                    barItemToBeChange.ItemShortcut = barItemCopyFrom.ItemShortcut;
                    string strShortcutKey = "(" + barItemToBeChange.ItemShortcut.ToString() + ")";

                    // Compose supertip for barItemToBeChanged
                    if (!supertipString.Contains(strShortcutKey))
                    {
                        supertipString = supertipString + " " + strShortcutKey;
                    }

                    Galtarix.VRS.UI.Common.Tools.EclipseToolsManager.SetSupertip(barItemToBeChange, SupertipType.NORMAL, supertipString);
                }
                else
                {
                    // With no shortcut on the source, the target receives the supertip unchanged.
                    Galtarix.VRS.UI.Common.Tools.EclipseToolsManager.SetSupertip(barItemToBeChange, SupertipType.NORMAL, supertipString);
                }
            }
        }

        /// <summary>
        /// UpdateUI_TabCaption
        /// </summary>
        private void UpdateUI_TabCaption()
        {
            // For every group on every ribbon page, hides the caption button and turns off caption
            // text clipping.
            foreach (RibbonPage ribbonTableGroup in ribbonControlMain.Pages)
            {
                foreach (RibbonPageGroup ribbonPageGroup in ribbonTableGroup.Groups)
                {
                    ribbonPageGroup.ShowCaptionButton = false;
                    ribbonPageGroup.AllowTextClipping = false;
                }
            }
        }

        /// <summary>
        /// Update barCheckItem width according to the width of checkItem
        /// </summary>
        /// <param name="item"></param>
        private void UpdateUI_BarCheckItem(BarEditItem item)
        {
         
            // Only check-box and combo-box editors are adjusted. Other editor types are left
            // alone. Any exception, including a resource value that int.Parse cannot read, is
            // logged as serious instead of being thrown.
            try
            {
                if (item.Edit is RepositoryItemCheckEdit)
                {
                    RepositoryItemCheckEdit checkItem = (RepositoryItemCheckEdit)item.Edit;
                    checkItem.Appearance.Font = item.Font;
                    // A temporary graphics context is taken for measuring text and released right
                    // after the measurement.
                    GraphicsInfo gInfo = new GraphicsInfo();
                    gInfo.AddGraphics(null, null);
                    int textWidth = DevExpress.Utils.Text.TextUtils.GetStringSize(gInfo.Graphics, checkItem.Caption, checkItem.Appearance.Font).Width;
                    gInfo.ReleaseGraphics();
                    // The item width is the caption's pixel width in the item's font plus a fixed
                    // margin read from resources. A caption measuring 85 pixels with a margin of
                    // 25, for example, gives a width of 110.
                    item.Width = textWidth + int.Parse(Resources.MainForm_DocumentSeparator_WhenValueChange_RadioButton_Width);
                }
                else if (item.Edit is RepositoryItemComboBox)
                {
                    // Combo boxes keep their width and only take on the item's font.
                    RepositoryItemComboBox comboboxItem = (RepositoryItemComboBox)item.Edit;
                    comboboxItem.Appearance.Font = item.Font;
                }
            }
            catch (Exception e1)
            {
                LogManager.GetInstance().Log(this, e1, LogLevel2.SERIOUS);
            }
        }

        /// <summary>
        /// Subscribes to system color changes so switching high contrast on or off re-themes the
        /// form. Exit removes this handler.
        /// </summary>
        private void UpdateUI_CheckAccessibility()
        {
            // If the accessibility option does change, then update the UI accordingly
            // It could be a full screen mode as well
            SystemColorsChanged += new EventHandler(MainForm_SystemColorsChanged);
        }

        private void MainForm_SystemColorsChanged(object sender, EventArgs e)
        {
            // The last normal theme name takes priority over the saved setting when it is not
            // empty. High contrast then overrides both, using the same white-or-black test as
            // startup.
            string theme = string.IsNullOrEmpty(lastestNormalThemeName) ? AppSettingsManager.ThemeName : lastestNormalThemeName;
            if (SystemInformation.HighContrast)
            {
                // High Contrast White
                // High Contrast Black
                // Invert-colors could be an accessibility-friendly, indirect way of checking for High Contrast Black
                if (Color.FromKnownColor(KnownColor.Window).ToArgb() == Color.White.ToArgb())
                {
                    theme = HIGH_CONTRAST_WHITE_THEME_NAME;
                }
                else
                {
                    theme = HIGH_CONTRAST_BLACK_THEME_NAME;
                }
            }

            // As at startup, the theme is loaded before the change is raised to listeners.
            ThemesManager.LoadTheme(theme);
            ThemesManager.RaiseThemeChanged(theme);
        }


        /// <summary>
        /// UpdateUI_General
        /// </summary>
        private void UpdateUI_General()
        {
            // Update tooltips
            toolTipControllerMain.InitialDelay = AppSettingsManager.TooltipInitialDelay;
            // Both tooltip timings come from user settings.
            toolTipControllerMain.AutoPopDelay = AppSettingsManager.TooltipDelay;

            // The window icon, title, skin name and application-button image all come from the OEM
            // resource manager and the saved theme, not from designer defaults.
            Icon = OEMResourceManager.ApplicationIcon;
            HideLookAndFeelPanel();

            Icon = OEMResourceManager.ApplicationIcon;
            lookAndFeel.LookAndFeel.SkinName = AppSettingsManager.ThemeName;

            // This property is  different from default value
            Text = OEMResourceManager.ApplicationName;

            // The cast uses as, so a menu image that is not a Bitmap leaves the application button
            // icon null.
            ribbonControlMain.ApplicationIcon = OEMResourceManager.ApplicationMenuImage as Bitmap;

        }


        private void UpdateUI_UpdateIcons()
        {
        }
        #endregion Update UI Methods
    }
}
