using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using Galtarix.VRS.UI.Common.Tools.Properties;

namespace Galtarix.VRS.UI.Common.Tools
{
  /// <summary>
  /// Default Index validate table that replace to "DefaultIndexValues.xml"
  /// ****DO NOT*** change fields of this class, Describe in "DefaultNameResource.cs"
  /// "m_AvailableValues" effect the OEMBase library.
  /// Even change the contents of "Order, Describe, Mask", OEMBase behave undefine action.
  /// </summary>
  public class DefaultIndexValue
  {
		/// <summary> Clear </summary>
		public static readonly DefaultIndexValue Clear = new DefaultIndexValue(
			string.Empty, DefaultNameResources.DefaultValueDescription_Clear, string.Empty );

		/// <summary> Job Name </summary>
		public static readonly DefaultIndexValue JobName = new DefaultIndexValue(
			DefaultNameResources.DefaultValue_JobName, 
			DefaultNameResources.DefaultValueDescription_JobName, 
			DefaultNameResources.DefaultValueElement_JobName );

		/// <summary> Batch Name </summary>
		public static readonly DefaultIndexValue BatchName = new DefaultIndexValue(
			DefaultNameResources.DefaultValue_BatchName, 
			DefaultNameResources.DefaultValueDescription_BatchName, 
			DefaultNameResources.DefaultValueElement_BatchName);

    /// <summary> Batch Path </summary>
    public static readonly DefaultIndexValue BatchProcessPath = new DefaultIndexValue(
			DefaultNameResources.DefaultValue_BatchProcessPath, 
			DefaultNameResources.DefaultValueDescription_BatchProcessPath, 
			DefaultNameResources.DefaultValueElement_BatchProcessPath);

    /// <summary> Scan Profile </summary>
    public static readonly DefaultIndexValue ScanProfile = new DefaultIndexValue(
			DefaultNameResources.DefaultValue_ScanProfile, 
			DefaultNameResources.DefaultValueDescription_ScanProfile, 
			DefaultNameResources.DefaultValueElement_ScanProfile);

    #region Date and Time elements
		/// <summary> Julian day (3 digits) </summary>
		public static readonly DefaultIndexValue JJJ = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_JJJ,
			DefaultNameResources.DefaultValueDescription_JJJ, 
			DefaultNameResources.DefaultValueElement_JJJ);

		/// <summary> Day of the month </summary>
		public static readonly DefaultIndexValue DD = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_DD,
			DefaultNameResources.DefaultValueDescription_DD, 
			DefaultNameResources.DefaultValueElement_DD);

		/// <summary> Month of the year </summary>
		public static readonly DefaultIndexValue MM = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_MM,
			DefaultNameResources.DefaultValueDescription_MM, 
			DefaultNameResources.DefaultValueElement_MM);

		/// <summary> Abbreviated name of day </summary>
		public static readonly DefaultIndexValue DDD = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_DDD,
			string.Format(DefaultNameResources.DefaultValueDescription_DDD, FormatString.AbbrDayNames[0], FormatString.AbbrDayNames[6]), 
			DefaultNameResources.DefaultValueElement_DDD);
		
		/// <summary> Abbreviated name of month </summary>
		public static readonly DefaultIndexValue MMM = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_MMM,
			string.Format(DefaultNameResources.DefaultValueDescription_MMM, FormatString.AbbrMonthNames[0], FormatString.AbbrMonthNames[11]), 
			DefaultNameResources.DefaultValueElement_MMM);
		
		/// <summary> Last two digits of the year </summary>
		public static readonly DefaultIndexValue YY = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_YY,
			DefaultNameResources.DefaultValueDescription_YY, 
			DefaultNameResources.DefaultValueElement_YY);
		
		/// <summary> Full year </summary>
	  public static readonly DefaultIndexValue YYYY = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_YYYY,
			DefaultNameResources.DefaultValueDescription_YYYY, 
			DefaultNameResources.DefaultValueElement_YYYY);

    /// <summary> MM + DD + YYYY </summary>
	  public static readonly DefaultIndexValue MMDDYYYY = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_MMDDYYYY,
			DefaultNameResources.DefaultValueDescription_MMDDYYYY, 
			DefaultNameResources.DefaultValueElement_MMDDYYYY);

    /// <summary> YYYY + MM + DD </summary>
	  public static readonly DefaultIndexValue YYYYMMDD = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_YYYYMMDD,
			DefaultNameResources.DefaultValueDescription_YYYYMMDD, 
			DefaultNameResources.DefaultValueElement_YYYYMMDD);

    /// <summary> DD + MM + YYYY </summary>
	  public static readonly DefaultIndexValue DDMMYYYY = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_DDMMYYYY,
			DefaultNameResources.DefaultValueDescription_DDMMYYYY, 
			DefaultNameResources.DefaultValueElement_DDMMYYYY);

    /// <summary> YY + JJJ </summary>
    public static readonly DefaultIndexValue YYJJJ = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_YYJJJ,
			DefaultNameResources.DefaultValueDescription_YYJJJ, 
			DefaultNameResources.DefaultValueElement_YYJJJ);

    /// <summary> hour as 1 or 2 digits, 12 hour clock </summary>
    public static readonly DefaultIndexValue hh = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_hour12,
			DefaultNameResources.DefaultValueDescription_hour12,
			DefaultNameResources.DefaultValueElement_hour12);

    /// <summary> hour as 1 or 2 digits, 24 hour clock </summary>
    public static readonly DefaultIndexValue HH = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_hour24,
			DefaultNameResources.DefaultValueDescription_hour24,
			DefaultNameResources.DefaultValueElement_hour24);

    /// <summary> min as 1 or 2 digits </summary>
    public static readonly DefaultIndexValue mm = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_min,
			DefaultNameResources.DefaultValueDescription_min,
			DefaultNameResources.DefaultValueElement_min);

    /// <summary> sec as 1 or 2 digits </summary>
    public static readonly DefaultIndexValue ss = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_sec,
			DefaultNameResources.DefaultValueDescription_sec,
			DefaultNameResources.DefaultValueElement_sec);

    /// <summary> AM/PM designator </summary>
    public static readonly DefaultIndexValue tt = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_tt,
			DefaultNameResources.DefaultValueDescription_tt,
			DefaultNameResources.DefaultValueElement_tt);

    /// <summary> hh + mm + ss +tt </summary>
    public static readonly DefaultIndexValue hhmmsstt = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_hhmmsstt,
			DefaultNameResources.DefaultValueDescription_hhmmsstt,
			DefaultNameResources.DefaultValueElement_hhmmsstt);

		///<summary> "HH" + "mm" + "ss" </summary>
		public static readonly DefaultIndexValue HHmmss = new DefaultIndexValue(
			DefaultNameResources.DefaultValueElement_HHmmss,
			DefaultNameResources.DefaultValueDescription_HHmmss,
			DefaultNameResources.DefaultValueElement_HHmmss);
		#endregion

    #region Imprinter/Endorser values
    /// <summary> Format="[Current imprinted counter]"</summary>
    public static readonly DefaultIndexValue ImprintedCounter = new DefaultIndexValue(
			DefaultNameResources.DefaultValue_ImprintedCounter,
			DefaultNameResources.DefaultValueDescription_ImprintedCounter,
			DefaultNameResources.DefaultValueElement_ImprintedCounter);

    /// <summary> Format="[Current imprinted (P) counter]"</summary>
    public static readonly DefaultIndexValue ImprintedCounterP = new DefaultIndexValue(
			DefaultNameResources.DefaultValue_ImprintedCounterP,
			DefaultNameResources.DefaultValueDescription_ImprintedCounterP,
			DefaultNameResources.DefaultValueElement_ImprintedCounterP);

    /// <summary> Format="[Current imprinter string]"</summary>
    public static readonly DefaultIndexValue ImprintedString = new DefaultIndexValue(
			DefaultNameResources.DefaultValue_ImprintedString,
			DefaultNameResources.DefaultValueDescription_ImprintedString,
			DefaultNameResources.DefaultValueElement_ImprintedString);

    /// <summary> Format="[Document number (all sources)]"</summary>
    public static readonly DefaultIndexValue DocumentNumber = new DefaultIndexValue(
			DefaultNameResources.DefaultValue_DocumentNumber,
			DefaultNameResources.DefaultValueDescription_DocumentNumber,
			DefaultNameResources.DefaultValueElement_DocumentNumber);

    /// <summary> Format="[Current document number (P) (P designated by imprinters only)]"</summary>
    public static readonly DefaultIndexValue DocumentNumberP = new DefaultIndexValue(
			DefaultNameResources.DefaultValue_DocumentNumberP,
			DefaultNameResources.DefaultValueDescription_DocumentNumberP,
			DefaultNameResources.DefaultValueElement_DocumentNumberP);

    /// <summary> Format="[Document page count]"</summary>
    public static readonly DefaultIndexValue PageCount = new DefaultIndexValue(
			DefaultNameResources.DefaultValue_PageCount,
			DefaultNameResources.DefaultValueDescription_PageCount,
			DefaultNameResources.DefaultValueElement_PageCount);

    /// <summary> Format="[Current document page count (P)]"</summary>
    public static readonly DefaultIndexValue PageCountP = new DefaultIndexValue(
			DefaultNameResources.DefaultValue_PageCountP,
			DefaultNameResources.DefaultValueDescription_PageCountP,
			DefaultNameResources.DefaultValueElement_PageCountP);

    /// <summary> Format="[Current endorser string]"</summary>
    public static readonly DefaultIndexValue EndorserString = new DefaultIndexValue(
			DefaultNameResources.DefaultValue_EndorserString,
			DefaultNameResources.DefaultValueDescription_EndorserString,
			DefaultNameResources.DefaultValueElement_EndorserString);
    #endregion

    #region Barcode elements
    /// <summary> Barcode </summary>
    public static readonly DefaultIndexValue AllBarcodeData = new DefaultIndexValue(
      DefaultNameResources.DefaultValue_AllBarcode,
      DefaultNameResources.DefaultValueDescription_AllBarcode,
      DefaultNameResources.DefaultValueElement_AllBarcode);

    /// <summary> Barcode </summary>
    public static readonly BarCodeDefaultIndexValue Barcode = new BarCodeDefaultIndexValue(
      DefaultNameResources.DefaultValue_Barcode,
      DefaultNameResources.DefaultValueDescription_Barcode,
      DefaultNameResources.DefaultValueElement_Barcode); 
    
    /// <summary> Barcode type </summary>
    public static readonly BarCodeDefaultIndexValue BarcodeType = new BarCodeDefaultIndexValue(
      DefaultNameResources.DefaultValue_BarcodeType,
      DefaultNameResources.DefaultValueDescription_BarcodeType,
      DefaultNameResources.DefaultValueElement_BarcodeType); 
    #endregion

    /// <summary> PCUser name </summary>
    public static readonly DefaultIndexValue UserName = new DefaultIndexValue(
			DefaultNameResources.DefaultValue_UserName,
			DefaultNameResources.DefaultValueDescription_UserName,
			DefaultNameResources.DefaultValueElement_UserName);

		/// <summary> Computer name </summary>
		public static readonly DefaultIndexValue StationID = new DefaultIndexValue(
			DefaultNameResources.DefaultValue_StationID,
			DefaultNameResources.DefaultValueDescription_StationID,
			DefaultNameResources.DefaultValueElement_StationID);

    /// <summary> Scan date </summary>
    public static readonly DefaultIndexValue ScanDate = new DefaultIndexValue(
      DefaultNameResources.DefaultValue_ScanDate,
      DefaultNameResources.DefaultValueDescription_ScanDate,
      DefaultNameResources.DefaultValueElement_ScanDate);

    /// <summary> Scan time </summary>
    public static readonly DefaultIndexValue ScanTime = new DefaultIndexValue(
      DefaultNameResources.DefaultValue_ScanTime,
      DefaultNameResources.DefaultValueDescription_ScanTime,
      DefaultNameResources.DefaultValueElement_ScanTime); 

    #region Members

    /// <summary> AALL IndexValues corresponding to IndexValue that are selectable in IndexValuesSelector </summary>
    public readonly string Tag;

    /// <summary> describe fields. </summary>
    protected string m_Description;

    /// <summary> DDefaultValue-Validate regular expression filed. </summary>
    public readonly Regex MaskRegex;
    /// <summary>
    /// Pattern text that MaskRegex was built from. CreateElementMask and
    /// CreateChoiceListElementMask splice it into a larger pattern, so it must stay a valid regex
    /// fragment. An empty value means the entry adds nothing to either mask.
    /// </summary>
    public readonly string MaskRegexStr;

		/// <summary>
		/// Rebuilt on every read of AvailableValues, so a value assigned through the internal
		/// setter does not survive the next read of the getter.
		/// </summary>
		private DefaultIndexValue[] m_AvailableValues;

    /// <summary>DefaultIndexValue Regular expression. </summary>
    protected Regex ElementsMask;

    /// <summary>ODBC value Regular expression.</summary>
    protected Regex OdbcElementsMask = null;

    /// <summary>
    /// The composed form is "Tag - description". When the tag is empty, only the description is
    /// shown; when the description is empty, only the tag is shown. Both subclasses hide this
    /// property with one that returns an empty string, so the result depends on the static type a
    /// caller uses.
    /// </summary>
    public string Description
    {
      get
      {
        if (!string.IsNullOrEmpty(Tag))
        {
          if (!string.IsNullOrEmpty(m_Description))
            return string.Format("{0} - {1}", Tag, m_Description);
          else
            return Tag;
        }
        else
          return m_Description;
      }
    }

		/// <summary> Default value ODBC tag. </summary>
		public OdbcIndexValue Odbc = null;

    #endregion

    #region Constructors

    /// <summary> Constructor </summary>
    /// <param name="tag">defalt value's text</param>
    /// <param name="description">default value's descript</param>
    /// <param name="mask">default value's replace filed regular expression<para/>
    /// ***DO NOT*** change regualar experssion now.</param>
    protected DefaultIndexValue(string tag, string description, string mask)
    {
      // Tag and MaskRegexStr are kept apart. For most entries the tag is the text a user types,
      // and the mask is the pattern that finds it.
      Tag = tag;
      m_Description = description;
      // The Regex is compiled here, so an invalid mask throws while the static fields initialise.
      // Such an error makes the whole type unusable.
      MaskRegex = new Regex(mask);
      MaskRegexStr = mask;
    }

    /// <summary>
    /// The getter creates a placeholder Odbc entry with an empty mask when none is set. It then
    /// always returns a new array built from the fixed list plus Odbc, which discards any array
    /// stored earlier through the setter or by CreateAvailableValues.
    /// </summary>
    public DefaultIndexValue[] AvailableValues
    {
      get
      {
				if (Odbc == null)
					Odbc = new OdbcIndexValue( DefaultNameResources.DefaultValue_Odbc,
						DefaultNameResources.DefaultValueDescription_Odbc, "" );
				// The order here is the order offered to users, and the order of alternatives in
				// the element masks. Clear comes first, and Odbc always comes last.
				m_AvailableValues = new DefaultIndexValue[]
				{
          Clear,
					JobName, BatchName, BatchProcessPath, ScanProfile, UserName, StationID,
					DD, JJJ, MM, DDD, MMM, YY, YYYY, MMDDYYYY, YYYYMMDD, DDMMYYYY, YYJJJ,
					HH, hh, mm, ss, tt, hhmmsstt, HHmmss,
					ImprintedCounter, ImprintedCounterP, ImprintedString,
					DocumentNumber, DocumentNumberP, PageCount, PageCountP, EndorserString,
					AllBarcodeData, Barcode, BarcodeType,
          ScanDate, ScanTime,
					Odbc
				};
				return m_AvailableValues;
      }
      internal set { m_AvailableValues = value; }
    }

    /// <summary> Defualt aavailable value of Index list </summary>
    public static DefaultIndexValue[] DefaultAvailableValues
    {
			// Same list as AvailableValues but without the Odbc entry. A new array is made on each
			// call, so callers may change it freely.
			get
			{
				return new DefaultIndexValue[]
				{
          Clear,
					JobName, BatchName, BatchProcessPath, ScanProfile, UserName, StationID,
					DD, JJJ, MM, DDD, MMM, YY, YYYY, MMDDYYYY, YYYYMMDD, DDMMYYYY, YYJJJ,
					HH, hh, mm, ss, tt, hhmmsstt, HHmmss,
					ImprintedCounter, ImprintedCounterP, ImprintedString,
					DocumentNumber, DocumentNumberP, PageCount, PageCountP, EndorserString,
					AllBarcodeData, Barcode, BarcodeType,
          ScanDate, ScanTime
				};
			}
    }

		/// <summary> Constructor </summary>
		public DefaultIndexValue()
		{
			// The mask is built from AvailableValues. Reading that property assigns the Odbc
			// placeholder first, so the Odbc entry is part of the mask from the start.
			ElementsMask = CreateElementMask( this.AvailableValues );
		}
		/// <summary> Constructor </summary>
		private DefaultIndexValue( OdbcIndexValue Odbc )
		{
			ElementsMask = CreateElementMask( this.AvailableValues );
		}

		#endregion

		#region Interface

		/// <summary> check the Defalut value regular experssion </summary>
		/// <param name="defaultStr"> Default value string </param>
		/// <returns> warning messages list </returns>
		public string[] GetWarning( string defaultStr )
		{
			List<string> warnings = new List<string>();
			if (defaultStr == null) 
        return warnings.ToArray();
			
			// A string counts as "quoted" or "tagged" in two cases. Either it consists only of
			// "..." and <...> groups, or it contains no complete group but starts with a quote or
			// a '<'. Mixed text with a group inside produces no warning.
			bool containQuote = false;
			bool containTag = false;
			Regex str = new System.Text.RegularExpressions.Regex("\"[^\"]*\"");
			Regex tag = new System.Text.RegularExpressions.Regex("<[^>]*>");
			Regex withoutStr = new Regex("\"\\w+");
			Regex withoutTag = new Regex("<\\w+");
			string temp = string.Empty;

			// Example: "\"abc\"<Job>" becomes empty once both groups are removed, so both warnings
			// are raised. "x\"abc\"" leaves "x", which differs from the input, so no warning is
			// raised.
			temp = str.Replace(defaultStr, "");
			temp = tag.Replace(temp, "");
			if (string.IsNullOrEmpty(temp))
			{
				containQuote = str.IsMatch(defaultStr);
				containTag = tag.IsMatch(defaultStr);
			}
			else if (defaultStr == temp)
			{
				if (defaultStr.StartsWith("\""))
					containQuote = true;
				if (defaultStr.StartsWith("<"))
					containTag = true;
			}

			if (containQuote) 
        warnings.Add("Did you mean to use quotes? Galtarix Express does not require quotes around static text.");
			if (containTag) 
        warnings.Add("Did you mean to use { } to identify a value?");
			return warnings.ToArray();
		}

    /// <summary>
    /// Returns true when the ODBC mask matches the string at least once. Passing a null odbc
    /// throws, because it is dereferenced without a check.
    /// </summary>
    public static bool HasOdbcRef( string defaultStr, OdbcIndexValue odbc )
    {
      if (string.IsNullOrEmpty(defaultStr))  
        return false;
      // An empty mask matches the empty string exactly once. This test therefore treats the
      // placeholder Odbc entry, built with "", as having no field reference.
      if (odbc.MaskRegex.Matches("").Count == 1) 
        return false;
      return odbc.MaskRegex.Matches( defaultStr ).Count > 0;
    }

    /// <summary> checking Barcode conatains in defaultStr </summary>
    public bool ContainsBarcode( string defaultStr )
    {
      return 
        defaultStr != null && 
        ( Barcode.MaskRegex.IsMatch( defaultStr ) || 
        AllBarcodeData.MaskRegex.IsMatch( defaultStr ) || 
        BarcodeType.MaskRegex.IsMatch( defaultStr ) );
    }

		/// <summary>
		/// Create available values from current values, add Odbc valus to the current value
		/// </summary>
		/// <param name="odbc">odbc index value</param>
		public void CreateAvailableValues( OdbcIndexValue odbc )
		{
			// The array stored here is replaced again on the next read of AvailableValues. That
			// read keeps this Odbc, though, because Odbc is no longer null.
			Odbc = odbc;
			AvailableValues = new DefaultIndexValue[]
			{
        Clear,
				JobName, BatchName, BatchProcessPath, ScanProfile, UserName, StationID,
				DD, JJJ, MM, DDD, MMM, YY, YYYY, MMDDYYYY, YYYYMMDD, DDMMYYYY, YYJJJ,
				HH, hh, mm, ss, tt, hhmmsstt, HHmmss,
				ImprintedCounter, ImprintedCounterP, ImprintedString,
				DocumentNumber, DocumentNumberP, PageCount, PageCountP, EndorserString,
				AllBarcodeData, Barcode, BarcodeType,
        ScanDate, ScanTime,
				Odbc
			};

		}

		/// <summary>
		/// Extract tag and description value from "available values"
		/// </summary>
		/// <param name="availableValue">tag and description combination string</param>
		/// <param name="tag">tag element value</param>
		/// <param name="description">description element value</param>
		public void ExtractChoiceListValue( string availableValue, out string tag, out string description )
		{
			// parse "Tag;Description"
			tag = availableValue;
			// With no ';' at all, or a ';' at position 0, the whole input stays as the tag and the
			// description is empty. Only the first ';' splits the text, so "a;b;c" gives tag "a"
			// and description "b;c".
			description = string.Empty;
			// A null availableValue throws here.
			int pos = tag.IndexOf( ';' );
			if (0 < pos)
			{
				tag = availableValue.Substring( 0, pos );
				description = availableValue.Substring( pos + 1 );
			}
		}

		/// <summary> Create default value  </summary>
		/// <param name="availableValues">passible values sting; "tag;Description"</param>
		public DefaultIndexValue[] CreateDefaultValue( string[] availableValues )
		{
			List<DefaultIndexValue> temp = new List<DefaultIndexValue>();
			foreach (string av in availableValues)
			{
				string tag = string.Empty, descr = string.Empty;
				ExtractChoiceListValue( av, out tag, out descr );
				// The tag is escaped, so a user-defined choice matches its tag literally even if
				// it contains regex metacharacters. For example, "A+B" gives the mask "A\+B".
				DefaultIndexValue d = new DefaultIndexValue( tag, descr, Regex.Escape( tag ) );
				temp.Add( d );
			}
			return temp.ToArray();
		}

		/// <summary> Set element mask </summary>
		/// <param name="elementMask">default index elemetns mask</param>
		public void SetElementMask( Regex elementMask )
		{
			ElementsMask = elementMask;
		}

    /// <summary> Create Defult value regular experssion mask based on  availableValues parameter </summary>
    /// <param name="availableValues">IndexValue list</param>
    /// <returns>create default expersstion</returns>
    public Regex CreateElementMask( DefaultIndexValue[] availableValues )
    {
      // Entries with an empty mask are skipped, because an empty alternative would match
      // everything. An entry with a null MaskRegexStr throws on Equals.
      List<string> masks = new List<string>();
      foreach (DefaultIndexValue elm in availableValues)
      {
        if (!elm.MaskRegexStr.Equals( string.Empty ))
          masks.Add( "(" + elm.MaskRegexStr + ")" );
      }
      // Each mask becomes its own group. The string must consist entirely of zero or more
      // repetitions of those tokens, so an empty string matches. Example: masks a and b give
      // "^((a)|(b))*$".
      Regex re = new Regex( "^(" + string.Join( "|", masks.ToArray() ) + ")*$" );

      return re;
    }

		/// <summary> 
		/// create Regular experssion that used for choicelist 
		/// When ChoiceList is availabled, Availavle valies consits tag and descriptions:
		/// e.g if there are two elements "<JobName>" and "<BatchName>", pattern is 
		/// "^((<JobName>)|(<BatchName>))?$".
		/// </summary>
		/// <param name="availableValues">avaiblel ue of default list<para/>
		/// Predefine TAG and Descript and User Defined Tag and descrption combination</param>
		/// <returns>avaiblel ue of defaault value</returns>
		public Regex CreateChoiceListElementMask( DefaultIndexValue[] availableValues )
		{
			// Choice list is selected
			List<string> masks = new List<string>();
			foreach (DefaultIndexValue elm in availableValues)
			{
				if (!elm.MaskRegexStr.Equals( string.Empty ))
					masks.Add( "(" + elm.MaskRegexStr + ")" );
			}
			// Unlike CreateElementMask, this uses "?" rather than "*". A choice list value must be
			// exactly one entry or nothing, never a sequence of entries.
			Regex re = new Regex( "^(" + string.Join( "|", masks.ToArray() ) + ")?$" );
			return re;
		}

		/// <summary>
		/// Clear existing default value, and replace "Odbc" strings
		/// </summary>
		public void ResetOdbc()
		{
			// This replaces any ODBC entry that carries a field mask with the empty placeholder.
			// ElementsMask is not rebuilt here; SetElementMask has to be called for the mask to
			// change.
			this.Odbc = new OdbcIndexValue( 
				DefaultNameResources.DefaultValue_Odbc,
				DefaultNameResources.DefaultValueDescription_Odbc, "" );
			CreateAvailableValues( this.Odbc );
		}


		#endregion
	}


  /// <summary>
  /// Annotation barcode relating data format.
  /// </summary>
  public class BarCodeDefaultIndexValue : DefaultIndexValue
  {
    /// <summary>
    /// Constractor<para/>
    /// "tag" and "description" barcode is variable, accord to the barcode elements.
    /// </summary>
    /// <param name="tag">barcode tag format</param>
    /// <param name="description">barcode descript format</param>
    /// <param name="mask">barcode defualt value regular eperession</param>
    internal BarCodeDefaultIndexValue(string tag, string description, string mask)
      : base(tag, description, mask) { }

    /// <summary>
    /// This hides the base property. It returns empty because the real text has an index slot; use
    /// DescriptionOf(n).
    /// </summary>
    public new string Description
    {
      get
      {
        return string.Empty;
      }
    }
    public new string Tag
    {
      get
      {
        return string.Empty;
      }
    }

    /// <summary> format barcode description </summary>
    /// <param name="n">index number</param>
    public string DescriptionOf(int n)
    {
      // base.Description may already be composed as "Tag - description", and the {0} slots in both
      // parts receive n.
      return string.Format(base.Description, n);
    }


    /// <summary> Format barcode elemnt string tag </summary>
    /// <param name="n">index number</param>
    public string TagOf(int n)
    {
      // The base tag is a format string. For example, a tag with {0} and n = 2 yields the tag for
      // the second barcode.
      return string.Format(base.Tag, n);
    }
  }


  /// <summary>
  /// ODBC default value's format
  /// </summary>
  public class OdbcIndexValue : DefaultIndexValue
  {
    /// <summary>
    /// Odbc Index Value constructor
    /// </summary>
		public OdbcIndexValue(string tag, string description, string mask)
      : base(tag, description, mask) { }

    /// <summary>
    /// if description is null, that is don't add extram data. 
    /// </summary>
    public new string Description
    {
      // This hides the base property. The real text needs a field name; use DescriptionOf.
      get
      {
        return string.Empty;
      }
    }
    /// <summary>
    /// not allia to this value when odbc data is available or not.
    /// Porposal is adding data when the odbc is availabled.
    /// </summary>
    public new string Tag
    {
      get
      {
        return string.Empty;
      }
    }

    /// <summary> fomat odbc discription data </summary>
		public string DescriptionOf(string fieldName)
    {
      // base.Description may already be composed as "Tag - description". A field name that
      // contains braces is inserted as is, without being escaped.
      return string.Format(base.Description, fieldName);
    }


    /// <summary> fomat odbc tag data </summary>
		public string TagOf(string fieldName)
    {
      return string.Format(base.Tag, fieldName);
    }
  }
}
