/*
 * Turns a format string into an anchored regular expression and a maximum input length, then
 * checks date and time values matched by that expression for consistency. The static constructor
 * builds one FormatString per token: a mask pattern that finds the token in the format string, and
 * a value pattern it becomes. Culture-specific day, month and AM/PM names are read once, when the
 * type is initialised. Validate splits out quoted literals, then repeaters, then single elements,
 * and appends each value pattern in order. Date and time elements become named groups, and
 * ValidateDateTime reads those groups back by GroupName from a regex built by Validate with
 * checkOnly false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Galtarix.VRS.UI.Common.Tools.Properties;

namespace Galtarix.VRS.UI.Common.Tools
{
	public class FormatString
	{
		/// <summary>
		/// One piece of the format string: either a quoted literal with its quotes still attached,
		/// or a run of unquoted tokens.
		/// </summary>
		protected struct FormatSegment
		{
			public readonly string Value;
			public readonly bool IsQuote;

			public FormatSegment(string value, bool isQuote)
			{
				this.Value = value;
				this.IsQuote = isQuote;
			}
		}

		public readonly string Sample;
		public readonly string Description;
		public readonly string GroupName;
		/// <summary>
		/// Finds this token inside a format string; the lookarounds keep one token from matching
		/// part of a longer one.
		/// </summary>
		protected readonly Regex MaskRegex;
		/// <summary>
		/// Regex text the token expands to. For elements with a group name it is wrapped in a named
		/// group; for repeaters it holds ${repeat}, ${from} and ${to} substitutions.
		/// </summary>
		protected readonly string ValueRegex;
		/// <summary>
		/// Case-insensitive backreference to the named group, emitted for later occurrences of the
		/// same element; empty for elements without a group.
		/// </summary>
		protected readonly string ValueRegexBackRef;
		/// <summary>
		/// Characters one occurrence adds to the length limit; 0 for repeaters, whose length comes
		/// from their count.
		/// </summary>
		protected readonly int MaximumLength;
		public static readonly FormatString[] AvailableElements;
		public static readonly string[] AbbrMonthNames;
		public static readonly string[] AbbrDayNames;
		public static readonly string[] AMPMNames;
		/// <summary>
		/// Captured once at type initialisation, so later changes to the current culture are not
		/// seen by ValidateDateTime.
		/// </summary>
		private static readonly Calendar CurrentCalendar;
		public static readonly FormatString Clear;
		public static readonly FormatString Wildcard;
		public static readonly FormatString Alphabetic;
		public static readonly FormatString Alphanumeric;
		public static readonly FormatString Numeric;
		public static readonly FormatString Day;
		public static readonly FormatString Month;
		public static readonly FormatString DayN;
		public static readonly FormatString DayJ;
		public static readonly FormatString MonthN;
		public static readonly FormatString YearShort;
		public static readonly FormatString YearLong;
		public static readonly FormatString Hour24;
		public static readonly FormatString Hour12;
		public static readonly FormatString Minute;
		public static readonly FormatString Second;
		public static readonly FormatString TimeNotation;
		public static readonly FormatString WildcardRepeat;
		public static readonly FormatString AlphabeticRepeat;
		public static readonly FormatString AlphanumericRepeat;
		public static readonly FormatString NumericRepeat;
		public static readonly FormatString WildcardRangeRepeat;
		public static readonly FormatString AlphabeticRangeRepeat;
		public static readonly FormatString AlphanumericRangeRepeat;
		public static readonly FormatString NumericRangeRepeat;
		public static readonly FormatString Quote;
		protected static readonly FormatString[] NonRepeaters;
		protected static readonly FormatString[] Repeaters;
		protected static readonly FormatString[] RangeRepeaters;
		protected static readonly Regex ElementsMask;
		protected static readonly Regex NonRepeatersMask;
		protected static readonly Regex RepeaterSplitMask;
		/// <summary>
		/// Per-instance key for the first-occurrence table in Validate.
		/// </summary>
		public readonly Guid Id = Guid.NewGuid();

		/// <summary>
		/// An empty group name means no capture group and no backreference for this element.
		/// </summary>
		protected FormatString(string maskRegex, string sample, string valueRegex, string description, int maximumLength) : this(maskRegex, sample, valueRegex, string.Empty, description, maximumLength)
		{
		}

		protected FormatString(string maskRegex, string sample, string valueRegex, string groupName, string description, int maximumLength)
		{
			this.Sample = sample;
			// For example, sample "DD" gives "DD - " followed by the description.
			this.Description = (string.IsNullOrEmpty(sample) ? description : string.Format("{0} - {1}", sample, description));
			this.MaskRegex = new Regex(maskRegex);
			this.GroupName = groupName;
			if (string.IsNullOrEmpty(groupName))
			{
				this.ValueRegex = valueRegex;
				this.ValueRegexBackRef = string.Empty;
			}
			else
			{
				// Day gives "(?<day>[0-3]\d)" and "(?i:\k<day>)", so a second MMM that matches
				// "jan" agrees with an earlier "Jan".
				this.ValueRegex = string.Format("(?<{0}>{1})", groupName, valueRegex);
				this.ValueRegexBackRef = string.Format("(?i:\\k<{0}>)", groupName);
			}
			this.MaximumLength = maximumLength;
		}

		static FormatString()
		{
			// The capturing group makes Split keep each repeater token as its own item, for
			// example "DD9(3)A" splits into "DD", "9(3)" and "A". Any character is accepted before
			// the brackets, so "B(3)" also splits out and is rejected later.
			FormatString.RepeaterSplitMask = new Regex("(.\\((?:\\d+-)?\\d+\\))");
			FormatString.AbbrDayNames = new string[7];
			for (int i = 0; i < 7; i++)
			{
				// AbbreviatedDayNames starts at Sunday, matching the (int)DayOfWeek lookup in
				// ValidateDateTime. Names are cut to 3 characters to fit the 3-character DDD
				// token.
				FormatString.AbbrDayNames[i] = FormatString.StartOf(DateTimeFormatInfo.CurrentInfo.AbbreviatedDayNames[i], 3);
			}
			FormatString.AbbrMonthNames = new string[12];
			for (int i = 0; i < 12; i++)
			{
				// AbbreviatedMonthNames holds 13 entries; only the first 12 are taken.
				FormatString.AbbrMonthNames[i] = FormatString.StartOf(DateTimeFormatInfo.CurrentInfo.AbbreviatedMonthNames[i], 3);
			}
			// Index 0 is AM and index 1 is PM, so hour24 / 12 selects the designator.
			FormatString.AMPMNames = new string[]
			{
				FormatString.StartOf(DateTimeFormatInfo.CurrentInfo.AMDesignator, 2),
				FormatString.StartOf(DateTimeFormatInfo.CurrentInfo.PMDesignator, 2)
			};
			FormatString.CurrentCalendar = DateTimeFormatInfo.CurrentInfo.Calendar;
			// Its empty mask is skipped by Combine, so it matches no text in a format string.
			FormatString.Clear = new FormatString(string.Empty, string.Empty, string.Empty, Resources.FormatDescription_Clear, 0);
			// The lookahead stops "?" from matching the start of "?(5)"; A, X and 9 use the same
			// guard.
			FormatString.Wildcard = new FormatString("\\?(?!\\()", "?", ".", Resources.FormatDescription_Wildcard, 1);
			FormatString.Alphabetic = new FormatString("A(?!\\()", "A", "[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}\\p{Pc}\\p{Lm}\\s]", Resources.FormatDescription_Alpha, 1);
			FormatString.Alphanumeric = new FormatString("X(?!\\()", "X", "[\\w\\s]", Resources.FormatDescription_Alphanumeric, 1);
			FormatString.Numeric = new FormatString("9(?!\\()", "9", "\\d", Resources.FormatDescription_Numeric, 1);
			// Both lookarounds keep DD from matching inside DDD, so each run of D's maps to
			// exactly one element.
			FormatString.Day = new FormatString("(?<!D)DD(?!D)", "DD", "[0-3]\\d", "day", Resources.FormatDescription_Day, 2);
			FormatString.Month = new FormatString("(?<!M)MM(?!M)", "MM", "[0-1]\\d", "month", Resources.FormatDescription_Month, 2);
			FormatString.DayN = new FormatString("(?<!D)DDD(?!D)", "DDD", string.Format("(?i:{0})", string.Join("|", FormatString.AbbrDayNames)), "dayn", string.Format(Resources.FormatDescription_DayN, FormatString.AbbrDayNames[0], FormatString.AbbrDayNames[6]), 3);
			FormatString.DayJ = new FormatString("(?<!J)JJJ(?!J)", "JJJ", "[0-3]\\d{2}", "dayj", Resources.FormatDescription_DayJ, 3);
			FormatString.MonthN = new FormatString("(?<!M)MMM(?!M)", "MMM", string.Format("(?i:{0})", string.Join("|", FormatString.AbbrMonthNames)), "monthn", string.Format(Resources.FormatDescription_MonthN, FormatString.AbbrMonthNames[0], FormatString.AbbrMonthNames[11]), 3);
			FormatString.YearShort = new FormatString("(?<!Y)YY(?!Y)", "YY", "\\d{2}", "year2", Resources.FormatDescription_YearShort, 2);
			FormatString.YearLong = new FormatString("(?<!Y)YYYY(?!Y)", "YYYY", "\\d{4}", "year4", Resources.FormatDescription_YearLong, 4);
			FormatString.Hour24 = new FormatString("HH(?![Hh])", "HH", "[0-2]\\d", "hour24", Resources.FormatDescription_Hour24, 2);
			FormatString.Hour12 = new FormatString("hh(?![Hh])", "hh", "[0-1]\\d", "hour12", Resources.FormatDescription_Hour12, 2);
			FormatString.Minute = new FormatString("mm(?!m)", "mm", "[0-5]\\d", "minute", Resources.FormatDescription_Minute, 2);
			FormatString.Second = new FormatString("ss(?!s)", "ss", "[0-5]\\d", "second", Resources.FormatDescription_Second, 2);
			FormatString.TimeNotation = new FormatString("tt(?!t)", "tt", string.Format("(?i:{0})", string.Join("|", FormatString.AMPMNames)), "time", Resources.FormatDescription_TimeNotation, 2);
			// [1-9]\d* rejects a count of zero, so "9(0)" matches no repeater and then fails
			// NonRepeatersMask.
			FormatString.WildcardRepeat = new FormatString("\\?\\((?<repeat>[1-9]\\d*)\\)", "?(5)", ".{${repeat}}", Resources.FormatDescription_WildcardRepeat, 0);
			FormatString.AlphabeticRepeat = new FormatString("A\\((?<repeat>[1-9]\\d*)\\)", "A(5)", "[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}\\p{Pc}\\p{Lm}\\s]{${repeat}}", Resources.FormatDescription_AlphaRepeat, 0);
			FormatString.AlphanumericRepeat = new FormatString("X\\((?<repeat>[1-9]\\d*)\\)", "X(5)", "[\\w\\s]{${repeat}}", Resources.FormatDescription_AlphanumericRepeat, 0);
			FormatString.NumericRepeat = new FormatString("9\\((?<repeat>[1-9]\\d*)\\)", "9(5)", "\\d{${repeat}}", Resources.FormatDescription_NumericRepeat, 0);
			// "9(0-3)" expands to "\d{0,3}". The lower bound may be 0, but the upper bound may
			// not.
			FormatString.WildcardRangeRepeat = new FormatString("\\?\\((?<from>\\d+)-(?<to>[1-9]\\d*)\\)", "?(0-3)", ".{${from},${to}}", Resources.FormatDescription_WildcardRangeRepeat, 0);
			// Unlike the single and fixed-count forms, the range forms of A and X subtract
			// underscore from the class.
			FormatString.AlphabeticRangeRepeat = new FormatString("A\\((?<from>\\d+)-(?<to>[1-9]\\d*)\\)", "A(0-3)", "[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}\\p{Pc}\\p{Lm}\\s-[_]]{${from},${to}}", Resources.FormatDescription_AlphaRangeRepeat, 0);
			FormatString.AlphanumericRangeRepeat = new FormatString("X\\((?<from>\\d+)-(?<to>[1-9]\\d*)\\)", "X(0-3)", "[\\w\\s-[_]]{${from},${to}}", Resources.FormatDescription_AlphanumericRangeRepeat, 0);
			FormatString.NumericRangeRepeat = new FormatString("9\\((?<from>\\d+)-(?<to>[1-9]\\d*)\\)", "9(0-3)", "\\d{${from},${to}}", Resources.FormatDescription_NumericRangeRepeat, 0);
			// The lazy body ends each literal at its next quote; a doubled quote inside a literal
			// therefore splits it into two adjacent quote segments, which Validate joins again.
			FormatString.Quote = new FormatString("(?<quote>\"[^\"]*?\")", Resources.FormatSample_Quote, string.Empty, Resources.FormatDescription_Quote, 0);
			FormatString.AvailableElements = new FormatString[]
			{
				FormatString.Clear,
				FormatString.Quote,
				FormatString.Wildcard,
				FormatString.Alphabetic,
				FormatString.Alphanumeric,
				FormatString.Numeric,
				FormatString.Day,
				FormatString.DayN,
				FormatString.DayJ,
				FormatString.Month,
				FormatString.MonthN,
				FormatString.YearShort,
				FormatString.YearLong,
				FormatString.Hour24,
				FormatString.Hour12,
				FormatString.Minute,
				FormatString.Second,
				FormatString.TimeNotation,
				FormatString.WildcardRepeat,
				FormatString.AlphabeticRepeat,
				FormatString.AlphanumericRepeat,
				FormatString.NumericRepeat,
				FormatString.WildcardRangeRepeat,
				FormatString.AlphabeticRangeRepeat,
				FormatString.AlphanumericRangeRepeat,
				FormatString.NumericRangeRepeat
			};
			FormatString.NonRepeaters = new FormatString[]
			{
				FormatString.Wildcard,
				FormatString.Alphabetic,
				FormatString.Alphanumeric,
				FormatString.Numeric,
				FormatString.Day,
				FormatString.DayN,
				FormatString.DayJ,
				FormatString.Month,
				FormatString.MonthN,
				FormatString.YearShort,
				FormatString.YearLong,
				FormatString.Hour24,
				FormatString.Hour12,
				FormatString.Minute,
				FormatString.Second,
				FormatString.TimeNotation
			};
			FormatString.Repeaters = new FormatString[]
			{
				FormatString.WildcardRepeat,
				FormatString.AlphabeticRepeat,
				FormatString.AlphanumericRepeat,
				FormatString.NumericRepeat
			};
			FormatString.RangeRepeaters = new FormatString[]
			{
				FormatString.WildcardRangeRepeat,
				FormatString.AlphabeticRangeRepeat,
				FormatString.AlphanumericRangeRepeat,
				FormatString.NumericRangeRepeat
			};
			// Each pattern becomes ^((p1)|(p2)...)*$, which matches a string made only of those
			// tokens, including the empty string.
			FormatString.ElementsMask = FormatString.Combine(FormatString.AvailableElements);
			FormatString.NonRepeatersMask = FormatString.Combine(FormatString.NonRepeaters);
		}

		/// <summary>
		/// Returns false on the first invalid piece. The out values are only complete when
		/// checkOnly is false; with checkOnly true, non-repeater elements add nothing to either.
		/// Example: DD"/"MM"/"YYYY gives
		/// ^(?&lt;day&gt;[0-3]\d)/(?&lt;month&gt;[0-1]\d)/(?&lt;year4&gt;\d{4})$ and a maximum
		/// length of 10.
		/// </summary>
		public static bool Validate(string formatString, bool checkOnly, out int maximumLength, out string regexEquiv)
		{
			maximumLength = 0;
			regexEquiv = string.Empty;
			List<FormatString.FormatSegment> segments = new List<FormatString.FormatSegment>();
			// Regex.Split throws on a null string. The quote pattern's capture group keeps quoted
			// literals in the result, and empty strings between adjacent matches are dropped
			// below.
			string[] parts = FormatString.Quote.MaskRegex.Split(formatString);
			for (int i = 0; i < parts.Length; i++)
			{
				string part = parts[i];
				if (!string.IsNullOrEmpty(part))
				{
					segments.Add(new FormatString.FormatSegment(part, FormatString.Quote.MaskRegex.IsMatch(part)));
				}
			}
			// Walks from the last segment down to index 1, so a run of adjacent quoted segments
			// collapses into the first one: "a""b""c" becomes a single segment.
			int index = segments.Count;
			while (--index > 0)
			{
				if (segments[index].IsQuote)
				{
					if (index > 0)
					{
						// A lone "" quote segment is an empty literal that is not part of a
						// doubled-quote escape, and it is rejected.
						if (!segments[index - 1].IsQuote && segments[index].Value.Length == 2)
						{
							return false;
						}
						if (segments[index - 1].IsQuote)
						{
							segments[index - 1] = new FormatString.FormatSegment(segments[index - 1].Value + segments[index].Value, true);
							segments.RemoveAt(index);
						}
					}
				}
			}
			// Holds true until an element has emitted its first value pattern. The table is shared
			// across all segments, so a second DD anywhere must repeat the first day's text.
			SortedList<Guid, bool> firstOccurrence = new SortedList<Guid, bool>();
			FormatString[] nonRepeaters = FormatString.NonRepeaters;
			for (int i = 0; i < nonRepeaters.Length; i++)
			{
				FormatString element = nonRepeaters[i];
				firstOccurrence[element.Id] = true;
			}
			using (List<FormatString.FormatSegment>.Enumerator enumerator = segments.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					FormatString.FormatSegment segment = enumerator.Current;
					if (segment.IsQuote)
					{
						// Strips the outer quotes and turns doubled quotes into one quote. The
						// length is counted after unescaping, so "ab""c" adds 4.
						string literal = segment.Value.Substring(1, segment.Value.Length - 2).Replace("\"\"", "\"");
						maximumLength += literal.Length;
						regexEquiv += Regex.Escape(literal);
					}
					else
					{
						string[] tokens = FormatString.RepeaterSplitMask.Split(segment.Value);
						for (int k = 0; k < tokens.Length; k++)
						{
							string token = tokens[k];
							if (!string.IsNullOrEmpty(token))
							{
								bool handled = false;
								FormatString[] repeaters = FormatString.Repeaters;
								for (int m = 0; m < repeaters.Length; m++)
								{
									FormatString repeater = repeaters[m];
									if (repeater.MaskRegex.IsMatch(token))
									{
										Match match = repeater.MaskRegex.Match(token);
										int count;
										// Fails if the count does not fit in an int.
										if (!int.TryParse(match.Result("${repeat}"), out count))
										{
											return false;
										}
										maximumLength += count;
										// Substitutes the captured count, so "9(5)" becomes
										// "\d{5}".
										regexEquiv += repeater.MaskRegex.Replace(match.Value, repeater.ValueRegex);
										handled = true;
										break;
									}
								}
								if (!handled)
								{
									FormatString[] rangeRepeaters = FormatString.RangeRepeaters;
									for (int m = 0; m < rangeRepeaters.Length; m++)
									{
										FormatString repeater = rangeRepeaters[m];
										if (repeater.MaskRegex.IsMatch(token))
										{
											Match rangeMatch = repeater.MaskRegex.Match(token);
											int from;
											int to;
											if (!int.TryParse(rangeMatch.Result("${to}"), out to) || !int.TryParse(rangeMatch.Result("${from}"), out from))
											{
												return false;
											}
											// "9(3-3)" and "9(4-2)" are rejected; the limit adds
											// the upper bound.
											if (from >= to)
											{
												return false;
											}
											maximumLength += to;
											regexEquiv += repeater.MaskRegex.Replace(rangeMatch.Value, repeater.ValueRegex);
											handled = true;
											break;
										}
									}
									if (!handled)
									{
										// The token must consist entirely of single elements; an
										// unquoted literal character such as "/" fails here.
										if (!FormatString.NonRepeatersMask.IsMatch(token))
										{
											return false;
										}
										if (!checkOnly)
										{
											// Keyed by position within the token, so patterns
											// collected element by element are joined in their
											// order in the format string. The lookarounds keep two
											// elements from sharing an index; SortedList.Add would
											// throw if they did.
											SortedList<int, string> orderedValues = new SortedList<int, string>();
											FormatString[] nonRepeaterElements = FormatString.NonRepeaters;
											for (int m = 0; m < nonRepeaterElements.Length; m++)
											{
												FormatString nonRepeater = nonRepeaterElements[m];
												foreach (Match elementMatch in nonRepeater.MaskRegex.Matches(token))
												{
													maximumLength += nonRepeater.MaximumLength;
													// Later occurrences of grouped elements reuse the
													// first capture. Elements such as A and 9 have no
													// backreference and repeat their value pattern.
													orderedValues.Add(elementMatch.Index, (!firstOccurrence[nonRepeater.Id] && !string.IsNullOrEmpty(nonRepeater.ValueRegexBackRef)) ? nonRepeater.ValueRegexBackRef : nonRepeater.ValueRegex);
													firstOccurrence[nonRepeater.Id] = false;
												}
											}
											foreach (KeyValuePair<int, string> current in orderedValues)
											{
												regexEquiv += current.Value;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// An empty format string yields true with an empty pattern instead of "^$".
			if (!string.IsNullOrEmpty(regexEquiv))
			{
				regexEquiv = "^" + regexEquiv + "$";
			}
			return true;
		}

		/// <summary>
		/// Builds a pattern that matches any sequence of the given tokens; the empty Clear mask is
		/// left out.
		/// </summary>
		protected static Regex Combine(FormatString[] elements)
		{
			List<string> patterns = new List<string>();
			FormatString[] array = elements;
			for (int i = 0; i < array.Length; i++)
			{
				FormatString element = array[i];
				string pattern = element.MaskRegex.ToString();
				if (!pattern.Equals(string.Empty))
				{
					patterns.Add("(" + pattern + ")");
				}
			}
			return new Regex("^(" + string.Join("|", patterns.ToArray()) + ")*$");
		}

		/// <summary>
		/// Runs Validate in check-only mode and discards the partial outputs.
		/// </summary>
		public static bool IsValid(string formatString)
		{
			int maximumLength;
			string regexEquiv;
			return FormatString.Validate(formatString, true, out maximumLength, out regexEquiv);
		}

		/// <summary>
		/// A group missing from the regex, or left empty because the value did not match, reads as
		/// an empty string and is skipped. A value that does not match at all therefore returns
		/// true. Only the first capture of each group is read; later occurrences were already
		/// forced equal by the backreferences.
		/// </summary>
		public static bool ValidateDateTime(Regex regex, string value)
		{
			GroupCollection groups = regex.Match(value).Groups;
			int? hour12;
			int? hour24;
			int? minute;
			int? second;
			if (!FormatString.TryParse(groups[FormatString.Hour12.GroupName].Value, out hour12))
			{
				return false;
			}
			if (!FormatString.TryParse(groups[FormatString.Hour24.GroupName].Value, out hour24))
			{
				return false;
			}
			if (!FormatString.TryParse(groups[FormatString.Minute.GroupName].Value, out minute))
			{
				return false;
			}
			if (!FormatString.TryParse(groups[FormatString.Second.GroupName].Value, out second))
			{
				return false;
			}
			string timeNotation = groups[FormatString.TimeNotation.GroupName].Value;
			int? day;
			if (!FormatString.TryParse(groups[FormatString.Day.GroupName].Value, out day))
			{
				return false;
			}
			int? dayOfYear;
			if (!FormatString.TryParse(groups[FormatString.DayJ.GroupName].Value, out dayOfYear))
			{
				return false;
			}
			int? month;
			if (!FormatString.TryParse(groups[FormatString.Month.GroupName].Value, out month))
			{
				return false;
			}
			int? yearShort;
			if (!FormatString.TryParse(groups[FormatString.YearShort.GroupName].Value, out yearShort))
			{
				return false;
			}
			int? yearLong;
			if (!FormatString.TryParse(groups[FormatString.YearLong.GroupName].Value, out yearLong))
			{
				return false;
			}
			string dayName = groups[FormatString.DayN.GroupName].Value;
			string monthName = groups[FormatString.MonthN.GroupName].Value;
			if (hour12.HasValue && (hour12 < 1 || hour12 > 12))
			{
				return false;
			}
			if (hour24.HasValue && (hour24 < 0 || hour24 > 23))
			{
				return false;
			}
			if (minute.HasValue && (minute < 0 || minute > 59))
			{
				return false;
			}
			if (second.HasValue && (second < 0 || second > 59))
			{
				return false;
			}
			// 12-hour and 24-hour fields must agree modulo 12: hh 01 with HH 13 passes, and hh 12
			// with HH 00 also passes.
			if (hour12.HasValue && hour24.HasValue && hour12.Value % 12 != hour24.Value % 12)
			{
				return false;
			}
			// HH 13 selects index 1, PM. The tt value is only checked when a 24-hour field is
			// present.
			if (!string.IsNullOrEmpty(timeNotation) && hour24.HasValue && !string.Equals(timeNotation, FormatString.AMPMNames[hour24.Value / 12], StringComparison.CurrentCultureIgnoreCase))
			{
				return false;
			}
			if (yearShort.HasValue && (yearShort < 0 || yearShort > 99))
			{
				return false;
			}
			if (yearLong.HasValue && (yearLong < 1 || yearLong > 9999))
			{
				return false;
			}
			// Without a four-digit year, 12 months and 366 days are assumed, so day of year 366 is
			// allowed.
			int monthsInYear = yearLong.HasValue ? FormatString.CurrentCalendar.GetMonthsInYear(yearLong.Value) : 12;
			if (month.HasValue && (month < 1 || month > monthsInYear))
			{
				return false;
			}
			int daysInYear = yearLong.HasValue ? FormatString.CurrentCalendar.GetDaysInYear(yearLong.Value) : 366;
			// Without a year, the month length comes from the current year, so a 29th of February
			// passes only in a leap year.
			int daysInMonth = (!month.HasValue) ? 31 : FormatString.CurrentCalendar.GetDaysInMonth(yearLong.HasValue ? yearLong.Value : DateTime.Now.Year, month.Value);
			if (day.HasValue && (day < 1 || day > daysInMonth))
			{
				return false;
			}
			if (dayOfYear.HasValue && (dayOfYear < 1 || dayOfYear > daysInYear))
			{
				return false;
			}
			// For example, YYYY 2024 requires YY 24.
			if (yearShort.HasValue && yearLong.HasValue && yearShort.Value != yearLong.Value % 100)
			{
				return false;
			}
			if (!string.IsNullOrEmpty(monthName) && month.HasValue && !string.Equals(monthName, FormatString.AbbrMonthNames[month.Value - 1], StringComparison.CurrentCultureIgnoreCase))
			{
				return false;
			}
			// Day of year and day name are only cross-checked when a full year, month and day are
			// present.
			if (yearLong.HasValue && month.HasValue && day.HasValue)
			{
				try
				{
					// The DateTime constructor throws for an impossible date; the catch turns that
					// into false.
					DateTime dateTime = new DateTime(yearLong.Value, month.Value, day.Value);
					if (dayOfYear.HasValue && dayOfYear != dateTime.DayOfYear)
					{
						return false;
					}
					if (!string.IsNullOrEmpty(dayName) && !string.Equals(dayName, FormatString.AbbrDayNames[(int)dateTime.DayOfWeek], StringComparison.CurrentCultureIgnoreCase))
					{
						return false;
					}
				}
				catch
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns s unchanged when it is shorter than length, and throws when s is null.
		/// </summary>
		public static string StartOf(string s, int length)
		{
			return s.Substring(0, Math.Min(s.Length, length));
		}

		/// <summary>
		/// Empty input counts as success with a null value, meaning the part is absent. Text that
		/// is not an integer fails. For example, "07" gives 7.
		/// </summary>
		private static bool TryParse(string s, out int? value)
		{
			value = null;
			if (string.IsNullOrEmpty(s))
			{
				return true;
			}
			int parsed;
			bool success = int.TryParse(s, out parsed);
			if (success)
			{
				value = new int?(parsed);
			}
			return success;
		}
	}
}
