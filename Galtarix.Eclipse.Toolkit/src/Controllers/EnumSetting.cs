/*
 * Provides a discrete setting over an enum; without an explicit list, every value of the enum
 * becomes both capable and enabled.
 */
using System.Collections.Generic;
namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public class EnumSetting<T_Enum> : DiscreteSetting<T_Enum>
  {
    public EnumSetting(T_Enum defaultValue) : base(defaultValue)
    {
      this.CapableValues = Utils.AllValues<T_Enum>();
      this.EnabledValues = this.CapableValues;
    }

    public EnumSetting(T_Enum defaultValue, List<T_Enum> capableValues) : base(defaultValue, capableValues)
    {}
  }
}
