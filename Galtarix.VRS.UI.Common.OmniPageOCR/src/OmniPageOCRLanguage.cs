/*
 * Maps an OCR language's internal name to a localized display name by turning it into a resource
 * key and looking that key up, falling back to the internal name itself.
 */
namespace Galtarix.VRS.UI.Common.OmniPageOCR
{
    using System;

    internal sealed class OmniPageOCRLanguage : Galtarix.VRS.UI.Common.IOCR.OCRLanguage
    {
        public OmniPageOCRLanguage(string internalName, string displayName) : base(internalName, displayName)
        {
        }

        public OmniPageOCRLanguage(string internalName) : base(internalName)
        {
        }

        protected override string GetLanguageDisplayName(string languageInternalName)
        {
            string displayname = languageInternalName;

            if (!string.IsNullOrEmpty(displayname))
            {
                // Parentheses and spaces become underscores to form the resource key, so "Chinese
                // (Simplified)" gives "Chinese__Simplified_".
                displayname = displayname.Replace('(', '_');
                displayname = displayname.Replace(')', '_');
                displayname = displayname.Replace(' ', '_');
            }

            string localizedName = languageInternalName;

            try
            {
                // A missing key yields null and so the internal name; an exception during lookup
                // is swallowed, leaving the same result.
                localizedName = Languages.ResourceManager.GetString(displayname) ?? languageInternalName;
            }
            catch (Exception)
            {
            }

            return localizedName;
        }
    }
}
