/*
 * Turns a date/time string laid out by a caller-supplied format into the form SharePoint 2007
 * expects, such as 2021-03-05T14:07:09Z. Parse first has StandardizeDefaultValueAndFormat strip
 * quoted literals and angle brackets and mark the date parts with D, M and Y. It then cuts each
 * part out of the value at the position its letter run holds in the format, widens two-digit years
 * and reparses the joined pieces with the invariant culture. Parts the format lacks take the
 * current date or time. Parse reports a failed parse as DateTime.MinValue, which
 * ParseToServerString turns into an empty string.
 */
using System;
using System.Globalization;

namespace Galtarix.Eclipse.SharePoint2007Release
{
    /// <summary>
    /// SharePoint 2007 Date Time helper
    /// </summary>
    public sealed class DateTimeHelper
    {
        /// <summary>
        /// T and Z are literal characters here: the value is written as it stands, with no
        /// time-zone conversion.
        /// </summary>
        private const string UTC_DATE_TIME_FORMAT = "yyyy-MM-ddTHH:mm:ssZ";

        /// <summary>
        /// Parse the income DateTime value to compatible DateTime value for SharePoint Target Site.
        /// </summary>
        /// <param name="value">the datetime value to convert</param>
        /// <param name="eFormat">the target format</param>
        /// <returns>the compatible DateTime value for SharePoint Target Site.</returns>
        public static string ParseToServerString(string value, string eFormat)
        {
            // An empty value (ArgumentNullException), an empty format (FormatException) and a
            // MinValue result all become an empty string, so callers only need to test for empty.
            try
            {
                DateTime dateTime = Parse(value, eFormat);
                if (dateTime != DateTime.MinValue)
                {
                    return ParseToServerString(dateTime);
                }
                return string.Empty;
            }
            catch (ArgumentNullException)
            {
                return string.Empty;
            }
            catch (FormatException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Convert the DateTime value to string value of UTC which compatible with target SharePoint site.
        /// </summary>
        /// <param name="dateTime">the DateTime value to convert.</param>
        /// <returns>the string value of UTC.</returns>
        public static string ParseToServerString(DateTime dateTime)
        {
            return dateTime.ToString(UTC_DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parse the string value to DateTime value as per target format.
        /// </summary>
        /// <param name="value">the string value to parse</param>
        /// <param name="eFormat">the target format</param>
        /// <returns>the DateTime value</returns>
        /// <exception cref="System.ArgumentNullException">the DateTime value is null empty.</exception>
        /// <exception cref="System.FormatException">the DateTime format is wrong</exception>
        public static DateTime Parse(string value, string eFormat)
        {
            string ddValueString = string.Empty;
            string mmValueString = string.Empty;
            string yyValueString = string.Empty;
            string hh24ValueString = string.Empty;
            string mmValueShortString = string.Empty;
            string ssValueString = string.Empty;
            string amPmValueString = string.Empty;
            string dateTimeString = string.Empty;

            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException("value");
            }
            // Called outside the try, so the FormatException it throws for an empty format reaches
            // the caller instead of becoming MinValue.
            StandardizeDefaultValueAndFormat(ref value, ref eFormat);
            try
            {
                // Day, year, hour, second and AM/PM letters match case-insensitively, but month
                // needs uppercase M and minute lowercase m so the two stay apart. Example: format
                // DD/MM/YYYY HH:mm:ss with value 05/03/2021 14:07:09 gives 05, 03, 2021, 14, 07
                // and 09.
                ddValueString = RetreiveValue(value, eFormat, "D", false, DateTime.Today.Day.ToString());
                mmValueString = RetreiveValue(value, eFormat, "M", true, DateTime.Today.Month.ToString());
                // A three-character month is read as an abbreviated name and numbered by
                // LocHelper; on -1 the text is kept for DateTime.Parse to accept or reject.
                if (mmValueString.Length == 3)
                {
                    int nIndex = LocHelper.GetMonthByAbbreviatedMonthName(mmValueString);
                    if (nIndex != -1)
                    {
                        mmValueString = nIndex.ToString();
                    }
                }
                yyValueString = RetreiveValue(value, eFormat, "Y", false, DateTime.Today.Year.ToString());
                if (!string.IsNullOrEmpty(yyValueString))
                {
                    yyValueString = ToFullYearString(yyValueString);
                }
                // Year-month-day order parses unambiguously under the invariant culture. If any
                // part is empty (for example an unreadable year), no date is written and
                // DateTime.Parse uses the current date for the time-only string.
                if (!string.IsNullOrEmpty(ddValueString) && !string.IsNullOrEmpty(mmValueString) && !string.IsNullOrEmpty(yyValueString))
                {
                    dateTimeString = yyValueString + "-" + mmValueString + "-" + ddValueString;
                }
                // Missing time parts default to the current clock, so a date-only format still
                // yields the time of day rather than midnight.
                hh24ValueString = RetreiveValue(value, eFormat, "H", false, DateTime.Now.Hour.ToString());
                mmValueShortString = RetreiveValue(value, eFormat, "m", true, DateTime.Now.Minute.ToString());
                ssValueString = RetreiveValue(value, eFormat, "s", false, DateTime.Now.Second.ToString());
                if (!string.IsNullOrEmpty(hh24ValueString) && !string.IsNullOrEmpty(mmValueShortString) && !string.IsNullOrEmpty(ssValueString))
                {
                    if (string.IsNullOrEmpty(dateTimeString))
                    {
                        dateTimeString = hh24ValueString + ":" + mmValueShortString + ":" + ssValueString;
                    }
                    else
                    {
                        dateTimeString += " " + hh24ValueString + ":" + mmValueShortString + ":" + ssValueString;
                    }
                }
                amPmValueString = RetreiveValue(value, eFormat, "t", false, string.Empty);
                if (!string.IsNullOrEmpty(amPmValueString))
                {
                    dateTimeString += " " + LocHelper.GetAmPmDesignator(amPmValueString);
                }
                // Month 13, an unknown month name or mismatched text ends in one of the caught
                // exceptions and returns DateTime.MinValue.
                return DateTime.Parse(dateTimeString, CultureInfo.InvariantCulture);
            }
            catch (ArgumentNullException)
            {
                return DateTime.MinValue;
            }
            catch (FormatException)
            {
                return DateTime.MinValue;
            }
            catch (ArgumentOutOfRangeException)
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Retrieve value by given parameters.
        /// </summary>
        /// <param name="value">the string value</param>
        /// <param name="format">the target format</param>
        /// <param name="pattern">the pattern string to retrieve</param>
        /// <param name="caseSensitive">indicates case sensitive or insensitive.</param>
        /// <param name="defaultValue">the default value of pattern string</param>
        /// <returns>the retrieved value.</returns>
        private static string RetreiveValue(string value, string format, string pattern, bool caseSensitive, string defaultValue)
        {
            int patternIndex = 0;
            int patternLength = 0;
            string retreivedValue = string.Empty;
            // Only format and pattern are uppercased; value is not, since only positions are taken
            // from the format.
            if (!caseSensitive)
            {
                format = format.ToUpper();
                pattern = pattern.ToUpper();
            }
            patternIndex = format.IndexOf(pattern);
            if (patternIndex != -1)
            {
                // Only the first run of the letter counts; this measures how many copies follow
                // patternIndex, stopping at the end of the format.
                for (; (patternLength + patternIndex) < format.Length; patternLength++)
                {
                    if (!format.Substring(patternIndex + patternLength, 1).Equals(pattern))
                    {
                        break;
                    }
                }
                // Value must line up character for character with the format; if it is too short
                // to hold the run, the default is used rather than a partial cut, e.g. format YYYY
                // against value 21.
                if ((patternIndex + patternLength) <= value.Length)
                {
                    retreivedValue = value.Substring(patternIndex, patternLength);
                }
                else
                {
                    retreivedValue = defaultValue;
                }
            }
            else
            {
                retreivedValue = defaultValue;
            }
            return retreivedValue;
        }

        /// <summary>
        /// Convert the year values from short pattern to long pattern for Sharepoint site
        /// </summary>
        /// <param name="year">the source year value wants to convert</param>
        /// <returns>long pattern year value or empty string if failed</returns>
        private static string ToFullYearString(string year)
        {
            // Two-digit years are widened by ParseExact with yy, using the invariant calendar's
            // century window (21 gives 2021, 95 gives 1995); other lengths, such as three digits,
            // leave dateTime at its default and return empty, as does non-numeric text.
            int yearLength = year.Length;
            string[] yearFormat = { "yy", "yyyy" };
            DateTime dateTime;
            try
            {
                dateTime = default(System.DateTime);
                if (yearLength == 2)
                {
                    dateTime = DateTime.ParseExact(year, yearFormat[0], CultureInfo.InvariantCulture);
                }
                else if (yearLength == 4)
                {
                    dateTime = DateTime.ParseExact(year, yearFormat[1], CultureInfo.InvariantCulture);
                }
                return (dateTime != default(System.DateTime)) ? dateTime.Year.ToString() : string.Empty;
            }
            catch (ArgumentNullException)
            {
                return string.Empty;
            }
            catch (FormatException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Make the format and value compatible with date parse.
        /// </summary>
        /// <param name="value">the source value wants to standardize</param>
        /// <param name="eFormat">the target format wants to standardize</param>
        private static void StandardizeDefaultValueAndFormat(ref string value, ref string eFormat)
        {
            int mark1 = 0;
            int mark2 = 0;
            // The backups restore both strings when stripping throws ArgumentOutOfRangeException,
            // as an unpaired quote or '<' does when its partner's index comes back -1.
            string backupValue = value;
            string backupFormat = eFormat;
            try
            {
                string dateMark = string.Empty;
                // Each pass removes whichever of a quote or '<' comes first; a lone '>' takes the
                // quote branch with index -1 and throws into the catch.
                while (eFormat.IndexOf("\"") != -1 || eFormat.IndexOfAny(new Char[] { '<', '>' }) != -1)
                {
                    int markIndex = eFormat.IndexOf("<");
                    int quotationMark = eFormat.IndexOf("\"");
                    if (markIndex == -1)
                    {
                        dateMark = "\"";
                    }
                    else if (quotationMark == -1)
                    {
                        dateMark = "<";
                    }
                    else if (quotationMark > markIndex)
                    {
                        dateMark = "<";
                    }
                    else
                    {
                        dateMark = "\"";
                    }
                    if (!string.IsNullOrEmpty(dateMark))
                    {
                        if (dateMark.Equals("\""))
                        {
                            // Quoted text appears in the format with its quotes and in value
                            // without them. Both lose it and gain one space, keeping later
                            // positions aligned: format dd"at"HH with value 05at14 become dd HH
                            // and 05 14.
                            mark1 = quotationMark;
                            mark2 = eFormat.IndexOf("\"", mark1 + 1);
                            eFormat = eFormat.Remove(mark1, mark2 - mark1 + 1);
                            eFormat = eFormat.Insert(mark1, " ");
                            value = value.Remove(mark1, mark2 - mark1 - 1);
                            value = value.Insert(mark1, " ");
                        }
                        else if (dateMark.Equals("<"))
                        {
                            // Bracketed letters stay in the format; value has no brackets. The '<'
                            // is dropped and the '>' becomes a space, with a matching space
                            // inserted into value: format <dd>/MM with value 05/03 become dd /MM
                            // and 05 /03.
                            mark1 = markIndex;
                            mark2 = eFormat.IndexOf(">", mark1 + 1);
                            eFormat = eFormat.Remove(mark1, 1);
                            eFormat = eFormat.Remove(mark2 - 1, 1);
                            eFormat = eFormat.Insert(mark2 - 1, " ");
                            value = value.Insert(mark2 - 1, " ");
                        }
                        dateMark = string.Empty;
                    }
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                value = backupValue;
                eFormat = backupFormat;
            }
            if (string.IsNullOrEmpty(eFormat))
            {
                throw new FormatException();
            }
            // Replaces the system culture's day, month and year patterns from LocHelper with the
            // letters Parse searches for.
            eFormat = eFormat.Replace(LocHelper.GetSystemDayPattern(), "D");
            eFormat = eFormat.Replace(LocHelper.GetSystemMonthPattern(), "M");
            eFormat = eFormat.Replace(LocHelper.GetSystemYearPattern(), "Y");
        }
    }
}
