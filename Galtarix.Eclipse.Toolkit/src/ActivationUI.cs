/*
 * Shows the license activation dialog, or a message explaining why it cannot be shown. The dialog
 * is offered only when software licensing is in use or bWelcome is true, and the current license
 * is not in error. If the license is already activated, the user must press OK to continue. The
 * code builds an ActivationState snapshot, loads it into an ActivationDialogManager and shows the
 * created form modally.
 */
using System.Windows.Forms;

namespace Galtarix.Eclipse.Toolkit
{
  public static class ActivationUI
  {
    public static void DisplayActivationDialog(bool bWelcome)
    {
      // With bool operands the non-short-circuit | evaluates both sides but gives the same result
      // as ||.
      if (ToolkitManager.UsingSoftwareLicense | bWelcome)
      {
        if (ToolkitManager.TheLicenseManager.CurrentLicenseInError)
        {
          ToolkitMessageBox.Show(string.Format(Resources.ActivationUnavailableError, ToolkitManager.ApplicationName), Resources.ActivationUnavailableCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }

        ActivationState state = new ActivationState();
        if (state.LicenseActive)
        {
          DialogResult result = ToolkitMessageBox.Show(
                                                    string.Format(Resources.LicenseAlreadyActive, ToolkitManager.TheLicenseManager.LicenseLevelString()),
                                                    string.Format(Resources.ActivateCaption, state.OEMName),
                                                    MessageBoxButtons.OKCancel,
                                                    MessageBoxIcon.Information,
                                                    MessageBoxDefaultButton.Button1);
          if (result == DialogResult.Cancel)
          {
            return;
          }
        }

        ActivationDialogManager mgr = new ActivationDialogManager();
        mgr.Load(state);
        Form dlg = ToolkitManager.CreateActivationDialog(mgr);
        // The dialog is owned by CurrentControl when one is set; otherwise ShowDialog picks the
        // active window as owner.
        DialogResult dlgResult = ToolkitManager.CurrentControl != null ? dlg.ShowDialog(ToolkitManager.CurrentControl) : dlg.ShowDialog();
      }
      else
      {
        ToolkitMessageBox.Show(string.Format(Resources.ActivationUnavailable, ToolkitManager.ApplicationName), Resources.ActivationUnavailableCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }
  }
}
