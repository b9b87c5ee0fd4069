/*
 * Holds one shared release window that the release manager's events feed. Initialize subscribes
 * four handlers; Exit removes them, disposes the window and drops the shared instance. Each
 * handler first passes itself to Marshal. When the event came on a thread other than the main
 * window's, Marshal queues the same handler on the main window and the handler does nothing now.
 * Otherwise the handler writes a log line or moves the progress bar. ShowReleaseForm builds the
 * window lazily and builds it again once it has been disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.VRS.UI.Common.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;

namespace Galtarix.Eclipse.GeneralUI
{
    /// <summary>
    /// The release window: follows the release manager's queue (batch queued, started,
    /// documents released, stopped with its result) with a progress bar, and cancels the batch
    /// being released. It stays open beside the main window until closed: with no release
    /// running, Cancel closes it.
    /// </summary>
    public class ReleaseFormManager
    {
        private static ReleaseFormManager sm_instance;

        private ReleaseManager m_releaseManager;
        private Form m_form;
        private ListBox m_log;
        private ProgressBar m_progress;

        /// <summary>The window that owns the release window.</summary>
        public Form MainForm { get; set; }

        public static ReleaseFormManager GetInstance()
        {
            if (sm_instance == null)
            {
                // Built on first use. After Exit clears sm_instance, the next call builds a fresh
                // manager that has no subscriptions until Initialize runs.
                sm_instance = new ReleaseFormManager();
            }
            return sm_instance;
        }

        public void Initialize(AppSettingsManager appSettingsManager, JobsManager jobsManager, EclipseToolsManager eclipseToolsManager,
            LogManager logManager, ReleaseManager releaseManager)
        {
            m_releaseManager = releaseManager;
            m_releaseManager.BatchQueued += ReleaseManager_BatchQueued;
            m_releaseManager.ReleaseBatchStarted += ReleaseManager_ReleaseBatchStarted;
            m_releaseManager.DocumentReleased += ReleaseManager_DocumentReleased;
            m_releaseManager.ReleaseBatchStopped += ReleaseManager_ReleaseBatchStopped;
        }

        public void Exit()
        {
            if (m_releaseManager != null)
            {
                m_releaseManager.BatchQueued -= ReleaseManager_BatchQueued;
                m_releaseManager.ReleaseBatchStarted -= ReleaseManager_ReleaseBatchStarted;
                m_releaseManager.DocumentReleased -= ReleaseManager_DocumentReleased;
                m_releaseManager.ReleaseBatchStopped -= ReleaseManager_ReleaseBatchStopped;
                m_releaseManager = null;
            }
            if (m_form != null)
            {
                m_form.Dispose();
            }
            sm_instance = null;
        }

        public void ShowReleaseForm()
        {
            if (m_form == null || m_form.IsDisposed)
            {
                m_form = new Form { Text = "Release", Size = new Size(480, 300), ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent };
                m_log = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
                m_progress = new ProgressBar { Dock = DockStyle.Bottom };
                Button cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
                // The same button cancels the running release or, when none is running, hides the
                // window. Hiding keeps the form and its log, so showing it again shows the earlier
                // lines.
                cancel.Click += delegate
                {
                    if (m_releaseManager != null && m_releaseManager.IsRunning) m_releaseManager.Cancel();
                    else m_form.Hide();
                };
                m_form.Controls.Add(m_log);
                m_form.Controls.Add(m_progress);
                m_form.Controls.Add(cancel);
            }
            if (!m_form.Visible)
            {
                // Show with an owner keeps the modeless window above the main window. Closing it
                // from the title bar disposes it, which the IsDisposed check above catches.
                m_form.Show(MainForm);
            }
            m_form.Activate();
        }

        private void AddLine(string line, int percent)
        {
            // An event that arrives after the window was closed builds and shows a new one. A
            // hidden window is not shown again; it only keeps collecting lines.
            if (m_form == null || m_form.IsDisposed)
            {
                ShowReleaseForm();
            }
            m_log.Items.Add(line);
            // Scrolls so the newest line is visible.
            m_log.TopIndex = m_log.Items.Count - 1;
            // A negative percent, which BatchQueued passes, leaves the bar where it is.
            if (percent >= 0)
            {
                m_progress.Value = Math.Min(100, percent);
            }
        }

        /// <summary>Runs the handler on the main window's thread: the release runs on its own.</summary>
        private bool Marshal<T>(EventHandler<T> handler, object sender, T e) where T : EventArgs
        {
            // BeginInvoke queues the same handler with the same arguments on MainForm's thread.
            // There InvokeRequired is false, so the second call does the work. When MainForm is
            // null, the handler runs on whatever thread raised the event.
            if (MainForm != null && MainForm.InvokeRequired)
            {
                MainForm.BeginInvoke(handler, sender, e);
                return true;
            }
            return false;
        }

        private void ReleaseManager_BatchQueued(object sender, ReleaseManager.ReleaseEventArgs e)
        {
            if (!Marshal(ReleaseManager_BatchQueued, sender, e))
                AddLine(string.Format("{0} / {1}: queued", e.OfJob.Name, e.Batch.Name), -1);
        }

        private void ReleaseManager_ReleaseBatchStarted(object sender, ReleaseManager.ReleaseEventArgs e)
        {
            if (!Marshal(ReleaseManager_ReleaseBatchStarted, sender, e))
                AddLine(string.Format("{0} / {1}: releasing {2} documents", e.OfJob.Name, e.Batch.Name, e.TotalDocumentCount), 0);
        }

        private void ReleaseManager_DocumentReleased(object sender, ReleaseManager.ReleaseProgressEventArgs e)
        {
            // Only the bar moves, and only once the window exists. Integer division truncates: 3
            // of 8 documents gives 300 / 8 = 37. A zero total is skipped so nothing is divided by
            // zero.
            if (!Marshal(ReleaseManager_DocumentReleased, sender, e) && m_progress != null && e.TotalDocumentCount > 0)
                m_progress.Value = Math.Min(100, e.ReleasedDocumentCount * 100 / e.TotalDocumentCount);
        }

        private void ReleaseManager_ReleaseBatchStopped(object sender, ReleaseManager.ReleaseStopEventArgs e)
        {
            // A stop line reads "job / batch: result", with " - " and the exception message added
            // when there is one, and it fills the bar to 100.
            if (!Marshal(ReleaseManager_ReleaseBatchStopped, sender, e))
                AddLine(string.Format("{0} / {1}: {2}{3}", e.OfJob.Name, e.Batch.Name, e.Result,
                    e.Exception == null ? string.Empty : " - " + e.Exception.Message), 100);
        }
    }
}
