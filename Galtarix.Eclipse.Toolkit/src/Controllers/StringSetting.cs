/*
 * Provides a plain string setting.
 */
namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public class StringSetting : Setting<string>
  {
    public StringSetting(string defaultValue) : base(defaultValue)
    {}
  }
}
