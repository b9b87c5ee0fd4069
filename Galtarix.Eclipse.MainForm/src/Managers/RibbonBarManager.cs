using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using Galtarix.Eclipse.BatchThumbnailViewer;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.ShortcutKey;
using Galtarix.Eclipse.GeneralUI;
using Galtarix.Eclipse.ImagesViewers;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.VRS.UI.Common.OEMBase;
using Galtarix.VRS.UI.Common.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;
using UndoRedoManager = Galtarix.Eclipse.Tools.UndoRedoManager;
using UndoRedoMenu = Galtarix.Eclipse.Tools.UndoRedoMenu;

namespace Galtarix.Eclipse.MainForm
{
    /// <summary>
    /// The command engine of the main window. It listens to the ribbon's clicks, down changes,
    /// edit value changes and tab changes, runs each command through the manager that does the
    /// work (jobs, scanning, viewers, Toolkit dialogs, release, help), and keeps the ribbon in step
    /// with the state: which commands can run in the working mode, which tabs show, what the edit
    /// items and check buttons show.
    /// </summary>
    public partial class RibbonBarManager
    {
        private static RibbonBarManager sm_instance;

        private LogManager m_logManager;
        private OEMResourceManager m_oemResourceManager;
        private EclipseToolsManager m_eclipseToolsManager;
        private AppSettingsManager m_appSettingsManager;
        private HelpManager m_helpManager;
        private ShortcutKeysManager m_shortcutKeysManager;
        private EclipseViewersManager m_viewersManager;
        private EclipseScanManager m_eclipseScanManager;
        private UndoRedoManager m_undoRedoManager;
        private JobsManager m_jobsManager;
        private ReleaseManager m_releaseManager;
        private ClipboardManager m_clipboardManager;
        private KeyFromImageManager m_keyFromImageManager;
        private AppOptionsDialogManager m_appOptionsDialogManager;
        private BatchesListManager m_batchesListManager;
        private BatchThumbnailViewerManager m_batchThumbnailViewerManager;
        private SingleImageViewerManager m_singleImageViewerManager;
        private DragDropList m_indexFieldsList;

        /// <summary>Set while the manager itself writes to the ribbon, so the writes run no command.</summary>
        private bool m_updatingUI;
        /// <summary>An update of the ribbon is queued on the window's thread.</summary>
        private bool m_updateQueued;

        /// <summary>
        /// Set by the main form while it writes an edit item's value: the change is no user's.
        /// </summary>
        public bool EditValueChangedByExpress { get; set; }

        public static RibbonBarManager GetInstance()
        {
            if (sm_instance == null)
            {
                sm_instance = new RibbonBarManager();
            }
            return sm_instance;
        }

        private IRibbonForm RibbonForm
        {
            get { return m_eclipseToolsManager.RibbonForm; }
        }

        public void Initialize(LogManager logManager, OEMResourceManager oemResourceManager, EclipseToolsManager eclipseToolsManager,
            AppSettingsManager appSettingsManager, HelpManager helpManager, ShortcutKeysManager shortcutKeysManager, ThemesManager themesManager,
            EclipseViewersManager viewersManager, EclipseScanManager eclipseScanManager, UndoRedoManager undoRedoManager,
            JobsManager jobsManager, ReleaseManager releaseManager, ClipboardManager clipboardManager, KeyFromImageManager keyFromImageManager,
            AppOptionsDialogManager appOptionsDialogManager, StatusBarManager statusBarManager, BatchesListManager batchesListManager,
            BatchThumbnailViewerManager batchThumbnailViewerManager, SingleImageViewerManager singleImageViewerManager)
        {
            m_logManager = logManager;
            m_oemResourceManager = oemResourceManager;
            m_eclipseToolsManager = eclipseToolsManager;
            m_appSettingsManager = appSettingsManager;
            m_helpManager = helpManager;
            m_shortcutKeysManager = shortcutKeysManager;
            m_viewersManager = viewersManager;
            m_eclipseScanManager = eclipseScanManager;
            m_undoRedoManager = undoRedoManager;
            m_jobsManager = jobsManager;
            m_releaseManager = releaseManager;
            m_clipboardManager = clipboardManager;
            m_keyFromImageManager = keyFromImageManager;
            m_appOptionsDialogManager = appOptionsDialogManager;
            m_batchesListManager = batchesListManager;
            m_batchThumbnailViewerManager = batchThumbnailViewerManager;
            m_singleImageViewerManager = singleImageViewerManager;

            IRibbonForm form = RibbonForm;
            form.RibbonItemClick += RibbonForm_RibbonItemClick;
            form.RibbonItemDownChanged += RibbonForm_RibbonItemDownChanged;
            form.RibbonEditItemEditValueChanged += RibbonForm_RibbonEditItemEditValueChanged;
            form.RibbonEditItemEditValueChanging += RibbonForm_RibbonEditItemEditValueChanging;
            form.SelectedRibbonTabChanged += RibbonForm_SelectedRibbonTabChanged;

            form.GetUndoRedoMenu(true).ItemsSelected += UndoMenu_ItemsSelected;
            form.GetUndoRedoMenu(false).ItemsSelected += RedoMenu_ItemsSelected;
            m_indexFieldsList = form.GetControl(EclipseControlID.EclipseControlID_IndexingUI_IndexSetupFields_DragDropList) as DragDropList;
            if (m_indexFieldsList != null)
            {
                m_indexFieldsList.SelectedIndexChanged += IndexFieldsList_SelectedIndexChanged;
                m_indexFieldsList.ItemMoved += IndexFieldsList_ItemMoved;
            }

            m_jobsManager.CurrentJobChanged += State_Changed;
            m_jobsManager.CurrentBatchChanged += State_Changed;
            m_jobsManager.CurrentDocumentChanged += State_Changed;
            m_jobsManager.CurrentPageChanged += State_Changed;
            m_jobsManager.BatchPageCountChanged += State_Changed;
            m_jobsManager.BatchDocumentCountChanged += State_Changed;
            m_jobsManager.PagesSelected += State_Changed;
            m_jobsManager.PagesUnselected += State_Changed;
            m_jobsManager.DocumentsSelected += State_Changed;
            m_jobsManager.DocumentsUnselected += State_Changed;
            m_jobsManager.JobsListChanged += State_Changed;
            m_jobsManager.JobTemplatesListChanged += State_Changed;
            m_jobsManager.NextBatchNameChanged += State_Changed;
            m_jobsManager.CurrentReleaseScriptChanged += State_Changed;
            m_jobsManager.CurrentJobSettingsChanged += State_Changed;
            m_jobsManager.IndexFieldsListChanged += State_Changed;
            m_jobsManager.CurrentIndexFieldChanged += State_Changed;
            m_jobsManager.CurrentIndexFieldSettingsChanged += State_Changed;
            m_clipboardManager.ClipboardChanged += State_Changed;
            m_eclipseScanManager.ScanStatusChanged += State_Changed;
            m_eclipseScanManager.EScanSettingsManager.ControllerChanged += State_Changed;
            m_viewersManager.WorkingModeChanged += State_Changed;
            m_viewersManager.ImageViewerChanged += ViewersManager_ImageViewerChanged;
            m_viewersManager.RibbonTabChanged += ViewersManager_RibbonTabChanged;
            m_undoRedoManager.ActionsDone += UndoRedoManager_ActionsDone;
            m_undoRedoManager.ActionsUndone += UndoRedoManager_ActionsUndone;
            m_undoRedoManager.ActionsRedone += UndoRedoManager_ActionsRedone;
            m_undoRedoManager.ActionsCleared += UndoRedoManager_ActionsCleared;
            Initialize_Indexing();
            UpdateUI();
        }

        public void Exit()
        {
            IRibbonForm form = RibbonForm;
            if (form != null)
            {
                form.RibbonItemClick -= RibbonForm_RibbonItemClick;
                form.RibbonItemDownChanged -= RibbonForm_RibbonItemDownChanged;
                form.RibbonEditItemEditValueChanged -= RibbonForm_RibbonEditItemEditValueChanged;
                form.RibbonEditItemEditValueChanging -= RibbonForm_RibbonEditItemEditValueChanging;
                form.SelectedRibbonTabChanged -= RibbonForm_SelectedRibbonTabChanged;
                form.GetUndoRedoMenu(true).ItemsSelected -= UndoMenu_ItemsSelected;
                form.GetUndoRedoMenu(false).ItemsSelected -= RedoMenu_ItemsSelected;
            }
            if (m_indexFieldsList != null)
            {
                m_indexFieldsList.SelectedIndexChanged -= IndexFieldsList_SelectedIndexChanged;
                m_indexFieldsList.ItemMoved -= IndexFieldsList_ItemMoved;
            }
            m_jobsManager.CurrentJobChanged -= State_Changed;
            m_jobsManager.CurrentBatchChanged -= State_Changed;
            m_jobsManager.CurrentDocumentChanged -= State_Changed;
            m_jobsManager.CurrentPageChanged -= State_Changed;
            m_jobsManager.BatchPageCountChanged -= State_Changed;
            m_jobsManager.BatchDocumentCountChanged -= State_Changed;
            m_jobsManager.PagesSelected -= State_Changed;
            m_jobsManager.PagesUnselected -= State_Changed;
            m_jobsManager.DocumentsSelected -= State_Changed;
            m_jobsManager.DocumentsUnselected -= State_Changed;
            m_jobsManager.JobsListChanged -= State_Changed;
            m_jobsManager.JobTemplatesListChanged -= State_Changed;
            m_jobsManager.NextBatchNameChanged -= State_Changed;
            m_jobsManager.CurrentReleaseScriptChanged -= State_Changed;
            m_jobsManager.CurrentJobSettingsChanged -= State_Changed;
            m_jobsManager.IndexFieldsListChanged -= State_Changed;
            m_jobsManager.CurrentIndexFieldChanged -= State_Changed;
            m_jobsManager.CurrentIndexFieldSettingsChanged -= State_Changed;
            m_clipboardManager.ClipboardChanged -= State_Changed;
            m_eclipseScanManager.ScanStatusChanged -= State_Changed;
            m_eclipseScanManager.EScanSettingsManager.ControllerChanged -= State_Changed;
            m_viewersManager.WorkingModeChanged -= State_Changed;
            m_viewersManager.ImageViewerChanged -= ViewersManager_ImageViewerChanged;
            m_viewersManager.RibbonTabChanged -= ViewersManager_RibbonTabChanged;
            m_undoRedoManager.ActionsDone -= UndoRedoManager_ActionsDone;
            m_undoRedoManager.ActionsUndone -= UndoRedoManager_ActionsUndone;
            m_undoRedoManager.ActionsRedone -= UndoRedoManager_ActionsRedone;
            m_undoRedoManager.ActionsCleared -= UndoRedoManager_ActionsCleared;
            Exit_Indexing();
            sm_instance = null;
        }

        #region Commands

        /// <summary>
        /// Runs a ribbon item's command, or the command a shortcut key stands for. Returns false
        /// when there is no such command or it cannot run now (the key then goes on as a key).
        /// </summary>
        public bool ExecuteCommand(EclipseCommand command)
        {
            EclipseRibbonItemID id = command.RibbonItemID;
            if (id == EclipseRibbonItemID.None && !sm_keysCommands.TryGetValue(command.KeysAction, out id))
            {
                Action keyAction = GetKeysCommand(command.KeysAction);
                if (keyAction == null || !IsJobOpen)
                {
                    return false;
                }
                Run(keyAction);
                return true;
            }
            Action action = GetCommand(id);
            if (action == null || !IsCommandEnabled(id))
            {
                return false;
            }
            Run(action);
            return true;
        }

        /// <summary>
        /// Runs a command; what goes wrong is logged and shown, the ribbon then shows the new state.
        /// </summary>
        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                m_logManager.Log(this, ex, LogLevel2.Error);
                m_eclipseToolsManager.RibbonForm.ShowException(this, ex);
            }
            UpdateUI();
        }

        private void RibbonForm_RibbonItemClick(object sender, ItemClickEventArgs e)
        {
            if (!m_updatingUI && e.Item.Tag is EclipseRibbonItemID)
            {
                ExecuteCommand(new EclipseCommand((EclipseRibbonItemID)e.Item.Tag));
            }
        }

        /// <summary>
        /// A button of a group went up because another went down: the checks follow the state.
        /// </summary>
        private void RibbonForm_RibbonItemDownChanged(object sender, ItemClickEventArgs e)
        {
            if (!m_updatingUI && e.Item.Tag is EclipseRibbonItemID && !((BarBaseButtonItem)e.Item).Down)
            {
                QueueUpdateUI();
            }
        }

        private void RibbonForm_RibbonEditItemEditValueChanged(object sender, EventArgs e)
        {
            BarEditItem item = sender as BarEditItem;
            if (m_updatingUI || EditValueChangedByExpress || item == null || !(item.Tag is EclipseRibbonItemID))
            {
                return;
            }
            EclipseRibbonItemID id = (EclipseRibbonItemID)item.Tag;
            if (IsCommandEnabled(id))
            {
                Run(() => EditValueChanged(id, item.EditValue));
            }
        }

        /// <summary>
        /// A value that would not be taken (an invalid next batch name) is refused while typed.
        /// </summary>
        private void RibbonForm_RibbonEditItemEditValueChanging(object sender, ChangingEventArgs e)
        {
            DevExpress.XtraEditors.BaseEdit edit = sender as DevExpress.XtraEditors.BaseEdit;
            object tag = edit == null ? null : edit.Properties.Tag;
            if (EditValueChangedByExpress || !(tag is EclipseRibbonItemID) || (EclipseRibbonItemID)tag != EclipseRibbonItemID.BarEditItemNextBatchName
                || m_jobsManager.CurrentJob == null)
            {
                return;
            }
            try
            {
                m_jobsManager.ValidateBatchName(m_jobsManager.CurrentJob, Convert.ToString(e.NewValue));
            }
            catch (Exception)
            {
                e.Cancel = true;
            }
        }

        private void RibbonForm_SelectedRibbonTabChanged(object sender, EventArgs e)
        {
            if (m_updatingUI)
            {
                return;
            }
            EclipseRibbonTabID tab = RibbonForm.GetSelectedRibbonTab();
            if (tab != m_viewersManager.CurrentRibbonTabID)
            {
                m_viewersManager.SetCurrentRibbonTab(tab);
            }
            CalcVrsViewMode();
            UpdateUI();
        }

        #endregion

        #region Rules

        private bool IsJobOpen
        {
            get { return m_jobsManager.CurrentJob != null; }
        }

        private bool IsScanning
        {
            get { return m_eclipseScanManager.CurrentScanMode != ScanMode.SM_UNKNOWN; }
        }

        /// <summary>
        /// Whether a command can run in the program's present state.
        /// </summary>
        public bool IsCommandEnabled(EclipseRibbonItemID id)
        {
            DiskBatch batch = m_jobsManager.CurrentBatch;
            return IsCommandEnabled(id, m_viewersManager.WorkingMode, IsJobOpen, batch != null, batch != null && batch.PageCount > 0, IsScanning)
                && (id != EclipseRibbonItemID.Paste || m_jobsManager.CanPaste())
                && (Array.IndexOf(sm_indexFieldCommands, id) < 0 || m_jobsManager.CurrentIndexField != null)
                && (!sm_indexFieldItemEnabled.ContainsKey(id) || sm_indexFieldItemEnabled[id](m_jobsManager.CurrentIndexField))
                && (id != EclipseRibbonItemID.EditValidationScript && id != EclipseRibbonItemID.DeleteValidationScript || m_jobsManager.CurrentJob.Profile.ValidationScripts.Count > 0);
        }

        /// <summary>
        /// The commands on the current index field: keying from the image starts on it too.
        /// </summary>
        private static readonly EclipseRibbonItemID[] sm_indexFieldCommands =
        {
            EclipseRibbonItemID.IndexKeyfromImage, EclipseRibbonItemID.ZonalOCRDrawZone, EclipseRibbonItemID.ZonalOCRRemoveZone,
            EclipseRibbonItemID.BarButtonItemIndexSetupDeleteIndexField, EclipseRibbonItemID.IndexSetupStickyValue,
            EclipseRibbonItemID.BarEditItemIndexSetupEntryLabel, EclipseRibbonItemID.BarEditItemIndexSetupEntryDefault,
            EclipseRibbonItemID.BarEditItemIndexFieldFormat, EclipseRibbonItemID.BarEditItemIndexSetupType,
            EclipseRibbonItemID.BarEditItemIndexSetupIndexLocatedOnPage, EclipseRibbonItemID.BarEditItemIndexSetupEntryReadOnly,
            EclipseRibbonItemID.BarCheckEditIndexFieldRequired, EclipseRibbonItemID.IndexSetupCheckEditShowInDocTitle,
            EclipseRibbonItemID.IndexSetupSpinEditMinLength, EclipseRibbonItemID.IndexSetupTypeSetup
        };

        /// <summary>
        /// The rule: what a command needs (nothing, an open job, an open batch, pages) against the
        /// working mode. With no job only the commands that need nothing run; while a scan runs
        /// only Stop and the view commands; keying from the image leaves out scanning and the
        /// scan settings; Stop runs only while a scan runs.
        /// </summary>
        public static bool IsCommandEnabled(EclipseRibbonItemID id, EclipseWorkingMode workingMode, bool hasJob, bool hasBatch, bool hasPages, bool isScanning)
        {
            CommandNeeds needs = GetCommandNeeds(id);
            if (id == EclipseRibbonItemID.StopScan)
            {
                return isScanning;
            }
            if (isScanning)
            {
                return needs == CommandNeeds.View;
            }
            if (!hasJob || workingMode == EclipseWorkingMode.NoJob)
            {
                return needs == CommandNeeds.Nothing;
            }
            if (workingMode == EclipseWorkingMode.KeyFromImage && (needs == CommandNeeds.Scan || needs == CommandNeeds.ScanSettings))
            {
                return false;
            }
            switch (needs)
            {
                case CommandNeeds.Batch:
                case CommandNeeds.Scan:
                    return hasBatch;
                case CommandNeeds.Pages:
                case CommandNeeds.View:
                    return hasPages;
                default:
                    return true;
            }
        }

        #endregion

        #region Update UI

        private void State_Changed(object sender, EventArgs e)
        {
            QueueUpdateUI();
        }

        /// <summary>
        /// The managers report changes from their threads: one update of the ribbon follows on
        /// the window's thread.
        /// </summary>
        private void QueueUpdateUI()
        {
            Form form = RibbonForm == null ? null : RibbonForm.GetMainForm();
            if (form == null || m_updateQueued || !form.IsHandleCreated)
            {
                return;
            }
            m_updateQueued = true;
            form.BeginInvoke(new MethodInvoker(delegate
            {
                m_updateQueued = false;
                if (sm_instance == this)
                {
                    UpdateUI();
                }
            }));
        }

        /// <summary>
        /// Makes the ribbon show the state: commands enabled by the rule, the tabs, the job's
        /// settings, the index setup, the scan settings and corrections.
        /// </summary>
        public void UpdateUI()
        {
            if (m_updatingUI)
            {
                return;
            }
            m_updatingUI = true;
            try
            {
                IRibbonForm form = RibbonForm;
                foreach (EclipseRibbonItemID id in CommandIDs)
                {
                    if (form.GetRibbonItem(id) != null)
                    {
                        form.SetEnable(id, IsCommandEnabled(id));
                    }
                }
                UpdateUI_TabsVisible(false);
                UpdateUI_JobSettings();
                UpdateUI_IndexSetup();
                UpdateUI_UndoRedo();
                ScanSettings_UpdateChecks();
            }
            finally
            {
                m_updatingUI = false;
            }
        }

        /// <summary>
        /// Shows the tabs that the role shows and that have something to work on: the batch tabs
        /// need an open batch, the job tabs an open job. When the selected tab goes (or on
        /// request) Home is selected.
        /// </summary>
        public void UpdateUI_TabsVisible(bool isResetSelectedTab)
        {
            IRibbonForm form = RibbonForm;
            bool hasJob = IsJobOpen;
            bool hasBatch = m_jobsManager.CurrentBatch != null;
            foreach (EclipseRibbonTabID tab in new[] { EclipseRibbonTabID.tabHome, EclipseRibbonTabID.tabScanSettings, EclipseRibbonTabID.tabRescan,
                EclipseRibbonTabID.tabDocument, EclipseRibbonTabID.tabVrsCorrections, EclipseRibbonTabID.tabJobSetup, EclipseRibbonTabID.tabBarCodes,
                EclipseRibbonTabID.tabIndexSetup, EclipseRibbonTabID.tabHelp })
            {
                if (form.GetRibbonTab(tab) == null)
                {
                    continue;
                }
                bool visible;
                switch (tab)
                {
                    case EclipseRibbonTabID.tabRescan:
                    case EclipseRibbonTabID.tabDocument:
                    case EclipseRibbonTabID.tabVrsCorrections:
                        visible = hasBatch;
                        break;
                    case EclipseRibbonTabID.tabScanSettings:
                    case EclipseRibbonTabID.tabJobSetup:
                    case EclipseRibbonTabID.tabBarCodes:
                    case EclipseRibbonTabID.tabIndexSetup:
                        visible = hasJob;
                        break;
                    default:
                        visible = true;
                        break;
                }
                // The form also hides what the role hides.
                form.SetVisible(tab, visible);
            }
            // The groups the designer hides: a field's settings while the job has a current field,
            // the imprinter's while the scanner has an imprinter, the color pages' background while the device can do it.
            form.SetVisible(EclipseRibbonTabGroupID.groupIndexSetup_DefineIndexFields, hasJob && m_jobsManager.CurrentIndexField != null);
            form.SetVisible(EclipseRibbonTabGroupID.groupJobSetup_ImprintingAndAnnotation, hasJob && ScanSettingsManager.ScannerSettingsManager.ScannerCapabilities.ImprinterAvailCap);
            bool smoothing = hasBatch && m_eclipseScanManager.ECorrectionsManager.GetController(CorrectionsSettingsID.BackgroundSmoothing).Capable;
            form.SetVisible(EclipseRibbonTabGroupID.groupVrsColorCorrections_Background, smoothing);
            form.SetVisible(EclipseRibbonTabGroupID.groupVrsColorCorrections_Reset, smoothing);
            EclipseRibbonTabID selected = form.GetSelectedRibbonTab();
            if (isResetSelectedTab || form.GetRibbonTab(selected) == null || !form.IsVisible(selected))
            {
                bool updating = m_updatingUI;
                m_updatingUI = true;
                form.SetSelectedRibbonTab(EclipseRibbonTabID.tabHome);
                m_updatingUI = updating;
                if (m_viewersManager.CurrentRibbonTabID != EclipseRibbonTabID.tabHome)
                {
                    m_viewersManager.SetCurrentRibbonTab(EclipseRibbonTabID.tabHome);
                }
            }
        }

        /// <summary>
        /// The scan settings view follows the selected tab: the scan settings tab previews the
        /// scan settings, the corrections tab the page's corrections.
        /// </summary>
        public void CalcVrsViewMode()
        {
            switch (RibbonForm.GetSelectedRibbonTab())
            {
                case EclipseRibbonTabID.tabScanSettings:
                    m_eclipseToolsManager.VrsViewMode = EclipseVrsViewMode.VrsScanSettings;
                    break;
                case EclipseRibbonTabID.tabVrsCorrections:
                    m_eclipseToolsManager.VrsViewMode = EclipseVrsViewMode.VrsCorrections;
                    break;
                default:
                    m_eclipseToolsManager.VrsViewMode = EclipseVrsViewMode.None;
                    break;
            }
        }

        /// <summary>
        /// A role without administration keeps the quick access toolbar as it is.
        /// </summary>
        public void UpdateUI_LockQATMode()
        {
            RibbonForm.SetLockQAT(m_appSettingsManager.DisableAllAdmin);
        }

        /// <summary>
        /// Publishing and deleting jobs, job templates and scan profiles in the application menu
        /// are for the roles that set jobs up; the Publish menu also needs the role's AppMenuPublish.
        /// </summary>
        public void UpdateUI_ApplicationMenuMode()
        {
            bool setup = CanSetUpJobs;
            foreach (EclipseRibbonItemID id in new[] { EclipseRibbonItemID.ApplicationMenuPublish, EclipseRibbonItemID.PublishJob,
                EclipseRibbonItemID.PublishJobAsTemplate, EclipseRibbonItemID.PublishScanProfiles, EclipseRibbonItemID.DeleteJobTemplate })
            {
                if (RibbonForm.GetRibbonItem(id) != null)
                {
                    RibbonForm.SetVisible(id, setup && (id != EclipseRibbonItemID.ApplicationMenuPublish || m_appSettingsManager.Role.AppMenuPublish));
                }
            }
        }

        private bool CanSetUpJobs
        {
            get
            {
                RoleType role = m_appSettingsManager.RoleType;
                return role == RoleType.Administrator || role == RoleType.Standalone || role == RoleType.None;
            }
        }

        /// <summary>
        /// The scan profile bar shows its combo box always, its buttons to the roles that set jobs up.
        /// </summary>
        public void UpdateUI_ScanProfileBar()
        {
            RibbonForm.UpdateUI_ShowScanProfileItems(true, CanSetUpJobs);
        }

        /// <summary>
        /// Puts the default buttons on the quick access toolbar, ahead of the user's.
        /// </summary>
        public void UpdateUI_QAT()
        {
            BarItemLinkCollection links = RibbonForm.GetRibbonControl().Toolbar.ItemLinks;
            foreach (EclipseRibbonItemID id in sm_defaultQATButtons)
            {
                BarItem item = RibbonForm.GetRibbonItem(id);
                if (item != null && !links.Cast<BarItemLink>().Any(link => link.Item == item))
                {
                    links.Add(item);
                }
            }
        }

        /// <summary>
        /// The tooltips of the buttons that have a shortcut key show the key.
        /// </summary>
        public void UpdateUI_KeyButtons()
        {
            foreach (KeyValuePair<EclipseKeysAction, EclipseRibbonItemID> pair in sm_keysCommands)
            {
                if (RibbonForm.GetRibbonItem(pair.Value) == null)
                {
                    continue;
                }
                try
                {
                    RibbonForm.UpdateSuperTipContents(pair.Value, EclipseKeysActionScope.MainForm, pair.Key);
                }
                catch (KeyNotFoundException)
                {
                    // The item has no tooltip of its own to add the key to.
                }
            }
        }

        private static readonly EclipseRibbonItemID[] sm_defaultQATButtons = { EclipseRibbonItemID.Undo, EclipseRibbonItemID.Redo };

        public static bool IsDefaultButtonInQAT(EclipseRibbonItemID ribbonItemID)
        {
            return Array.IndexOf(sm_defaultQATButtons, ribbonItemID) >= 0;
        }

        /// <summary>
        /// The ribbon item of a name the settings keep (the quick access toolbar's); None for a
        /// name that is no item.
        /// </summary>
        public static EclipseRibbonItemID GetRibbonItemIDBy(string ribbonItemID)
        {
            EclipseRibbonItemID id;
            if (string.IsNullOrEmpty(ribbonItemID) || !Enum.TryParse(ribbonItemID.Trim(), false, out id) || !Enum.IsDefined(typeof(EclipseRibbonItemID), id))
            {
                return EclipseRibbonItemID.None;
            }
            return id;
        }

        #endregion

        #region Viewers

        /// <summary>
        /// Shows the viewer the viewers manager asks for: the thumbnails (compact or not) or the
        /// single image.
        /// </summary>
        private void ViewersManager_ImageViewerChanged(object sender, EclipseImageViewerChangedEventArgs e)
        {
            Form form = RibbonForm.GetMainForm();
            if (form.InvokeRequired)
            {
                form.BeginInvoke(new EventHandler<EclipseImageViewerChangedEventArgs>(ViewersManager_ImageViewerChanged), sender, e);
                return;
            }
            if (e.ImageViewerID == EclipseImageViewerID.SingleImage)
            {
                m_batchThumbnailViewerManager.HideView();
                m_singleImageViewerManager.ShowView();
            }
            else if (e.ImageViewerID == EclipseImageViewerID.BatchThumbnail || e.ImageViewerID == EclipseImageViewerID.CompactBatchThumbnail)
            {
                m_singleImageViewerManager.HideView();
                m_batchThumbnailViewerManager.ShowPackedLayout(e.ImageViewerID == EclipseImageViewerID.CompactBatchThumbnail);
                m_batchThumbnailViewerManager.ShowView();
            }
            QueueUpdateUI();
        }

        private void ViewersManager_RibbonTabChanged(object sender, EclipseRibbonTabChangedEventArgs e)
        {
            if (RibbonForm.GetSelectedRibbonTab() != e.RibbonTabID && RibbonForm.GetRibbonTab(e.RibbonTabID) != null && RibbonForm.IsVisible(e.RibbonTabID))
            {
                bool updating = m_updatingUI;
                m_updatingUI = true;
                RibbonForm.SetSelectedRibbonTab(e.RibbonTabID);
                m_updatingUI = updating;
                CalcVrsViewMode();
            }
        }

        #endregion

        #region Undo / Redo

        private void UpdateUI_UndoRedo()
        {
            RibbonForm.SetEnable(EclipseRibbonItemID.Undo, IsJobOpen && !IsScanning && m_undoRedoManager.IsUndoable);
            RibbonForm.SetEnable(EclipseRibbonItemID.Redo, IsJobOpen && !IsScanning && m_undoRedoManager.IsRedoable);
        }

        /// <summary>
        /// Takes back the last actions. The batch's actions are taken back on the jobs manager's
        /// thread, like the actions themselves.
        /// </summary>
        private void Undo(int count)
        {
            if (m_jobsManager.CurrentBatch != null)
            {
                m_jobsManager.QueueUncountableTask(new JobsManager.UndoActionsWorkItem(m_jobsManager.CurrentBatch, m_undoRedoManager, count,
                    RibbonForm.GetUndoRedoLabel(true, count)));
            }
            else
            {
                m_undoRedoManager.Undo(count);
            }
        }

        private void Redo(int count)
        {
            if (m_jobsManager.CurrentBatch != null)
            {
                m_jobsManager.QueueUncountableTask(new JobsManager.RedoActionsWorkItem(m_jobsManager.CurrentBatch, m_undoRedoManager, count,
                    RibbonForm.GetUndoRedoLabel(false, count)));
            }
            else
            {
                m_undoRedoManager.Redo(count);
            }
        }

        private void UndoMenu_ItemsSelected(object sender, UndoRedoMenu.UndoRedoMenuActionArgs e)
        {
            Run(() => Undo(e.ItemCount));
        }

        private void RedoMenu_ItemsSelected(object sender, UndoRedoMenu.UndoRedoMenuActionArgs e)
        {
            Run(() => Redo(e.ItemCount));
        }

        /// <summary>
        /// The undo and redo lists follow the undo manager: done actions go on the undo list
        /// (the redo list empties), undone ones move to the redo list and back when redone.
        /// </summary>
        private void UndoRedoManager_ActionsDone(object sender, UndoRedoManager.ActionsEventArgs e)
        {
            OnUIThread(delegate
            {
                RibbonForm.GetUndoRedoMenu(true).Add(e.Actions);
                RibbonForm.GetUndoRedoMenu(false).Empty();
            });
        }

        private void UndoRedoManager_ActionsUndone(object sender, UndoRedoManager.ActionsEventArgs e)
        {
            OnUIThread(delegate
            {
                RibbonForm.GetUndoRedoMenu(true).Remove(e.Actions.Count);
                RibbonForm.GetUndoRedoMenu(false).Add(e.Actions);
            });
        }

        private void UndoRedoManager_ActionsRedone(object sender, UndoRedoManager.ActionsEventArgs e)
        {
            OnUIThread(delegate
            {
                RibbonForm.GetUndoRedoMenu(false).Remove(e.Actions.Count);
                RibbonForm.GetUndoRedoMenu(true).Add(e.Actions);
            });
        }

        private void UndoRedoManager_ActionsCleared(object sender, EventArgs e)
        {
            OnUIThread(delegate
            {
                RibbonForm.GetUndoRedoMenu(true).Empty();
                RibbonForm.GetUndoRedoMenu(false).Empty();
            });
        }

        private void OnUIThread(MethodInvoker action)
        {
            Form form = RibbonForm.GetMainForm();
            if (form.InvokeRequired)
            {
                form.BeginInvoke(action);
            }
            else
            {
                action();
            }
            QueueUpdateUI();
        }

        #endregion
    }
}
