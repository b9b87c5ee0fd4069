/*
 * Flags-enum VRS setting that asks the owning VrsSettingsManager for its license state and sends
 * each changed value there as an int.
 */
using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public class VrsFlagsSetting<TFlagsEnum> : FlagsSetting<TFlagsEnum>, IVrsSetting
  {
    public VrsFlagsSetting(TFlagsEnum defaultValue)
      : base(defaultValue)
    { }
    public VrsFlagsSetting(TFlagsEnum defaultValue, List<TFlagsEnum> capableValues)
      : base(defaultValue, capableValues)
    { }

    #region properties
    /// <summary>
    /// Always read from the owner for this setting's info; assignments are ignored.
    /// </summary>
    public override bool Licensed
    {
      get { return ((VrsSettingsManager)this.Owner).ControllerLicensed(this.m_SettingInfo); }
      set { }
    }
    #endregion
    #region SetValue

    /// <summary>
    /// The combined flags go out as one int; (int)(object) needs an int-backed enum.
    /// </summary>
    protected override Changes SetValue(TFlagsEnum value)
    {
      Changes valueSet = base.SetValue(value);
      if (valueSet.ValueChanged && this.SettingInfo != null)
      {
        ((VrsSettingsManager)this.Owner).SetStateSetting(this.SettingInfo, (int)(object)value);
      }

      return valueSet;
    }
    #endregion

    #region IVrsSetting Members
    public VrsCmdSettingInfo SettingInfo
    {
      get
      {
        return m_SettingInfo;
      }
      set
      {
        m_SettingInfo = value;
      }
    }

    /// <summary>
    /// Hands the raw object to ValueObject without converting it.
    /// </summary>
    public virtual void LoadSetting(object value)
    {
      this.ValueObject = value;
    }
    #endregion

    protected VrsCmdSettingInfo m_SettingInfo = null;
  }
}
