using System;
using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// Associates an integer with a setting that is licensable.
  /// </summary>
  public class VrsRangeSetting : RangeSetting, IVrsSetting
  {
    /// <summary>
    /// Initializes a new instance of the VrsRangeSetting class.
    /// </summary>
    /// <param name="defaultValue">The default value.</param>
    /// <param name="defaultRange">The default range.</param>
    public VrsRangeSetting(int defaultValue, Range defaultRange)
      : base(defaultValue, defaultRange)
    {
    }

    /// <summary>
    /// Gets or sets a value indicating whether the setting is licensed.
    /// </summary>
    public override bool Licensed
    {
      // Licensing is always decided by the owning VrsSettingsManager, so the setter is ignored.
      get { return ((VrsSettingsManager)Owner).ControllerLicensed(m_SettingInfo); }
      set { }
    }

    /// <summary>
    /// Set the value of the setting. This also mimics the value to 
    /// the SetSetting method of condor settings.
    /// </summary>
    /// <param name="value">The value to set.</param>
    /// <returns>What values ended up being set and changed.</returns>
    protected override Changes SetValue(int value)
    {
      // The value is forwarded to the settings store only when it actually changed and SettingInfo
      // has been assigned.
      Changes changes = base.SetValue(value);
      if (changes.ValueChanged && this.SettingInfo != null)
      {
        ((VrsSettingsManager)Owner).SetStateSetting(SettingInfo,
          SettingInfo.SettingRange.Value.MapToRange(value, this.Range));
      }
      return changes;
    }

    /// <summary>
    /// Gets the setting information associated with the controller.
    /// </summary>
    public VrsCmdSettingInfo SettingInfo
    {
      set { m_SettingInfo = value; }
      get { return m_SettingInfo; }
    }

    /// <summary>
    /// Load the setting with the specified value.
    /// </summary>
    /// <param name="value">The value of the setting.</param>
    public void LoadSetting(object value)
    {
      // This is the reverse of the mapping in SetValue: a store value is mapped from SettingRange
      // into this controller's Range. A boxed value that is not an int throws, and so does a null
      // SettingInfo.
      this.Value = this.Range.MapToRange((int)value, SettingInfo.SettingRange.Value);
    }

    /// <summary>
    /// Contains setting information of the controller.
    /// </summary>
    protected VrsCmdSettingInfo m_SettingInfo;
  }
}
