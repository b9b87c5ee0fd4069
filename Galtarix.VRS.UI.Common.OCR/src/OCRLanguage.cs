/*
 * Describes a recognition language as an internal name paired with display text. The one-argument
 * constructor looks up the display text in the Languages resources by internal name. Two instances
 * are equal only when both names match. The hash uses only the internal name, which stays
 * consistent because equal objects share that name.
 */
using Galtarix.VRS.UI.Common.OCR.Resources;
using System;
using System.Text;

namespace Galtarix.VRS.UI.Common.OCR
{
  [Serializable]
  public class OCRLanguage
  {
    public static string GetLanguageDisplayName(string languageInternalName)
    {
      return Languages.ResourceManager.GetString(languageInternalName);
    }
    string m_internalName;
    public string InternalName { get { return m_internalName; } }
    string m_displayName;
    public string DisplayName { get { return m_displayName; } }

    public OCRLanguage(string internalName, string displayName)
    {
      m_displayName = displayName;
      m_internalName = internalName;
    }

    public OCRLanguage(string internalName)
    {
      m_internalName = internalName;
      m_displayName = GetLanguageDisplayName(internalName);
    }
    public override bool Equals(object obj)
    {
      var entity = obj as OCRLanguage;
      if (entity == null) return false;
      return entity.InternalName == InternalName && entity.DisplayName == DisplayName;
    }

    public override int GetHashCode()
    {
      // A null internal name hashes to 0 instead of throwing.
      return InternalName == null ? 0 : InternalName.GetHashCode();
    }

    public override string ToString()
    {
      return m_displayName;
    }
  }
}
