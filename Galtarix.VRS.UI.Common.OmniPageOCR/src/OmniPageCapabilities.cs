/*
 * Describes what the OmniPage engine offers to the OCR layer. A fixed table maps language names,
 * matched without regard to case, to the SDK's LANGUAGES values, and the language lists are built
 * from that table's keys. English is both the default OCR language and the only ICR language.
 * Fixed flags report async, cancel and progress support, and no barcode, table or formatted-text
 * output.
 */
using System;
using System.Collections.Generic;
using Galtarix.OmniPageCSDK.ArgTypes;
using Galtarix.VRS.UI.Common.IOCR;

namespace Galtarix.VRS.UI.Common.OmniPageOCR
{
    /// <summary>
    /// OCR capabilities of the OmniPage engine: its recognition languages by internal name.
    /// </summary>
    [Serializable]
    internal class OmniPageCapabilities : OCRCapabilities
    {
        /// <summary>
        /// Keys are matched ignoring case, so "english" and "ENGLISH" both give LANG_ENG;
        /// PredefinedLanguages hands out these same keys, so every listed language maps back
        /// through GetLanguageEnumFromName.
        /// </summary>
        private static readonly Dictionary<string, LANGUAGES> sm_oLanguages = new Dictionary<string, LANGUAGES>(StringComparer.OrdinalIgnoreCase)
        {
            { "English", LANGUAGES.LANG_ENG }, { "German", LANGUAGES.LANG_GER }, { "French", LANGUAGES.LANG_FRE },
            { "Dutch", LANGUAGES.LANG_DUT }, { "Norwegian", LANGUAGES.LANG_NOR }, { "Swedish", LANGUAGES.LANG_SWE },
            { "Finnish", LANGUAGES.LANG_FIN }, { "Danish", LANGUAGES.LANG_DAN }, { "Icelandic", LANGUAGES.LANG_ICE },
            { "Portuguese", LANGUAGES.LANG_POR }, { "Spanish", LANGUAGES.LANG_SPA }, { "Catalan", LANGUAGES.LANG_CAT },
            { "Italian", LANGUAGES.LANG_ITA }, { "Polish", LANGUAGES.LANG_POL }, { "Czech", LANGUAGES.LANG_CZH },
            { "Hungarian", LANGUAGES.LANG_HUN }, { "Russian", LANGUAGES.LANG_RUS }, { "Greek", LANGUAGES.LANG_GRE },
            { "Turkish", LANGUAGES.LANG_TUR }, { "Japanese", LANGUAGES.LANG_JAPANESE },
            { "Chinese Simplified", LANGUAGES.LANG_CHNSIMP }, { "Chinese Traditional", LANGUAGES.LANG_CHNTRAD },
            { "Korean", LANGUAGES.LANG_KOREAN }
        };

        /// <summary>
        /// Returns the engine language of an internal language name; unknown names give English.
        /// </summary>
        public static LANGUAGES GetLanguageEnumFromName(string strName)
        {
            LANGUAGES eLang;
            // Null is tested first because TryGetValue throws on a null key; both null and an
            // unmatched name such as "Latin" fall back to LANG_ENG.
            return strName != null && sm_oLanguages.TryGetValue(strName, out eLang) ? eLang : LANGUAGES.LANG_ENG;
        }

        public override IList<OCRLanguage> PredefinedLanguages
        {
            get
            {
                // A new list of new language objects is built on every read, so a caller may
                // change it without touching the table.
                List<OCRLanguage> oList = new List<OCRLanguage>();
                foreach (string strName in sm_oLanguages.Keys)
                {
                    oList.Add(new OmniPageOCRLanguage(strName));
                }
                return oList;
            }
        }

        public override OCRLanguage DefaultLanguage
        {
            get { return new OmniPageOCRLanguage("English"); }
        }

        public override IList<OCRLanguage> ICRSupportedLanguages
        {
            // ICR is offered for the default language only, as a one-item list.
            get { return new List<OCRLanguage> { ICRDefaultLanguage }; }
        }

        public override OCRLanguage ICRDefaultLanguage
        {
            get { return DefaultLanguage; }
        }

        public override bool SupportBarcode { get { return false; } }
        public override bool SupportTable { get { return false; } }
        public override bool SupportFormattedText { get { return false; } }
        /// <summary>
        /// These three flags match the engine's RunAsync, Cancel and ProgressChanged members.
        /// </summary>
        public override bool SupportAsync { get { return true; } }
        public override bool SupportCancel { get { return true; } }
        public override bool SupportReportingProgress { get { return true; } }
    }
}
