/*
 * Drives the deactivation dialog. The constructor registers controllers for the license info text,
 * two labels and the Deactivate and Cancel buttons with the base DialogManager inside DoInAction.
 * Load must be called with a DeactivationState before a button is pushed, because the Deactivate
 * action reads that state. A license in grace, or with expired grace, is removed locally. Any
 * other license is deactivated through the license server, with retry on failure. If the user
 * cancels after a connection failure, an offline path generates a deactivation file, shows it in a
 * DeactivationNoConnection dialog and then deactivates locally.
 */
using System;
using System.Windows.Forms;

using Galtarix.Eclipse.Toolkit.ActivationServer;
using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.Toolkit
{
  public class DeactivationDialogManager : DialogManager
  {
    #region "Properties"
    public StringSetting LicenseInfo
    {
      get { return m_LicenseInfo; }
    }

    public ButtonController DeactivateButton
    {
      get { return m_DeactivateButton; }
    }

    public ButtonController CancelButton
    {
      get { return m_CancelButton; }
    }

    public LabelSetting TopLabel
    {
      get { return m_TopLabel; }
    }

    public LabelSetting BottomLabel
    {
      get { return m_BottomLabel; }
    }

    public DeactivationState DeactivationState
    {
      get { return m_DeactivationState; }
    }
    #endregion

    #region "Construction"
    public DeactivationDialogManager()
    {
      // The info and label settings are registered with null handlers, so only the two buttons
      // carry actions.
      DoInAction(delegate
        {
          AddController(LicenseInfo, null);
          AddController(TopLabel, null);
          AddController(BottomLabel, null);
          AddController(DeactivateButton, DeactivateButtonAction);
          AddController(CancelButton, CancelButtonAction);
        });
    }
    #endregion

    #region Private Fields
    private StringSetting m_LicenseInfo = new StringSetting(string.Empty);
    private LabelSetting m_TopLabel = new LabelSetting(string.Empty);
    private LabelSetting m_BottomLabel = new LabelSetting(string.Empty);
    private ButtonController m_DeactivateButton = new ButtonController();
    private ButtonController m_CancelButton = new ButtonController();
    private DeactivationState m_DeactivationState;
    #endregion

    #region "Methods"
    public void Load(DeactivationState deactivationState)
    {
      m_DeactivationState = deactivationState;

      LicenseInfo.Value = string.Format(Resources.DeactivateLicenseInfo, Utils.c_LRM + m_DeactivationState.PartNumber, Utils.c_LRM + m_DeactivationState.SerialNumber, Utils.c_LRM + m_DeactivationState.ProductCode);
      // A grace or expired-grace license is offered for removal rather than server deactivation,
      // so both labels and the button caption switch to the removal wording.
      if (m_DeactivationState.LicenseInGrace)
      {
        TopLabel.Value = string.Format(Resources.DeactivateInactiveLicenseLabel1, m_DeactivationState.OEMName);
        BottomLabel.Value = Resources.DeactivateInactiveLicenseLabel2;
        DeactivateButton.Name = Resources.ButtonText_Remove;
      }
      else
      {
        TopLabel.Value = string.Format(Resources.DeactivateActiveLicenseLabel1, m_DeactivationState.OEMName);
        BottomLabel.Value = Resources.DeactivateActiveLicenseLabel2;
        DeactivateButton.Name = Resources.ButtonText_Deactivate;
      }
    }

    private void DeactivateButtonAction(object sender, ChangedEventArgs e)
    {
      // The action runs only while the button reports Pushed; other change notifications pass
      // through with no effect.
      if (DeactivateButton.Pushed)
      {
        if (m_DeactivationState.LicenseInGrace)
        {
          // This is a local removal. On any result other than NoError no message is shown, and the
          // code still falls through to set DialogResult to OK.
          LicenseValidationError error = ToolkitManager.TheLicenseManager.RemoveLicense();
          if (error == LicenseValidationError.NoError)
          {
            ToolkitMessageBox.Show(Resources.InactiveLicenseRemoved, string.Format(Resources.DeactivationCaption, m_DeactivationState.OEMName), MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
        }
        else
        {
          string licenseFile = string.Empty;
          string errInfo = string.Empty;
          // licenseFile is passed by ref. The same variable then carries across retries and into
          // GenerateDeactivateFile and LocalDeactivation on the offline path. Each attempt
          // refreshes errInfo.
          LicError deactivationResult = ToolkitManager.TheLicenseManager.DeactivateLicense(ref licenseFile, out errInfo);
          // The loop ends only when the server reports OK or the user chooses Cancel. Each Retry
          // makes another DeactivateLicense call with the same licenseFile.
          while (true)
          {
            if (deactivationResult == LicError.OK)
            {
              ToolkitMessageBox.Show(Resources.LicenseDeactivated, string.Format(Resources.DeactivationCaption, m_DeactivationState.OEMName), MessageBoxButtons.OK, MessageBoxIcon.Information);
              break;
            }
            else
            {
              string errorCaption;
              string errorText;
              if (deactivationResult == LicError.NoConnection)
              {
                errorCaption = Resources.DeactivateConnectionFailedCaption;
                errorText = string.Format(Resources.LicenseServerNoConnectionError, errInfo);
              }
              else
              {
                errorCaption = Resources.DeactivateFailedCaption;
                // Without errInfo, the newline and detail slots are filled with empty strings, so
                // only the error name shows. With errInfo, the detail appears on a new line after
                // the name.
                errorText = string.IsNullOrEmpty(errInfo) ? string.Format(Resources.LicenseServerError, ToolkitManager.GetEnumString(deactivationResult), string.Empty, string.Empty) : string.Format(Resources.LicenseServerError, ToolkitManager.GetEnumString(deactivationResult), Environment.NewLine, errInfo);
              }

              DialogResult result = ToolkitMessageBox.Show(errorText, errorCaption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
              if (result == DialogResult.Cancel)
              {
                // Only a connection failure falls back to offline deactivation. Cancelling after
                // any other error leaves the license as it was.
                if (deactivationResult == LicError.NoConnection)
                {
                  DeactivationNoConnectionDialogManager mgr = new DeactivationNoConnectionDialogManager();

                  // The file must be generated before Load, because the no-connection manager
                  // copies LicenseFile from the state when it is loaded.
                  m_DeactivationState.LicenseFile = ToolkitManager.TheLicenseManager.GenerateDeactivateFile(licenseFile);
                  mgr.Load(m_DeactivationState);
                  Form dlg = ToolkitManager.CreateDeactivationNoConnectionDialog(mgr);
                  if (ToolkitManager.CurrentControl != null)
                    dlg.ShowDialog(ToolkitManager.CurrentControl);
                  else
                    dlg.ShowDialog();

                  // This runs after the offline dialog closes, whichever of its buttons was
                  // pressed.
                  ToolkitManager.TheLicenseManager.LocalDeactivation(licenseFile);
                }
                break;
              }
              else
              {
                deactivationResult = ToolkitManager.TheLicenseManager.DeactivateLicense(ref licenseFile, out errInfo);
              }
            }
          }
        }

        // DialogResult is set to OK for every outcome of the push, including a failed removal or a
        // cancelled deactivation.
        DialogResult = DialogResult.OK;
      }
    }

    private void CancelButtonAction(object sender, ChangedEventArgs e)
    {
      if (CancelButton.Pushed)
      {
        DialogResult = DialogResult.Cancel;
      }
    }
    #endregion
  }
}
