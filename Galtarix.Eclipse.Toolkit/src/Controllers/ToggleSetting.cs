/*
 * Provides a boolean on/off setting.
 */
namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public class ToggleSetting : Setting<bool>
  {
    public ToggleSetting(bool defaultValue) : base(defaultValue)
    {}
  }
}
