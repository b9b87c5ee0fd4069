/*
 * Translates format strings and default-value strings written in one supported UI culture into the
 * current thread's culture. A single instance is created on first request. Its constructor first
 * fills the list of ten supported cultures, then builds two dictionaries from it. Each dictionary
 * gives every culture a token list in which the same FormatIndex marks the same token in every
 * language. Conversion reads the input from the left and matches the next token against the source
 * culture's list. Quoted literals and barcode placeholders are copied unchanged, and every other
 * token is replaced by the target-culture token with the same FormatIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Threading;

namespace Galtarix.VRS.UI.Common.Tools
{
    /// <summary>
    /// Holds the per-culture token tables and the conversion logic. The constructor is private, so
    /// instances come only from GetInstance.
    /// </summary>
    public class FormatLanguagesManager
    {
        /// <summary>
        /// BuildFormatLanguagesList skips the first two entries (Clear and Quote) and gives entry i
        /// the FormatIndex 12 + i, so positions 2..13 become indices 14..25. Reordering or
        /// inserting here shifts those indices and also the time indices, which start at 12 + this
        /// array's Length.
        /// </summary>
        public static FormatString[] FormatCommonGroup =
        {
			FormatString.Clear, 
			FormatString.Quote, 
			FormatString.Wildcard, 
			FormatString.Alphabetic, 
			FormatString.Alphanumeric, 
			FormatString.Numeric, 
			FormatString.WildcardRepeat, 
			FormatString.AlphabeticRepeat, 
			FormatString.AlphanumericRepeat, 
			FormatString.NumericRepeat, 
			FormatString.WildcardRangeRepeat, 
			FormatString.AlphabeticRangeRepeat, 
			FormatString.AlphanumericRangeRepeat, 
			FormatString.NumericRangeRepeat
        };

        /// <summary>
        /// Each row pairs a date token (column 0) with its display description (column 1). The DDD
        /// and MMM descriptions are filled with the first and last abbreviated day or month names
        /// as their two format arguments. All values are fixed once, at static initialization.
        /// </summary>
        public static string[,] FormatDatesGroup =
        {
			{ Properties.Resources.FormatString_DD,
			  Properties.Resources.FormatDescription_Day },
			{ Properties.Resources.FormatString_DDD,
			  String.Format(
				 Properties.Resources.FormatDescription_DayN, 
				 FormatString.AbbrDayNames.First(), FormatString.AbbrDayNames.Last()) },
			{ Properties.Resources.FormatString_MM,
			  Properties.Resources.FormatDescription_Month},
			{ Properties.Resources.FormatString_MMM,
			  String.Format(
				 Properties.Resources.FormatDescription_MonthN, 
				 FormatString.AbbrMonthNames.First(), FormatString.AbbrMonthNames.Last()) },
			{ Properties.Resources.FormatString_YY, 
			  Properties.Resources.FormatDescription_YearShort },
			{ Properties.Resources.FormatString_YYYY, 
			  Properties.Resources.FormatDescription_YearLong }
        };

        /// <summary>
        /// Each row pairs a composite date pattern with a label made of that pattern, a space and a
        /// description. The first row separates its parts with quoted "-" literals, the same shape
        /// BuildFormatLanguagesList uses for index 1.
        /// </summary>
        public static string[,] FormatSpecialDatesGroup =
        {
			{ Properties.Resources.FormatString_DD + "\"-\"" + Properties.Resources.FormatString_MM + "\"-\"" + Properties.Resources.FormatString_YYYY, 
			  Properties.Resources.FormatString_DD + "\"-\"" + Properties.Resources.FormatString_MM + "\"-\"" + Properties.Resources.FormatString_YYYY + " " + Properties.Resources.RibbonBarManager_DateDescription },
			{ Properties.Resources.FormatString_DD + Properties.Resources.FormatString_MM + Properties.Resources.FormatString_YYYY, 
			  Properties.Resources.FormatString_DD + Properties.Resources.FormatString_MM + Properties.Resources.FormatString_YYYY + " " + Properties.Resources.RibbonBarManager_DateDescription },
			{ Properties.Resources.FormatString_MM + Properties.Resources.FormatString_DD + Properties.Resources.FormatString_YYYY, 
			  Properties.Resources.FormatString_MM + Properties.Resources.FormatString_DD + Properties.Resources.FormatString_YYYY + " " + Properties.Resources.RibbonBarManager_DateDescription },
			{ Properties.Resources.FormatString_YYYY + Properties.Resources.FormatString_MM + Properties.Resources.FormatString_DD, 
			  Properties.Resources.FormatString_YYYY + Properties.Resources.FormatString_MM + Properties.Resources.FormatString_DD + " " + Properties.Resources.RibbonBarManager_DateDescription },
			{ Properties.Resources.FormatString_JJJ, 
			  Properties.Resources.FormatString_JJJ + " - " + Properties.Resources.FormatDescription_DayJ },
			{ Properties.Resources.FormatString_YY + Properties.Resources.FormatString_JJJ, 
			  Properties.Resources.FormatString_YY + Properties.Resources.FormatString_JJJ + " " + Properties.Resources.RibbonBarManager_JulianDateDescription} 
        };


        /// <summary>
        /// In the format list, entry i of this array gets FormatIndex 12 + 14 + i, which gives
        /// 26..30.
        /// </summary>
        public static FormatString[] FormatTimesGroup =
        {
			FormatString.Hour24, 
			FormatString.Hour12, 
			FormatString.Minute, 
			FormatString.Second, 
			FormatString.TimeNotation
		};

        /// <summary>
        /// Composite time patterns built from the Sample strings of the time tokens. Column 0
        /// enters the format list as indices 31 and 32, and column 1 adds a description after a
        /// space.
        /// </summary>
        public static string[,] FormatSpecialTimesGroup =
        {
 			{ FormatString.Hour24.Sample + FormatString.Minute.Sample + FormatString.Second.Sample, FormatString.Hour24.Sample + FormatString.Minute.Sample + FormatString.Second.Sample + " " + Properties.Resources.RibbonBarManager_Time24Description },
			{ FormatString.Hour12.Sample + FormatString.Minute.Sample + FormatString.Second.Sample + FormatString.TimeNotation.Sample, FormatString.Hour12.Sample + FormatString.Minute.Sample + FormatString.Second.Sample + FormatString.TimeNotation.Sample + " " + Properties.Resources.RibbonBarManager_Time12Description }
        };

		/// <summary>
		/// Filled by BuildSupportedLanguages. Both dictionaries get one list per culture in this
		/// list, and IsSupportedLanguage maps unknown cultures onto its entries.
		/// </summary>
		private List<CultureInfo> _supportedLanguages = new List<CultureInfo>();

        /// <summary>
        /// One token in a culture's list. The lists of different cultures carry the same
        /// FormatIndex values, and that shared index is what lets a token be exchanged across
        /// languages.
        /// </summary>
        public class FormatLanguages
        {
            /// <summary>
            /// For the quote entry and for barcode entries, FindFormatLanguages stores here the
            /// text it matched in the input. The entry is shared through the dictionary, so this
            /// holds only the most recent match and is read right after the lookup.
            /// </summary>
            private object m_Tag;
            /// <summary>
            /// Token text that the scanner tests as a prefix of the remaining input.
            /// </summary>
            private string m_Format = string.Empty;
            /// <summary>
            /// Cross-language key: GetFormatLanguagesByIndex uses it to find the same token in the
            /// target culture's list.
            /// </summary>
            private int m_FormatIndex;

            /// <summary>
            /// Stores the object to associate with this Format
            /// </summary>
            public object Tag
            {
                get { return m_Tag; }
                set { m_Tag = value; }
            }

            /// <summary>
            /// format string
            /// </summary>
            public string Format
            {
                get { return m_Format; }
                set { m_Format = value; }
            }

            /// <summary>
            /// Format Index in FormatLanguages List
            /// </summary>
            public int FormatIndex
            {
                get { return m_FormatIndex; }
                set { m_FormatIndex = value; }  
            }

        }

        /// <summary>
        /// Set by the first GetInstance call and kept from then on.
        /// </summary>
        private static FormatLanguagesManager formatLanguagesManagerInstance = null;

        /// <summary>
        /// key is language, value is the FormatLanguages List
        /// </summary>
        private Dictionary<CultureInfo, List<FormatLanguages>> m_FormatLanguagesDictionary;
        /// <summary>
        /// Maps each supported culture to its default-value token list, built by
        /// BuildDefaultLanguagesList.
        /// </summary>
        private Dictionary<CultureInfo, List<FormatLanguages>> m_DefaultLanguagesDictionary;


        private Dictionary<CultureInfo, List<FormatLanguages>> DefaultLanguagesDictionary
        {
            get { return m_DefaultLanguagesDictionary; }
            set { m_DefaultLanguagesDictionary = value; }
        }

        private Dictionary<CultureInfo, List<FormatLanguages>> FormatLanguagesDictionary
        {
            get { return m_FormatLanguagesDictionary; }
            set { m_FormatLanguagesDictionary = value; }
        }

        /// <summary>
        /// The first call creates the instance from availableValues. Later calls return that same
        /// instance and ignore their argument.
        /// </summary>
        public static FormatLanguagesManager GetInstance(DefaultIndexValue[] availableValues)
        {
            if (formatLanguagesManagerInstance == null)
            {
                formatLanguagesManagerInstance = new FormatLanguagesManager(availableValues);
            }
            return formatLanguagesManagerInstance;
        }

        /// <summary>
        /// builds the per-language lists from the FormatString resources and availableValues
        /// </summary>
        /// <param name="availableValues"></param>
        private FormatLanguagesManager(DefaultIndexValue[] availableValues)
        {
            // Must run first, because the next two builders loop over _supportedLanguages and
            // would otherwise produce empty dictionaries.
            BuildSupportedLanguages();
            BuildFormatLanguagesList();
            BuildDefaultLanguagesList(availableValues);
        }

        /// <summary>
        /// For each supported culture, FormatIndex 1..11 hold localized element names from
        /// DefaultNameResources and 12 holds the quote. The availableValues from position 2 onward
        /// then get 13, 14 and so on.
        /// </summary>
        private void BuildDefaultLanguagesList(DefaultIndexValue[] availableValues)
        {
            Dictionary<CultureInfo, List<FormatLanguages>> defaultLanguagesDictionary = new Dictionary<CultureInfo, List<FormatLanguages>>();

            foreach (CultureInfo language in _supportedLanguages)
            {
                // GetString with an explicit culture reads that culture's resource, falling back
                // through the resource manager's parent cultures.
                string JJJFormat = DefaultNameResources.ResourceManager.GetString("DefaultValueElement_JJJ", language);
                string DDFormat = DefaultNameResources.ResourceManager.GetString("DefaultValueElement_DD", language);
                string DDDFormat = DefaultNameResources.ResourceManager.GetString("DefaultValueElement_DDD", language);
                string MMFormat = DefaultNameResources.ResourceManager.GetString("DefaultValueElement_MM", language);
                string MMMFormat = DefaultNameResources.ResourceManager.GetString("DefaultValueElement_MMM", language);
                string YYFormat = DefaultNameResources.ResourceManager.GetString("DefaultValueElement_YY", language);
                string YYYYFormat = DefaultNameResources.ResourceManager.GetString("DefaultValueElement_YYYY", language);
                string MMDDYYYYFormat = DefaultNameResources.ResourceManager.GetString("DefaultValueElement_MMDDYYYY", language);
                string YYYYMMDDFormat = DefaultNameResources.ResourceManager.GetString("DefaultValueElement_YYYYMMDD", language);
                string DDMMYYYYFormat = DefaultNameResources.ResourceManager.GetString("DefaultValueElement_DDMMYYYY", language);
                string YYJJJFormat = DefaultNameResources.ResourceManager.GetString("DefaultValueElement_YYJJJ", language);

                List<FormatLanguages> list = new List<FormatLanguages>();

                FormatLanguages formatLanguatages = new FormatLanguages();
                formatLanguatages.FormatIndex = 1;
                formatLanguatages.Format = JJJFormat;
                list.Add(formatLanguatages);

                FormatLanguages formatLanguatages3 = new FormatLanguages();
                formatLanguatages3.FormatIndex = 2;
                formatLanguatages3.Format = DDFormat;
                list.Add(formatLanguatages3);

                FormatLanguages formatLanguatages4 = new FormatLanguages();
                formatLanguatages4.FormatIndex = 3;
                formatLanguatages4.Format = DDDFormat;
                list.Add(formatLanguatages4);

                FormatLanguages formatLanguatages5 = new FormatLanguages();
                formatLanguatages5.FormatIndex = 4;
                formatLanguatages5.Format = MMFormat;
                list.Add(formatLanguatages5);

                FormatLanguages formatLanguatages6 = new FormatLanguages();
                formatLanguatages6.FormatIndex = 5;
                formatLanguatages6.Format = MMMFormat;
                list.Add(formatLanguatages6);

                FormatLanguages formatLanguatages7 = new FormatLanguages();
                formatLanguatages7.FormatIndex = 6;
                formatLanguatages7.Format = YYFormat;
                list.Add(formatLanguatages7);

                FormatLanguages formatLanguatages8 = new FormatLanguages();
                formatLanguatages8.FormatIndex = 7;
                formatLanguatages8.Format = YYYYFormat;
                list.Add(formatLanguatages8);

                FormatLanguages formatLanguatages9 = new FormatLanguages();
                formatLanguatages9.FormatIndex = 8;
                formatLanguatages9.Format = MMDDYYYYFormat;
                list.Add(formatLanguatages9);

                FormatLanguages formatLanguatages10 = new FormatLanguages();
                formatLanguatages10.FormatIndex = 9;
                formatLanguatages10.Format = YYYYMMDDFormat;
                list.Add(formatLanguatages10);

                FormatLanguages formatLanguatages11 = new FormatLanguages();
                formatLanguatages11.FormatIndex = 10;
                formatLanguatages11.Format = DDMMYYYYFormat;
                list.Add(formatLanguatages11);

                FormatLanguages formatLanguatages12 = new FormatLanguages();
                formatLanguatages12.FormatIndex = 11;
                formatLanguatages12.Format = YYJJJFormat;
                list.Add(formatLanguatages12);


				// Lets FindFormatLanguages recognize quoted literals. It is index 12 here but 13
				// in the format list, so default and format lists must not be mixed in one
				// conversion.
				FormatLanguages quoteLanguatages = new FormatLanguages();
				quoteLanguatages.FormatIndex = 12;
				quoteLanguatages.Format = "\"";
				list.Add(quoteLanguatages);



				// Counts every availableValue visited, including dropped duplicates.
				int index = 0;
				// Starting at 2 means the first two availableValues never receive an entry.
				for (int i = 2; i < availableValues.Length; i++)
				{
					DefaultIndexValue availableValue = availableValues[i];
					FormatLanguages formatLanguages = new FormatLanguages();
					formatLanguages.FormatIndex = 13 + index;
					// The counter advances even when the entry is dropped below, so each
					// availableValue keeps the same FormatIndex in every culture. Example:
					// positions 2, 3 and 4 map to 13, 14 and 15. If position 3 duplicates an
					// existing Format, index 14 is simply missing, and position 4 still gets 15.
					index++;
					formatLanguages.Format = availableValue.Tag;
					// Duplicates are detected by exact Format equality against entries already in
					// this culture's list.
					FormatLanguages existFormatLanguages = GetFormatLanguages(formatLanguages.Format, list);
					if (existFormatLanguages == null)
					{
						list.Add(formatLanguages);
					}
				}

                defaultLanguagesDictionary.Add(language, list);
            }
            DefaultLanguagesDictionary = defaultLanguagesDictionary;
        }

        /// <summary>
        /// For each culture, indices 1..6 are composite date patterns and 7..12 are single date
        /// tokens, with 13 as the quote. These are followed by common tokens 14..25, time tokens
        /// 26..30 and composite times 31..32.
        /// </summary>
        private void BuildFormatLanguagesList()
        {
            Dictionary<CultureInfo, List<FormatLanguages>> formatLanguagesDictionary = new Dictionary<CultureInfo, List<FormatLanguages>>();

            foreach (CultureInfo language in _supportedLanguages)
            {
                string DDFormat = Properties.Resources.ResourceManager.GetString("FormatString_DD", language);
                string DDDFormat = Properties.Resources.ResourceManager.GetString("FormatString_DDD", language);
                string MMFormat = Properties.Resources.ResourceManager.GetString("FormatString_MM", language);
                string MMMFormat = Properties.Resources.ResourceManager.GetString("FormatString_MMM", language);
                string JJJFormat = Properties.Resources.ResourceManager.GetString("FormatString_JJJ", language);
                string YYYYFormat = Properties.Resources.ResourceManager.GetString("FormatString_YYYY", language);
                string YYFormat = Properties.Resources.ResourceManager.GetString("FormatString_YY", language);

                List<FormatLanguages> list = new List<FormatLanguages>();

                FormatLanguages formatLanguatages = new FormatLanguages();
                formatLanguatages.FormatIndex = 1;
                // The hyphens are wrapped in quotes so the scanner reads them as one quoted
                // literal. For example, DD"-"MM"-"YYYY.
                formatLanguatages.Format = DDFormat + "\"-\"" + MMFormat + "\"-\"" + YYYYFormat;
                list.Add(formatLanguatages);

                FormatLanguages formatLanguatages1 = new FormatLanguages();
                formatLanguatages1.FormatIndex = 2;
                formatLanguatages1.Format = DDFormat + MMFormat + YYYYFormat;
                list.Add(formatLanguatages1);

                FormatLanguages formatLanguatages2 = new FormatLanguages();
                formatLanguatages2.FormatIndex = 3;
                formatLanguatages2.Format = MMFormat + DDFormat + YYYYFormat;
                list.Add(formatLanguatages2);

                FormatLanguages formatLanguatages3 = new FormatLanguages();
                formatLanguatages3.FormatIndex = 4;
                formatLanguatages3.Format = YYYYFormat + MMFormat + DDFormat;
                list.Add(formatLanguatages3);

                FormatLanguages formatLanguatages4 = new FormatLanguages();
                formatLanguatages4.FormatIndex = 5;
                formatLanguatages4.Format = JJJFormat;
                list.Add(formatLanguatages4);

                FormatLanguages formatLanguatages5 = new FormatLanguages();
                formatLanguatages5.FormatIndex = 6;
                formatLanguatages5.Format = YYFormat + JJJFormat;
                list.Add(formatLanguatages5);

                FormatLanguages formatLanguatages6 = new FormatLanguages();
                formatLanguatages6.FormatIndex = 7;
                formatLanguatages6.Format = DDFormat;
                list.Add(formatLanguatages6);

                FormatLanguages formatLanguatages7 = new FormatLanguages();
                formatLanguatages7.FormatIndex = 8;
                formatLanguatages7.Format = DDDFormat;
                list.Add(formatLanguatages7);

                FormatLanguages formatLanguatages8 = new FormatLanguages();
                formatLanguatages8.FormatIndex = 9;
                formatLanguatages8.Format = MMFormat;
                list.Add(formatLanguatages8);

                FormatLanguages formatLanguatages9 = new FormatLanguages();
                formatLanguatages9.FormatIndex = 10;
                formatLanguatages9.Format = MMMFormat;
                list.Add(formatLanguatages9);

                FormatLanguages formatLanguatages10 = new FormatLanguages();
                formatLanguatages10.FormatIndex = 11;
                formatLanguatages10.Format = YYFormat;
                list.Add(formatLanguatages10);

                FormatLanguages formatLanguatages11 = new FormatLanguages();
                formatLanguatages11.FormatIndex = 12;
                formatLanguatages11.Format = YYYYFormat;
                list.Add(formatLanguatages11);

				FormatLanguages formatLanguatages12 = new FormatLanguages();
				formatLanguatages12.FormatIndex = 13;
				formatLanguatages12.Format = "\"";
				list.Add(formatLanguatages12);

                //all FormatCommonGroup
                for (int i = 2; i < FormatCommonGroup.Length; i++)
                {
                    FormatString commonFormatString = FormatCommonGroup[i];
                    FormatLanguages formatLanguages = new FormatLanguages();
                    // i starts at 2, so the first entry added gets index 14, directly after the
                    // quote at 13.
                    formatLanguages.FormatIndex = 12 + i;
                    // Sample comes from the same FormatString objects for every culture; only the
                    // date tokens above are looked up per culture.
                    formatLanguages.Format = commonFormatString.Sample;
                    list.Add(formatLanguages);
                } 

                //all FormatTimeGroup
                for (int i = 0; i < FormatTimesGroup.Length; i++)
                {
                    FormatLanguages formatLanguages = new FormatLanguages();
                    // Example: the first time token gets 12 + 14 + 0 = 26.
                    formatLanguages.FormatIndex = 12 + FormatCommonGroup.Length + i;
                    formatLanguages.Format = FormatTimesGroup[i].Sample;
                    list.Add(formatLanguages);
                }
                 
                // GetUpperBound(0) is the last row index, so the loop covers every row.
                for (int i = 0; i <= FormatSpecialTimesGroup.GetUpperBound(0); i++)
                {
                    FormatLanguages formatLanguages = new FormatLanguages();
                    // With five time tokens, the two rows get 31 and 32.
                    formatLanguages.FormatIndex = 12 + FormatCommonGroup.Length + FormatTimesGroup.Length + i;
                    formatLanguages.Format = FormatSpecialTimesGroup[i, 0];
                    list.Add(formatLanguages);
                }


                formatLanguagesDictionary.Add(language, list);
            }
            // The dictionary is assigned only after every culture's list is complete.
            FormatLanguagesDictionary = formatLanguagesDictionary;
        }

        /// <summary>
        /// because of different language, the format is different.we need convent
        /// </summary>
        /// <param name="format"></param>
        /// <param name="oldLanguage"></param>
        /// <returns></returns>
        public string ConvertFormatToCurrentLanguage(string format , string oldLanguage)
        {
            // The CultureInfo constructor throws for a name .NET does not recognize; only
            // recognized but unsupported cultures reach the en-US fallback.
            CultureInfo oldCultureInfo = new CultureInfo(oldLanguage);
            // The target is the thread's CurrentCulture, not its CurrentUICulture.
            CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;

            // IsSupportedLanguage may swap in a supported culture with the same parent, so de-AT
            // becomes de-DE. Anything else falls back to en-US.
            if (!IsSupportedLanguage(ref oldCultureInfo))
            {
                oldCultureInfo = new CultureInfo("en-US");
            }

            if (!IsSupportedLanguage(ref cultureInfo))
            {
                cultureInfo = new CultureInfo("en-US");
            }

            // Both lookups find their key because each culture now equals an entry of
            // _supportedLanguages or is en-US.
            List<FormatLanguages> oldLanguageList = FormatLanguagesDictionary[oldCultureInfo];
            List<FormatLanguages> currentLanguageList = FormatLanguagesDictionary[cultureInfo];

            return ConvertFormatToCurrentLanguage(format, oldLanguageList, currentLanguageList);
        }

        /// <summary>
        /// Returns true when cultureInfo equals a supported culture or shares its Parent with one.
        /// In the second case the ref argument is replaced by that supported culture. Example:
        /// en-GB has parent en, like en-US, so it becomes en-US.
        /// </summary>
        private bool IsSupportedLanguage(ref CultureInfo cultureInfo)
        {
            foreach (CultureInfo item in _supportedLanguages)
            {
                if (item.Equals(cultureInfo))
                {
                    return true;
                }
                else if (item.Parent.Equals(cultureInfo.Parent))
                {
                    cultureInfo = item;
                    return true;
                }
            }

            // A false result makes both callers fall back to en-US.
            return false;
        }

        /// <summary>
        /// convert default value by language
        /// </summary>
        /// <param name="format"></param>
        /// <param name="oldLanguage"></param>
        /// <returns></returns>
        public string ConvertDefaultToCurrentLanguage(string format, string oldLanguage)
        {
            // Same culture resolution as the format conversion, but the lists come from the
            // default-value dictionary.
            CultureInfo oldCultureInfo = new CultureInfo(oldLanguage);
            CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;

            if (!IsSupportedLanguage(ref oldCultureInfo))
            {
                oldCultureInfo = new CultureInfo("en-US");
            }

            if (!IsSupportedLanguage(ref cultureInfo))
            {
                cultureInfo = new CultureInfo("en-US");
            }

            List<FormatLanguages> oldLanguageList = DefaultLanguagesDictionary[oldCultureInfo];
            List<FormatLanguages> currentLanguageList = DefaultLanguagesDictionary[cultureInfo];

            return ConvertFormatToCurrentLanguage(format, oldLanguageList, currentLanguageList);
        }

        /// <summary>
        /// change nomatter from old language to another language
        /// </summary>
        /// <param name="format"></param>
        /// <param name="formatLanguagesList"></param>
        /// <param name="currentFormatLanguagesList"></param>
        /// <returns></returns>
        public string ConvertFormatToCurrentLanguage(string format, List<FormatLanguages> formatLanguagesList, List<FormatLanguages> currentFormatLanguagesList)
        {
            // Collects the translated output piece by piece.
            StringBuilder stringBuilder = new StringBuilder();

            // These descriptions identify barcode entries. The placeholders those entries match
            // are copied through unchanged instead of being translated.
            string batchClassBarcodeValue = DefaultIndexValue.Barcode.Description;
            string barcodeTypeValue = DefaultIndexValue.BarcodeType.Description;
            // Keeps the untouched input so it can be returned whole if parsing reaches text it
            // cannot place.
            string formatString = format;

            // Each pass consumes a prefix of format and appends its translation. The loop ends
            // when nothing remains, so an empty or null input returns an empty string.
            while (!string.IsNullOrEmpty(format))
            {
                //is known language
                FormatLanguages formatLanguages = FindFormatLanguages(format, formatLanguagesList);
                // A null result means no token in the source list starts the remaining text.
                if (formatLanguages != null)
                {
                    if (formatLanguages.Format.Equals("\""))
                    {
                        //quote
                        string quoteValue = formatLanguages.Format + formatLanguages.Tag + formatLanguages.Format;
                        format = format.Substring(quoteValue.Length);
                        stringBuilder.Append(quoteValue);
                    }
                    else if (formatLanguages.Format == barcodeTypeValue)
                    {
                        // Tag holds the whole matched placeholder, including its number. It is
                        // consumed and copied verbatim.
                        format = format.Substring(formatLanguages.Tag.ToString().Length);
                        stringBuilder.Append(formatLanguages.Tag.ToString());
                    }

                    else if (formatLanguages.Format == batchClassBarcodeValue)
                    {
                        format = format.Substring(formatLanguages.Tag.ToString().Length);
                        stringBuilder.Append(formatLanguages.Tag.ToString());
                    }

                    else
                    {
                        // An ordinary token: its source-language text is consumed, and the target
                        // token with the same FormatIndex is appended. If the target list has no
                        // such index, an empty string is appended.
                        format = format.Substring(formatLanguages.Format.Length);
                        stringBuilder.Append(GetFormatLanguagesByIndex(formatLanguages, currentFormatLanguagesList));
                    }
                }
                else
                {
                    // Unmatched text is copied up to and including the first ">". A ">" at
                    // position 0 counts as not found.
                    if (format.IndexOf(">") > 0)
                    {
                        //unkown
                        string unKonwFormat = format.Substring(0, format.IndexOf(">") + 1);
                        format = format.Substring(unKonwFormat.Length);
                        stringBuilder.Append(unKonwFormat);
                    }
                    else
                    {
                        // Unmatched text without a usable ">" ends the conversion. The whole
                        // original input is returned, and the partial output is discarded.
                        return formatString;
                    }
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// In any language(the order and number in list keep the same)
        /// format with information in old Language, we can find out the index
        /// format that can find index in another language,and the new format
        /// </summary>
        /// <param name="formatLanguages"></param>
        /// <param name="currentformatLanguages"></param>
        /// <returns></returns>
        private string GetFormatLanguagesByIndex(FormatLanguages formatLanguages, List<FormatLanguages> currentformatLanguages)
        {
            // Linear search that returns the first entry with the same FormatIndex, or an empty
            // string if none has it.
            foreach (FormatLanguages currentTextFormatLangauges in currentformatLanguages)
            {
                if (currentTextFormatLangauges.FormatIndex == formatLanguages.FormatIndex)
                {
                    return currentTextFormatLangauges.Format;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// returns the list element whose format equals the given format
        /// </summary>
        /// <param name="format"></param>
        /// <param name="formatLanguagesList"></param>
        /// <returns></returns>
        private static FormatLanguages GetFormatLanguages(string format, List<FormatLanguages> formatLanguagesList)
        {
            // Returns the first entry whose Format equals format exactly, or null if there is
            // none.
            foreach (FormatLanguages listItem in formatLanguagesList)
            {
                if (listItem.Format == format)
                {
                    return listItem;
                }
            }
            return null;
        }

        /// <summary>
        /// given a format string, return the element information
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        private static FormatLanguages FindFormatLanguages(string format, List<FormatLanguages> formatLanguagesList)
        {
            string batchClassBarcodeValue = DefaultIndexValue.Barcode.Description;
            string barcodeTypeValue = DefaultIndexValue.BarcodeType.Description;

            // The list is scanned from its last entry to its first, and the first entry whose
            // Format starts the input wins. Later entries therefore take precedence; for example,
            // the composite times 31 and 32 are tried before the Hour24 and Hour12 tokens they
            // begin with.
            int i = formatLanguagesList.Count - 1;

 			while (i>=0)
			{
				// StartsWith(string) uses a culture-sensitive comparison with the current culture.
				if (format.StartsWith(formatLanguagesList[i].Format))
				{
					if (formatLanguagesList[i].Format.Equals("\""))
					{
						//quote
						int closeQuote = format.IndexOf(formatLanguagesList[i].Format, 1);
						if (closeQuote < 0)
						{
							return null;
						}
						// Stores the text between the quotes; for "\"ab\"DD" the Tag is "ab".
						formatLanguagesList[i].Tag = format.Substring(1, closeQuote - 1);
					}
					return formatLanguagesList[i];
				}

                // Barcode entries cannot match literally, because their description has "{" where
                // the input has a number. They are therefore parsed separately when the prefix
                // test above fails.
                if (formatLanguagesList[i].Format == barcodeTypeValue)
                {
                    // The position of "{" in the description is also where the number begins in
                    // the input, since the input must start with the same prefix.
                    int PosOfOpenBracketElement = barcodeTypeValue.IndexOf("{");
                    string formatBeginSubString = barcodeTypeValue.Substring(0, PosOfOpenBracketElement);

                    if (format.StartsWith(formatBeginSubString))
                    {
                        // The number runs up to "Type>", and Tag keeps the input through that
                        // marker (+5 is its length). Example: with a prefix of length 8 and
                        // "Type>" at 10, Substring(8, 2) must parse as an int, and Tag is the
                        // first 15 characters.
                        int PosOfCloseBracketElement = format.IndexOf("Type>");

                        if (PosOfCloseBracketElement > 0 && (PosOfCloseBracketElement - PosOfOpenBracketElement) > 0)
                        {
                            string mayBeAnIndexInBarcodeType = format.Substring(PosOfOpenBracketElement, PosOfCloseBracketElement - PosOfOpenBracketElement);

                            int index;
                            // If the text is not an integer, the scan moves on to earlier entries.
                            if (int.TryParse(mayBeAnIndexInBarcodeType, out index))
                            {
                                formatLanguagesList[i].Tag = format.Substring(0, PosOfCloseBracketElement + 5);
                                return formatLanguagesList[i];
                            }

                        }
                    }


                }

                else if (formatLanguagesList[i].Format == batchClassBarcodeValue)
                {
                    int PosOfOpenBracketElement = batchClassBarcodeValue.IndexOf("{");
                    string formatBeginSubString = batchClassBarcodeValue.Substring(0, PosOfOpenBracketElement);

                    if (format.StartsWith(formatBeginSubString))
                    {
                        // The number ends at the first ">", and the +1 below includes that
                        // character in Tag.
                        int PosOfCloseBracketElement = format.IndexOf(">");

                        if ((PosOfCloseBracketElement > 0) && (PosOfCloseBracketElement - PosOfOpenBracketElement) > 0)
                        {
                            string mayBeAnIndexInBarcode = format.Substring(PosOfOpenBracketElement, PosOfCloseBracketElement - PosOfOpenBracketElement);

                            int index;
                            if (int.TryParse(mayBeAnIndexInBarcode, out index))
                            {
                                formatLanguagesList[i].Tag = format.Substring(0, PosOfCloseBracketElement + 1);
                                return formatLanguagesList[i];
                            }

                        }
                    }
                }
				// Moves to the previous entry. When none is left, the method returns null.
				i--;
			}

            return null;
        }

        /// <summary>
        /// Ten cultures. Both builders create one list per culture in this order.
        /// </summary>
        private void BuildSupportedLanguages()
        {
            _supportedLanguages.Add(CultureInfo.GetCultureInfo("en-US"));
            _supportedLanguages.Add(CultureInfo.GetCultureInfo("de-DE"));
            _supportedLanguages.Add(CultureInfo.GetCultureInfo("es-ES"));
            _supportedLanguages.Add(CultureInfo.GetCultureInfo("it-IT"));
            _supportedLanguages.Add(CultureInfo.GetCultureInfo("cs-CZ"));
            _supportedLanguages.Add(CultureInfo.GetCultureInfo("ja-JP"));
            _supportedLanguages.Add(CultureInfo.GetCultureInfo("ru-RU"));
            _supportedLanguages.Add(CultureInfo.GetCultureInfo("fr-FR"));
            _supportedLanguages.Add(CultureInfo.GetCultureInfo("pt-BR"));
            _supportedLanguages.Add(CultureInfo.GetCultureInfo("zh-CN"));
        }

    }
}
