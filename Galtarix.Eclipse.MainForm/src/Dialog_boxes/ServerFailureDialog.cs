/*
 * Builds the dialog shown to a remote-mode client while its server connection is being
 * re-established, which ConnectionAutoResolveManager creates through the static factory. The
 * manager passed in is kept, and pressing Cancel sets its AutoResolveCancelled flag, then closes
 * the form with DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galtarix.Eclipse.EclipseStorage.Remote;

namespace Galtarix.Eclipse.GeneralUI.Dialog_boxes
{
    /// <summary>
    /// The reconnect dialog of a client station: shown while the connection to the server is being
    /// restored; Cancel stops the reconnect attempts.
    /// </summary>
    public class ServerFailureDialog : Form
    {
        private readonly ConnectionAutoResolveManager m_manager;

        /// <summary>
        /// Factory for ConnectionAutoResolveManager.CreateConnectionAutoResolveDialog.
        /// </summary>
        public static Form CreateAutoResolveDialog(ConnectionAutoResolveManager manager)
        {
            // Matches the delegate that InitializeStorage assigns to
            // CreateConnectionAutoResolveDialog, and only in remote mode.
            return new ServerFailureDialog(manager);
        }

        public ServerFailureDialog(ConnectionAutoResolveManager manager)
        {
            m_manager = manager;

            Label labelMessage = new Label();
            labelMessage.Text = "The connection to the server was lost. Reconnecting...";
            labelMessage.Dock = DockStyle.Fill;
            labelMessage.TextAlign = ContentAlignment.MiddleCenter;

            Button buttonCancel = new Button();
            buttonCancel.Text = "Cancel";
            buttonCancel.Dock = DockStyle.Bottom;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);

            this.Text = Application.ProductName;
            this.ClientSize = new Size(360, 110);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            // With no title-bar close button, the Cancel button is the visible way to close the
            // dialog and set the flag.
            this.ControlBox = false;
            this.Controls.Add(labelMessage);
            // The Fill label is added first, so it is docked last and takes the space above the
            // bottom button.
            this.Controls.Add(buttonCancel);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The flag is set before Close, so the manager sees the cancellation once the dialog
            // returns.
            m_manager.AutoResolveCancelled = true;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
