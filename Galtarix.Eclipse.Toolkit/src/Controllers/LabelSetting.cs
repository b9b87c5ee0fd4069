/*
 * Provides a string setting that starts read-only and carries a text color.
 */
using System.Drawing;
namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public class LabelSetting : Setting<string>
  {
    private Color m_textColor = Color.Empty;
    public LabelSetting(string defaultValue) : base(defaultValue)
    {
      // Read-only makes Setting.CheckValue throw ReadOnlyException on value assignments.
      this.m_ReadOnly = true;
    }
    public Color TextColor
    {
      get
      {
        return this.m_textColor;
      }
      set
      {
        // Plain assignment: a color change records no change and raises no event.
        this.m_textColor = value;
      }
    }
  }
}
