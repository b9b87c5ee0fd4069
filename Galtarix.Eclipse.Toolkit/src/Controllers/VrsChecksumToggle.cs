/*
 * Boolean setting for the barcode checksum qualifier: true maps to BarcodeQualifiers.Checksum and
 * false to None, and a change is sent as an int to the owning VrsSettingsManager.
 */
namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public class VrsChecksumToggle : ToggleSetting, IVrsSetting
  {
     public VrsChecksumToggle(bool defaultValue)
      : base(defaultValue)
  { }

    protected override Changes SetValue(bool value)
    {
      Changes valueSet = base.SetValue(value);
      if (valueSet.ValueChanged && this.SettingInfo != null)
      {
        BarcodeQualifiers enumValue = value ? BarcodeQualifiers.Checksum : BarcodeQualifiers.None;
        ((VrsSettingsManager)this.Owner).SetStateSetting(m_SettingInfo, (int)enumValue);
      }

      return valueSet;
    }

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

    public virtual void LoadSetting(object value)
    {
      // Only a value exactly equal to Checksum reads as true; Checksum combined with other flags
      // reads as false.
      Value = ((BarcodeQualifiers)value == BarcodeQualifiers.Checksum);
    }
    #endregion

    protected VrsCmdSettingInfo m_SettingInfo = null;
  }
}
