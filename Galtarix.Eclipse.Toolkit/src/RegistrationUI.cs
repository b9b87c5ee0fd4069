using System.Threading;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit.ActivationServer;

namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>
    /// Type containing static methods to perform registration GUI operations.
    /// </summary>
    public static class RegistrationUI
    {
        /// <summary>
        /// Number of tries to ping the server.
        /// </summary>
        private const int c_maxPingTries = 3;

        /// <summary>
        /// Static that stores whether or not this dialog can be displayed at the moment.
        /// </summary>
        private static bool m_CanDisplayDialog = true;

        /// <summary>
        /// Displays the create account/query existing account dialog.
        /// </summary>
        public static void DisplayRegistrationDialog()
        {           
            // Under a software license, registration is refused outright, even when the
            // application is already registered.
            if (ToolkitManager.UsingSoftwareLicense)
            {
                ToolkitMessageBox.Show(string.Format(Resources.RegistrationUnavailable, ToolkitManager.ApplicationName),
                                Resources.RegistrationUnavailableCaption,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
            }
            else
            {
                // The demo-license check runs only for unregistered applications. Re-registration
                // skips it once the user confirms.
                if (ToolkitManager.Registered) // If the application is already registered...
                {
                    // Ask the user if they really want to re-register...
                    if (DialogResult.No == ToolkitMessageBox.Show(string.Format(Resources.AlreadyRegistered, ToolkitManager.ApplicationName),
                                                          Resources.AlreadyRegisteredCaption,
                                                          MessageBoxButtons.YesNo,
                                                          MessageBoxIcon.Question))
                    {
                        return; // the user doesn't want to re-register so just abort.
                    }
                }
                else if (EclipseLicensing.GetLicenseLevel(true) == EclipseLicenseLevel.Demo)
                {
                    ToolkitMessageBox.Show(string.Format(Resources.NoLicenseNoRegistration, ToolkitManager.ApplicationName),
                                    Resources.NoLicenseDetectedCaption,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                    return;
                }                

                // Guards against opening a second dialog while one is shown, for example by
                // re-entry during the modal loop. It is a plain static flag.
                if (m_CanDisplayDialog)
                {
                    m_CanDisplayDialog = false;
                                        
                    // Create the registration dialog and load it.
                    var activateDialogManager = new RegistrationDialogManager();
                    // A fresh state re-reads the stored identity, key serial and versions each
                    // time the dialog opens.
                    activateDialogManager.Load(new RegistrationState());

                    var activateDialog = ToolkitManager.CreateRegistrationDialog(activateDialogManager);
                    // When a current control exists, the dialog is modal to it.
                    var dialogResult = (ToolkitManager.CurrentControl != null) ?
                        activateDialog.ShowDialog(ToolkitManager.CurrentControl) : activateDialog.ShowDialog();
                    // Cleared only after the modal dialog returns.
                    m_CanDisplayDialog = true;
                }
            }
        }

        /// <summary>
        /// Check to see if the activation server is available.
        /// </summary>
        /// <param name="strErrorMessage">return error message</param>
        /// <returns>True if a connection to the activation server can be made.</returns>
        public static bool Ping(out string strErrorMessage)
        {
            // strErrorMessage stays empty on success.
            int Count = 0;
            strErrorMessage = "";

            ActServer actServer = new ActServer();

            // Send the ping...
            while (true)
            {
                try
                {
                    actServer.Ping();   // Ping Web Method.
                    return true;        // Connection successfull, return true.
                }
                catch (System.Exception e)
                {
                    // Count is incremented before the comparison. The first two failures sleep and
                    // retry, and the third returns. Only the last exception's message is reported.
                    if (++Count < c_maxPingTries) // Try again...
                    {
                        // Blocks the calling thread, which is the UI thread when called from the
                        // dialog.
                        Thread.Sleep(1000);
                    }
                    else // Tried 3 times, fail.
                    {
                        strErrorMessage = e.Message; // return exception message
                        return false;
                    }
                }
            }
        }
    }
}
