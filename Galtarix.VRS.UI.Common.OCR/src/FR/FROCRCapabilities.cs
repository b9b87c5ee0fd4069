using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using FREngine;
using Galtarix.VRS.UI.Common.OCR.FR;

namespace Galtarix.VRS.UI.Common.OCR.FR
{
    /// <summary>
    /// Provides OCR capabilities whose available capabilities are dependent
    /// on the FREngine 9 OCR engine.
    /// </summary>
    [Serializable]
    internal class FROCRCapabilities : OCRCapabilities
    {
        /// <summary>
        /// Empty until Init runs; before that PredefinedLanguages and ICRSupportedLanguages return
        /// null.
        /// </summary>
        private IList<OCRLanguage> m_predefinedLanguages;

        /// <summary>
        /// Stays the fallback when no engine language has the current culture as a base language.
        /// </summary>
        private OCRLanguage m_defaultLanguage = new OCRLanguage("English");

        private OCRLanguage m_icrDefaultLanguage = new OCRLanguage("EngLish");
        private IList<OCRLanguage> m_icrSupportedLanguages;

        /// <summary>
        /// Returns the predefined languages avaialable.
        /// </summary>
        public override IList<OCRLanguage> PredefinedLanguages
        {
            get { return m_predefinedLanguages; }
        }

        public override bool SupportBarcode
        {
            get { return true; }
        }

        public override bool SupportTable
        {
            get { return true; }
        }

        public override bool SupportFormattedText
        {
            get { return true; }
        }

        public override bool SupportAsync
        {
            get { return true; }
        }

        public override bool SupportCancel
        {
            get { return true; }
        }

        public override bool SupportReportingProgress
        {
            get { return true; }
        }

        /// <summary>
        /// The default language.  This is the defined as the default language
        /// for the current culture.
        /// </summary>
        public override OCRLanguage DefaultLanguage
        {
            get { return m_defaultLanguage; }
        }

        /// <summary>
        /// Initializes the OCR capabilities.
        /// </summary>
        /// <param name="engine"></param>
        public void Init(FREngine.IEngine engine)
        {
            List<OCRLanguage> predefinedLanguages = new List<OCRLanguage>();
            List<OCRLanguage> icrSupportedLanguages = new List<OCRLanguage>();
            // Get the name of the predefined languages
            if (engine != null)
            {
                PredefinedLanguages predefinedLangs = engine.PredefinedLanguages;
                // The default is picked by matching base languages against the current thread
                // culture, not the UI culture.
                LanguageIdEnum languageId = engine.ConvertLCIDToLanguageId(Thread.CurrentThread.CurrentCulture.LCID);
                for (int index = 0; predefinedLangs != null && (index < predefinedLangs.Count); ++index)
                {
                    FREngine.PredefinedLanguage language = predefinedLangs.Item(index);
                    // Only natural-language categories are offered; other categories are skipped.
                    if ((language.LanguageCategory.Equals(LanguageCategoryEnum.LC_NaturalLanguage)
                        || language.LanguageCategory.Equals(LanguageCategoryEnum.LC_NaturalLangOnlineGeneral)))
                    {
                        OCRLanguage ocrLanguage = new OCRLanguage(language.InternalName);

                        // Languages with no display name are left out of every list and can never
                        // become a default.
                        if (!string.IsNullOrEmpty(ocrLanguage.DisplayName))
                        {
                            predefinedLanguages.Add(ocrLanguage);
                            // Make it the default language for this culture
                            // if it is applicable
                            try
                            {
                                if (language.TextLanguage.BaseLanguages.Count > 0)
                                {
                                    for (int i = 0; i < language.TextLanguage.BaseLanguages.Count; i++)
                                    {
                                        // If several languages share the culture as a base
                                        // language, the last one seen wins the default.
                                        if (language.TextLanguage.BaseLanguages[i].LanguageId == languageId)
                                        {
                                            m_defaultLanguage = ocrLanguage;
                                            if (IsICRLanguages(languageId))
                                            {
                                                m_icrDefaultLanguage = ocrLanguage;
                                            }
                                        }
                                        // A language is added once per ICR base language, so one
                                        // with two such bases appears twice in the ICR list.
                                        if (IsICRLanguages(language.TextLanguage.BaseLanguages[i].LanguageId))
                                        {
                                            icrSupportedLanguages.Add(ocrLanguage);
                                        }
                                    }            
                                }  
                            }
                            catch (InvalidCastException)
                            {
                            }
                        }
                    }

                    // Each language COM object is fully released on every path, listed or not.
                    Marshal.FinalReleaseComObject(language);
                }

                if (predefinedLangs != null)
                    Marshal.FinalReleaseComObject(predefinedLangs);
            }

            // Order the predefined language names by display name
            m_predefinedLanguages = (from lang in predefinedLanguages
                                        orderby lang.DisplayName, lang.InternalName
                                        select lang).ToList();
            m_icrSupportedLanguages = icrSupportedLanguages;
        }

        /// <summary>
        /// Get all languages supported by ICR recognition in FineReader Engine
        /// </summary>
        public override IList<OCRLanguage> ICRSupportedLanguages
        {
            get
            {
                return m_icrSupportedLanguages;
            }
        }

        /// <summary>
        /// The default ICR language.  This is the defined as the default language
        /// for the current culture.
        /// </summary>
        public override OCRLanguage ICRDefaultLanguage
        {
            get
            {
                return m_icrDefaultLanguage;
            }
        }


        /// <summary>
        /// To check if the language id is one of the ICR Languages.
        /// these languages don't support digits, spaces and punctuation symbols only recognition mode. 
        /// </summary>
        /// <param name="languageId"></param>
        /// <returns></returns>
        private bool IsICRLanguages(LanguageIdEnum languageId)
        {
            // Compares the raw numeric value of the id against a fixed set; unlisted ids are
            // treated as non-ICR.
            switch ((int)languageId)
            {
                case 1026:
                case 1029:
                case 1031:
                case 1032:
                case 1033:
                case 1034:
                case 1035:
                case 1036:
                case 1038:
                case 1040:
                case 1043:
                case 1045:
                case 1048:
                case 1049:
                case 1050:
                case 1051:
                case 1055:
                case 1057:
                case 1058:
                case 1060:
                case 1061:
                case 1062:
                case 1063:
                case 2057:
                case 2067:
                case 32775:
                case 32778:
                case 32780:
                case 33799:
                case 32784:
                    return true;
                default:
                    return false;
            }
        }
    }
}
