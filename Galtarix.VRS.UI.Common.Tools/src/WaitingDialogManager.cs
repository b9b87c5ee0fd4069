/*
 * Drives two modal waiting dialogs on the main form's UI thread: a progress dialog with item and
 * task bars, and a marquee dialog with a caption, status text and an optional cancel button. One
 * shared instance is obtained through GetInstance, and Initialize must run first because the other
 * methods reach the main form through the stored tools manager. Each dialog is posted to show at
 * zero opacity and becomes visible only when its timer ticks, so an operation that closes it
 * sooner never shows it. Null counts in progress reports keep the values already displayed.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.Tools
{
    public class WaitingDialogManager
    {
        #region Variables
        private WaitingDialog m_WaitingDialog;

        private WaitingMarqueeDialog m_WaitingMarqueeDialog;

        /// <summary>
        /// A shared instance is created on the first call to GetInstance or CreateInstance, and
        /// both methods return that same object.
        /// </summary>
        private static WaitingDialogManager m_WaitingDialogManager;

        private EclipseToolsManager m_EclipseToolsManager;

        private LogManager m_LogManager;
        #endregion
        /// <summary>
        /// Raised when the progress dialog closes, before the manager hides the dialog and resets
        /// it.
        /// </summary>
        public event EventHandler CancellAllRequested;
        public void FireCancellAllRequested(object sender, EventArgs e)
        {
            if (CancellAllRequested != null)
            { CancellAllRequested(sender, e); }
        }

        public event EventHandler MarqueeDialogRequestCancellation;
        public void FireMarqueeDialogRequestCancellation(object sender, EventArgs e)
        {
            if (MarqueeDialogRequestCancellation != null)
            { MarqueeDialogRequestCancellation(sender, e); }
        }

        #region Methods

        #region Public
        [Obsolete("CreateInstance() method is obsoleted.")]
        public static WaitingDialogManager CreateInstance()
        {
            if (m_WaitingDialogManager == null)
            {
                m_WaitingDialogManager = new WaitingDialogManager();
            }
            return m_WaitingDialogManager;
        }

        /// <summary>
        /// The instance is created on first use, but Initialize must still be called on it before
        /// any dialog method.
        /// </summary>
        public static WaitingDialogManager GetInstance()
        {
            if (m_WaitingDialogManager == null)
            {
                m_WaitingDialogManager = new WaitingDialogManager();
            }
            return m_WaitingDialogManager;
        }


        /// <summary>
        /// Both dialogs are built once here and reused by every later show. Their timers get the
        /// same configured delay, which is how long a newly shown dialog stays at zero opacity.
        /// </summary>
        public void Initialize(EclipseToolsManager eclipseToolsManager, LogManager logManager)
        {
            m_EclipseToolsManager = eclipseToolsManager;
            m_LogManager = logManager;

            m_WaitingMarqueeDialog = new WaitingMarqueeDialog();
            m_WaitingMarqueeDialog.timerShowWaitingMarqueeDialog.Interval = AppSettingsManagerBase.OpenWaitingDialogTimer;
            m_WaitingMarqueeDialog.timerShowWaitingMarqueeDialog.Tick += new EventHandler(timerShowWaitingMarqueeDialog_Tick);
            m_WaitingMarqueeDialog.Shown += new EventHandler(m_WaitingMarqueeDialog_Shown);
            m_WaitingMarqueeDialog.RequestCancellation += new EventHandler(m_WaitingMarqueeDialog_RequestCancellation);

            m_WaitingDialog = new WaitingDialog();
            m_WaitingDialog.timerShowWaitingDialog.Interval = AppSettingsManagerBase.OpenWaitingDialogTimer;
            m_WaitingDialog.timerShowWaitingDialog.Tick += new EventHandler(timerShowWaitingDialog_Tick);
            m_WaitingDialog.Shown += new EventHandler(m_WaitingDialog_Shown);
            m_WaitingDialog.FormClosed += new FormClosedEventHandler(m_WaitingDialog_FormClosed);
        }

        /// <summary>
        /// The handler re-enters itself on the main form's thread with Invoke if needed. It then
        /// tells subscribers to cancel before Close hides the dialog and zeroes its bars and
        /// counters.
        /// </summary>
        private void m_WaitingDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_EclipseToolsManager.MainForm.GetMainForm().InvokeRequired)
            {
                m_EclipseToolsManager.MainForm.GetMainForm().Invoke(new FormClosedEventHandler(m_WaitingDialog_FormClosed), sender, e);
            }
            else
            {
                FireCancellAllRequested(sender, e);
                Close();
            }
        }

        private void m_WaitingMarqueeDialog_Shown(object sender, EventArgs e)
        {
            m_WaitingMarqueeDialog.Activate();
        }

        private void m_WaitingMarqueeDialog_RequestCancellation(object sender, EventArgs e)
        {
            FireMarqueeDialogRequestCancellation(sender, e);
        }

        private void m_WaitingDialog_Shown(object sender, EventArgs e)
        {
            m_WaitingDialog.Activate();
        }

        public void Exit()
        {
            // A new delegate with the same target and method compares equal, so -= removes the
            // handler that Initialize added.
            m_WaitingMarqueeDialog.timerShowWaitingMarqueeDialog.Tick -= new EventHandler(timerShowWaitingMarqueeDialog_Tick);
            m_WaitingDialog.timerShowWaitingDialog.Tick -= new EventHandler(timerShowWaitingDialog_Tick);
        }

        #endregion Public

        #region private
        private void timerShowWaitingDialog_Tick(object sender, EventArgs e)
        {
            if (m_EclipseToolsManager.MainForm.GetMainForm().InvokeRequired)
            {
                m_EclipseToolsManager.MainForm.GetMainForm().BeginInvoke(new EventHandler(timerShowWaitingDialog_Tick), sender, e);
            }
            else
            {
                // The timer acts once: it stops at its first tick, and a dialog that ShowDialog
                // left at zero opacity becomes fully visible. Example: with a 500 ms delay, a
                // Close after 200 ms stops the timer first, so the dialog is hidden without ever
                // being seen.
                m_WaitingDialog.timerShowWaitingDialog.Stop();
                if (m_WaitingDialog.Opacity == 0)
                {
                    m_WaitingDialog.Opacity = 1;
                }
            }
        }

        private void timerShowWaitingMarqueeDialog_Tick(object sender, EventArgs e)
        {
            if (m_EclipseToolsManager.MainForm.GetMainForm().InvokeRequired)
            {
                m_EclipseToolsManager.MainForm.GetMainForm().BeginInvoke(new EventHandler(timerShowWaitingMarqueeDialog_Tick), sender, e);
            }
            else
            {
                m_WaitingMarqueeDialog.timerShowWaitingMarqueeDialog.Stop();
                if (m_WaitingMarqueeDialog.Opacity == 0)
                {
                    m_WaitingMarqueeDialog.Opacity = 1;
                }
            }
        }

        /// <summary>
        /// Shows a dialog modally over the main form. Mono enables the forms that ShowDialog
        /// disabled again only when the dialog closes with a result, and these dialogs are hidden,
        /// so the forms are enabled again here.
        /// </summary>
        private void ShowModal(Form dialog)
        {
            // This snapshot is taken before ShowDialog disables the forms, so forms that were
            // already disabled stay disabled afterwards.
            Form[] enabled = Application.OpenForms.Cast<Form>().Where(form => form.Enabled).ToArray();
            dialog.ShowDialog(m_EclipseToolsManager.MainForm.GetMainForm());
            // This runs only once ShowDialog returns, which happens when the dialog is hidden or
            // closed.
            Array.ForEach(enabled, form => form.Enabled = true);
        }

        public delegate void ShowDialogCallback();
        public void ShowDialog()
        {
            // Invoke blocks the caller until the UI thread has run this method, but not until the
            // dialog closes, because the modal show is only posted.
            if (m_EclipseToolsManager.MainForm.GetMainForm().InvokeRequired)
            {
                m_EclipseToolsManager.MainForm.GetMainForm().Invoke(new ShowDialogCallback(ShowDialog));
            }
            else
            {
                // The caption is blanked on every call, so Open must come after ShowDialog for
                // ActionDialogName to remain as the title.
                m_WaitingDialog.Text = @" ";
                if (!m_WaitingDialog.Visible)
                {
                    m_WaitingDialog.Opacity = 0;
                    // BeginInvoke queues ShowModal on the message loop, so this method returns
                    // instead of blocking inside the modal ShowDialog. The Visible check stops a
                    // second modal show from being posted while the dialog is already visible.
                    m_EclipseToolsManager
                        .MainForm
                        .GetMainForm()
                        .BeginInvoke(
                            new EventHandler((e, h) => ShowModal(m_WaitingDialog)));
                }
                // The timer starts for both new and already visible dialogs; for a dialog already
                // at full opacity, the tick only stops the timer.
                m_WaitingDialog.timerShowWaitingDialog.Start();
            }
        }

        public delegate void CloseCallback();

        public delegate void OpenCallback(WaitingDialogInfo waitingDialogInfo);
        public void Open(WaitingDialogInfo waitingDialogInfo)
        {
            if (m_EclipseToolsManager.MainForm.GetMainForm().InvokeRequired)
            {
                m_EclipseToolsManager.MainForm.GetMainForm().Invoke(new OpenCallback(Open), waitingDialogInfo);
            }
            else
            {
                m_WaitingDialog.Text = waitingDialogInfo.ActionDialogName;
                // The processed counters restart at zero items and at task number one, because the
                // task progress below treats the processed-task count as the 1-based number of the
                // current task.
                m_WaitingDialog.ItemProcessedOfCurrentTaskLabel.Text = "0";
                m_WaitingDialog.TaskProcessedLabel.Text = "1";
                m_WaitingDialog.ItemTotalOfCurrentTaskLabel.Text = waitingDialogInfo.TotalItemsOfCurrentTask.ToString();
                m_WaitingDialog.TaskTotalLabel.Text = waitingDialogInfo.TotalTasks.ToString();


                // TotalItems must be non-null here, because Value throws on a null.
                m_ItemsTotal = waitingDialogInfo.TotalItems.Value;

            }

        }

        public delegate void UpdateUI_ActionInProgressCallback(WaitingDialogInfo waitingDialogInfo);

        /// <summary>
        /// These values persist between reports. Other fallbacks are read back from label texts, so
        /// Open should run first to make those labels hold integers for Convert.ToInt32.
        /// </summary>
        private int m_ItemsTotal;
        private int m_TotalItemsProcessedOfCurrentTask;
        public void UpdateUI_ActionInProgress(WaitingDialogInfo waitingDialogInfo)
        {
            // The call marshals through the progress dialog itself rather than the main form, and
            // Invoke waits until the update has been applied.
            if (m_WaitingDialog.InvokeRequired)
            {
                m_WaitingDialog.Invoke(new UpdateUI_ActionInProgressCallback(UpdateUI_ActionInProgress), waitingDialogInfo);
            }
            else
            {
                // A null in the report means "unchanged". Items processed and total items fall
                // back to stored fields; the task counts and the items of the current task fall
                // back to the label texts.
                m_TotalItemsProcessedOfCurrentTask = waitingDialogInfo.TotalItemsProcessedOfCurrentTask ?? m_TotalItemsProcessedOfCurrentTask;
                var numItemsProcessed = m_TotalItemsProcessedOfCurrentTask;
                var totalItems = waitingDialogInfo.TotalItems ?? m_ItemsTotal;
                var totalTasksProcessed = waitingDialogInfo.TotalTasksProcessed ?? Convert.ToInt32(m_WaitingDialog.TaskProcessedLabel.Text);
                var totalTasks = waitingDialogInfo.TotalTasks ?? Convert.ToInt32(m_WaitingDialog.TaskTotalLabel.Text);
                var totalItemsOfCurrentTask = waitingDialogInfo.TotalItemsOfCurrentTask.HasValue ? waitingDialogInfo.TotalItemsOfCurrentTask.Value : Convert.ToInt32(m_WaitingDialog.ItemTotalOfCurrentTaskLabel.Text);
                // Zero totals would divide by zero below, so such a report changes neither the
                // bars nor the labels.
                if (totalItemsOfCurrentTask == 0 || totalTasks == 0)
                {
                    return;
                }
                // Each task before the current one is worth 1/totalTasks, and the current task
                // adds its item fraction scaled by that same share. Example: task 2 of 4 with 5 of
                // 10 items gives 1/4 + 5/40 = 0.375, so the task bar shows 37 and the item bar
                // shows 100*5/10 = 50.
                var totalTaskItemProgress = (double) (totalTasksProcessed - 1)/
                                            totalTasks
                                            + numItemsProcessed/(double) (totalItemsOfCurrentTask*totalTasks);
                m_WaitingDialog.ItemProgressBarControl.Position =
                    100*numItemsProcessed/totalItemsOfCurrentTask;
                m_WaitingDialog.TaskProgressBarControl.Position =
                    (int) (100*totalTaskItemProgress);

                m_WaitingDialog.CurrentItemNameLabel.Text = waitingDialogInfo.CurrentItemName != string.Empty ? waitingDialogInfo.CurrentItemName : string.Empty;
                m_WaitingDialog.CurrentTaskNameLabel.Text = waitingDialogInfo.CurrentTaskName != string.Empty ? waitingDialogInfo.CurrentTaskName : string.Empty;
                // A label takes a count only when the report supplies it and otherwise keeps its
                // previous text, so later reports can fall back to that text.
                m_WaitingDialog.ItemTotalOfCurrentTaskLabel.Text = waitingDialogInfo.TotalItemsOfCurrentTask.HasValue ? waitingDialogInfo.TotalItemsOfCurrentTask.ToString() : m_WaitingDialog.ItemTotalOfCurrentTaskLabel.Text;
                m_WaitingDialog.TaskTotalLabel.Text = waitingDialogInfo.TotalTasks.HasValue ? waitingDialogInfo.TotalTasks.ToString() : m_WaitingDialog.TaskTotalLabel.Text;
                m_WaitingDialog.ItemProcessedOfCurrentTaskLabel.Text = waitingDialogInfo.TotalItemsProcessedOfCurrentTask.HasValue ? waitingDialogInfo.TotalItemsProcessedOfCurrentTask.ToString() : m_WaitingDialog.ItemProcessedOfCurrentTaskLabel.Text;
                m_WaitingDialog.TaskProcessedLabel.Text = waitingDialogInfo.TotalTasksProcessed.HasValue ? waitingDialogInfo.TotalTasksProcessed.ToString() : m_WaitingDialog.TaskProcessedLabel.Text;
            }
        }

        public delegate void ShowMarqueeDialogExtCallback(string caption, string message, bool showCancel);

        public delegate void OpenMarqueeCallback(string caption);

        public void ShowMarqueeDialog()
        {
            if (m_EclipseToolsManager.MainForm.GetMainForm().InvokeRequired)
            {
                m_EclipseToolsManager.MainForm.GetMainForm().Invoke(new ShowDialogCallback(ShowMarqueeDialog));
            }
            else
            {
                m_WaitingMarqueeDialog.Text = @" ";
                if (!m_WaitingMarqueeDialog.Visible)
                {
                    // This uses the same zero-opacity posted show and delayed reveal as
                    // ShowDialog. OpenMarquee must follow it to set a caption, because this method
                    // blanks the caption.
                    m_WaitingMarqueeDialog.Opacity = 0;
                    m_EclipseToolsManager
                        .MainForm
                        .GetMainForm()
                        .BeginInvoke(
                            new EventHandler((e, h) => ShowModal(m_WaitingMarqueeDialog)));
                }
                m_WaitingMarqueeDialog.timerShowWaitingMarqueeDialog.Start();
            }
        }

        public void OpenMarquee(string caption)
        {
            if (m_EclipseToolsManager.MainForm.GetMainForm().InvokeRequired)
            {
                m_EclipseToolsManager.MainForm.GetMainForm().Invoke(new OpenMarqueeCallback(OpenMarquee), caption);
            }
            else
            {
                m_WaitingMarqueeDialog.Text = caption;
            }
        }

        public void ShowMarqueeDialogExt(string caption, string message, bool showCancel)
        {
            if (m_EclipseToolsManager.MainForm.GetMainForm().InvokeRequired)
            {
                m_EclipseToolsManager.MainForm.GetMainForm().Invoke(new ShowMarqueeDialogExtCallback(ShowMarqueeDialogExt), caption, message, showCancel);
            }
            else
            {
                // Title
                m_WaitingMarqueeDialog.Text = @" ";
                // Only a hidden dialog takes the caption, message and cancel-button setting; an
                // already visible one just has its title blanked. This path neither sets opacity
                // nor starts the reveal timer, so the dialog shows at its current opacity.
                if (!m_WaitingMarqueeDialog.Visible)
                {
                    m_WaitingMarqueeDialog.Text = caption;
                    // Message
                    m_WaitingMarqueeDialog.StatusLabel.Visible = true;
                    m_WaitingMarqueeDialog.StatusLabel.Text = message;

                    // showCancel
                    m_WaitingMarqueeDialog.cancelButton.Visible = showCancel;
                    m_WaitingMarqueeDialog.IsCancelling = false;
                    m_EclipseToolsManager
                        .MainForm
                        .GetMainForm()
                        .BeginInvoke(
                            new EventHandler((e, h) => ShowModal(m_WaitingMarqueeDialog)));
                }
            }
        }

        public void CloseMarquee()
        {
            if (m_EclipseToolsManager.MainForm.GetMainForm().InvokeRequired)
            {
                m_EclipseToolsManager.MainForm.GetMainForm().Invoke(new CloseCallback(CloseMarquee));
            }
            else
            {
                // The main form is activated before the hide so focus returns to it. Stopping the
                // timer cancels a reveal that has not happened yet.
                m_EclipseToolsManager.MainForm.GetMainForm().Activate();
                m_WaitingMarqueeDialog.timerShowWaitingMarqueeDialog.Stop();
                m_WaitingMarqueeDialog.Hide();
            }
        }

        public void Close()
        {
            if (m_EclipseToolsManager.MainForm.GetMainForm().InvokeRequired)
            {
                m_EclipseToolsManager.MainForm.GetMainForm().Invoke(new CloseCallback(Close));
            }
            else
            {
                m_EclipseToolsManager.MainForm.GetMainForm().Activate();
                m_WaitingDialog.timerShowWaitingDialog.Stop();
                m_WaitingDialog.Hide();
                // The bars and stored counters are reset so the next run starts from zero instead
                // of from the last report's values.
                m_WaitingDialog.ItemProgressBarControl.Position = 0;
                m_WaitingDialog.TaskProgressBarControl.Position = 0;
                m_ItemsTotal = 0;
                m_TotalItemsProcessedOfCurrentTask = 0;
            }
        }
        #endregion private

        #endregion
    }
}
