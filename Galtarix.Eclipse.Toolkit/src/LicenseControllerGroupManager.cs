/*
 * Keeps the Register, Activate and Deactivate buttons' enabled state, caption and tooltip in line
 * with the licensing mode and the current license status. The constructor registers each
 * controller with a default name and an action that opens the matching registration, activation or
 * deactivation UI when pushed. LoadSettings sets the initial states inside a Transaction. Under
 * software licensing it also subscribes to LicenseStateChanged, so later license changes refresh
 * Activate and Deactivate. Register depends only on the licensing mode, so that event leaves it
 * alone.
 */
using System;
using System.Windows.Forms;

using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.Licensing;

namespace Galtarix.Eclipse.Toolkit
{
  public class LicenseControllerGroupManager : ControllerGroupManager
  {
    /// <summary>
    /// The count is shared by all instances. Each constructor takes the current count as its own ID
    /// and then increments it, so the first instance gets 0 and the second gets 1.
    /// </summary>
    protected static int m_numInstances;
    protected int m_MyInstanceId;

    public LicenseControllerGroupManager()
    {
      m_MyInstanceId = m_numInstances++;
      DefaultName = "LicenseControllerGroupManager";

      DoInAction(delegate
        {
          AddController(Register, Resources.RegisterButtonDefaultName, RegisterAction);
          AddController(Activate, Resources.ActivateButtonDefaultName, ActivateAction);
          AddController(Deactivate, Resources.DeactivateButtonDefaultName, DeactivateAction);
        });
    }

    public void TheLicenseManager_LicenseStateChanged(ExpressLicense currentLicense, EventArgs e)
    {
      Transaction(delegate
      {
        // true is passed directly because this handler is subscribed only when software licensing
        // is in use.
        UpdateActivate (true);
        UpdateDeactivate (true);
      });
    }

    public void LoadSettings()
    {
      Transaction(delegate
      {
        bool usingSoftwareLicense = ToolkitManager.UsingSoftwareLicense;
        UpdateRegister(usingSoftwareLicense);
        UpdateActivate(usingSoftwareLicense);
        UpdateDeactivate(usingSoftwareLicense);

        if (usingSoftwareLicense)
        {
          // Under hardware licensing no subscription is made, so the buttons keep the states set
          // above.
          ToolkitManager.TheLicenseManager.LicenseStateChanged += new LicenseStateChangeHandler(TheLicenseManager_LicenseStateChanged);
        }
      });
    }

    private void UpdateRegister(bool usingSoftwareLicense)
    {
      // Always allow the register button to retain its original function
      Register.Name = Resources.RegisterButtonDefaultName;

      if (!usingSoftwareLicense)
      {
        Register.Enabled = true;
        Register.Tooltip = Resources.RegisterButtonTooltip;
      }
      else
      {
        // Disable the registration button if software licensing is active
        Register.Enabled = false;
        Register.Tooltip = Resources.RegisterButtonDisabledTooltip;
      }
    }

    /// <summary>
    /// The checks run in order: hardware licensing, then an activated license (caption becomes
    /// Update), then an automatic license (disabled), then plain Activate. For example, a license
    /// reported as both activated and automatic shows an enabled Update, because activation is
    /// tested first.
    /// </summary>
    private void UpdateActivate(bool usingSoftwareLicense)
    {
      if (!usingSoftwareLicense)
      {
        Activate.Enabled = false;
        Activate.Name = Resources.ButtonText_Activate;
        Activate.Tooltip = Resources.ActivateButtonDisabledHWTooltip;
      }
      else if (ToolkitManager.TheLicenseManager.CurrentLicenseActivated)
      {
        Activate.Enabled = true;
        Activate.Name = Resources.ButtonText_Update;
        Activate.Tooltip = Resources.ActivateButtonUpdateTooltip;
      }
      else if (ToolkitManager.TheLicenseManager.CurrentLicenseAutomatic)
      {
        Activate.Enabled = false;
        Activate.Name = Resources.ButtonText_Activate;
        Activate.Tooltip = Resources.ActivateButtonDisabledAutoTooltip;
      }
      else
      {
        Activate.Enabled = true;
        Activate.Name = Resources.ButtonText_Activate;
        Activate.Tooltip = Resources.ActivateButtonTooltip;
      }
    }

    /// <summary>
    /// Grace or expired grace is tested before activation, so such a license is always removable
    /// even when it is also reported activated. Automatic and unactivated software licenses leave
    /// the button disabled, each with its own tooltip.
    /// </summary>
    private void UpdateDeactivate(bool usingSoftwareLicense)
    {
      Deactivate.Name = Resources.ButtonText_Deactivate;

      if (!usingSoftwareLicense)
      {
        Deactivate.Enabled = false;
        Deactivate.Tooltip = Resources.DeactivateButtonDisabledHWTooltip;
      }
      else if (ToolkitManager.TheLicenseManager.InGracePeriod || ToolkitManager.TheLicenseManager.GracePeriodExpired)
      {
        Deactivate.Enabled = true;
        Deactivate.Tooltip = Resources.DeactivateButtonRemoveTooltip;
      }
      else if (ToolkitManager.TheLicenseManager.CurrentLicenseActivated)
      {
        Deactivate.Enabled = true;
        Deactivate.Tooltip = Resources.DeactivateButtonTooltip;
      }
      else if (ToolkitManager.TheLicenseManager.CurrentLicenseAutomatic)
      {
        Deactivate.Enabled = false;
        Deactivate.Tooltip = Resources.DeactivateButtonDisabledAutoTooltip;
      }
      else
      {
        Deactivate.Enabled = false;
        Deactivate.Tooltip = Resources.DeactivateButtonDisabledSWTooltip;
      }
    }

    #region "Controllers"
    protected ButtonController m_Register = new ButtonController();
    public ButtonController Register
    {
      get { return m_Register; }
    }

    protected ButtonController m_Activate = new ButtonController();
    public ButtonController Activate
    {
      get { return m_Activate; }
    }

    protected ButtonController m_Deactivate = new ButtonController();
    public ButtonController Deactivate
    {
      get { return m_Deactivate; }
    }
    #endregion

    #region Controller Actions
    protected void RegisterAction(Object sender, ChangedEventArgs e)
    {
      // The action runs only when the change includes a push; other property changes on the button
      // are ignored.
      if (e.Changes.Pushed)
      {
        RegistrationUI.DisplayRegistrationDialog();
      }
    }

    protected void ActivateAction(Object sender, ChangedEventArgs e)
    {
      if (e.Changes.Pushed)
      {
        // Passing false means the activation dialog opens only when software licensing is in use.
        ActivationUI.DisplayActivationDialog(false);
      }
    }

    protected void DeactivateAction(Object sender, ChangedEventArgs e)
    {
      if (e.Changes.Pushed)
      {
        DeactivationUI.DisplayDeactivationDialog();
      }
    }
    #endregion
  }
}
