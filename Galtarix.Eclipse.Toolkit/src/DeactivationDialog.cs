/*
 * Binds the deactivation form's labels and buttons to the controllers of a
 * DeactivationDialogManager. Changes to the controllers come back through ControllerChanged, and
 * button clicks go back to the manager as Push calls.
 */
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.Toolkit
{
  public partial class DeactivationDialog : System.Windows.Forms.Form
  {
    #region "Construction"
    /// <summary>
    /// The manager is kept so the form can bind to its controllers.
    /// </summary>
    public DeactivationDialog(DeactivationDialogManager mgr)
    {
      InitializeComponent();

      m_DialogManager = mgr;
      // The caption reads mgr.DeactivationState, which only Load sets, so Load must run on the
      // manager before this form is built.
      Text = string.Format(Resources.DeactivationCaption, mgr.DeactivationState.OEMName);
      mgr.TopLabel.AddControl(labelTop, ControllerChanged);
      mgr.LicenseInfo.AddControl(labelLicenseInfo, ControllerChanged);
      mgr.BottomLabel.AddControl(labelBottom, ControllerChanged);
      mgr.DeactivateButton.AddControl(buttonDeactivate, ControllerChanged);
      // Cancel is bound with no change handler, so it keeps its designer text.
      mgr.CancelButton.AddControl(buttonCancel);
      mgr.Form = this;
      mgr.Initialize();
    }
    #endregion

    /// <summary>
    /// Shows the labels' and the info's value, and the Deactivate/Remove button's caption.
    /// </summary>
    private void ControllerChanged(object sender, ChangedEventArgs e)
    {
      // Labels and the info show their setting's Value. Any other controller shows its Name, which
      // for the Deactivate button Load sets to the Remove or Deactivate caption.
      Setting<string> setting = e.Controller as Setting<string>;
      ((Control)e.Control).Text = setting != null ? setting.Value : e.Controller.Name;
    }

    private void buttonDeactivate_Click(object sender, System.EventArgs e)
    {
      m_DialogManager.DeactivateButton.Push();
    }

    private void buttonCancel_Click(object sender, System.EventArgs e)
    {
      m_DialogManager.CancelButton.Push();
    }

    private DeactivationDialogManager m_DialogManager;
  }
}
