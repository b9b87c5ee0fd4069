using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;

namespace Galtarix.Eclipse.GeneralUI
{
    /// <summary>
    /// The recent jobs in the right pane of the application menu: the pinned jobs first, then the
    /// jobs last written, up to the MaximumMRUJobs setting. A click on a job raises ItemClicked
    /// with its AppMenuFileLabel (Tag = job name); the pushpin pins or unpins it.
    /// </summary>
    public class RecentJobsManager
    {
        private static RecentJobsManager sm_instance;

        private XtraScrollableControl m_list;
        private Image m_pinOff;
        private Image m_pinOn;
        private AppSettingsManager m_appSettingsManager;
        private JobsManager m_jobsManager;
        private readonly List<string> m_pinned = new List<string>();

        public event EventHandler ItemClicked;

        public void Initialize(XtraScrollableControl list, Image pinOff, Image pinOn, AppSettingsManager appSettingsManager,
            JobsManager jobsManager, EclipseToolsManager eclipseToolsManager, ThemesManager themesManager)
        {
            sm_instance = this;
            m_list = list;
            m_pinOff = pinOff;
            m_pinOn = pinOn;
            m_appSettingsManager = appSettingsManager;
            m_jobsManager = jobsManager;
            m_jobsManager.JobsListChanged += JobsManager_Changed;
            m_jobsManager.CurrentJobChanged += JobsManager_Changed;
        }

        public void Exit()
        {
            if (m_jobsManager != null)
            {
                m_jobsManager.JobsListChanged -= JobsManager_Changed;
                m_jobsManager.CurrentJobChanged -= JobsManager_Changed;
            }
            if (sm_instance == this)
            {
                sm_instance = null;
            }
        }

        /// <summary>
        /// Takes the pinned job names saved in the settings and fills the list.
        /// </summary>
        public void InitializeMostRecentItems(string[] pinnedJobNames)
        {
            m_pinned.Clear();
            m_pinned.AddRange(pinnedJobNames.Where(name => name.Length > 0));
            FillList();
        }

        /// <summary>
        /// The pinned job names as the settings keep them: "A,B".
        /// </summary>
        public static string GetItemsNames()
        {
            return sm_instance == null ? string.Empty : string.Join(",", sm_instance.m_pinned);
        }

        /// <summary>
        /// The menu closed: pins set while it was open move the jobs to the top.
        /// </summary>
        public void RaiseAppMenuClosed()
        {
            FillList();
        }

        /// <summary>
        /// The job names shown, in order.
        /// </summary>
        public List<string> GetJobNames()
        {
            List<string> names = m_pinned.Where(name => m_jobsManager.JobExists(name)).ToList();
            int max = Math.Max(m_appSettingsManager.MaximumMRUJobs, names.Count);
            foreach (DiskJob job in m_jobsManager.JobsList.OrderByDescending(job => job.LastWriteTime))
            {
                if (names.Count >= max)
                {
                    break;
                }
                if (!names.Contains(job.Name))
                {
                    names.Add(job.Name);
                }
            }
            return names;
        }

        private void JobsManager_Changed(object sender, EventArgs e)
        {
            if (m_list.InvokeRequired)
            {
                m_list.BeginInvoke(new EventHandler(JobsManager_Changed), sender, e);
                return;
            }
            FillList();
        }

        private void FillList()
        {
            m_list.SuspendLayout();
            foreach (Control control in m_list.Controls.Cast<Control>().ToList())
            {
                control.Dispose();
            }
            int top = 0;
            foreach (string name in GetJobNames())
            {
                AppMenuFileLabel label = new AppMenuFileLabel(name, m_pinned.Contains(name) ? m_pinOn : m_pinOff);
                label.SetBounds(0, top, m_list.ClientSize.Width, label.Height);
                label.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                label.Click += Label_Click;
                label.PinClick += Label_PinClick;
                m_list.Controls.Add(label);
                top += label.Height;
            }
            m_list.ResumeLayout();
        }

        private void Label_Click(object sender, EventArgs e)
        {
            if (ItemClicked != null)
            {
                ItemClicked(sender, e);
            }
        }

        private void Label_PinClick(object sender, EventArgs e)
        {
            AppMenuFileLabel label = (AppMenuFileLabel)sender;
            string name = label.Tag.ToString();
            if (!m_pinned.Remove(name))
            {
                m_pinned.Add(name);
            }
            label.SetPinImage(m_pinned.Contains(name) ? m_pinOn : m_pinOff);
        }
    }

    /// <summary>
    /// One job of the recent jobs list: its name, and the pushpin that keeps it in the list.
    /// Tag holds the job name.
    /// </summary>
    public class AppMenuFileLabel : Control
    {
        private readonly Label m_name = new Label();
        private readonly PictureBox m_pin = new PictureBox();

        public event EventHandler PinClick;

        public AppMenuFileLabel(string jobName, Image pin)
        {
            Tag = jobName;
            Height = 24;
            m_name.Text = jobName;
            m_name.AutoEllipsis = true;
            m_name.TextAlign = ContentAlignment.MiddleLeft;
            m_name.Dock = DockStyle.Fill;
            m_name.Click += delegate { OnClick(EventArgs.Empty); };
            m_pin.Dock = DockStyle.Right;
            m_pin.Width = 24;
            m_pin.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pin.Image = pin;
            m_pin.Click += delegate { if (PinClick != null) PinClick(this, EventArgs.Empty); };
            Controls.Add(m_name);
            Controls.Add(m_pin);
        }

        public void SetPinImage(Image pin)
        {
            m_pin.Image = pin;
        }
    }
}
