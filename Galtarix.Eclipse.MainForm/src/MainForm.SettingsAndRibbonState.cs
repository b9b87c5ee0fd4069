/*
 * Drives MainForm's startup job selection from the command line and keeps its ribbon state. At
 * startup UpdateUI_OpenJobOrDialogBox parses the process arguments and opens the requested job,
 * the last used job or a job dialog, then reserves the preferred scanner. On shutdown
 * SaveAppSettings copies window, theme, toolbar and recent-job state into AppSettingsManager and
 * saves it. The public IRibbonForm methods map item, tab, group and dock panel IDs to DevExpress
 * controls and read or change their visibility, enabled state, text, value, check mark and
 * supertips; most writers are queued to the UI thread with BeginInvoke. OneItemConstraintList
 * pairs a key item with a follower item, so state set on the key is copied to the follower, and a
 * follower always takes its key's state instead of the value it is given.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows.Forms;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.Eclipse.GeneralUI;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.VRS.UI.Common.OEMBase;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.BatchThumbnailViewer;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using System.Drawing.Imaging;
using Galtarix.Eclipse.ImagesViewers;
using Galtarix.Eclipse.CommonException;
using DevExpress.XtraGrid.Columns;
using System.Threading;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Columns;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using Galtarix.Eclipse.Toolkit;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;

namespace Galtarix.Eclipse.MainForm
{
    public partial class MainForm : RibbonForm, IRibbonForm, Galtarix.VRS.UI.Common.Tools.IMainForm, IMessageFilter
    {
        #region private methods
        /// <summary>
        /// Update the user UI, is the case opend job from command shortcut or opend diolge box
        /// </summary>
        private void UpdateUI_OpenJobOrDialogBox()
        {
            // Cleared by any invalid, duplicate or wrong-mode argument. While it is false, the
            // command-line job is not opened and the create-batch flag is not written to any job's
            // profile.
            bool boolCheckJobName = true;
            // This is the value written to Profile.IsCreateBatchAfterExport. It stays true unless
            // a create-batch argument's value is exactly 0 after trimming.
            bool boolProfileIsCreateBatch = true;

            // Set only when a create-batch argument is seen. It gates writing
            // boolProfileIsCreateBatch to the job, so without such an argument the profile keeps
            // its stored setting.
            bool hasMoreThanOneParameter = false;
            // Null means no job argument was given. string.Empty means one was given but matched
            // no listed job. Any other value is the matched job's name as JobsManager lists it.
            string jobToOpen = null;
            // This trimmed batch name is passed to OpenJob together with the job, so it only
            // matters when the command-line job is the one opened.
            string batchToOpen = null;

            // Both the release prefix and the export prefix use this one flag, so giving one of
            // each counts as a duplicate.
            bool creatBatchExportExist = false;
            int countIteration = 0;

            //check if the arguments included job and batch

            foreach (string argument in System.Environment.GetCommandLineArgs())
            {
                // Element 0 of GetCommandLineArgs is the program itself and is skipped, as are
                // blank arguments. countIteration is 0 only for that first element.
                if (countIteration == 0 || argument.Trim() == "")
                {
                    countIteration++;
                    continue;
                }

                // IndexOf returning 0 means the argument starts with the prefix, compared without
                // regard to case. The branches are tried in this order, so an argument is handled
                // by the first prefix it starts with.
                if (argument.IndexOf(CREATE_BATCH_AFTER_RELEASE, StringComparison.CurrentCultureIgnoreCase) == 0
                    || argument.IndexOf(CREATE_BATCH_AFTER_EXPORT, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    // verify if the EclipseUI run in Capture mode
                    // If EclipseUI not in Capture mode and the user role not Reporter display invalid command message
                    if ((AppMode)Storage.AppMode == AppMode.Ver && AppSettingsManager.RoleType != RoleType.Reporter)
                    {
                        // In Ver mode only the Reporter role may pass create-batch arguments. For
                        // any other role the argument is reported as invalid and parsing stops, so
                        // later arguments are never read.
                        boolCheckJobName = false;
                        EclipseMessageBox.ShowMessage(Properties.Resources.MainForm_Invalid_Command + " " + argument);
                        break;
                    }
                    // Decides which prefix length is stripped and which prefix a duplicate message
                    // names.
                    bool isExport = argument.IndexOf(CREATE_BATCH_AFTER_EXPORT, StringComparison.CurrentCultureIgnoreCase) == 0;

                    //check if the argument defined already
                    if (creatBatchExportExist)
                    {
                        boolCheckJobName = false;
                        // The message names the prefix of the second, duplicate argument, with its
                        // equals sign removed.
                        string s = isExport ? CREATE_BATCH_AFTER_EXPORT.Replace("=", "") : CREATE_BATCH_AFTER_RELEASE.Replace("=", "");
                        EclipseMessageBox.ShowMessage(Properties.Resources.MainForm_Duplicate_Warning + " " + s);
                        break;
                    }

                    hasMoreThanOneParameter = true;
                    // Stripping the prefix leaves the value. For example, " 0 " trims to 0 and
                    // sets the flag false, and 1 sets it true. Anything else, such as 2 or an
                    // empty value, leaves the flag unchanged, which is true by default.
                    string strProfileIsCreateBatchRight = isExport ? argument.Remove(0, CREATE_BATCH_AFTER_EXPORT.Length) : argument.Remove(0, CREATE_BATCH_AFTER_RELEASE.Length);
                    // check if the parameters of the command line is valid
                    if (strProfileIsCreateBatchRight.Trim().Equals("0", StringComparison.CurrentCultureIgnoreCase))
                    {
                        boolProfileIsCreateBatch = false;
                    }
                    else if (strProfileIsCreateBatchRight.Trim().Equals("1", StringComparison.CurrentCultureIgnoreCase))
                    {
                        boolProfileIsCreateBatch = true;
                    }

                    creatBatchExportExist = true;
                }
                else if (argument.IndexOf(JOB, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    // A second job argument stops parsing, and the arguments after it are not
                    // read.
                    if (jobToOpen != null)
                    {
                        boolCheckJobName = false;
                        EclipseMessageBox.ShowMessage(Properties.Resources.MainForm_Duplicate_Warning + " " + JOB.Replace("=", ""));
                        break;
                    }

                    // Marks a job argument as given before the lookup, so an unknown name ends as
                    // string.Empty and triggers the invalid job name message below.
                    jobToOpen = string.Empty;
                    string jobNameArgRight = argument.Remove(0, JOB.Length);

                    if (JobsManager.JobsList != null)
                    {
                        foreach (DiskJob jobEntry in JobsManager.JobsList)
                        {
                            // Matching ignores case and uses the trimmed value. A job listed as
                            // Invoices is found from " invoices " and is opened under its listed
                            // spelling. The first match wins.
                            if (jobEntry.Name.Equals(jobNameArgRight.Trim(), StringComparison.CurrentCultureIgnoreCase))
                            {
                                jobToOpen = jobEntry.Name;
                                break;
                            }
                        }
                    }
                }
                else if (argument.IndexOf(BATCH, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    if (batchToOpen != null)
                    {
                        // Unlike a duplicate job, a duplicate batch does not stop parsing. The
                        // first batch name is kept and the remaining arguments are still read.
                        boolCheckJobName = false;
                        EclipseMessageBox.ShowMessage(Properties.Resources.MainForm_Duplicate_Warning + " " + BATCH.Replace("=", ""));
                    }
                    else
                    {
                        string batchNameArgRight = argument.Remove(0, BATCH.Length);
                        batchToOpen = batchNameArgRight.Trim();
                    }
                }
                else if (CommandLineArgs.GetDisableExportConfirmationByArgument(new string[] { argument }) != EnumDisableExportConfirmation.Disable
                    && CommandLineArgs.GetDisableExportConfirmationByArgument(new string[] { argument }) != EnumDisableExportConfirmation.Enable)
                {
                    // verify if the EclipseUI run in Capture mode
                    // if the launched role is Validator / ImageCloser in Verifier mode(Reporter mode), open a message dialog
                    if (AppRole.GetRoleTypeByArgument(new string[] { argument }) != RoleType.Validator
                        && AppRole.GetRoleTypeByArgument(new string[] { argument }) != RoleType.ImageCloser)
                    {
                        // The launched role is Capture it's could be launch in capture mode only 
                        if ((AppMode)Storage.AppMode == AppMode.Cap)
                        {
                            // Reached by any argument that matches none of the prefixes above and
                            // is not an export-confirmation switch, meaning the parser returns
                            // neither Disable nor Enable for it. In Cap mode such an argument
                            // cancels the command-line job, but no message is shown when it parses
                            // as the Administrator role.
                            boolCheckJobName = false;
                            RoleType roleType = AppRole.GetRoleTypeByArgument(new string[] { argument });
                            if (roleType != RoleType.Administrator)
                            {
                                EclipseMessageBox.ShowMessage(
                                    string.Format(Properties.Resources.MainForm_Command_InWrongMode,
                                                  AppRole.GetRoleName(roleType)));
                            }
                        }
                    }
                    else
                    {
                        //an MsgBox error that indicate that this role is not allowed in the command line                       
                        boolCheckJobName = false;
                        // A Validator or ImageCloser role argument is rejected in every mode and
                        // cancels the command-line job, but parsing goes on.
                        EclipseMessageBox.ShowMessage(Properties.Resources.MainForm_Invalid_Command + " " + argument);
                    }
                }
            }

            // Invalid job name
            if (string.IsNullOrEmpty(jobToOpen) || (!boolCheckJobName))
            {
                //Open job from command line is not valid
                //It won't open if there is job name with a space after the equals sine (for example, "Job = abc.job")
                if (jobToOpen == String.Empty)
                {
                    //an MsgBox error that indicate that the job name is invalid
                    EclipseMessageBox.ShowMessage(Properties.Resources.MainForm_Invalid_JobName);
                }

                //Check if here are jobs to manage, if not open dialog box to create new job
                if (JobsManager.JobsList.Count == 0)
                {
                    // With no jobs at all the user is sent to create one. The method returns here,
                    // so no job is open and the scanner reservation at the end is not reached.
                    RibbonBarManager.NewJobDialog();
                    return;
                }
                // Open the last job used by Eclipse (as configured in General Settings) 
                if (AppSettingsManager.GetInstance().OpenLastUsedJob && JobsManager.JobExists(AppSettingsManager.GetInstance().LastJobUsed))
                {
                    // Taken only when the settings ask for the last used job and that job still
                    // exists. The create-batch flag is applied to it only if every argument was
                    // valid.
                    try
                    {
                        JobsManager.OpenJob(AppSettingsManager.GetInstance().LastJobUsed);
                        if (hasMoreThanOneParameter && (JobsManager.CurrentJob != null) && boolCheckJobName)
                        {
                            // Writes the parsed flag into the open job's profile, and
                            // ChangeJobSettings is called right after the write.
                            JobsManager.CurrentJob.Profile.IsCreateBatchAfterExport = boolProfileIsCreateBatch;
                            JobsManager.ChangeJobSettings();
                        }
                    }
                    catch (CommonException.EclipseException e)
                    {
                        // A failure to open is only reported. The method goes on to the scanner
                        // reservation with whatever job, if any, is current.
                        EclipseMessageBox.ShowMessage(e.Message);
                    }
                }
                else
                {
                    // Otherwise the user picks a job in the open dialog. Returning here skips the
                    // scanner reservation below.
                    RibbonBarManager.OpenJobDialog();
                    return;
                }
            }
            else
            {
                //Open job from command line is valid
                try
                {
                    // Opens the matched job with the command-line batch name, which is null when
                    // no batch argument was given.
                    JobsManager.OpenJob(jobToOpen, batchToOpen, true);
                    if (hasMoreThanOneParameter && JobsManager.CurrentJob != null && boolCheckJobName)
                    {
                        JobsManager.CurrentJob.Profile.IsCreateBatchAfterExport = boolProfileIsCreateBatch;
                        JobsManager.ChangeJobSettings();
                    }
                }
                catch (CommonException.EclipseException e)
                {
                    EclipseMessageBox.ShowMessage(e.Message);
                }
            }

            // The start reserves the preferred scanner for the job it opened, as a new job's
            // settings reserve it, so Scan Settings' driver dialog opens without a scan first.
            // Loading the job's own scan settings again for the reservation changes nothing of
            // the job, so its scan settings keep the changed flag the opening left.
            bool isJobSettingsChanged = JobsManager.CurrentJob != null && JobsManager.CurrentJob.Settings.IsChanged;
            EclipseScanManager.ReserveScanner(AppSettingsManager.PreferenceScannerName);
            if (JobsManager.CurrentJob != null)
            {
                JobsManager.CurrentJob.Settings.IsChanged = isJobSettingsChanged;
            }
        }

        /// <summary>
        /// Update the user UI, appearance of read only edit item
        /// </summary>
        /// <param name="item"></param>
        private void UpdateUI_ReadOnlyBarEditItemAppearance(DevExpress.XtraBars.BarItem item)
        {
            // Only read-only BarEditItems are restyled; other items and editable edit items are
            // left as they are.
            if (item is DevExpress.XtraBars.BarEditItem)
            {
                DevExpress.XtraBars.BarEditItem editItem = item as DevExpress.XtraBars.BarEditItem;
                if (editItem.Edit.ReadOnly)
                {
                    // Both colors come from the current skin: the ribbon's editor background and
                    // the common disabled text color.
                    Skin skinOfRibbon = RibbonSkins.GetSkin(LookAndFeel);
                    Skin skinOfCommon = CommonSkins.GetSkin(LookAndFeel);

                    // AppearanceDisabled is changed in place and then copied into the normal,
                    // focused and read-only appearances, so the editor keeps one look in every
                    // state.
                    DevExpress.Utils.AppearanceObject appearance = editItem.Edit.AppearanceDisabled;
                    appearance.BackColor = skinOfRibbon.Colors[DevExpress.Skins.RibbonSkins.OptColorEditorBackground];
                    appearance.ForeColor = skinOfCommon.Colors[DevExpress.Skins.CommonColors.DisabledText];

                    // Setting the Use flags makes these values apply in place of the skin defaults
                    // in every appearance they are copied into.
                    appearance.Options.UseFont = appearance.Options.UseForeColor = appearance.Options.UseBorderColor = appearance.Options.UseBackColor =
                        true;

                    editItem.Edit.Appearance.Assign(appearance);
                    editItem.Edit.AppearanceFocused.Assign(appearance);
                    editItem.Edit.AppearanceReadOnly.Assign(appearance);
                }
            }
        }

        /// <summary>
        /// Save all the recent user interface settings
        /// </summary>
        private void SaveAppSettings()
        {
            // A window whose start failed never restored the saved settings (it never became the
            // main window): they stay as the user saved them.
            if (Instance != this)
            {
                return;
            }

            // Job-related state is stored first. SaveSettings runs last, so every value set here
            // is in place when the settings file is written.
            SaveJobSettings();

            AppSettingsManager.WindowState = this.WindowState;

            // Under Windows high contrast the theme name is not stored, so the theme saved earlier
            // stays in the settings.
            if (!SystemInformation.HighContrast)
            {
                AppSettingsManager.ThemeName = ThemesManager.CurrentTheme.Name;
            }
            // Stores the quick access toolbar's added items as one string built from ribbon item
            // IDs, and stores the recent jobs list by item names.
            AppSettingsManager.AdditionalQATButtons = MakeAdditionalQATRibbonItemIDString();
            AppSettingsManager.RecentJobsChecked = Galtarix.Eclipse.GeneralUI.RecentJobsManager.GetItemsNames();
            // Save the settings configuration file
            AppSettingsManager.SaveSettings();
        }

        /// <summary>
        /// Save all the recent settings related to the opened job
        /// </summary>
        private void SaveJobSettings()
        {
            // Without an open job nothing is stored. Otherwise the key-from-image dock panel's
            // current width becomes the indexing panel width of the Indexing working mode's Normal
            // state.
            if (JobsManager != null && JobsManager.CurrentJob != null)
            {
                m_ViewersManager.WorkingModesList[EclipseWorkingMode.Indexing][EclipseWorkingModeStateID.Normal].IndexingPanelState.Width = dockPanelKeyFromImage.Width;
            }
        }

        /// <summary>
        /// Reset all the MainForm fields and properites
        /// </summary>
        private void ResetFieldsAndProperties()
        {
            // Reset public fields
            ApplicationStatus = InitStatus.Maximized;
            // Together with the line above, this returns the public fields to their start values:
            // maximized status, no close after scan, no saving of form settings, fresh
            // look-and-feel properties and no selected tab.
            CloseApplicationAfterScan = false;
            SaveMainFormSettings = false;
            LookAndFeelProperties = new LookAndFeelProperties();
            SelectedRibbonTabID = EclipseRibbonTabID.Undefined;
        }

        /// <summary>
        /// Initialize_OneItemConstraintRibbonItems
        /// </summary>
        public void Initialize_OneItemConstraintRibbonItems()
        {
            // Each entry maps a key item to its follower. SetVisible, SetEnable,
            // SetSupertipContents and SetSuperTipTail copy the key's state onto the follower, and
            // a call aimed at a follower takes the key's state. Grp_Export is both the follower of
            // ExportGetImage and the key of Grp_ExportCollapsed, so a change to ExportGetImage
            // reaches both.
            OneItemConstraintList[EclipseRibbonItemID.OpenFileGetImage] = EclipseRibbonItemID.Grp_Open;
            OneItemConstraintList[EclipseRibbonItemID.ScanGetImage] = EclipseRibbonItemID.Grp_Scan;
            OneItemConstraintList[EclipseRibbonItemID.ImportGetImage] = EclipseRibbonItemID.Grp_Import;
            OneItemConstraintList[EclipseRibbonItemID.ClipboardImportGetImage] = EclipseRibbonItemID.Grp_clipboardImport;
            OneItemConstraintList[EclipseRibbonItemID.OpenFileInBatch] = EclipseRibbonItemID.Grp_OpenInBatch;
            OneItemConstraintList[EclipseRibbonItemID.ScanInBatch] = EclipseRibbonItemID.Grp_ScanInBatch;
            OneItemConstraintList[EclipseRibbonItemID.ImportInBatch] = EclipseRibbonItemID.Grp_ImportInBatch;
            OneItemConstraintList[EclipseRibbonItemID.ClipboardImportInBatch] = EclipseRibbonItemID.Grp_clipboardimportInBatch;
            OneItemConstraintList[EclipseRibbonItemID.OpenFileInDocuemnt] = EclipseRibbonItemID.Grp_OpenInDocument;
            OneItemConstraintList[EclipseRibbonItemID.ScanInDocument] = EclipseRibbonItemID.Grp_ScanInDocument;
            OneItemConstraintList[EclipseRibbonItemID.BtnQAScanSettingsCollapsed] = EclipseRibbonItemID.HomeWorkbasketSettings;
            OneItemConstraintList[EclipseRibbonItemID.ExportGetImage] = EclipseRibbonItemID.Grp_Export;
            OneItemConstraintList[EclipseRibbonItemID.Grp_Export] = EclipseRibbonItemID.Grp_ExportCollapsed;
            OneItemConstraintList[EclipseRibbonItemID.GettingStartedHelp] = EclipseRibbonItemID.Grp_GettingStartedHelp;

            //Synchronize all the Commands at startup
            foreach (KeyValuePair<EclipseRibbonItemID, EclipseRibbonItemID> kv in OneItemConstraintList)
            {
                // Gives each follower its key's current enabled state. SetEnable on a follower
                // ignores the passed value and reads IsEnable of its key, so the result is the
                // same either way.
                SetEnable(kv.Value, IsEnable(kv.Key));
            }
        }

        private void Update_SideBarDockPanel()
        {
            // A collapsed batches list puts the side bar into auto-hide; otherwise the side bar is
            // shown docked.
            dockPanelSideBar.Visibility = m_appSettingsManager.BatchesListState.Collapsed ? DockVisibility.AutoHide : DockVisibility.Visible;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Related to IRibbonForm.GetOperationProgressTimer
        /// </summary>
        /// <returns></returns>
        public System.Windows.Forms.Timer GetOperationProgressTimer()
        {
            return timerOperationProgress;
        }

        /// <summary>
        /// Related to IRibbonForm.GetMainForm
        /// </summary>
        /// <returns></returns>
        public System.Windows.Forms.Form GetMainForm()
        {
            return this;
        }

        /// <summary>
        /// Related to IRibbonForm.GetRibbonTab
        /// </summary>
        /// <param name="ribbonPageID"></param>
        /// <returns></returns>
        public DevExpress.XtraBars.Ribbon.RibbonPage GetRibbonTab(EclipseRibbonTabID ribbonPageID)
        {
            // Undefined and any other unmapped ID give null. SetSelectedRibbonTab checks IsVisible
            // before selecting a tab.
            switch (ribbonPageID)
            {
                case EclipseRibbonTabID.Home:
                    return tabHome;
                case EclipseRibbonTabID.ScanSettings:
                    return tabScanSettings;
                case EclipseRibbonTabID.Rescan:
                    return tabRescan;
                case EclipseRibbonTabID.Document:
                    return tabDocument;
                case EclipseRibbonTabID.VrsCorrections:
                    return tabVrsCorrections;
                case EclipseRibbonTabID.JobSetup:
                    return tabJobSetup;
                case EclipseRibbonTabID.BarCodes:
                    return tabBarCodes;
                case EclipseRibbonTabID.IndexSetup:
                    return tabIndexSetup;
                case EclipseRibbonTabID.Help:
                    return tabHelp;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Related to IRibbonForm.GetSelectedRibbonTab
        /// </summary>
        /// <returns></returns>
        public EclipseRibbonTabID GetSelectedRibbonTab()
        {
            return SelectedRibbonTabID;
        }

        /// <summary>
        /// Related to IRibbonForm.IsRibbonMinimized
        /// </summary>
        /// <returns></returns>
        public bool IsRibbonMinimized()
        {
            return ribbonControlMain.Minimized;
        }

        /// <summary>
        /// Related to IRibbonForm.SetSelectedRibbonTab
        /// </summary>
        /// <param name="ribbonPageID"></param>
        /// <returns></returns>
        public void SetSelectedRibbonTab(EclipseRibbonTabID ribbonPageID)
        {
            // From another thread the call is queued with BeginInvoke and returns before the tab
            // changes. On the UI thread a tab is selected only if it is visible, so hidden tabs
            // are ignored.
            if (InvokeRequired)
            {
                SetSetSelectedRibbonTabCallback d = new SetSetSelectedRibbonTabCallback(SetSelectedRibbonTab);
                this.BeginInvoke(d, new object[] { ribbonPageID });
            }
            else
            {
                if (IsVisible(ribbonPageID))
                {
                    ribbonControlMain.SelectedPage = GetRibbonTab(ribbonPageID);
                }
            }
        }

        /// <summary>
        /// Force the tab pages to refresh, fixing all the graphic/control inconsistencies.
        /// </summary>
        /// <param name="ribbonTabID"></param>
        public void ForceTabRefresh(EclipseRibbonTabID ribbonTabID)
        {
            // The flag is true only while the selection changes below run, so code that reads
            // _isForceRefreshTab during them can tell them apart from ordinary selection changes.
            _isForceRefreshTab = true;
            // A temporary empty page is added and selected so that the target page is selected
            // again from another page. The temporary page is then removed, leaving the ribbon on
            // the target with no extra page.
            DevExpress.XtraBars.Ribbon.RibbonPage currentSelectedPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            ribbonControlMain.Pages.Add(currentSelectedPage);
            ribbonControlMain.SelectedPage = currentSelectedPage;
            ribbonControlMain.SelectedPage = GetRibbonTab(ribbonTabID);
            ribbonControlMain.Pages.Remove(currentSelectedPage);

            _isForceRefreshTab = false;
        }

        /// <summary>
        /// Related to IRibbonForm.GetDockPanel
        /// </summary>
        /// <param name="panelID"></param>
        /// <returns></returns>
        public DevExpress.XtraBars.Docking.DockPanel GetDockPanel(EclipseDockPanelID panelID)
        {
            // Unmapped panel IDs give null.
            switch (panelID)
            {
                case EclipseDockPanelID.SideBar:
                    return dockPanelSideBar;
                case EclipseDockPanelID.KeyFromImage:
                    return dockPanelKeyFromImage;
                case EclipseDockPanelID.LookAndFeel:
                    return dockPanelLookAndFeel;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Related to IRibbonForm.GetRibbonControl
        /// </summary>
        /// <returns></returns>
        public DevExpress.XtraBars.Ribbon.RibbonControl GetRibbonControl()
        {
            return this.ribbonControlMain;
        }

        /// <summary>
        /// Related to IRibbonForm.SetVisible
        /// </summary>
        /// <param name="ribbonItemID"></param>
        /// <param name="bVisible"></param>
        public void SetVisible(EclipseRibbonItemID ribbonItemID, bool bVisible)
        {
            // From another thread the change is queued with BeginInvoke and applied later on the
            // UI thread.
            if (InvokeRequired)
            {
                SetVisibleCallback d = new SetVisibleCallback(SetVisible);
                this.BeginInvoke(d, new object[] { ribbonItemID, bVisible });
            }
            else
            {

                BarItem item = GetRibbonItem(ribbonItemID);
                if (item != null)
                {
                    // A follower ignores bVisible and takes its key's current visibility, so
                    // calling it directly cannot make it differ from its key.
                    if (OneItemConstraintList.ContainsValue(ribbonItemID))
                    {
                        EclipseRibbonItemID parentItemID =
                            OneItemConstraintList.Keys[OneItemConstraintList.IndexOfValue(ribbonItemID)];
                        bVisible = IsVisible(parentItemID);
                    }
                    // Insure visible by ribbon item and by configuration
                    bVisible = bVisible && m_appSettingsManager.GetRibbonItemVisible(ribbonItemID);
                    SetVisible(item, bVisible);
                    item.Refresh();
                    // A key passes its result on to its follower. For example,
                    // SetVisible(ScanGetImage, true) shows ScanGetImage if the configuration
                    // allows it, then calls SetVisible(Grp_Scan, true). Grp_Scan reads
                    // IsVisible(ScanGetImage), which is now true, and applies its own
                    // configuration check.
                    if (OneItemConstraintList.ContainsKey(ribbonItemID))
                    {
                        SetVisible(OneItemConstraintList[ribbonItemID], bVisible);
                    }
                }
            }
        }

        /// <summary>
        /// Related to IRibbonForm.IsVisible
        /// </summary>
        /// <param name="ribbonToolID"></param>
        /// <returns></returns>
        public bool IsVisible(EclipseRibbonItemID ribbonToolID)
        {
            // Delegates to the BarItem overload, passing whatever GetRibbonItem returns for the
            // ID.
            DevExpress.XtraBars.BarItem barItem = this.GetRibbonItem(ribbonToolID);
            bool isVisibe = this.IsVisible(barItem);
            return isVisibe;
        }

        /// <summary>
        /// Related to IRibbonForm.SetVisible
        /// </summary>
        /// <param name="ribbonItemID"></param>
        /// <param name="bVisible"></param>
        /// <param name="fromCollection"></param>
        private void SetVisible(EclipseRibbonItemID ribbonItemID, bool bVisible, BarItemLinkCollection fromCollection)
        {
        }

        /// <summary>
        /// Set the visibility of a tool strip command
        /// </summary>
        /// <param name="ribbonToolID"></param>
        /// <param name="bVisible"></param>
        private void SetToolStripItemVisible(EclipseRibbonItemID ribbonToolID, bool bVisible)
        {
            // Insure visible by ribbon item and by configuration
            bool visible = bVisible && m_appSettingsManager.GetRibbonItemVisible(ribbonToolID);
            // Acts on a command of the express scan profile toolbar, not on a ribbon item. The
            // configured visibility can only hide the command, never show it.
            expressScanProfileToolbar.SetCommandVisible(ribbonToolID, visible);
        }

        /// <summary>
        /// Related to IRibbonForm.SetVisible
        /// </summary>
        /// <param name="ribbonTabID"></param>
        /// <param name="bVisible"></param>
        public void SetVisible(EclipseRibbonTabID ribbonTabID, bool bVisible)
        {
            // The configured page visibility can only hide a tab: the result is true only when
            // both the caller and the settings allow it.
            DevExpress.XtraBars.Ribbon.RibbonPage page = GetRibbonTab(ribbonTabID);
            // Insure visible by ribbon item and by configuration
            bool visible = bVisible && m_appSettingsManager.GetRibbonPageVisible(ribbonTabID);
            SetVisible(page, visible);
        }

        /// <summary>
        /// Related to IRibbonForm.IsVisible
        /// </summary>
        /// <param name="ribbonTabID"></param>
        /// <returns></returns>
        public bool IsVisible(EclipseRibbonTabID ribbonTabID)
        {
            DevExpress.XtraBars.Ribbon.RibbonPage page = GetRibbonTab(ribbonTabID);
            return IsVisible(page);
        }

        /// <summary>
        /// Related to IRibbonForm.SetVisible
        /// </summary>
        /// <param name="ribbonTabGroupID"></param>
        /// <param name="bVisible"></param>
        public void SetVisible(EclipseRibbonTabGroupID ribbonTabGroupID, bool bVisible)
        {
            DevExpress.XtraBars.Ribbon.RibbonPageGroup group = GetRibbonTabGroup(ribbonTabGroupID);
            // Insure visible by ribbon item and by configuration
            bool visible = bVisible && m_appSettingsManager.GetRibbonPageGroupVisible(ribbonTabGroupID);
            // As with tabs, the group is shown only when both the caller and the configured group
            // visibility allow it.
            SetVisible(group, visible);
        }

        /// <summary>
        /// Related to IRibbonForm.IsVisible
        /// </summary>
        /// <param name="ribbonTabGroupID"></param>
        /// <returns></returns>
        public bool IsVisible(EclipseRibbonTabGroupID ribbonTabGroupID)
        {
            DevExpress.XtraBars.Ribbon.RibbonPageGroup group = GetRibbonTabGroup(ribbonTabGroupID);
            return IsVisible(group);
        }

        /// <summary>
        /// Related to IRibbonForm.SetEnable
        /// </summary>
        /// <param name="ribbonItemID"></param>
        /// <param name="bEnable"></param>
        public void SetEnable(EclipseRibbonItemID ribbonItemID, bool bEnable)
        {
            // From another thread the change is queued with BeginInvoke and applied later on the
            // UI thread.
            if (InvokeRequired)
            {
                SetEnableCallBack d = new SetEnableCallBack(SetEnable);
                this.BeginInvoke(d, new object[] { ribbonItemID, bEnable });
            }
            else
            {
                BarItem item = GetRibbonItem(ribbonItemID);
                if (item != null)
                {
                    // As with SetVisible, a follower discards bEnable and takes its key's enabled
                    // state.
                    if (OneItemConstraintList.ContainsValue(ribbonItemID))
                    {
                        EclipseRibbonItemID parentItemID =
                            OneItemConstraintList.Keys[OneItemConstraintList.IndexOfValue(ribbonItemID)];
                        bEnable = IsEnable(parentItemID);
                    }
                    SetEnable(item, bEnable);
                    item.Refresh();
                    // Workbasket settings are disabled outside capture mode
                    if (ribbonItemID == EclipseRibbonItemID.OpenWorkbasketSettings && (AppMode)Storage.AppMode != AppMode.Cap)
                    {
                        // OpenWorkbasketSettings is switched off again after the normal update
                        // whenever the application is not in Cap mode, whatever bEnable was.
                        SetEnable(item, false);
                    }
                    if (OneItemConstraintList.ContainsKey(ribbonItemID))
                    {
                        // Propagation passes bEnable, but the follower rereads its key with
                        // IsEnable, so it receives the key's actual state.
                        SetEnable(OneItemConstraintList[ribbonItemID], bEnable);
                    }
                    if (ribbonItemID == EclipseRibbonItemID.Mru_JobsList)
                    {
                        // The recent jobs list control is enabled and disabled together with its
                        // ribbon item.
                        mruJobsList.Enabled = bEnable;
                    }
                    else if (ribbonItemID == EclipseRibbonItemID.BtnQAScanSettingsCollapsed)
                    {
                        // HomeWorkbasketSettings is this item's follower, so SetVisible replaces
                        // the passed bEnable with this item's own visibility. The visibility it
                        // ends with is BtnQAScanSettingsCollapsed's visibility combined with the
                        // configuration.
                        SetVisible(EclipseRibbonItemID.HomeWorkbasketSettings, bEnable);
                    }
                }
            }
        }

        /// <summary>
        /// Related to IRibbonForm.IsEnable
        /// </summary>
        /// <param name="ribbonItemID"></param>
        /// <returns></returns>
        public bool IsEnable(EclipseRibbonItemID ribbonItemID)
        {
            bool bResult;
            DevExpress.XtraBars.BarItem barItem = this.GetRibbonItem(ribbonItemID);
            bResult = this.IsEnable(barItem);
            return bResult;
        }

        /// <summary>
        /// Related to IRibbonForm.SetText
        /// </summary>
        /// <param name="ribbonItemID"></param>
        /// <param name="strText"></param>
        public void SetText(EclipseRibbonItemID ribbonItemID, string strText)
        {
            // Text is trimmed before the comparison, so a call whose trimmed text already matches
            // does nothing. Null stays null.
            if (strText != null)
            {
                strText = strText.Trim();
            }
            // This comparison runs on the calling thread, before any marshaling to the UI thread.
            if (GetText(ribbonItemID) == strText)
            {
                return;
            }
            if (InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetText);
                // Create new string to avoid multithreading exceptions!
                this.BeginInvoke(d, new object[] { ribbonItemID, strText == null ? null : string.Copy(strText) });
            }
            else
            {
                DevExpress.XtraBars.BarItem barItem = this.GetRibbonItem(ribbonItemID);
                SetText(barItem, strText);
            }
        }

        /// <summary>
        /// Related to IRibbonForm.GetText
        /// </summary>
        /// <param name="ribbonToolID"></param>
        /// <returns></returns>
        public string GetText(EclipseRibbonItemID ribbonToolID)
        {
            DevExpress.XtraBars.BarItem barItem = this.GetRibbonItem(ribbonToolID);
            return this.GetText(barItem);
        }

        /// <summary>
        /// Related to IRibbonForm.SetFocus
        /// </summary>
        /// <param name="ribbonItemID"></param>
        public void SetFocus(EclipseRibbonItemID ribbonItemID)
        {
            if (InvokeRequired)
            {
                SetFocusCallback d = new SetFocusCallback(SetFocus);
                this.BeginInvoke(d, new object[] { ribbonItemID });
            }
            else
            {
                BarItem item = GetRibbonItem(ribbonItemID);
                // Only the item's first link receives focus. An ID with no item, or an item with
                // no links, is ignored.
                if (item != null && item.Links.Count > 0)
                {
                    item.Links[0].Focus();
                }
            }
        }

        /// <summary>
        /// Related to IRibbonForm.SetCheck
        /// </summary>
        /// <param name="ribbonToolID"></param>
        /// <param name="bCheck"></param>
        public void SetCheck(EclipseRibbonItemID ribbonToolID, bool bCheck)
        {
            if (InvokeRequired)
            {
                SetCheckCallback d = new SetCheckCallback(SetCheck);
                this.BeginInvoke(d, new object[] { ribbonToolID, bCheck });
            }
            else
            {
                DevExpress.XtraBars.BarItem barItem = this.GetRibbonItem(ribbonToolID);
                SetCheck(barItem, bCheck);
            }
        }

        /// <summary>
        /// Related to IRibbonForm.IsChecked
        /// </summary>
        /// <param name="ribbonToolID"></param>
        /// <returns></returns>
        public bool IsChecked(EclipseRibbonItemID ribbonToolID)
        {
            DevExpress.XtraBars.BarItem barItem = this.GetRibbonItem(ribbonToolID);
            return this.IsChecked(barItem);
        }

        /// <summary>
        /// Related to IRibbonForm.SetValue
        /// </summary>
        /// <param name="ribbonToolID"></param>
        /// <param name="oValue"></param>
        public void SetValue(EclipseRibbonItemID ribbonToolID, object oValue)
        {
            // == on object compares references, so a value equal to the current one can still go
            // through. For example, two separately boxed 5s are different references, while
            // passing the same instance that GetValue returns is skipped.
            if (GetValue(ribbonToolID) == oValue)
            {
                return;
            }
            if (InvokeRequired)
            {
                SetValueCallback d = new SetValueCallback(SetValue);
                this.BeginInvoke(d, new object[] { ribbonToolID, oValue });
            }
            else
            {
                DevExpress.XtraBars.BarItem barItem = this.GetRibbonItem(ribbonToolID);
                SetValue(barItem, oValue);
            }
        }

        /// <summary>
        /// Related to IRibbonForm.GetValue
        /// </summary>
        /// <param name="ribbonItemID"></param>
        /// <returns></returns>
        public object GetValue(EclipseRibbonItemID ribbonItemID)
        {
            DevExpress.XtraBars.BarItem barItem = this.GetRibbonItem(ribbonItemID);
            return this.GetValue(barItem);
        }

        /// <summary>
        /// Related to IRibbonForm.SetSupertipContents
        /// </summary>
        /// <param name="ribbonItemID"></param>
        /// <param name="strSupertipContents"></param>
        public void SetSupertipContents(EclipseRibbonItemID ribbonItemID, string strSupertipContents)
        {
            // strSupertipContents must not be null, because it is trimmed first.
            strSupertipContents = strSupertipContents.Trim();
            DevExpress.XtraBars.BarItem barItem = this.GetRibbonItem(ribbonItemID);
            // A follower discards the given text and takes its key's title, so its supertip stays
            // equal to its key's.
            if (OneItemConstraintList.ContainsValue(ribbonItemID))
            {
                EclipseRibbonItemID parentItemID =
                    OneItemConstraintList.Keys[OneItemConstraintList.IndexOfValue(ribbonItemID)];
                strSupertipContents = GetSupertip(parentItemID, SupertipType.SupertipTitle);
            }

            // The shortcut is added after the follower check, so a follower appends its own
            // shortcut to the key's title when the title lacks that exact text.
            strSupertipContents = AddShortcutStringIfMissing(strSupertipContents, barItem);

            EclipseToolsManager.SetSupertip(barItem, SupertipType.SupertipTitle, strSupertipContents);

            if (OneItemConstraintList.ContainsKey(ribbonItemID))
            {
                // The follower call reads this item's title, which by now includes this item's
                // shortcut.
                this.SetSupertipContents(OneItemConstraintList[ribbonItemID], strSupertipContents);
            }
        }

        private static string AddShortcutStringIfMissing(string strSupertipContents, DevExpress.XtraBars.BarItem barItem)
        {
            // Add shortcut string, if exists and missing
            if (barItem != null && barItem.ItemShortcut != null && barItem.ItemShortcut.IsExist)
            {
                string shortcutString = "(" + barItem.ItemShortcut.ToString() + ")";
                if (!strSupertipContents.Contains(shortcutString))
                {
                    strSupertipContents = strSupertipContents + " " + shortcutString;
                }
            }
            return strSupertipContents;
        }

        public string GetSupertip(DevExpress.XtraBars.BarItem barItem)
        {
            // The Text of each ToolTipItem and ToolTipTitleItem is joined in order with no
            // separator. An item without a supertip gives an empty string, and other supertip item
            // kinds add nothing.
            string supertip = string.Empty;
            if ((barItem != null) && (barItem.SuperTip != null) && (barItem.SuperTip.Items != null) && (barItem.SuperTip.Items.Count > 0))
            {
                for (int i = 0; i < barItem.SuperTip.Items.Count; i++)
                {
                    if (barItem.SuperTip.Items[i] is DevExpress.Utils.ToolTipItem)
                    {
                        supertip += (barItem.SuperTip.Items[i] as DevExpress.Utils.ToolTipItem).Text;
                    }
                    else if (barItem.SuperTip.Items[i] is DevExpress.Utils.ToolTipTitleItem)
                    {
                        supertip += (barItem.SuperTip.Items[i] as DevExpress.Utils.ToolTipTitleItem).Text;
                    }
                }
            }

            return supertip;
        }

        /// <summary>
        /// Related to IRibbonForm.GetSupertip
        /// </summary>
        /// <param name="ribbonItemID"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetSupertip(EclipseRibbonItemID ribbonItemID, SupertipType type)
        {
            // Reads one part of the supertip, the title or the tail, chosen by type, through
            // EclipseToolsManager.
            string strSupertipContents = string.Empty;
            DevExpress.XtraBars.BarItem barItem = this.GetRibbonItem(ribbonItemID);
            EclipseToolsManager.GetSupertip(barItem, type, out strSupertipContents);

            return strSupertipContents;
        }

        /// <summary>
        /// Related to IRibbonForm.SetSuperTipTail
        /// </summary>
        /// <param name="ribbonItemID"></param>
        /// <param name="strSupertipTail"></param>
        public void SetSuperTipTail(EclipseRibbonItemID ribbonItemID, string strSupertipTail)
        {
            DevExpress.XtraBars.BarItem barItem = this.GetRibbonItem(ribbonItemID);
            // Follows the same key and follower rule as SetSupertipContents, for the tail part,
            // but without trimming or adding a shortcut.
            if (OneItemConstraintList.ContainsValue(ribbonItemID))
            {
                EclipseRibbonItemID parentItemID =
                    OneItemConstraintList.Keys[OneItemConstraintList.IndexOfValue(ribbonItemID)];
                strSupertipTail = GetSupertip(parentItemID, SupertipType.SupertipTail);
            }

            EclipseToolsManager.SetSupertip(barItem, SupertipType.SupertipTail, strSupertipTail);

            if (OneItemConstraintList.ContainsKey(ribbonItemID))
            {
                this.SetSuperTipTail(OneItemConstraintList[ribbonItemID], strSupertipTail);
            }
        }

        /// <summary>
        /// Related to IRibbonForm.UpdateSuperTipContents
        /// </summary>
        /// <param name="ribbonItemID"></param>
        /// <param name="useScope"></param>
        /// <param name="useAction"></param>
        public void UpdateSuperTipContents(EclipseRibbonItemID ribbonItemID, EclipseKeysActionScope useScope, EclipseKeysAction useAction)
        {
            // Both keys of the configured shortcut pair are converted and joined with no
            // separator. A key of Keys.None adds nothing, so with no shortcut the string stays
            // empty.
            EclipseKeysPair currentKeyShortcut = ShortcutKeysManager.GetShortcut(useScope, useAction);
            string currentKeyShortcutString = (currentKeyShortcut.Keys != Keys.None) ?
                ShortcutKeysManager.ConvertKeys2String(currentKeyShortcut.Keys) : string.Empty;
            currentKeyShortcutString += (currentKeyShortcut.Keys2 != Keys.None) ?
                ShortcutKeysManager.ConvertKeys2String(currentKeyShortcut.Keys2) : string.Empty;
            DevExpress.XtraBars.BarItem barItem = this.GetRibbonItem(ribbonItemID);
            if (barItem == null)
            {
                return;
            }
            // Starts from the stored original text on every call, so repeated calls do not pile up
            // shortcuts.
            string tooltip = m_OriginalRibbonItemsSuperTips[ribbonItemID];
            if (string.Empty != currentKeyShortcutString)
            {
                // For example, an original text Save with a converted shortcut T gives Save (T).
                tooltip = tooltip + " (" + currentKeyShortcutString + ")";
            }
            // SetSupertipContents may still append the bar item's own shortcut if that exact text
            // is absent.
            SetSupertipContents(ribbonItemID, tooltip);
        }

        /// <summary>
        /// Related to IRibbonForm.UpdateSuperTipContents
        /// </summary>
        /// <param name="ribbonItemID"></param>
        /// <param name="useBarItemShortcut"></param>
        public void UpdateSuperTipContents(EclipseRibbonItemID ribbonItemID, bool useBarItemShortcut)
        {
            BarItem barItem = this.GetRibbonItem(ribbonItemID);
            if (barItem == null)
            {
                return;
            }

            string tooltip = m_OriginalRibbonItemsSuperTips[ribbonItemID];

            // When RibbonBarManager says this item uses toolkit tooltips, the toolkit title
            // replaces the stored original text.
            if (RibbonBarManager.IsUseToolkitTooltip(ribbonItemID))
            {
                string title, hint;
                RibbonBarManager.GetTooltipFromToolkit(ribbonItemID, out title, out hint);
                tooltip = title;
            }

            // This uses the same format as AddShortcutStringIfMissing, so SetSupertipContents
            // finds the text and does not add it twice. Even when useBarItemShortcut is false,
            // SetSupertipContents can still add the shortcut if ItemShortcut.IsExist.
            if (useBarItemShortcut && barItem.ItemShortcut.Key != Keys.None)
            {
                tooltip = tooltip + " (" + barItem.ItemShortcut.ToString() + ")";
            }
            SetSupertipContents(ribbonItemID, tooltip);
        }

        /// <summary>
        /// Related to IRibbonForm.GetPopupContainerControlIndexFields
        /// </summary>
        /// <returns></returns>
        public DevExpress.XtraEditors.PopupContainerControl GetPopupContainerControlIndexFields()
        {
            return this.popupContainerControlIndexSetupFields;
        }

        /// <summary>
        /// Related to IRibbonForm.SetRibbonBarTitle
        /// </summary>
        /// <param name="strTitle"></param>
        public void SetRibbonBarTitle(string strTitle)
        {
            // From another thread the title change is queued with BeginInvoke.
            if (InvokeRequired)
            {
                SetTitleCallback d = new SetTitleCallback(SetRibbonBarTitle);
                this.BeginInvoke(d, new object[] { strTitle });
            }
            else
            {
                // The form's Text is its window caption.
                this.Text = strTitle;
            }
        }
        #endregion  // public methods
    }
}
