/*
 * Holds an on/off setting tied to a VrsCmdSettingInfo. Its license check and each actual change of
 * value are passed to the owning VrsSettingsManager, with the value converted to an integer.
 */
using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.Toolkit
{
  public class VrsToggleSetting : ToggleSetting, IVrsSetting
  {
    protected VrsCmdSettingInfo m_SettingInfo;


    ///////////////////////////////////////////////////////////////
    public VrsToggleSetting(bool defaultValue) : base(defaultValue)
    {
    }

    ////////////////////////////////////////////////////////////////

    public override bool Licensed
    {
      get
      {
        // Owner must be a VrsSettingsManager, or this cast throws.
        return ((VrsSettingsManager)this.Owner).ControllerLicensed(m_SettingInfo);
      }
      set
      {
        // The setter ignores assignments, so the license status comes only from the manager.
        return;
      }
    }

    /////////////////////////////////////////////////////////////////

    protected override Changes SetValue(bool value)
    {
      Changes changes = base.SetValue(value);

      // The manager is told only when the value really changes and SettingInfo has been set.
      if (changes.ValueChanged && this.SettingInfo != null)
      {
        ((VrsSettingsManager)this.Owner).SetStateSetting(this.m_SettingInfo, VrsCmdSettings.BoolToInt(value));
      }

      return changes;
    }

    public VrsCmdSettingInfo SettingInfo
    {
      get
      {
        return this.m_SettingInfo;
      }

      set
      {
        this.m_SettingInfo = value;
      }
    }

    public virtual void LoadSetting(object value)
    {
      // The stored value must be a boxed int, or the cast throws.
      this.Value = VrsCmdSettings.IntToBool((int)value);
    }
  }
}
