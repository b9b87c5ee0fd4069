/*
 * Discrete VRS setting over SmoothingColor that sends each changed value to the owning
 * VrsSettingsManager as an int, and loads incoming values by casting them to SmoothingColor.
 */
using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public class VrsSmoothingColorSetting : VrsDiscreteSetting<SmoothingColor>
  {
    public VrsSmoothingColorSetting(SmoothingColor defaultValue)
      : base(defaultValue)
    { }
    public VrsSmoothingColorSetting(SmoothingColor defaultValue, List<SmoothingColor> capableValues)
      : base(defaultValue, capableValues)
    { }

    #region SetValue

    /// <summary>
    /// Nothing is sent while SettingInfo is unset.
    /// </summary>
    protected override Changes SetValue(SmoothingColor value)
    {
      Changes valueSet = base.SetValue(value);
      if (valueSet.ValueChanged && this.SettingInfo != null)
      {
        ((VrsSettingsManager)this.Owner).SetStateSetting(SettingInfo, (int)value);
      }

      return valueSet;
    }
    #endregion

    #region IVrsSetting

    public override void LoadSetting(object value)
    {
      ValueObject = (SmoothingColor)value;
    }
    #endregion

  }
}
