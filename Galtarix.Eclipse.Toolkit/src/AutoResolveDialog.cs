/*
 * Shows one auto-resolve error to the user and records the choice they make. AutoResolveDialog
 * builds the form and hands its controls to an AutoResolveDialogManager, which registers button
 * and label controllers. Clicks and form closing push those controllers, and the manager's actions
 * write the ignored, resumed or canceled flag through to the AutoResolveManager and close the
 * form. Label values set by Load reach the text box and the title bar through callbacks.
 * AutoResolveItem carries the error's code, texts and button options.
 */
using System;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.Toolkit
{
    public partial class AutoResolveDialog : Form
    {
        /// <summary>
        /// Links the dialog and its manager both ways: the manager's Form points back at this
        /// dialog, so its Resume and Cancel actions can close it.
        /// </summary>
        private AutoResolveDialogManager m_AutoResolveDialogManager;

        /// <summary>
        /// Precondition: mgr.CurrentAutoResolveItem must already be set (Load sets it), because it
        /// is read before the manager is initialized. Form is assigned before the controllers are
        /// hooked up and Initialize runs, so the manager already refers to this dialog at that
        /// point.
        /// </summary>
        public AutoResolveDialog(AutoResolveDialogManager mgr)
        {
            this.InitializeComponent();
            PositionMe();
            // Ignore is shown only when the item offers it and the error has not been ignored yet.
            // For example, ShowIgnoreButton true with AutoResolveIgnored true leaves it hidden.
            this.buttonIgnore.Visible = mgr.CurrentAutoResolveItem.ShowIgnoreButton && (!mgr.AutoResolveIgnored);

            this.m_AutoResolveDialogManager = mgr;
            m_AutoResolveDialogManager.Form = this;

            this.HookupDialogManagerControllers();
            this.m_AutoResolveDialogManager.Initialize();
        }

        #region Toolkit 3.0 Interface

        /// <summary>
        /// Pairs each button controller with its form button and a pushed callback. The message
        /// label drives the text box, and the condition label is given the form's title text and
        /// updates that title through its callback.
        /// </summary>
        private void HookupDialogManagerControllers()
        {
            m_AutoResolveDialogManager.IgnoreButton.AddControl(this.buttonIgnore, ToolkitIgnoreButtonPushed);
            m_AutoResolveDialogManager.CancelButton.AddControl(this.buttonCancel, ToolkitCancelButtonPushed);
            m_AutoResolveDialogManager.ResumeButton.AddControl(this.buttonResume, ToolkitResumeButtonPushed);

            m_AutoResolveDialogManager.MessageLabel.AddControl(this.textMessage, ToolkitMessageLabelCallback);
            m_AutoResolveDialogManager.ConditionLabel.AddControl(this.Text, ToolkitConditionLabelCallback);
        }

        /// <summary>
        /// Centers the form on its parent when one is set, and on the screen otherwise.
        /// </summary>
        private void PositionMe()
        {
            if (this.Parent != null)
            {
                this.CenterToParent();
            }
            else
            {
                this.CenterToScreen();
            }
        }

        /// <summary>
        /// Runs as the message controller's change callback and copies its current Value into the
        /// borderless multiline text box.
        /// </summary>
        private void ToolkitMessageLabelCallback(object sender, ChangedEventArgs e)
        {
            this.textMessage.Text = m_AutoResolveDialogManager.MessageLabel.Value;
        }

        /// <summary>
        /// The condition label's text becomes the dialog's title bar.
        /// </summary>
        private void ToolkitConditionLabelCallback(object sender, ChangedEventArgs e)
        {
            this.Text = m_AutoResolveDialogManager.ConditionLabel.Value;
        }

        private void ToolkitIgnoreButtonPushed(object sender, ChangedEventArgs e)
        {
        }

        private void ToolkitCancelButtonPushed(object sender, ChangedEventArgs e)
        {
        }

        private void ToolkitResumeButtonPushed(object sender, ChangedEventArgs e)
        {
        }

        #endregion

        #region UI Controls

        /// <summary>
        /// Hides Ignore at once. The manager's IgnoreButtonAction also checks AutoResolveIgnored
        /// and disables the controller, so a second push has no effect.
        /// </summary>
        private void buttonIgnore_Click(object sender, EventArgs e)
        {
            this.buttonIgnore.Visible = false;
            m_AutoResolveDialogManager.IgnoreButton.Push();
        }

        /// <summary>
        /// DialogResult is set to Retry before the push. When ResumeButtonAction then closes the
        /// form, AutoResolveDialog_FormClosing does not see Cancel and does not push Cancel as
        /// well.
        /// </summary>
        private void buttonResume_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Retry;
            m_AutoResolveDialogManager.ResumeButton.Push();
        }

        /// <summary>
        /// The Cancel button's DialogResult is Cancel, so FormClosing pushes Cancel a second time.
        /// The manager's m_FormClosing flag keeps that second push from calling Close again.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            m_AutoResolveDialogManager.CancelButton.Push();
        }

        /// <summary>
        /// Any close that leaves DialogResult at Cancel counts as a Cancel push, including the
        /// close box on a modal dialog. CloseDialog sets OK first to avoid this.
        /// </summary>
        private void AutoResolveDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.Cancel)
            {
                m_AutoResolveDialogManager.CancelButton.Push();
            }
        }
        #endregion
    }
    /// <summary>
    /// Holds the dialog's controllers and maps their pushes to flags on the AutoResolveManager.
    /// Form comes from DialogManager and is set by the dialog's constructor.
    /// </summary>
    public class AutoResolveDialogManager : Galtarix.Eclipse.Toolkit.Controllers.DialogManager
    {
        private AutoResolveManager m_autoResolveManager;

        private Galtarix.Eclipse.Toolkit.Controllers.ButtonController m_CancelButton = new Galtarix.Eclipse.Toolkit.Controllers.ButtonController();
        private Galtarix.Eclipse.Toolkit.Controllers.ButtonController m_IgnoreButton = new Galtarix.Eclipse.Toolkit.Controllers.ButtonController();
        private Galtarix.Eclipse.Toolkit.Controllers.ButtonController m_ResumeButton = new Galtarix.Eclipse.Toolkit.Controllers.ButtonController();

        /// <summary>
        /// Both labels start with the same resource text. Load replaces the message with the item's
        /// error message and the condition with a formatted title.
        /// </summary>
        private Galtarix.Eclipse.Toolkit.Controllers.LabelSetting m_MessageLabel = new Galtarix.Eclipse.Toolkit.Controllers.LabelSetting(Resources.AutoResolve);
        private Galtarix.Eclipse.Toolkit.Controllers.LabelSetting m_ConditionLabel = new Galtarix.Eclipse.Toolkit.Controllers.LabelSetting(Resources.AutoResolve);

        /// <summary>
        /// Set by Load from the AutoResolveManager. The dialog's constructor and IgnoreButtonAction
        /// both read it, so Load must run first.
        /// </summary>
        public AutoResolveItem CurrentAutoResolveItem;
        /// <summary>
        /// Stops Form.Close from being called again while a Resume or Cancel push is already
        /// closing the form. Nothing here clears it, so these actions close the form at most once
        /// per manager.
        /// </summary>
        private bool m_FormClosing;

        /// <summary>
        /// Closes the dialog from code. DialogResult OK keeps FormClosing from pushing Cancel, and
        /// Form is cleared so a repeated call does nothing.
        /// </summary>
        public void CloseDialog()
        {
            if (this.Form != null)
            {
                this.Form.DialogResult = DialogResult.OK;
                this.Form.Hide();
                this.Form.Close();
                this.Form = null;
            }
        }

        public Galtarix.Eclipse.Toolkit.Controllers.ButtonController CancelButton
        {
            get { return m_CancelButton; }
        }

        public Galtarix.Eclipse.Toolkit.Controllers.ButtonController IgnoreButton
        {
            get { return m_IgnoreButton; }
        }

        public Galtarix.Eclipse.Toolkit.Controllers.ButtonController ResumeButton
        {
            get { return m_ResumeButton; }
        }

        public Galtarix.Eclipse.Toolkit.Controllers.LabelSetting ConditionLabel
        {
            get { return m_ConditionLabel; }
        }

        public Galtarix.Eclipse.Toolkit.Controllers.LabelSetting MessageLabel
        {
            get { return m_MessageLabel; }
        }


        /// <summary>
        /// Registers the three buttons with their actions and the two labels without actions, all
        /// inside DoInAction.
        /// </summary>
        public AutoResolveDialogManager(AutoResolveManager autoResolveManager)
        {
            m_autoResolveManager = autoResolveManager;

            DoInAction(() =>
            {
                AddController(CancelButton, CancelButtonAction);
                AddController(IgnoreButton, IgnoreButtonAction);
                AddController(ResumeButton, ResumeButtonAction);

                AddController(ConditionLabel);
                AddController(MessageLabel);
            });
        }

        /// <summary>
        /// This flag and the next two are stored on the AutoResolveManager; this class only
        /// forwards the get and set.
        /// </summary>
        public bool AutoResolveIgnored
        {
            get
            {
                return m_autoResolveManager.AutoResolveIgnored;
            }
            set
            {
                m_autoResolveManager.AutoResolveIgnored = value;
            }
        }

        public bool AutoResolveResumed
        {
            get
            {
                return m_autoResolveManager.AutoResolveResumed;
            }
            set
            {
                m_autoResolveManager.AutoResolveResumed = value;
            }
        }

        public bool AutoResolveCanceled
        {
            get
            {
                return m_autoResolveManager.AutoResolveCanceled;
            }
            set
            {
                m_autoResolveManager.AutoResolveCanceled = value;
            }
        }

        /// <summary>
        /// Fetches the current item and fills both labels inside one Transaction. If error code
        /// -306 has already been ignored, the ignored look is restored: the condition gets the
        /// DashIgnored suffix, Ignore is disabled, and the ignored message replaces the error
        /// message.
        /// </summary>
        public void Load()
        {
            Transaction(delegate
            {
                CurrentAutoResolveItem = m_autoResolveManager.CurrentAutoResolveItem;

                MessageLabel.Value = CurrentAutoResolveItem.ErrorMessage;
                ConditionLabel.Value = String.Format(Galtarix.Eclipse.Toolkit.Resources.AutoResolveForError,
                    CurrentAutoResolveItem.ErrorCondition);

                if (CurrentAutoResolveItem.ErrorCode == -306 && AutoResolveIgnored)
                {
                    ConditionLabel.Value += Resources.DashIgnored;
                    IgnoreButton.Enabled = false;
                    MessageLabel.Value = CurrentAutoResolveItem.IgnoredMessage;
                }
            });
        }

        /// <summary>
        /// Acts only on a push, and only the first time. Once AutoResolveIgnored is true, later
        /// pushes change nothing. The flag is set last, after the labels and button are updated.
        /// </summary>
        private void IgnoreButtonAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
                if (!AutoResolveIgnored)
                {
                    ConditionLabel.Value += Resources.DashIgnored;
                    MessageLabel.Value = CurrentAutoResolveItem.IgnoredMessage;
                    IgnoreButton.Enabled = false;

                    AutoResolveIgnored = true;
                }
        }

        /// <summary>
        /// Records the resume on the AutoResolveManager, then closes the form unless a close is
        /// already under way.
        /// </summary>
        private void ResumeButtonAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                AutoResolveResumed = true;
                if (!m_FormClosing)
                {
                    m_FormClosing = true;
                    this.Form.Close();
                }
            }
        }

        /// <summary>
        /// Runs for both the Cancel click and the push from FormClosing. The flag is set each time,
        /// but Close is called only on the first push.
        /// </summary>
        private void CancelButtonAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                AutoResolveCanceled = true;
                if (!m_FormClosing)
                {
                    m_FormClosing = true;
                    this.Form.Close();
                }

            }
        }
    }
    /// <summary>
    /// Plain data for one auto-resolve error. The optional constructor arguments default to no
    /// Ignore button, no Resume button and no ignored message.
    /// </summary>
    public class AutoResolveItem
    {
        private int m_ErrorCode;
        private string m_ErrorCondition;
        private string m_ErrorMessage;
        private bool m_AutoResolve;
        private bool m_ShowIgnoreButton;
        private bool m_ShowResumeButton;
        private string m_IgnoredMessage;

        public AutoResolveItem(int errorCode, bool autoResolve, string condition, string message,
            bool ignore = false, bool resume = false, string ignoredMessage = null)
        {
            m_ErrorCode = errorCode;
            m_AutoResolve = autoResolve;
            m_ErrorCondition = condition;
            m_ErrorMessage = message;
            m_ShowIgnoreButton = ignore;
            m_ShowResumeButton = resume;
            m_IgnoredMessage = ignoredMessage;
        }

        public bool AutoResolve
        {
            get { return m_AutoResolve; }
            set { m_AutoResolve = value; }
        }

        public int ErrorCode
        {
            get { return m_ErrorCode; }
            set { m_ErrorCode = value; }
        }

        public string ErrorCondition
        {
            get { return m_ErrorCondition; }
            set { m_ErrorCondition = value; }
        }

        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
            set { m_ErrorMessage = value; }
        }

        public bool ShowIgnoreButton
        {
            get { return m_ShowIgnoreButton; }
            set { m_ShowIgnoreButton = value; }
        }

        public bool ShowResumeButton
        {
            get { return m_ShowResumeButton; }
            set { m_ShowResumeButton = value; }
        }

        public string IgnoredMessage
        {
            get { return m_IgnoredMessage; }
            set { m_IgnoredMessage = value; }
        }
    }
}
