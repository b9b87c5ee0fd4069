/*
 * Provides a scanner-backed enum setting in which the zero enum value passes the check without
 * validation.
 */
namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public class ScanEnumSetting<T_Enum> : ScanDiscreteSetting<T_Enum>
  {
    public ScanEnumSetting(string scannerSettingName) : base(scannerSettingName)
    {
      this.CapableValues = Utils.AllValues<T_Enum>();
      this.EnabledValues = this.CapableValues;
    }

    public override bool Capable
    {
      get
      {
        // A setting whose only capable value is zero counts as incapable, e.g. a list holding just
        // the zero value yields false.
        if (base.Capable)
          return this.CapableValues.Count != 1 || (int) (object) this.CapableValues[0] != 0;
        return false;
      }
      set
      {
        base.Capable = value;
      }
    }

    protected override bool CheckValue(T_Enum value)
    {
      // Zero skips the base check and is accepted; other values are checked normally.
      if ((int) (object) value != 0)
        return base.CheckValue(value);
      return true;
    }
  }
}
