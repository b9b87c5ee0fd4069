/*
 * Backs the dialog shown when the license server cannot be reached during deactivation. Load
 * copies the generated deactivation file text from a DeactivationState into the LicenseFile
 * setting. Load must run before a button is pushed, since the shared handler reads the OEM name
 * from the state.
 */
using System.Windows.Forms;

using Galtarix.Eclipse.Toolkit.Controllers;


namespace Galtarix.Eclipse.Toolkit
{
  public class DeactivationNoConnectionDialogManager : DialogManager
  {
    #region "Properties"
    public StringSetting LicenseFile
    {
      get { return m_LicenseFile; }
    }

    public ButtonController DeactivateButton
    {
      get { return m_DeactivateButton; }
    }

    public ButtonController CancelButton
    {
      get { return m_CancelButton; }
    }
    #endregion

    #region "Construction"
    public DeactivationNoConnectionDialogManager()
    {
      DoInAction(delegate
        {
          AddController(LicenseFile, null);
          AddController(DeactivateButton, ButtonAction);
          // Both buttons share one handler, so Cancel behaves exactly like Deactivate. Either one
          // shows the locally-deactivated message with the file text and sets DialogResult to OK.
          AddController(CancelButton, ButtonAction);
        });
    }
    #endregion  

    #region Private Fields
    private StringSetting m_LicenseFile = new StringSetting(string.Empty);
    private ButtonController m_DeactivateButton = new ButtonController();
    private ButtonController m_CancelButton = new ButtonController();
    private DeactivationState m_DeactivationState;
    #endregion

    #region "Methods"
    public void Load(DeactivationState deactivationState)
    {
      m_DeactivationState = deactivationState;

      m_LicenseFile.Value = m_DeactivationState.LicenseFile;
    }

    private void ButtonAction(object sender, ChangedEventArgs e)
    {
      if (DeactivateButton.Pushed || CancelButton.Pushed)
      {
        ToolkitMessageBox.Show(string.Format(Resources.LicenseDeactivatedLocally, m_LicenseFile.Value), string.Format(Resources.DeactivationCaption, m_DeactivationState.OEMName), MessageBoxButtons.OK, MessageBoxIcon.Information);
        DialogResult = DialogResult.OK;
      }
    }
    #endregion
  }
}
