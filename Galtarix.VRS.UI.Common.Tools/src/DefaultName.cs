using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace Galtarix.VRS.UI.Common.Tools
{
	/// <summary>
	/// The elements of a release name pattern such as "{Batch Name}_{Document Number Padded[8]}":
	/// each tag in braces stands for a value of the batch, document or page, and other text is
	/// kept as written. Sibling of DefaultIndexValue; the texts are in DefaultNameResources.
	/// </summary>
	public class DefaultName
	{
		/// <summary>
		/// What a pattern is calculated for.
		/// </summary>
		internal class NameContext
		{
			public string JobName = string.Empty;
			public string BatchName = string.Empty;
			public DateTime CreationDateTime = DateTime.Now;
			public DateTime Now = DateTime.Now;
			public int DocumentCount;
			public int DocumentNumber;
			public int DocumentID;
			public int PageNumber;
			public string OriginalFileName = string.Empty;
			public string FirstPageOriginalFileName = string.Empty;
			public string[] IndexValues = new string[0];
			public bool UseFolderSeparatorFromIndexValue;
		}

		internal delegate string ValueOf(NameContext context, Match match);

		private const int DefaultPadding = 8;

		#region General elements

		public static readonly DefaultName JobName = new DefaultName(DefaultNameResources.DefaultNameElement_JobName,
			DefaultNameResources.DefaultNameDescription_JobName, (c, m) => c.JobName);

		public static readonly DefaultName BatchName = new DefaultName(DefaultNameResources.DefaultNameElement_BatchName,
			DefaultNameResources.DefaultNameDescription_BatchName, (c, m) => c.BatchName);

		public static readonly DefaultName BatchCreationDate = new DefaultName(DefaultNameResources.DefaultNameElement_BatchCreationDate,
			DefaultNameResources.DefaultNameDescription_BatchCreationDate, (c, m) => Format(c.CreationDateTime, "yyyyMMdd"));

		public static readonly DefaultName BatchCreationTime = new DefaultName(DefaultNameResources.DefaultNameElement_BatchCreationTime,
			DefaultNameResources.DefaultNameDescription_BatchCreationTime, (c, m) => Format(c.CreationDateTime, "HHmmss"));

		public static readonly DefaultName CurrentDate = new DefaultName(DefaultNameResources.DefaultNameElement_CurrentDate,
			DefaultNameResources.DefaultNameDescription_CurrentDate, (c, m) => Format(c.Now, "yyyyMMdd"));

		public static readonly DefaultName CurrentTime = new DefaultName(DefaultNameResources.DefaultNameElement_CurrentTime,
			DefaultNameResources.DefaultNameDescription_CurrentTime, (c, m) => Format(c.Now, "HHmmss"));

		public static readonly DefaultName DocumentCount = new DefaultName(DefaultNameResources.DefaultNameElement_DocumentCount,
			DefaultNameResources.DefaultNameDescription_DocumentCount, (c, m) => Number(c.DocumentCount, null));

		public static readonly DefaultName DocumentID = new DefaultName(DefaultNameResources.DefaultNameElement_DocumentID,
			DefaultNameResources.DefaultNameDescription_DocumentID, (c, m) => Number(c.DocumentID, null));

		public static readonly DefaultName DocumentNumber = new DefaultName(DefaultNameResources.DefaultNameElement_DocumentNumber,
			DefaultNameResources.DefaultNameDescription_DocumentNumber, (c, m) => Number(c.DocumentNumber, null));

		/// <summary> Document number with leading zeros; the digits stand in the tag: "[8]". </summary>
		public static readonly DefaultName DocumentNumberP = new DefaultName(DefaultNameResources.DefaultNameElement_DocumentNumberP,
			DefaultNameResources.DefaultNameDescription_DocumentNumberP, true, (c, m) => Padded(c.DocumentNumber, m));

		public static readonly DefaultName PageNumber = new DefaultName(DefaultNameResources.DefaultNameElement_PageNumber,
			DefaultNameResources.DefaultNameDescription_PageNumber, (c, m) => Number(c.PageNumber, null));

		/// <summary> Page number with leading zeros; the digits stand in the tag: "[8]". </summary>
		public static readonly DefaultName PageNumberP = new DefaultName(DefaultNameResources.DefaultNameElement_PageNumberP,
			DefaultNameResources.DefaultNameDescription_PageNumberP, true, (c, m) => Padded(c.PageNumber, m));

		public static readonly DefaultName OriginalFileName = new DefaultName(DefaultNameResources.DefaultNameElement_OriginalFileName,
			DefaultNameResources.DefaultNameDescription_OriginalFileName, (c, m) => Path.GetFileNameWithoutExtension(c.OriginalFileName));

		public static readonly DefaultName FirstPageOriginalFileName = new DefaultName(DefaultNameResources.DefaultNameElement_FirstPageOriginalFileName,
			DefaultNameResources.DefaultNameDescription_FirstPageOriginalFileName, (c, m) => Path.GetFileNameWithoutExtension(c.FirstPageOriginalFileName));

		public static readonly DefaultName StationID = new DefaultName(DefaultNameResources.DefaultNameElement_StationID,
			DefaultNameResources.DefaultNameDescription_StationID, (c, m) => Utilities.GetStationID());

		public static readonly DefaultName UserName = new DefaultName(DefaultNameResources.DefaultNameElement_UserName,
			DefaultNameResources.DefaultNameDescription_UserName, (c, m) => Utilities.GetUserName());

		/// <summary> Offset of local time from UTC, e.g. "+0100". </summary>
		public static readonly DefaultName UTCOffSet = new DefaultName(DefaultNameResources.DefaultNameElement_UTCOffSet,
			DefaultNameResources.DefaultNameDescription_UTCOffSet, (c, m) =>
			{
				TimeSpan offset = TimeZoneInfo.Local.GetUtcOffset(c.Now);
				return (offset < TimeSpan.Zero ? "-" : "+") + offset.ToString("hhmm", CultureInfo.InvariantCulture);
			});

		/// <summary> A folder separator: what follows goes into a subfolder. </summary>
		public static readonly DefaultName Slash = new DefaultName(DefaultNameResources.DefaultName_Slash,
			DefaultNameResources.DefaultNameDescription_Slash, (c, m) => Path.DirectorySeparatorChar.ToString());

		/// <summary> Plain text between two elements of the default patterns. </summary>
		public static readonly DefaultName Separator = new DefaultName("_");

		/// <summary> The value of the n-th index field (from 1): TagOf(n) and DescriptionOf(n). </summary>
		public static readonly IndexDefaultName IndexValue = new IndexDefaultName(DefaultNameResources.DefaultNameElement_IndexValue,
			(c, m) => IndexValueOf(c, int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)));

		#endregion

		#region Date and time elements

		public static readonly DefaultName DD = new DefaultName(DefaultNameResources.DefaultNameElement_DD,
			DefaultNameResources.DefaultNameDescription_DD, (c, m) => Format(c.Now, "dd"));

		public static readonly DefaultName DDD = new DefaultName(DefaultNameResources.DefaultNameElement_DDD,
			DefaultNameResources.DefaultNameDescription_DDD, (c, m) => FormatString.AbbrDayNames[(int)c.Now.DayOfWeek]);

		public static readonly DefaultName JJJ = new DefaultName(DefaultNameResources.DefaultNameElement_JJJ,
			DefaultNameResources.DefaultNameDescription_JJJ, (c, m) => Number(c.Now.DayOfYear, "D3"));

		public static readonly DefaultName MM = new DefaultName(DefaultNameResources.DefaultNameElement_MM,
			DefaultNameResources.DefaultNameDescription_MM, (c, m) => Format(c.Now, "MM"));

		public static readonly DefaultName MMM = new DefaultName(DefaultNameResources.DefaultNameElement_MMM,
			DefaultNameResources.DefaultNameDescription_MMM, (c, m) => FormatString.AbbrMonthNames[c.Now.Month - 1]);

		public static readonly DefaultName YY = new DefaultName(DefaultNameResources.DefaultNameElement_YY,
			DefaultNameResources.DefaultNameDescription_YY, (c, m) => Format(c.Now, "yy"));

		public static readonly DefaultName YYYY = new DefaultName(DefaultNameResources.DefaultNameElement_YYYY,
			DefaultNameResources.DefaultNameDescription_YYYY, (c, m) => Format(c.Now, "yyyy"));

		public static readonly DefaultName MMDDYYYY = new DefaultName(DefaultNameResources.DefaultNameElement_MMDDYYYY,
			DefaultNameResources.DefaultNameDescription_MMDDYYYY, (c, m) => Format(c.Now, "MMddyyyy"));

		public static readonly DefaultName YYYYMMDD = new DefaultName(DefaultNameResources.DefaultNameElement_YYYYMMDD,
			DefaultNameResources.DefaultNameDescription_YYYYMMDD, (c, m) => Format(c.Now, "yyyyMMdd"));

		public static readonly DefaultName DDMMYYYY = new DefaultName(DefaultNameResources.DefaultNameElement_DDMMYYYY,
			DefaultNameResources.DefaultNameDescription_DDMMYYYY, (c, m) => Format(c.Now, "ddMMyyyy"));

		public static readonly DefaultName YYJJJ = new DefaultName(DefaultNameResources.DefaultNameElement_YYJJJ,
			DefaultNameResources.DefaultNameDescription_YYJJJ, (c, m) => Format(c.Now, "yy") + Number(c.Now.DayOfYear, "D3"));

		public static readonly DefaultName hhmmsstt = new DefaultName(DefaultNameResources.DefaultNameElement_hhmmsstt,
			DefaultNameResources.DefaultNameDescription_hhmmsstt, (c, m) => Format(c.Now, "hhmmss") + AmPm(c.Now));

		public static readonly DefaultName HHmmss = new DefaultName(DefaultNameResources.DefaultNameElement_HHmmss,
			DefaultNameResources.DefaultNameDescription_HHmmss, (c, m) => Format(c.Now, "HHmmss"));

		public static readonly DefaultName hh = new DefaultName(DefaultNameResources.DefaultNameElement_hour12,
			DefaultNameResources.DefaultNameDescription_hour12, (c, m) => Format(c.Now, "hh"));

		public static readonly DefaultName HH = new DefaultName(DefaultNameResources.DefaultNameElement_hour24,
			DefaultNameResources.DefaultNameDescription_hour24, (c, m) => Format(c.Now, "HH"));

		public static readonly DefaultName mm = new DefaultName(DefaultNameResources.DefaultNameElement_min,
			DefaultNameResources.DefaultNameDescription_min, (c, m) => Format(c.Now, "mm"));

		public static readonly DefaultName ss = new DefaultName(DefaultNameResources.DefaultNameElement_sec,
			DefaultNameResources.DefaultNameDescription_sec, (c, m) => Format(c.Now, "ss"));

		public static readonly DefaultName tt = new DefaultName(DefaultNameResources.DefaultNameElement_tt,
			DefaultNameResources.DefaultNameDescription_tt, (c, m) => AmPm(c.Now));

		#endregion

		#region Lists

		/// <summary> Elements offered for release file names. </summary>
		public static readonly DefaultName[] GeneralValues = new DefaultName[]
		{
			BatchName, DocumentNumber, DocumentNumberP, PageNumber, PageNumberP, OriginalFileName, StationID, UserName, Slash
		};

		public static readonly DefaultName[] DateValues = new DefaultName[]
		{
			DD, DDD, JJJ, MM, MMM, YY, YYYY, MMDDYYYY, YYYYMMDD, DDMMYYYY, YYJJJ
		};

		/// <summary>
		/// The combined forms come first: they are looked up in this order and the 12/24 hour
		/// elements carry the same tag text as hhmmsstt.
		/// </summary>
		public static readonly DefaultName[] TimeValues = new DefaultName[]
		{
			hhmmsstt, HHmmss, hh, HH, mm, ss, tt
		};

		/// <summary> The variables offered to the export connectors, in their order. </summary>
		public static readonly DefaultName[] KCECValues = new DefaultName[]
		{
			JobName, BatchName, BatchCreationDate, BatchCreationTime, CurrentDate, CurrentTime, DocumentCount,
			DocumentNumber, DocumentID, FirstPageOriginalFileName, StationID, UserName, UTCOffSet
		};

		/// <summary> Every element, in the order tags are looked up. </summary>
		private static readonly List<DefaultName> AllValues = new List<DefaultName>(KCECValues)
		{
			DocumentNumberP, PageNumber, PageNumberP, OriginalFileName, Slash, IndexValue
		};

		static DefaultName()
		{
			AllValues.AddRange(DateValues);
			AllValues.AddRange(TimeValues);
		}

		public static string DateGroupName
		{
			get { return DefaultNameResources.DefaultNameGroup_Date; }
		}

		public static string TimeGroupName
		{
			get { return DefaultNameResources.DefaultNameGroup_Time; }
		}

		public static string IndexGroupName
		{
			get { return DefaultNameResources.DefaultNameGroup_Index; }
		}

		/// <summary> Shown in place of a name whose pattern is not valid. </summary>
		public static string InvalidName
		{
			get { return string.Format(DefaultNameResources.InvalidDefaultName, string.Empty); }
		}

		/// <summary> Stands for the original file name in sample names. </summary>
		public static string DefaultName_OriginalFileName
		{
			get { return DefaultNameResources.DefaultName_OriginalFileName; }
		}

		#endregion

		#region Members

		/// <summary> The tag as written in a pattern, e.g. "{Batch Name}". </summary>
		public readonly string Tag;

		protected string m_Description;

		/// <summary> Matches the whole tag; group 1 holds its number, if it has one. </summary>
		public readonly Regex MaskRegex;

		private readonly ValueOf m_Value;

		/// <summary>
		/// "Tag - description", or the tag alone when there is no description.
		/// </summary>
		public string Description
		{
			get { return string.IsNullOrEmpty(m_Description) ? Tag : string.Format("{0} - {1}", Tag, m_Description); }
		}

		#endregion

		#region Constructors

		private DefaultName(string name, string description, ValueOf value)
			: this(name, description, false, value)
		{
		}

		/// <summary>
		/// A padded element's tag ends with its digit count in brackets, "{name[8]}".
		/// </summary>
		private DefaultName(string name, string description, bool padded, ValueOf value)
		{
			string escaped = Regex.Escape(name);
			Tag = padded ? string.Format("{{{0}[{1}]}}", name, DefaultPadding) : "{" + name + "}";
			MaskRegex = new Regex(padded ? "^\\{" + escaped + "\\[(\\d+)]}$" : "^\\{" + escaped + "}$", RegexOptions.IgnoreCase);
			m_Description = description;
			m_Value = value;
		}

		/// <summary> Plain text: no tag to replace. </summary>
		private DefaultName(string text)
		{
			Tag = text;
		}

		/// <summary> An element numbered in its tag, "{nameN}" written without spaces as the predefined jobs write it; Tag is then a format. </summary>
		internal DefaultName(string name, bool numbered, ValueOf value)
		{
			name = name.Replace(" ", string.Empty);
			Tag = "{{" + name + "{0}}}";
			MaskRegex = new Regex("^\\{" + Regex.Escape(name) + "(\\d+)}$", RegexOptions.IgnoreCase);
			m_Value = value;
		}

		#endregion

		#region Interface

		/// <summary>
		/// True when the pattern is not blank, every text in braces is a known tag and the plain
		/// text holds no character a file name may not have.
		/// </summary>
		public static bool IsValid(string pattern)
		{
			if (string.IsNullOrEmpty(pattern) || pattern.Trim().Length == 0)
				return false;
			bool valid = true;
			string text = TagsMask.Replace(pattern, tag =>
			{
				if (Find(tag.Value) == null)
					valid = false;
				return string.Empty;
			});
			return valid && text.IndexOfAny(new char[] { '{', '}' }) < 0 && !Utilities.IsContainsInvalidChars(text);
		}

		/// <summary> File name of a document. </summary>
		public static string CalculateDefaultName(string pattern, string batchName, int documentNumber,
			string originalFileName, string[] indexValues, bool useFolderSeparatorFromIndexValue)
		{
			return CalculateDefaultName(pattern, batchName, documentNumber, 0, originalFileName, indexValues, useFolderSeparatorFromIndexValue);
		}

		/// <summary> File name of a page of a document. </summary>
		public static string CalculateDefaultName(string pattern, string batchName, int documentNumber, int pageNumber,
			string originalFileName, string[] indexValues, bool useFolderSeparatorFromIndexValue)
		{
			return Calculate(pattern, new NameContext
			{
				BatchName = batchName,
				DocumentNumber = documentNumber,
				PageNumber = pageNumber,
				OriginalFileName = originalFileName,
				IndexValues = indexValues,
				UseFolderSeparatorFromIndexValue = useFolderSeparatorFromIndexValue
			});
		}

		/// <summary>
		/// Every value of the batch, document and page. keepUnknownTags: a text in braces that is
		/// no tag stays as written (the export connectors take it for a value of their own);
		/// else it is dropped.
		/// </summary>
		public static string CalculateDefaultName(string jobName, string pattern, string batchName, DateTime creationDateTime,
			int documentCount, int documentNumber, int documentID, int pageNumber, string originalFileName,
			string firstPageOriginalFileName, string[] indexValues, bool useFolderSeparatorFromIndexValue, bool keepUnknownTags)
		{
			return Calculate(pattern, new NameContext
			{
				JobName = jobName,
				BatchName = batchName,
				CreationDateTime = creationDateTime,
				DocumentCount = documentCount,
				DocumentNumber = documentNumber,
				DocumentID = documentID,
				PageNumber = pageNumber,
				OriginalFileName = originalFileName,
				FirstPageOriginalFileName = firstPageOriginalFileName,
				IndexValues = indexValues,
				UseFolderSeparatorFromIndexValue = useFolderSeparatorFromIndexValue
			}, keepUnknownTags);
		}

		#endregion

		#region Implementation

		private static readonly Regex TagsMask = new Regex("\\{[^{}]*}");

		private static DefaultName Find(string tag)
		{
			return AllValues.Find(name => name.MaskRegex != null && name.MaskRegex.IsMatch(tag));
		}

		private static string Calculate(string pattern, NameContext context, bool keepUnknownTags = true)
		{
			if (string.IsNullOrEmpty(pattern))
				return pattern;
			return TagsMask.Replace(pattern, tag =>
			{
				DefaultName name = Find(tag.Value);
				if (name == null)
					return keepUnknownTags ? tag.Value : string.Empty;
				return name.m_Value(context, name.MaskRegex.Match(tag.Value)) ?? string.Empty;
			});
		}

		private static string Format(DateTime time, string format)
		{
			return time.ToString(format, CultureInfo.InvariantCulture);
		}

		private static string AmPm(DateTime time)
		{
			return FormatString.AMPMNames[time.Hour < 12 ? 0 : 1];
		}

		/// <summary> The number, padded to the digit count of its tag. </summary>
		private static string Padded(int number, Match padding)
		{
			return Number(number, "D" + padding.Groups[1].Value);
		}

		private static string Number(int number, string format)
		{
			return number.ToString(format, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Empty when the document has no such field. A "\" or "/" in the value makes a subfolder
		/// only when index values may hold folder separators; else it becomes "_".
		/// </summary>
		private static string IndexValueOf(NameContext context, int n)
		{
			if (context.IndexValues == null || n < 1 || n > context.IndexValues.Length || context.IndexValues[n - 1] == null)
				return string.Empty;
			string separator = context.UseFolderSeparatorFromIndexValue ? Path.DirectorySeparatorChar.ToString() : "_";
			return context.IndexValues[n - 1].Replace("\\", separator).Replace("/", separator);
		}

		#endregion
	}

	/// <summary>
	/// The element numbered by index field: its tag and description are formats of the number.
	/// </summary>
	public class IndexDefaultName : DefaultName
	{
		internal IndexDefaultName(string name, ValueOf value)
			: base(name, true, value)
		{
		}

		/// <summary> "{IndexValuen}", which is also how the field is listed. </summary>
		public string DescriptionOf(int n)
		{
			return string.Format(Description, n);
		}

		public string TagOf(int n)
		{
			return string.Format(Tag, n);
		}
	}
}
