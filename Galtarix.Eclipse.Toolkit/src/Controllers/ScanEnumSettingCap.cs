/*
 * Enum scanner setting whose allowed values come from the scanner: LoadCapabilities expects a
 * List<T_Enum>, throws for any other type, and enables every capable value.
 */
using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public class ScanEnumSettingCap<T_Enum> : ScanEnumSetting<T_Enum>, IScanCapabilitiesSetting
  {
    public ScanEnumSettingCap(string scannerSettingName)
      : base(scannerSettingName)
    { }

    #region IScanCapabilitiesSetting Members

    void IScanCapabilitiesSetting.LoadCapabilities(object caps)
    {
      this.CapableValues = (List<T_Enum>)caps;
      this.EnabledValues = this.CapableValues;
    }
    #endregion
  }
  
}
