/*
 * Defines the building blocks of a mask language for field formats and turns a format string into
 * an anchored regular expression plus a maximum value length. Each element pairs a regex that
 * finds its token in a format with a regex fragment that matches the value. The static constructor
 * builds every element once, using resource strings and the current culture's names, then groups
 * them into non-repeaters, repeaters and range repeaters. Validate splits a format into quoted
 * literals and token runs and translates each piece in order; later uses of a date or time token
 * become back-references to the first. ValidateDateTime reads the named groups of a match and
 * checks the date and time parts for range and agreement, and TryParse suggests a data type from
 * the tokens used.
 */
using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.EclipseTools
{
	#region Format Strings
	/// <summary>
	/// Defines a single format string element.
	/// </summary>
	/// <remarks>
	/// This will be used to construct formatting strings to ensure validity among them.
	/// </remarks>
	public class FormatString
	{
    /// <summary>
    /// Token as shown to the user, such as "9(5)"; empty for Clear.
    /// </summary>
    public readonly string Sample;
    public readonly string Description; 
    public readonly string GroupName;

    /// <summary>
    /// Finds this element's token in a format string; repeater masks also capture the count in
    /// named groups (repeat, or from and to), which Validate reads back.
    /// </summary>
    protected readonly System.Text.RegularExpressions.Regex MaskRegex;
    /// <summary>
    /// Regex fragment for the value. For repeaters it is a substitution pattern whose ${repeat},
    /// ${from} and ${to} are filled from a MaskRegex match; with a group name it is wrapped in that
    /// named group.
    /// </summary>
    protected readonly string ValueRegex;
    /// <summary>
    /// Case-insensitive back-reference to the named group, used for the second and later uses of
    /// the same element; empty when there is no group name.
    /// </summary>
    protected readonly string ValueRegexBackRef;
    /// <summary>
    /// Value length this element adds when it appears once; 0 for Clear, Quote and the repeaters,
    /// whose lengths Validate takes from the quoted text or the count.
    /// </summary>
    protected readonly int MaximumLength;

    public static readonly FormatString[] AvailableElements;

    /// <summary>
    /// Culture names are read once when the type initializes, so a later change of the current
    /// culture does not reach these arrays or the value regexes built from them.
    /// </summary>
    public static readonly string[] AbbrMonthNames;
    public static readonly string[] AbbrDayNames;
    public static readonly string[] AMPMNames;

    /// <summary>
    /// Used by ValidateDateTime for months per year, days per year and leap years.
    /// </summary>
    private static readonly System.Globalization.Calendar CurrentCalendar;
 
    /// <summary>
    /// Erases the field.
    /// </summary>
    public static readonly FormatString Clear;
    /// <summary>
    /// Any character.
    /// </summary>
    public static readonly FormatString Wildcard;
    /// <summary>
    /// Any alphabet character.
    /// </summary>
    public static readonly FormatString Alphabetic;
    /// <summary>
    /// Any alphanumeric character.
    /// </summary>
    public static readonly FormatString Alphanumeric;
    /// <summary>
    /// Any number character.
    /// </summary>
    public static readonly FormatString Numeric;
    /// <summary>
    /// Day of month, in 2 digits with leading zeroes.
    /// </summary>
    public static readonly FormatString Day;
    /// <summary>
    /// Month, in 2 digits with leading zeroes.
    /// </summary>
    public static readonly FormatString Month;
    /// <summary>
    /// Day of week, abbreviated.
    /// </summary>
    public static readonly FormatString DayN;
    /// <summary>
    /// Day of year, in 3 digits with leading zeroes.
    /// </summary>
    public static readonly FormatString DayJ;
    /// <summary>
    /// Month, abbreviated.
    /// </summary>
    public static readonly FormatString MonthN;
    /// <summary>
    /// Year, in 2 digits.
    /// </summary>
    public static readonly FormatString YearShort;
    /// <summary>
    /// Year, in 4 digits.
    /// </summary>
    public static readonly FormatString YearLong;
    /// <summary>
    /// Hour, in 2 digits with leading zeroes.
    /// </summary>
    public static readonly FormatString Hour24;
    /// <summary>
    /// Hour, in 2 digits with leading zeroes.
    /// </summary>
    public static readonly FormatString Hour12;
    /// <summary>
    /// Minute, in 2 digits with leading zeroes.
    /// </summary>
    public static readonly FormatString Minute;
    /// <summary>
    /// Second, in 2 digits with leading zeroes.
    /// </summary>
    public static readonly FormatString Second;
    /// <summary>
    /// Expression notation for the 12-hour format: A.M. or P.M.
    /// </summary>
    public static readonly FormatString TimeNotation;
    /// <summary>
    /// Any character.
    /// </summary>
    public static readonly FormatString WildcardRepeat;
    /// <summary>
    /// Any alphabet character.
    /// </summary>
    public static readonly FormatString AlphabeticRepeat;
    /// <summary>
    /// Any alphanumeric character.
    /// </summary>
    public static readonly FormatString AlphanumericRepeat;
    /// <summary>
    /// Any number character.
    /// </summary>
    public static readonly FormatString NumericRepeat;  
    /// <summary>
    /// Any character.
    /// </summary>
    public static readonly FormatString WildcardRangeRepeat;
    /// <summary>
    /// Any alphabet character.
    /// </summary>
    public static readonly FormatString AlphabeticRangeRepeat;
    /// <summary>
    /// Any alphanumeric character.
    /// </summary>
    public static readonly FormatString AlphanumericRangeRepeat;
    /// <summary>
    /// Any number character.
    /// </summary>
    public static readonly FormatString NumericRangeRepeat;     
    /// <summary>
    /// Enclosed sequence of characters that must be included.
    /// </summary>
    public static readonly FormatString Quote;

    /// <summary>
    /// Elements that stand for a fixed number of characters; each gets a flag in Validate's
    /// firstTime list.
    /// </summary>
    protected static readonly FormatString[] NonRepeaters; 
    protected static readonly FormatString[] Repeaters; 
    protected static readonly FormatString[] RangeRepeaters; 

    /// <summary>
    /// Accepts text made only of element tokens, quotes included.
    /// </summary>
    protected static readonly System.Text.RegularExpressions.Regex ElementsMask; 
    /// <summary>
    /// Accepts a run made only of non-repeater tokens; Validate uses it to reject any unquoted
    /// character that is not a token.
    /// </summary>
    protected static readonly System.Text.RegularExpressions.Regex NonRepeatersMask; 
    /// <summary>
    /// The group is capturing, so Regex.Split keeps each repeater token as its own piece: "XX9(5)A"
    /// splits into "XX", "9(5)" and "A".
    /// </summary>
    protected static readonly System.Text.RegularExpressions.Regex RepeaterSplitMask =
      new System.Text.RegularExpressions.Regex(@"(.\((?:\d+-)?\d+\))");

    /// <summary>
    /// For elements without a named group, such as the single-character and repeater elements.
    /// </summary>
    protected FormatString(string maskRegex, string sample, string valueRegex, string description, int maximumLength)
      : this(maskRegex, sample, valueRegex, String.Empty, description, maximumLength) { }

    /// <summary>
    /// Unique per instance; serves as the key in Validate's firstTime list.
    /// </summary>
    public readonly Guid Id = Guid.NewGuid();

    protected FormatString(string maskRegex, string sample, string valueRegex, string groupName, string description, int maximumLength)
    {
      Sample = sample;
      // With sample "9" and description text d this yields "9 - d"; Clear, with no sample, keeps
      // the bare description.
      Description = String.IsNullOrEmpty(sample) ? description : String.Format("{0} - {1}", sample, description);
      MaskRegex = new System.Text.RegularExpressions.Regex(maskRegex);
      GroupName = groupName;
      if (String.IsNullOrEmpty(groupName))
      {
        ValueRegex = valueRegex;
        ValueRegexBackRef = String.Empty;
      }
      else
      {
        // For Day this gives "(?<day>[0-3]\d)" and "(?i:\k<day>)"; the back-reference ignores
        // case, so a repeated month name may differ in case only.
        ValueRegex = String.Format(@"(?<{0}>{1})", groupName, valueRegex);
        ValueRegexBackRef = String.Format(@"(?i:\k<{0}>)", groupName);
      }
      MaximumLength = maximumLength;
    }

    /// <summary>
    /// Order matters: the name arrays must be filled before DayN, MonthN and TimeNotation join them
    /// into value regexes, and Combine must run last because it reads the MaskRegex of every listed
    /// element.
    /// </summary>
    static FormatString()
    {
      AbbrDayNames = new string[7];
      for (int i = 0; i < 7; i++)
      {
        // Keeps at most three characters of each name, so shorter names stay whole.
        AbbrDayNames[i] = StartOf(System.Globalization.DateTimeFormatInfo.CurrentInfo.AbbreviatedDayNames[i], 3);
      }
      // AbbreviatedMonthNames has thirteen entries to allow thirteen-month calendars; only the
      // first twelve are taken.
      AbbrMonthNames = new string[12];
      for (int i = 0; i < 12; i++)
      {
        AbbrMonthNames[i] = StartOf(System.Globalization.DateTimeFormatInfo.CurrentInfo.AbbreviatedMonthNames[i], 3);
      }
      AMPMNames = new string[] { 
												StartOf(System.Globalization.DateTimeFormatInfo.CurrentInfo.AMDesignator, 2), 
												StartOf(System.Globalization.DateTimeFormatInfo.CurrentInfo.PMDesignator, 2) };
      CurrentCalendar = System.Globalization.DateTimeFormatInfo.CurrentInfo.Calendar;

      // An empty mask; Combine leaves it out of every combined regex.
      Clear = new FormatString(
				  string.Empty,
				  string.Empty, 
          string.Empty,
          Properties.Resources.FormatDescription_Clear, 
          0);

      // The lookahead stops "?(" from being read as a plain wildcard, leaving it to the repeater
      // elements.
      Wildcard = new FormatString(
          @"\?(?!\()", 
          @"?",
          ".",
          Properties.Resources.FormatDescription_Wildcard, 
          1);

			// The value class holds letters, connector punctuation and whitespace, with class
			// subtraction removing the underscore.
			Alphabetic = new FormatString(
          @"A(?!\()",
          @"A",
          @"[\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Pc}\p{Lm}\s-[_]]",
          Properties.Resources.FormatDescription_Alpha,
          1);
			
			// Word characters and whitespace, minus the underscore.
			Alphanumeric = new FormatString(
          @"X(?!\()",
          @"X",
          @"[\w\s-[_]]",
          Properties.Resources.FormatDescription_Alphanumeric,
          1);

      Numeric = new FormatString(
          @"9(?!\()",
          @"9",
          @"\d",
          Properties.Resources.FormatDescription_Numeric,
          1);

      // The mask letter is the first character of the resource sample; the lookarounds stop DD
      // from matching inside DDD, and DDDD matches neither Day nor DayN.
      Day = new FormatString(
          @"(?<!D)DD(?!D)".Replace('D', Properties.Resources.FormatString_DD[0]),
          Properties.Resources.FormatString_DD,
          @"[0-3]\d",
          "day",
          Properties.Resources.FormatDescription_Day,
          2);

      Month = new FormatString(
          @"(?<!M)MM(?!M)".Replace('M', Properties.Resources.FormatString_MM[0]),
          Properties.Resources.FormatString_MM,
          @"[0-1]\d",
          "month",
          Properties.Resources.FormatDescription_Month,
          2);

      // Matches any of the seven abbreviated day names, ignoring case.
      DayN = new FormatString(
          @"(?<!D)DDD(?!D)".Replace('D', Properties.Resources.FormatString_DDD[0]),
          Properties.Resources.FormatString_DDD,
          String.Format(@"(?i:{0})", String.Join(@"|", AbbrDayNames)), 
          "dayn",
          String.Format(Properties.Resources.FormatDescription_DayN, AbbrDayNames[0], AbbrDayNames[6]),
          3);

      // The value regex only bounds the shape, so "399" passes it; ValidateDateTime checks the day
      // against the length of the year.
      DayJ = new FormatString(
          @"(?<!J)JJJ(?!J)".Replace('J', Properties.Resources.FormatString_JJJ[0]),
          Properties.Resources.FormatString_JJJ,
          @"[0-3]\d{2}",
          "dayj",
          Properties.Resources.FormatDescription_DayJ,
          3);

      MonthN = new FormatString(
          @"(?<!M)MMM(?!M)".Replace('M', Properties.Resources.FormatString_MMM[0]),
          Properties.Resources.FormatString_MMM,
          String.Format(@"(?i:{0})", String.Join(@"|", AbbrMonthNames)),
          "monthn",
          String.Format(Properties.Resources.FormatDescription_MonthN, AbbrMonthNames[0], AbbrMonthNames[11]),
          3);

      YearShort = new FormatString(
          @"(?<!Y)YY(?!Y)".Replace('Y', Properties.Resources.FormatString_YY[0]),
          Properties.Resources.FormatString_YY,
          @"\d{2}",
          "year2",
          Properties.Resources.FormatDescription_YearShort,
          2);

      YearLong = new FormatString(
          @"(?<!Y)YYYY(?!Y)".Replace('Y', Properties.Resources.FormatString_YYYY[0]),
          Properties.Resources.FormatString_YYYY,
          @"\d{4}",
          "year4",
          Properties.Resources.FormatDescription_YearLong,
          4);

      // The lookahead keeps HH from matching when another H or h follows.
      Hour24 = new FormatString(
          @"HH(?![Hh])", 
          @"HH",
          @"[0-2]\d",
          "hour24",
          Properties.Resources.FormatDescription_Hour24,
          2);

      Hour12 = new FormatString(
          @"hh(?![Hh])", 
          "hh",
          @"[0-1]\d",
          "hour12",
          Properties.Resources.FormatDescription_Hour12,
          2);

      Minute = new FormatString(
          @"mm(?!m)", 
          "mm",
          @"[0-5]\d",
          "minute",
          Properties.Resources.FormatDescription_Minute,
          2);

      Second = new FormatString(
          @"ss(?!s)", 
          "ss",
          @"[0-5]\d",
          "second",
          Properties.Resources.FormatDescription_Second,
          2);

      TimeNotation = new FormatString(
          @"tt(?!t)",
          "tt",
          String.Format(@"(?i:{0})", String.Join(@"|", AMPMNames)),
          "time",
          Properties.Resources.FormatDescription_TimeNotation,
          2);

      // The count must start with 1 to 9, so "?(0)" is not a repeater; "9(5)" turns into "\d{5}".
      WildcardRepeat = new FormatString(
          @"\?\((?<repeat>[1-9]\d*)\)",
          @"?(5)",
          @".{${repeat}}",
          Properties.Resources.FormatDescription_WildcardRepeat,
          0);

      AlphabeticRepeat = new FormatString(
          @"A\((?<repeat>[1-9]\d*)\)",
          @"A(5)",
          @"[\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Pc}\p{Lm}\s-[_]]{${repeat}}",
          Properties.Resources.FormatDescription_AlphaRepeat,
          0);
			
			AlphanumericRepeat = new FormatString(
          @"X\((?<repeat>[1-9]\d*)\)",
          @"X(5)",
          @"[\w\s-[_]]{${repeat}}",
          Properties.Resources.FormatDescription_AlphanumericRepeat,
          0);

      NumericRepeat = new FormatString(
          @"9\((?<repeat>[1-9]\d*)\)",
          @"9(5)",
          @"\d{${repeat}}",
          Properties.Resources.FormatDescription_NumericRepeat,
          0);

      // The lower bound may be 0 but the upper bound may not: "?(0-3)" turns into ".{0,3}".
      WildcardRangeRepeat = new FormatString(
          @"\?\((?<from>\d+)-(?<to>[1-9]\d*)\)",
          @"?(0-3)",
          @".{${from},${to}}",
          Properties.Resources.FormatDescription_WildcardRangeRepeat,
          0);

      AlphabeticRangeRepeat = new FormatString(
          @"A\((?<from>\d+)-(?<to>[1-9]\d*)\)",
          @"A(0-3)",
          @"[\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Pc}\p{Lm}\s-[_]]{${from},${to}}",
          Properties.Resources.FormatDescription_AlphaRangeRepeat,
          0);

      AlphanumericRangeRepeat = new FormatString(
          @"X\((?<from>\d+)-(?<to>[1-9]\d*)\)",
          @"X(0-3)",
          @"[\w\s-[_]]{${from},${to}}",
          Properties.Resources.FormatDescription_AlphanumericRangeRepeat,
          0);

      NumericRangeRepeat = new FormatString(
          @"9\((?<from>\d+)-(?<to>[1-9]\d*)\)",
          @"9(0-3)",
          @"\d{${from},${to}}",
          Properties.Resources.FormatDescription_NumericRangeRepeat,
          0);

      // Either straight or curly quotes may open or close; the inner text excludes the straight
      // quote, so a doubled quote splits the text into adjacent quotes that Validate merges back.
      Quote = new FormatString(
          @"(?<quote>[""”“][^""]*?[""”“])", 
          Properties.Resources.FormatSample_Quote,
          String.Empty, 
          Properties.Resources.FormatDescription_Quote,
          0);

      // Every element, Clear and Quote included; ElementsMask is combined from this list.
      AvailableElements = new FormatString[] { 
				  Clear, 
				  Quote, 
				  Wildcard, 
				  Alphabetic,
				  Alphanumeric,
				  Numeric, 
          Day, 
          DayN,
          DayJ,
          Month, 
          MonthN,
          YearShort,
          YearLong,
          Hour24, 
          Hour12,
          Minute,
          Second,
          TimeNotation,
          WildcardRepeat,
          AlphabeticRepeat,
					AlphanumericRepeat,
          NumericRepeat,
					WildcardRangeRepeat,
          AlphabeticRangeRepeat,
					AlphanumericRangeRepeat,
					NumericRangeRepeat
      };

      NonRepeaters = new FormatString[] {
          Wildcard, 
          Alphabetic,
          Alphanumeric,
          Numeric, 
          Day, 
          DayN,
          DayJ,
          Month, 
          MonthN,
          YearShort,
          YearLong,
          Hour24, 
          Hour12,
          Minute,
          Second,
          TimeNotation
      };

      Repeaters = new FormatString[] {
          WildcardRepeat,
          AlphabeticRepeat,
          AlphanumericRepeat,
          NumericRepeat
      };

      RangeRepeaters = new FormatString[] {
          WildcardRangeRepeat,
					AlphabeticRangeRepeat,
					AlphanumericRangeRepeat,
					NumericRangeRepeat
      };

      // Each element's MaskRegex is read here, so every element above must already exist.
      ElementsMask = Combine(AvailableElements);
      NonRepeatersMask = Combine(NonRepeaters);
    }

    /// <summary>
    /// Returns false on the first piece it cannot read; on success maximumLength is the sum of all
    /// pieces' lengths and regexEquiv the anchored value regex, both built only in part when
    /// checkOnly is set.
    /// </summary>
    public static bool Validate(string formatString, bool checkOnly, out int maximumLength, out string regexEquiv)
    {
      maximumLength = 0;
      regexEquiv = string.Empty;
 
			// quote
			var segments = new System.Collections.Generic.List<FormatSegment>();
			// The mask has a capturing group, so Split keeps the quoted parts; the empty strings
			// between adjacent matches are dropped.
			foreach (var splitString in Quote.MaskRegex.Split(formatString))
			{
				if (!String.IsNullOrEmpty(splitString))
				{
					segments.Add(new FormatSegment(splitString, Quote.MaskRegex.IsMatch(splitString)));
				}
			}
			// Walks from the end towards index 1, merging each quote into an adjacent quote before
			// it: "ab""cd" with its outer quotes first splits into two quotes and merges back into
			// one segment. An empty quote pair right after unquoted text rejects the format.
			var i = segments.Count;
			while (--i > 0)
			{
				if (segments[i].IsQuote && i > 0)
				{
					if (!segments[i - 1].IsQuote && segments[i].Value.Length == 2)
					{
						return false;
					}
					if (segments[i - 1].IsQuote)
					{
						segments[i - 1] = new FormatSegment(segments[i - 1].Value + segments[i].Value, true);
						segments.RemoveAt(i);
					}
				}
			}

      // Shared across all segments, so a token's second use anywhere in the format becomes a
      // back-reference.
      SortedList<Guid, bool> firstTime = new SortedList<Guid, bool>();
      foreach (FormatString nr in NonRepeaters)
      {
        firstTime[nr.Id] = true;
      }
			
			foreach (var segment in segments)
			{
				if (segment.IsQuote)
				{
					// Drops the outer quote characters and turns each doubled straight quote into
					// one: quoted ab""cd gives ab"cd, adding 5 to the length.
					string quote = segment.Value.Substring(1, segment.Value.Length - 2).Replace(@"""""", @"""");
					maximumLength += quote.Length;
          regexEquiv += System.Text.RegularExpressions.Regex.Escape(quote);
				}
				else
				{
					// Splits off repeater tokens so each is tested on its own and the text between
					// them goes to the non-repeater branch.
					foreach (string s in RepeaterSplitMask.Split(segment.Value))
					{
						if (!String.IsNullOrEmpty(s))
						{
							bool isMatched = false;
							foreach (FormatString fs in Repeaters)
							{
								if (fs.MaskRegex.IsMatch(s))
								{
									System.Text.RegularExpressions.Match m = fs.MaskRegex.Match(s);
                  int repeat;
									// Result expands the group into its captured count, such as
									// "5" for "9(5)".
									if (!Int32.TryParse(m.Result("${repeat}"), out repeat))
									{
										return false; 
									}
									maximumLength += repeat;
									// Replacing the matched token with the substitution pattern
									// yields the value regex, here "\d{5}".
									regexEquiv += fs.MaskRegex.Replace(m.Value, fs.ValueRegex);
									isMatched = true;
									break;
								}
							}
              if (!isMatched)
              {
                foreach (FormatString fs in RangeRepeaters)
                {
                  if (fs.MaskRegex.IsMatch(s))
                  {
                    System.Text.RegularExpressions.Match m = fs.MaskRegex.Match(s);
                    int to, from;
                    if (!Int32.TryParse(m.Result("${to}"), out to) || !Int32.TryParse(m.Result("${from}"), out from))
                    {
                      return false;
                    }
                    // The bounds must rise strictly: "9(3-3)" and "9(4-2)" reject the format.
                    if (from >= to)
                    {
                      return false;
                    }
                    // The upper bound is the longest value the range allows.
                    maximumLength += to;
                    regexEquiv += fs.MaskRegex.Replace(m.Value, fs.ValueRegex);
                    isMatched = true;
                    break;
                  }
                }
                if (!isMatched)
                {
                  // Anchored over the whole piece, so an unquoted separator, a stray letter or
                  // "Z(5)" rejects the format.
                  if (!NonRepeatersMask.IsMatch(s))
                  {
                    return false;
                  }
                  // Keyed by match position, so the fragments join in the order the tokens appear,
                  // whichever element found them.
                  SortedList<int, string> replacements = new SortedList<int, string>();
                  // In check-only mode a non-repeater run is only validated; it adds neither
                  // length nor regex.
                  if (!checkOnly)
                  {
                    foreach (FormatString nr in NonRepeaters)
                    {
                      BuildUpReplacements(nr, s, ref maximumLength, ref replacements, ref firstTime);
                    }
                    foreach (KeyValuePair<int, string> kv in replacements)
                    {
                      regexEquiv += kv.Value;
                    }
                  }
                }
              }
						}
					}
				}
			}
			// An empty format, or one checked only for non-repeaters, leaves the result empty.
			if (!String.IsNullOrEmpty(regexEquiv))
			{
				regexEquiv = @"^" + regexEquiv + @"$";
			}
			return true;
		}

    /// <summary>
    /// Adds a fixed length and a value fragment for each place the element's mask matches in the
    /// piece. The first use of a grouped element takes the named group; later uses take the
    /// back-reference. Elements without a group always take their plain fragment.
    /// </summary>
    private static void BuildUpReplacements(FormatString nr, string s, ref int maximumLength, ref SortedList<int, string> replacements, ref SortedList<Guid, bool> firstTime)
    {
      foreach (System.Text.RegularExpressions.Match m in nr.MaskRegex.Matches(s))
      {
        maximumLength += nr.MaximumLength;
        replacements.Add(m.Index, 
            (!firstTime[nr.Id] && !String.IsNullOrEmpty(nr.ValueRegexBackRef) ? nr.ValueRegexBackRef : nr.ValueRegex));
        firstTime[nr.Id] = false;
      }
    }

    /// <summary>
    /// Wraps each non-empty mask in a group and joins them as alternatives repeated over the whole
    /// input, so an empty input also matches; Numeric with NumericRepeat gives
    /// "^((9(?!\())|(9\((?&lt;repeat&gt;[1-9]\d*)\)))*$".
    /// </summary>
    protected static System.Text.RegularExpressions.Regex Combine(FormatString[] elements)
    {
      System.Collections.Generic.List<string> masks = new System.Collections.Generic.List<string>();
      foreach (FormatString fs in elements)
      {
        string temp = fs.MaskRegex.ToString();
        if (!temp.Equals(String.Empty))
        {
          masks.Add(@"(" + temp + @")");
        }
      }
      return new System.Text.RegularExpressions.Regex("^(" + String.Join(@"|", masks.ToArray()) + ")*$");
    }

    /// <summary>
    /// Check-only validation, so only the result of the check is kept.
    /// </summary>
    public static bool IsValid(string formatString)
    {
      int temp;
      string temp2;
      return Validate(formatString, true, out temp, out temp2);
    }

    /// <summary>
    /// Checks a value against a regex built by Validate, reading fields from the named groups. A
    /// field whose group is absent or empty is left null and skips every check that involves it.
    /// </summary>
    public static bool ValidateDateTime(System.Text.RegularExpressions.Regex regex, string value)
    {
      // The Groups indexer returns an unsuccessful group with an empty Value for a name the regex
      // does not define.
      System.Text.RegularExpressions.GroupCollection groups = regex.Match(value).Groups;
      int? day, dayJ, month, yearShort, yearLong, hour12, hour24;
      // Empty text gives null and passes; text that is not an integer fails.
      if (!TryParse(groups[FormatString.Hour12.GroupName].Value, out hour12))
      {
        return false;
      }
      if (!TryParse(groups[FormatString.Hour24.GroupName].Value, out hour24))
      {
        return false;
      }
      int? minute1;
      if (!TryParse(groups[FormatString.Minute.GroupName].Value, out minute1))
      {
        return false;
      }
      int? second1;
      if (!TryParse(groups[FormatString.Second.GroupName].Value, out second1))
      {
        return false;
      }
      string timeNotation = groups[FormatString.TimeNotation.GroupName].Value;
      if (!TryParse(groups[FormatString.Day.GroupName].Value, out day))
      {
        return false;
      }
      if (!TryParse(groups[FormatString.DayJ.GroupName].Value, out dayJ))
      {
        return false;
      }
      if (!TryParse(groups[FormatString.Month.GroupName].Value, out month))
      {
        return false;
      }
      if (!TryParse(groups[FormatString.YearShort.GroupName].Value, out yearShort))
      {
        return false;
      }
      if (!TryParse(groups[FormatString.YearLong.GroupName].Value, out yearLong))
      {
        return false;
      }
      string dayN = groups[FormatString.DayN.GroupName].Value;
      string monthN = groups[FormatString.MonthN.GroupName].Value;

      // Lifted comparisons on a null field are false, so an absent field passes these range
      // checks.
      if (hour12 < 1 || hour12 > 12)
      {
        return false;
      }
      if (hour24 < 0 || hour24 > 23)
      {
        return false;
      }
      if (minute1 < 0 || minute1 > 59)
      {
        return false;
      }
      if (second1 < 0 || second1 > 59)
      {
        return false;
      }

      // Both hours must name the same hour: 3 and 15 agree, as do 12 and 0.
      if (hour12 != null && hour24 != null && hour12.Value % 12 != hour24.Value % 12)
      {
        return false;
      }

      // Hours 0 to 11 select the AM name and 12 to 23 the PM name; with hour 15 the notation must
      // equal the PM name, ignoring case.
      if (!String.IsNullOrEmpty(timeNotation) && hour24 != null && !String.Equals(timeNotation, AMPMNames[hour24.Value / 12], StringComparison.CurrentCultureIgnoreCase))
      {
        return false;
      }

      if (yearShort < 0 || yearShort > 99)
      {
        return false;
      }
      // The range that DateTime accepts.
      if (yearLong < 1 || yearLong > 9999)
      {
        return false;
      }

      int monthsInYear = 12;
      if (yearLong != null)
      {
        try
        {
          // A year the calendar cannot handle throws, which rejects the value.
          monthsInYear = CurrentCalendar.GetMonthsInYear(yearLong.Value);
        }
        catch (Exception)
        {
          return false;
        }
      }
      if (month < 1 || month > monthsInYear)
      {
        return false;
      }

      // Without a long year the limits fall back to the largest: 366 days, and 31 days until a
      // month is known.
      int daysInYear = 366;
      if (yearLong != null)
      {
        try
        {
          daysInYear = CurrentCalendar.GetDaysInYear(yearLong.Value);
        }
        catch (Exception)
        {
          return false;
        }
      }
      int daysInMonth = 31;
      if (month != null)
      {
        try
        {
          // When there is no long year, the nearest leap year from now decides the month length,
          // so the longest form of each month is allowed.
          int year = yearLong ?? CurrentCalendar.GetYear(DateTime.Now);
          // Only runs without a long year, so February allows 29 days then.
          while (yearLong == null && !CurrentCalendar.IsLeapYear(year))
          {
            year++;
          }
          daysInMonth = CurrentCalendar.GetDaysInMonth(year, month.Value);
        }
        catch (Exception)
        {
          return false;
        }
      }
      if (day < 1 || day > daysInMonth)
      {
        return false;
      }

      if (dayJ < 1 || dayJ > daysInYear)
      {
        return false;
      }

      // A long year of 2024 requires the short year 24.
      if (yearShort != null && yearLong != null && yearShort.Value != yearLong.Value % 100)
      {
        return false;
      }

      // Months are numbered from 1 while the name array starts at 0.
      if (!String.IsNullOrEmpty(monthN) && month != null && !String.Equals(monthN, AbbrMonthNames[month.Value - 1], StringComparison.CurrentCultureIgnoreCase))
      {
        return false;
      }

      // The day of year and weekday name are matched against the date only when year, month and
      // day are all present.
      if (yearLong != null && month != null && day != null)
      {
        try
        {
          // This constructor uses the Gregorian calendar; an impossible date throws and is
          // rejected by the catch.
          DateTime dateTime = new DateTime(yearLong.Value, month.Value, day.Value);
          if (dayJ != null)
          {
            if (dayJ != dateTime.DayOfYear)
            {
              return false;
            }
          }
          // DayOfWeek numbers Sunday as 0, the same order as the abbreviated day name array.
          if (!String.IsNullOrEmpty(dayN) && !String.Equals(dayN, AbbrDayNames[(int)dateTime.DayOfWeek], StringComparison.CurrentCultureIgnoreCase))
          {
            return false;
          }
          return true;
        }
        catch
        {
          return false;
        }
      }
      else if ((hour12 != null || hour24 != null) && minute1 != null && second1 != null)
      {
        return true;
      }

      return true;
    }

		/// <summary>
		/// Returns at most length leading characters: StartOf("Sunday", 3) gives "Sun", while a
		/// shorter string is returned whole.
		/// </summary>
		public static string StartOf(string s, int length)
		{
			return s.Substring(0, Math.Min(s.Length, length));
		}

    /// <summary>
    /// Reads an optional integer field: empty input is a valid absent field, "07" gives 7, and
    /// anything that is not an integer fails.
    /// </summary>
    private static bool TryParse(string s, out int? value)
    {
      value = null;
      if (String.IsNullOrEmpty(s))
      {
        return true;
      }
      bool isOkay = Int32.TryParse(s, out int temp);
      if (isOkay)
      {
        value = temp;
      }
      return isOkay;
    }

    /// <summary>
    /// Recommends a data type for the submitted format string.
    /// </summary>
    /// <param name="formatString">The format string to examine.</param>
    public static DataType TryParse(string formatString)
    {
      // Null, empty and invalid formats all fall back to this type.
      DataType recommended = DataType.VARCHAR;
      if (string.IsNullOrEmpty(formatString) || !IsValid(formatString))
      {
        //Validation failed.
        return recommended;
      }
      System.Text.RegularExpressions.Regex regex;
      // A format of only 9 tokens, single or counted like "9(5)", counts as a whole number; range
      // repeaters and quotes make it miss.
      regex = Combine(new FormatString[] { FormatString.Numeric, FormatString.NumericRepeat});
      if (regex.IsMatch(formatString))
      {
        //contains only number characters
        recommended = DataType.INTEGER;
      }
      else
      {
        //Check whether it matches any special lingual dates
        string specialDate = Galtarix.VRS.UI.Common.Tools.FormatLanguagesManager.FormatSpecialDatesGroup[0, 0];
        // The first entry of the special date table is looked for as a plain substring.
        int pos = formatString.IndexOf(specialDate);
        string remainFormat = formatString.Replace(specialDate, "");
        // Only a format made entirely of copies of that entry is a special date.
        if (pos >= 0 && string.IsNullOrEmpty(remainFormat))
        {
          recommended = DataType.DATETIME;
          return recommended;
        }
        //Continue checking for regular date
        regex = Combine(new FormatString[] {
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
           FormatString.TimeNotation});
        // Only unquoted date and time tokens with nothing between them match: "HHmm" matches,
        // while a quoted separator makes the format stay VARCHAR.
        if (regex.IsMatch(remainFormat))
        {
          //datetime format
          recommended = DataType.DATETIME;
        }
      }
      return recommended;
		}

    /// <summary>
    /// A piece of a format string marked as quoted literal or token run; its fields are read-only,
    /// so Validate merges two quotes by building a new segment in place of the old.
    /// </summary>
    protected struct FormatSegment
    {
      public readonly string Value;
      public readonly bool IsQuote;

      public FormatSegment(string value, bool isQuote)
      {
        Value = value;
        IsQuote = isQuote;
      }
    }
	}
	#endregion
} // namespace
