/*
 * Form for the offline path. It shows the path of the deactivation file from the manager's
 * LicenseFile setting in a read-only box, and sends button clicks back to the manager as Push
 * calls.
 */
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.Toolkit
{
  public partial class DeactivationNoConnectionDialog : System.Windows.Forms.Form
  {
    #region Construction
    /// <summary>
    /// The manager is kept so the form can bind to its controllers.
    /// </summary>
    public DeactivationNoConnectionDialog(DeactivationNoConnectionDialogManager mgr)
    {
      InitializeComponent();

      m_DialogManager = mgr;
      Text = Resources.DeactivateConnectionFailedCaption;
      mgr.LicenseFile.AddControl(textBoxLicenseFile, LicenseFileChanged);
      // Both buttons are bound with no change handler, so their designer captions stay as they
      // are.
      mgr.DeactivateButton.AddControl(buttonDeactivate);
      mgr.CancelButton.AddControl(buttonCancel);
      mgr.Form = this;
      mgr.Initialize();
    }
    #endregion

    private void LicenseFileChanged(object sender, ChangedEventArgs e)
    {
      // The text comes from the manager's setting, not from the event arguments.
      textBoxLicenseFile.Text = m_DialogManager.LicenseFile.Value;
    }

    private void buttonDeactivate_Click(object sender, System.EventArgs e)
    {
      m_DialogManager.DeactivateButton.Push();
    }

    private void buttonCancel_Click(object sender, System.EventArgs e)
    {
      m_DialogManager.CancelButton.Push();
    }

    DeactivationNoConnectionDialogManager m_DialogManager;
  }
}
