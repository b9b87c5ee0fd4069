/*
 * Discrete VRS setting over an enum type whose changes are sent to the owning VrsSettingsManager
 * as an int. Without an explicit list, every enum value is capable and enabled.
 */
using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public class VrsEnumSetting<T_Enum> : VrsDiscreteSetting<T_Enum>
  {

    public VrsEnumSetting(T_Enum defaultValue)
      : base(defaultValue)
    {
      this.CapableValues = Utils.AllValues<T_Enum>();
      this.EnabledValues = this.CapableValues;
    }
    public VrsEnumSetting(T_Enum defaultValue, List<T_Enum> capableValues)
      : base(defaultValue, capableValues)
    { }

    #region SetValue

    /// <summary>
    /// (int)(object) unboxes, so an enum whose underlying type is not int throws
    /// InvalidCastException.
    /// </summary>
    protected override Changes SetValue(T_Enum value)
    {
      Changes valueSet = base.SetValue(value);
      if (valueSet.ValueChanged && this.SettingInfo != null)
      {
        ((VrsSettingsManager)this.Owner).SetStateSetting(this.SettingInfo, (int)(object)value);
      }

      return valueSet;
    }
    #endregion

    #region IVrsSetting

    public override void LoadSetting(object value)
    {
      this.ValueObject = (T_Enum)value;
    }
    #endregion
  }
}
