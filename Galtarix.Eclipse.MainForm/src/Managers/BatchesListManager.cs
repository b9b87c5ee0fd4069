using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.ShortcutKey;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.VRS.UI.Common.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;

namespace Galtarix.Eclipse.GeneralUI
{
    /// <summary>
    /// The batches pane of the side bar: one row a batch (state, name, job, owner, workstation,
    /// documents, pages, status).
    /// </summary>
    public class BatchesListUI : UserControl
    {
        public readonly ListView ListView = new ListView();

        public BatchesListUI()
        {
            ListView.Dock = DockStyle.Fill;
            ListView.View = View.Details;
            ListView.FullRowSelect = true;
            ListView.MultiSelect = false;
            ListView.HideSelection = false;
            foreach (string title in new[] { "State", "Batch", "Job", "Owner", "Workstation", "Documents", "Pages", "Status" })
            {
                ListView.Columns.Add(title, 80);
            }
            Controls.Add(ListView);
        }

        /// <summary>
        /// The client station whose batches are shown; empty for this station.
        /// </summary>
        public string Client { get; set; }
    }

    /// <summary>
    /// Fills the batches pane with the batches of the current job (of all jobs when the AllJobs
    /// setting is on) and follows the jobs manager's batch changes. A double click or Enter opens
    /// the batch (with its job), Delete deletes it; the columns' widths are kept in the settings.
    /// </summary>
    public class BatchesListManager
    {
        private static BatchesListManager sm_instance;

        private BatchesListUI m_ui;
        private AppSettingsManager m_appSettingsManager;
        private JobsManager m_jobsManager;
        private ShortcutKeysManager m_shortcutKeysManager;

        public static BatchesListManager GetInstance()
        {
            if (sm_instance == null)
            {
                sm_instance = new BatchesListManager();
            }
            return sm_instance;
        }

        public void Initialize(BatchesListUI batchesListUI, AppSettingsManager appSettingsManager, JobsManager jobsManager,
            EclipseToolsManager eclipseToolsManager, EclipseScanManager eclipseScanManager, LogManager logManager,
            ReleaseManager releaseManager, ShortcutKeysManager shortcutKeysManager, EclipseViewersManager viewersManager,
            ThemesManager themesManager)
        {
            m_ui = batchesListUI;
            m_appSettingsManager = appSettingsManager;
            m_jobsManager = jobsManager;
            m_shortcutKeysManager = shortcutKeysManager;

            List<BatchesListColumnLayout> layouts = m_appSettingsManager.BatchesListState.ColumnLayouts;
            if (layouts != null && layouts.Count == m_ui.ListView.Columns.Count)
            {
                for (int i = 0; i < layouts.Count; i++)
                {
                    m_ui.ListView.Columns[i].Width = layouts[i].Width;
                }
            }
            m_ui.ListView.DoubleClick += ListView_DoubleClick;
            m_ui.ListView.KeyDown += ListView_KeyDown;

            m_jobsManager.JobsListChanged += JobsManager_BatchesChanged;
            m_jobsManager.CurrentJobChanged += JobsManager_BatchesChanged;
            m_jobsManager.CurrentBatchChanged += JobsManager_BatchesChanged;
            m_jobsManager.BatchesListChanged += JobsManager_BatchesChanged;
            m_jobsManager.BatchesRefreshed += JobsManager_BatchesChanged;
            m_jobsManager.BatchCreated += JobsManager_BatchesChanged;
            m_jobsManager.BatchDeleted += JobsManager_BatchesChanged;
            m_jobsManager.BatchRenamed += JobsManager_BatchesChanged;
            m_jobsManager.BatchStatusChanged += JobsManager_BatchesChanged;
            m_jobsManager.BatchClosed += JobsManager_BatchesChanged;
            RefreshList();
        }

        public void Exit()
        {
            if (m_jobsManager != null)
            {
                m_jobsManager.JobsListChanged -= JobsManager_BatchesChanged;
                m_jobsManager.CurrentJobChanged -= JobsManager_BatchesChanged;
                m_jobsManager.CurrentBatchChanged -= JobsManager_BatchesChanged;
                m_jobsManager.BatchesListChanged -= JobsManager_BatchesChanged;
                m_jobsManager.BatchesRefreshed -= JobsManager_BatchesChanged;
                m_jobsManager.BatchCreated -= JobsManager_BatchesChanged;
                m_jobsManager.BatchDeleted -= JobsManager_BatchesChanged;
                m_jobsManager.BatchRenamed -= JobsManager_BatchesChanged;
                m_jobsManager.BatchStatusChanged -= JobsManager_BatchesChanged;
                m_jobsManager.BatchClosed -= JobsManager_BatchesChanged;
                m_jobsManager = null;
            }
            sm_instance = null;
        }

        public bool ContainsFocus
        {
            get { return m_ui.ContainsFocus; }
        }

        public void Focus()
        {
            m_ui.ListView.Focus();
        }

        /// <summary>
        /// Keeps the columns' widths in the settings.
        /// </summary>
        public void UpdateAppSetting()
        {
            List<BatchesListColumnLayout> layouts = new List<BatchesListColumnLayout>();
            foreach (ColumnHeader column in m_ui.ListView.Columns)
            {
                layouts.Add(new BatchesListColumnLayout(column.DisplayIndex, column.Width, SortOrder.None));
            }
            m_appSettingsManager.BatchesListState.ColumnLayouts = layouts;
        }

        /// <summary>
        /// The batches shown, in the list's order.
        /// </summary>
        public List<DiskBatch> GetBatches()
        {
            if (m_appSettingsManager.AllJobs)
            {
                return m_jobsManager.BatchesList;
            }
            return m_jobsManager.CurrentJob == null ? new List<DiskBatch>() : m_jobsManager.CurrentJob.Batches.ToList();
        }

        /// <summary>
        /// The batch picked in the list, or null.
        /// </summary>
        public DiskBatch SelectedBatch
        {
            get { return m_ui.ListView.SelectedItems.Count == 0 ? null : (DiskBatch)m_ui.ListView.SelectedItems[0].Tag; }
        }

        public void RefreshList()
        {
            ListView listView = m_ui.ListView;
            string selected = SelectedBatch == null ? null : SelectedBatch.Name;
            listView.BeginUpdate();
            listView.Items.Clear();
            foreach (DiskBatch batch in GetBatches())
            {
                // The state by its name of 009's BatchState: Mono names a value of BatchHeaderState by
                // any of its names, so a batch whose export failed showed as "Exporting".
                ListViewItem item = new ListViewItem(new[] {
                    ((BatchState)batch.State).ToString(), batch.Name, batch.OfJob.Name, batch.Header.Owner, batch.Header.Workstation,
                    batch.DocumentCount.ToString(), batch.PageCount.ToString(), batch.Header.Status.Message });
                item.Tag = batch;
                // The current batch is the selected one.
                item.Selected = batch == m_jobsManager.CurrentBatch || (m_jobsManager.CurrentBatch == null && batch.Name == selected);
                listView.Items.Add(item);
            }
            listView.EndUpdate();
        }

        /// <summary>
        /// Opens the picked batch, with its job when that is not the current one.
        /// </summary>
        public void OpenSelectedBatch()
        {
            DiskBatch batch = SelectedBatch;
            if (batch == null || batch == m_jobsManager.CurrentBatch)
            {
                return;
            }
            try
            {
                if (m_jobsManager.CurrentJob == null || m_jobsManager.CurrentJob.Name != batch.OfJob.Name)
                {
                    m_jobsManager.OpenJob(batch.OfJob.Name, batch.Name, true);
                }
                else
                {
                    m_jobsManager.OpenBatch(batch.Name);
                }
            }
            catch (EclipseCommonException ex) when (ex.ErrorCode == (int)BatchExceptionEnum.Batch_BatchLocked)
            {
                // A batch left open (its program ended while it was open): the message asks
                // whether to clean it up, and Yes repairs and opens it.
                if (EclipseMessageBox.ShowException(m_ui, ex, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    m_jobsManager.RepairBatch(batch.Name);
                    m_jobsManager.OpenBatch(batch.Name);
                }
            }
        }

        /// <summary>
        /// Deletes the picked batch.
        /// </summary>
        public void DeleteSelectedBatch()
        {
            DiskBatch batch = SelectedBatch;
            if (batch != null)
            {
                m_jobsManager.DeleteBatch(batch.OfJob.Name, batch.Name);
            }
        }

        /// <summary>
        /// Renames the picked batch of the current job to the name typed.
        /// </summary>
        public void RenameSelectedBatch()
        {
            DiskBatch batch = SelectedBatch;
            if (batch == null || m_jobsManager.CurrentJob == null || m_jobsManager.CurrentJob.Name != batch.OfJob.Name)
            {
                return;
            }
            string name = Galtarix.Eclipse.MainForm.JobDialogs.AskName(m_ui, "Rename Batch", batch.Name, true);
            if (name != null)
            {
                m_jobsManager.RenameBatch(batch.Name, name);
            }
        }

        private void JobsManager_BatchesChanged(object sender, EventArgs e)
        {
            if (m_ui.InvokeRequired)
            {
                m_ui.BeginInvoke(new EventHandler(JobsManager_BatchesChanged), sender, e);
                return;
            }
            if (m_jobsManager != null)
            {
                RefreshList();
            }
        }

        private void ListView_DoubleClick(object sender, EventArgs e)
        {
            Run(OpenSelectedBatch);
        }

        private void ListView_KeyDown(object sender, KeyEventArgs e)
        {
            EclipseKeysAction action;
            if (e.KeyCode == Keys.Enter)
            {
                Run(OpenSelectedBatch);
            }
            else if (m_shortcutKeysManager.TryGetKeysAction(EclipseKeysActionScope.BatchesListViewer, out action, new EclipseKeysPair(e.KeyData, Keys.None)))
            {
                if (action == EclipseKeysAction.Delete_BatchesList)
                {
                    Run(DeleteSelectedBatch);
                }
                else if (action == EclipseKeysAction.Rename)
                {
                    Run(RenameSelectedBatch);
                }
            }
        }

        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                LogManager.GetInstance().Log(this, ex, LogLevel2.Error);
                EclipseMessageBox.ShowException(m_ui, ex);
            }
        }
    }
}
