/*
 * Exposes the scanner's multifeed sensitivity levels as a 1-based integer range, where value n
 * selects the nth entry of the current sensitivity list. Changes are forwarded to the owning
 * ScannerSettingsManager, and LoadCapabilities replaces the list and resizes the range to match.
 */
using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public class ScanSensitivitySetting : RangeSetting, IScanCapabilitiesSetting
  {
    protected ScannerSettingInfo m_SettingInfo = null;
    
    /// <summary>
    /// Starts at value 1 in range 1..1, with every MultiFeedSensitivity except None, until
    /// capabilities are loaded.
    /// </summary>
    public ScanSensitivitySetting(string settingName)
      : base(1, new Range(1,1))
    {
      m_SettingInfo = ScannerSettingInfo.Dictionary[settingName];
       m_SensitivityValues = Utils.AllValues<ScannerSetting.MultiFeedSensitivity>();
      m_SensitivityValues.Remove(Galtarix.Eclipse.Toolkit.ScannerSetting.MultiFeedSensitivity.None);
    }

    /// <summary>
    /// At least two levels are needed to offer a choice.
    /// </summary>
    public override bool Capable
    {
      get 
      {
        return base.Capable && 
                m_SensitivityValues != null && 
                m_SensitivityValues.Count > 1;
      }
    }

    protected override Changes SetValue(int value)
    {
      Changes valueSet = base.SetValue(value);
      // Forwards only real changes that fall inside the list; with a two-entry list the range is
      // 1..2, and value 2 sends the second entry.
      if (valueSet.ValueChanged && SettingInfo != null && value >= 1 && value <= m_SensitivityValues.Count)
      {
        ScannerSetting.MultiFeedSensitivity setting = m_SensitivityValues[value - 1];
        ((ScannerSettingsManager)this.Owner).SetStateSetting(this.SettingInfo, setting);
      }

      return valueSet;
    }

    #region IScanSetting Members

    public Galtarix.Eclipse.Toolkit.ScannerSettingInfo SettingInfo
    {
      get   {  return m_SettingInfo;      }
      set   {  m_SettingInfo = value;     }
    }

    /// <summary>
    /// Expects a boxed int and goes through the normal Value setter.
    /// </summary>
    public void LoadValue(object value)
    {
      this.Value = (int)value;
    }

    #endregion

    #region IScanCapabilitiesSetting Members

    public void LoadCapabilities(object capableValues)
    {
      m_SensitivityValues = (List<Galtarix.Eclipse.Toolkit.ScannerSetting.MultiFeedSensitivity>)capableValues;
      this.Range = new Range(1, m_SensitivityValues.Count);
    }
    #endregion
    
    private List<Galtarix.Eclipse.Toolkit.ScannerSetting.MultiFeedSensitivity> m_SensitivityValues = null;
  }
}
