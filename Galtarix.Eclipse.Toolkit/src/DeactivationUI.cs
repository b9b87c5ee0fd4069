/*
 * Opens the deactivation flow. When software licensing is in use and a license is present, it
 * takes a DeactivationState snapshot, loads it into a DeactivationDialogManager and shows the
 * dialog modally, owned by CurrentControl if one is set. Otherwise it shows a warning explaining
 * why deactivation is unavailable.
 */
using System.Windows.Forms;

namespace Galtarix.Eclipse.Toolkit
{
  public class DeactivationUI
  {
    #region "Methods"
    public static void DisplayDeactivationDialog()
    {
      if (ToolkitManager.UsingSoftwareLicense)
      {
        DeactivationState deactivationState = new DeactivationState();
        // This is checked before any manager is built, so a state with no license never reaches
        // the Deactivate button action.
        if (!deactivationState.LicensePresent)
        {
          ToolkitMessageBox.Show(string.Format(Resources.DeactivateNoLicenseError, deactivationState.OEMName), string.Format(Resources.DeactivationCaption, deactivationState.OEMName), MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }

        DeactivationDialogManager mgr = new DeactivationDialogManager();
        mgr.Load(deactivationState);
        Form dlg = ToolkitManager.CreateDeactivationDialog(mgr);
        DialogResult result = ToolkitManager.CurrentControl != null ? dlg.ShowDialog(ToolkitManager.CurrentControl) : dlg.ShowDialog();
      }
      else
      {
        ToolkitMessageBox.Show(string.Format(Resources.DeactivationUnavailable, ToolkitManager.ApplicationName), Resources.DeactivationUnavailableCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }
    #endregion
  }
}
