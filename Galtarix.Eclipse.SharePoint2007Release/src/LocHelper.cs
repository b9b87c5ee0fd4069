using System;
using System.Globalization;

namespace Galtarix.Eclipse.SharePoint2007Release
{
    public sealed class LocHelper
    {
        // Eclipse support only getting info about "current" culture not specified
        static CultureInfo sysCultureInfo = CultureInfo.CurrentCulture;

        /// <summary>
        /// Return the month from its 3 first letters representation
        /// </summary>
        /// <param name="aMonthName">the month in the form of its first three letter</param>
        /// <returns>the month number</returns>
        public static int GetMonthByAbbreviatedMonthName(string aMonthName)
        {
            for (int i = 0; i < sysCultureInfo.DateTimeFormat.AbbreviatedMonthNames.Length; i++)
            {
                string currentMonthName = sysCultureInfo.DateTimeFormat.AbbreviatedMonthNames[i];
                if (currentMonthName.ToUpper().Equals(aMonthName.ToUpper()))
                {
                    // Returns a 1-based month number, or -1 if nothing matches. The comparison
                    // ignores case, and a null name throws.
                    return (i + 1);
                }
            }

            return -1;
        }

        /// <summary>
        /// Return either AM or PM untranslated
        /// </summary>
        /// <param name="designator">localized representation of AM or PM</param>
        /// <returns>The submited hour designator either AM or PM</returns>
        public static string GetAmPmDesignator(string designator)
        {
            if (sysCultureInfo.DateTimeFormat.AMDesignator.ToUpper().Equals(designator.ToUpper()))
            {
                // Maps a localized designator to the invariant "AM" or "PM", and returns an empty
                // string for anything else.
                return CultureInfo.InvariantCulture.DateTimeFormat.AMDesignator;
            }
            else if (sysCultureInfo.DateTimeFormat.PMDesignator.ToUpper().Equals(designator.ToUpper()))
            {
                return CultureInfo.InvariantCulture.DateTimeFormat.PMDesignator;
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Return the pattern for day
        /// </summary>
        /// <returns>The pattern for day</returns>
        public static string GetSystemDayPattern()
        {
            // For a specific culture such as "de-CH", Parent is "de". Any language not listed
            // falls to the default letter.
            String parentCultureName = sysCultureInfo.Parent.Name;
            switch (parentCultureName.ToUpper())
            {
                case "DE": return "T";
                case "FR": return "j";
                case "IT": return "G";
                default: return "D";
            }
        }

        /// <summary>
        /// Return the pattern for month
        /// </summary>
        /// <returns>The pattern for month</returns>
        public static string GetSystemMonthPattern()
        {
            String parentCultureName = sysCultureInfo.Parent.Name;
            switch (parentCultureName.ToUpper())
            {
                default: return "M";
            }
        }

        /// <summary>
        /// Return the pattern for year
        /// </summary>
        /// <returns>The pattern for year</returns>
        public static string GetSystemYearPattern()
        {
            String parentCultureName = sysCultureInfo.Parent.Name;
            switch (parentCultureName.ToUpper())
            {
                case "DE": return "J";
                case "ES": return "A";
                case "FR": return "A";
                case "IT": return "A";
                case "PT": return "A";
                default: return "Y";
            }
        }
    }
}
