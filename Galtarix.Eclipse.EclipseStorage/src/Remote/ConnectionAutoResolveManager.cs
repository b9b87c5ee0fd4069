using System;
using System.Windows.Forms;
namespace Galtarix.Eclipse.EclipseStorage.Remote
{
    /// <summary>
    /// Shows and closes the modal reconnect dialog on the main form's UI thread, and records
    /// whether the user cancelled.
    /// </summary>
    public class ConnectionAutoResolveManager
    {

        #region hooks

        /// <summary>
        /// Hook for external factory method for the dialog
        /// </summary>
        public static Func<ConnectionAutoResolveManager, Form> CreateConnectionAutoResolveDialog;

        /// <summary>
        /// A hook for external main form to put the reconnect dialog on
        /// </summary>
        public static Form MainForm;
        #endregion

        #region members

        //hint if the user pressed cancel while the AutoResolveDialog was running
        public bool AutoResolveCancelled { get; set; }

        //store the dialog here to dismiss it later on
        private Form _autoResolveDialog;

        //true from a show request until the matching close request
        private volatile bool _showRequested;

        #endregion

        #region constructor

        public ConnectionAutoResolveManager()
        {
            Initialize();
        }
        #endregion

        #region public methods
        /// <summary>
        /// Connection Recovery UI request generation
        /// </summary>
        public void ShowAutoResolveDialog()
        {
            //show the logic to resolve the connection in a newly allocated thread, so to not block
            System.Windows.Forms.MethodInvoker mi = ShowModalAutoResolveDialog;
            // ShowDialog blocks until closed, so it is started asynchronously and hopped onto the
            // UI thread, keeping the reconnect loop running.
            this._showRequested = true;
            mi.BeginInvoke( null, null );
        }


        /// <summary>
        /// Connection Recovery UI request dismissal
        /// </summary>
        public void CloseAutoResolveDialog()
        {
            //dismiss the connection recovery UI in a newly allocated thread, so to not block
            System.Windows.Forms.MethodInvoker mi = CloseModalAutoResolveDialog;
            this._showRequested = false;
            mi.BeginInvoke( null, null );
        }

        #endregion

        #region private methods
        private void Initialize()
        {
            AutoResolveCancelled = false;
        }

        /// <summary>
        /// Actually shows the manager dialog to reconnect the client.
        /// </summary>
        private void ShowModalAutoResolveDialog()
        {
            // Sync threads
            if ( MainForm != null )
            {
                if ( MainForm.InvokeRequired )
                {
                    // ShowDialog must run on the thread that owns MainForm; this re-enters the
                    // method there.
                    MainForm.BeginInvoke( (MethodInvoker)( () => { ShowModalAutoResolveDialog(); } ) );
                    return;
                }
            }

            // A close requested before the dialog got here means it is no longer wanted.
            if ( !this._showRequested )
            {
                return;
            }

            try
            {
                this._autoResolveDialog = null;

                // Try to get dialog from hook
                if ( CreateConnectionAutoResolveDialog == null )
                {
                    return;
                }
                this._autoResolveDialog = CreateConnectionAutoResolveDialog( this );

                if ( MainForm != null )
                {
                    // A minimized owner cannot centre the dialog, so the screen is used instead.
                    if ( MainForm.WindowState == FormWindowState.Minimized )
                    {
                        this._autoResolveDialog.StartPosition = FormStartPosition.CenterScreen;
                    }
                    else
                    {
                        this._autoResolveDialog.StartPosition = FormStartPosition.CenterParent;
                    }

                    this._autoResolveDialog.ShowDialog( MainForm );
                }
                // no main form, same procedure, but different parent
                else
                {
                    this._autoResolveDialog.StartPosition = FormStartPosition.CenterScreen;
                    this._autoResolveDialog.ShowDialog();
                }
            }
            catch
            {
                //don't care for anything when reconnecting.
            }
        }

        /// <summary>
        /// Close the modal connection recovery UI
        /// </summary>
        private void CloseModalAutoResolveDialog()
        {
            // Sync threads
            if ( MainForm != null )
            {
                if ( MainForm.InvokeRequired )
                {
                    MainForm.BeginInvoke( (MethodInvoker)CloseModalAutoResolveDialog );
                    return;
                }
            }

            this.CloseAutoResolveDialogThreadSafe();
        }

        /// <summary>
        /// This thread close auto resolve dialog 
        /// </summary>
        private void CloseAutoResolveDialogThreadSafe()
        {
            // This is local Dialog in same thread, can check invoke required
            if ( this._autoResolveDialog != null )
            {
                // Sync threads
                if ( this._autoResolveDialog.InvokeRequired )
                {
                    this._autoResolveDialog.Invoke( (MethodInvoker)CloseAutoResolveDialogThreadSafe );
                    return;
                }

                try
                {
                    // Setting OK lets code that opened the dialog tell a programmatic close from
                    // the user cancelling.
                    this._autoResolveDialog.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this._autoResolveDialog.Hide();
                    this._autoResolveDialog.Close();
                    this._autoResolveDialog = null;
                }
                catch
                {
                    //ignore since we do not want to block reconnects
                }
                finally
                {
                    //no matter what, reconnection and the connection manager dialog should have been terminated
                    this.AutoResolveCancelled = true;
                }
            }
        }

        #endregion
    }
}
