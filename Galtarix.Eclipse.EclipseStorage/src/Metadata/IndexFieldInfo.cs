/*
 * Holds the definition of one index field: its label, default, format, length limits, page, flags,
 * choice-list values and per-type data sources. It saves and restores these through the
 * Serializer/Deserializer pair, using ClassVersion to decide which keys an older stream carries.
 * Validating setters enforce the field's rules and set IsChanged. Deserialize writes the backing
 * fields directly, so those checks and the flag are skipped on load. CheckValue then tests an
 * entered value by field type. SingleLine values are checked for length and format regex,
 * ChoiceList values for membership, and partial DatabaseLookup values against the active table.
 */
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage.Properties;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Toolkit;
using FormatString = Galtarix.Eclipse.EclipseTools.FormatString;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
    /// <summary>
    /// Description of an index field.
    /// </summary>
    public class IndexFieldInfo : ISerialize
    {
        #region Fields

        /// <summary>The unique id in KCNE.</summary>
        protected Guid m_Id = Guid.Empty;

        /// <summary>The unique FieldID assigned by KCNE.</summary>
        protected int m_FieldID = -1;

        /// <summary>The field's label.</summary>
        protected string m_Label = string.Empty;

        /// <summary>Can hold any ODBC value which will be
        /// determined as default.</summary>
        protected string m_Default = string.Empty;

        /// <summary>
        /// Raw format string. FormatString.Validate turns it into m_MaximumLength and the pattern
        /// for m_RegexFormat, so all three must be updated together whenever it changes.
        /// </summary>
        protected string m_Format = string.Empty;

        /// <summary>OnPage's defaust value is 1.</summary>
        protected int m_OnPage = 1;

        /// <summary>StickyEnabled is Enabled by default.</summary>
        private bool stickyEnabled = true;

        /// <summary>The default offset from mouse. </summary>
        private Point m_Offset = Point.Empty;

        private OCRZoneInfo m_zoneInfo = new OCRZoneInfo();

        private bool _choiceListDbLookup;
        /// <summary>
        /// Starts as a single placeholder entry taken from resources. The AvailableValues getter
        /// expands that entry into separate lines on first read.
        /// </summary>
        private List<string> m_AvailableValues = new List<string>(new[] { Resources.IndexField_Default_ChoiceList });
        /// <summary>
        /// One slot per Type member, indexed by (int)FieldType. Only the slot for the current type
        /// is kept in sync with the label.
        /// </summary>
        private List<DataSourceObject> _dataSource;
        private LoadTableType m_loadType = LoadTableType.Full;
        private Regex _elementMask;
        protected Regex m_RegexFormat;
        /// <summary>
        /// Maximum length used whenever the format string is empty; see
        /// SetMinMaxLength_IfFormatNull.
        /// </summary>
        private const int MAXIMUM_LENGTH = 999;
        private ZonalOCRSettings m_zonalOcrSetting = new ZonalOCRSettings();

        private string m_indexSetupBarCodeTypeXText = string.Empty;
        private string m_indexSetupBarCodeValueXText = string.Empty;

        /// <summary>
        /// Minimum length is persisted. Maximum length is never written by Serialize: it is derived
        /// again from m_Format on every load and format change.
        /// </summary>
        protected int m_MinimumLength;
        protected int m_MaximumLength;
        private bool m_RequiredUpdateOCR;
        protected bool m_Sticky;
        protected bool m_ReadOnly;
        protected bool m_ShowInDocTitle;
        protected bool m_Required;
        private int m_nZoomScale;
        private Type m_FieldType;

        #endregion Fields

        #region Constructor
        /// <summary>
        /// Creates the three-slot data source list before anything can index it. With the format
        /// still empty, limits start at 0 and 999.
        /// </summary>
        public IndexFieldInfo()
        {
            m_Id = Guid.NewGuid();
            CreateListDataSourceObject();
            SetMinMaxLength_IfFormatNull(0);
        }
        #endregion

        #region ISerialize

        /// <summary>
        /// Deserialize compares the stored version against this value. Keys added in later versions
        /// are read only when the stream's version is at least the one that introduced them.
        /// </summary>
        public int ClassVersion { get; } = 6;

        /// <summary>
        /// Writes every persisted field under a fixed key, and Deserialize reads the same keys
        /// back. IsChanged, StickyEnabled, ElementMask, the regex and the maximum length are not
        /// written.
        /// </summary>
        public void Serialize(Serializer serializer)
        {
            serializer.Write("Id", m_Id);
            serializer.Write("Label", m_Label);
            serializer.Write("Default", m_Default);
            serializer.Write("Format", m_Format);
            serializer.Write("MinimumLength", m_MinimumLength);
            serializer.Write("ReadOnly", m_ReadOnly);
            serializer.Write("ShowInDocTitle", m_ShowInDocTitle);
            serializer.Write("Required", m_Required);
            serializer.Write("Sticky", m_Sticky);
            serializer.Write("OnPage", m_OnPage);
            serializer.Write("RequiredUpdateOCR", m_RequiredUpdateOCR);
            serializer.Write("Offset", m_Offset);
            serializer.Write("ZoomScale", m_nZoomScale);
            serializer.Write("Type", m_FieldType);
            serializer.Write("ZoneInfo", m_zoneInfo);
            serializer.WriteList("AvailableValues", m_AvailableValues);
            serializer.Write("ChoiceListDbLookUp", _choiceListDbLookup);
            serializer.WriteList("DataSource", _dataSource);
            serializer.Write("LoadType", m_loadType);
            serializer.Write("ZonalOcrSetting", m_zonalOcrSetting);
            serializer.Write("FieldID", m_FieldID);
            serializer.Write("IndexSetupBarCodeTypeXText", m_indexSetupBarCodeTypeXText);
            serializer.Write("IndexSetupBarCodeValueXText", m_indexSetupBarCodeValueXText);
        }
        /// <summary>
        /// Fills backing fields directly, so label validation, sticky clearing and IsChanged are
        /// all bypassed. Reads that may be missing or broken in older streams are wrapped in
        /// version checks or try/catch blocks.
        /// </summary>
        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            m_Id = deserializer.Read<Guid>("Id");
            m_Label = deserializer.Read<string>("Label");
            m_Default = deserializer.Read<string>("Default");
            m_Format = deserializer.Read<string>("Format");
            m_MinimumLength = deserializer.Read<int>("MinimumLength");
            m_ReadOnly = deserializer.Read<bool>("ReadOnly");
            m_ShowInDocTitle = deserializer.Read<bool>("ShowInDocTitle");
            m_Required = deserializer.Read<bool>("Required");
            m_Sticky = deserializer.Read<bool>("Sticky");
            m_OnPage = deserializer.Read<int>("OnPage");
            if (classVersion >= 6)
            {
                m_RequiredUpdateOCR = deserializer.Read<bool>("RequiredUpdateOCR");
            }
            
            m_Offset = deserializer.Read<Point>("Offset");
            m_nZoomScale = deserializer.Read<int>("ZoomScale");
            m_FieldType = deserializer.Read<Type>("Type");
            m_zoneInfo = classVersion >= 2 ? deserializer.Read<OCRZoneInfo>("ZoneInfo") : new OCRZoneInfo();
            // The choice-list lookup flag is read only for non-SingleLine fields. Any failure
            // while reading it falls back to false.
            if (FieldType != Type.SingleLine)
            {
                try
                {
                    _choiceListDbLookup = deserializer.Read<bool>("ChoiceListDbLookUp");
                }
                catch
                {
                    _choiceListDbLookup = false;
                }
            }
            // A missing list becomes empty rather than the placeholder the field initializer
            // gives.
            m_AvailableValues = deserializer.ReadList<string>("AvailableValues") ?? new List<string>();
            // Rebuilds the maximum length and the format regex from the loaded format string,
            // because neither is persisted.
            FormatString.Validate(m_Format, false, out m_MaximumLength, out var regex);
            m_RegexFormat = new Regex(regex);
            // Streams older than version 2 carry no load type. DatabaseLookup fields from them get
            // Partial, and other types keep whatever m_loadType already holds.
            if (classVersion >= 2)
            {
                m_loadType = deserializer.Read<LoadTableType>("LoadType");
            }
            else if (FieldType == Type.DatabaseLookup)
            {
                m_loadType = LoadTableType.Partial;
            }

            if (classVersion >= 3)
            {
                m_zonalOcrSetting = deserializer.Read<ZonalOCRSettings>("ZonalOcrSetting");
            }
            if (classVersion >= 4)
            {
                m_FieldID = deserializer.Read<int>("FieldID");
            }

            // Before version 5 a single DataSourceObject was stored. It is placed in the slot for
            // the field's type; for example, a DatabaseLookup field (enum value 2) fills index 2
            // of a three-slot list.
            if (classVersion < 5 && FieldType != Type.SingleLine)
            {
                try
                {
                    var objDataSource = deserializer.Read<DataSourceObject>("DataSource");
                    if (objDataSource != null)
                    {
                        CreateListDataSourceObject();
                        _dataSource[(int)FieldType] = objDataSource;
                        _dataSource[(int)FieldType].IndexLabel = m_Label;
                    }
                }
                catch
                {
                    CreateListDataSourceObject();
                }
            }

            // From version 5 the whole slot list is stored. A null list, or any exception
            // (including a list too short for the FieldType index), is replaced by a fresh list of
            // nulls.
            if (classVersion >= 5)
            {
                try
                {
                    _dataSource = deserializer.ReadList<DataSourceObject>("DataSource");
                    if (_dataSource == null)
                    {
                        CreateListDataSourceObject();
                    }

                    var objDs = _dataSource[(int)FieldType];
                    if (objDs != null)
                    {
                        objDs.IndexLabel = m_Label;
                    }
                }
                catch
                {
                    CreateListDataSourceObject();
                }

                // A missing barcode text is stored as an empty string, never null.
                m_indexSetupBarCodeTypeXText = deserializer.Read<string>("IndexSetupBarCodeTypeXText") ?? string.Empty;
                m_indexSetupBarCodeValueXText = deserializer.Read<string>("IndexSetupBarCodeValueXText") ?? string.Empty;
            }
        }

        /// <summary>
        /// Fills one null slot per member of Type (three), so _dataSource[(int)FieldType] is in
        /// range for every field type.
        /// </summary>
        private void CreateListDataSourceObject()
        {
            _dataSource = new List<DataSourceObject>();
            _dataSource.Clear();
            for (var i = 0; i < Enum.GetValues(typeof(Type)).Length; i++)
            {
                _dataSource.Add(null);
            }
        }
        #endregion
        #region Enums
        public enum Type
        {
            SingleLine,
            ChoiceList,
            DatabaseLookup
        }
        #endregion
        #region Properties

        /// <summary>
        /// Whether a field's value changed or not
        /// </summary>
        public bool IsChanged;

        public bool ChoiceListDbLookUp
        {
            get => _choiceListDbLookup;
            set => _choiceListDbLookup = value;
        }


        public Regex ElementMask
        {
            get => _elementMask;
            set => _elementMask = value;
        }

        /// <summary>
        /// True only when the default value refers to the given ODBC value and the field is not
        /// itself a database lookup. Any exception from the reference check yields false.
        /// </summary>
        public bool HasDbReference(OdbcIndexValue Odbc)
        {
            try
            {
                return DefaultIndexValue.HasOdbcRef(m_Default, Odbc) && FieldType != Type.DatabaseLookup;
            }
            catch
            {
                return false;
            }
        }

        public List<DataSourceObject> DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                IsChanged = true;
            }
        }

        public Guid Id
        {
            get => m_Id;
            set => m_Id = value;
        }

        public int FieldID
        {
            get => m_FieldID;
            set => m_FieldID = value;
        }

        /// <summary>
        /// Gets or sets the index label.
        /// </summary>
        public string Label
        {
            // Rejects null or empty labels before storing. It also copies the label into the
            // current type's data source, when one exists, so the lookup stays tied to this
            // field's name.
            get => m_Label;
            set
            {
                ValidateLabel(value);
                m_Label = value;
                if (_dataSource[(int)FieldType] != null)
                {
                    _dataSource[(int)FieldType].IndexLabel = value;
                }

                IsChanged = true;
            }
        }

        public void ValidateLabel(string label)
        {
            if (string.IsNullOrEmpty(label))
            {
                throw CommonException.ExceptionFactory.CreateException(IndexingExceptionEnum.IndexFieldLabelEmpty);
            }
        }

        /// <summary>
        /// Stores the default without the sticky adjustment and without setting IsChanged, unlike
        /// the Default setter.
        /// </summary>
        public void SetDefault(string value)
        {
            m_Default = value;
        }

        public string Default
        {
            get => m_Default;
            // If the new default no longer allows sticky, sticky is switched off quietly here
            // rather than rejected. The Sticky setter, by contrast, throws.
            set
            {
                m_Default = value;
                if (!StickyAvailable && m_Sticky)
                {
                    m_Sticky = false;
                }
                IsChanged = true;
            }
        }

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        public string Format
        {
            get => m_Format;
            // Throws when FormatString.Validate rejects the value. On success it stores the
            // format, builds the regex and lowers the minimum to the new maximum when a format is
            // set. For example, a minimum of 10 with a format allowing 8 characters becomes 8. An
            // empty format then resets the maximum to 999.
            set
            {
                var formatResult = FormatString.Validate(value, false, out m_MaximumLength, out var regex);
                if (!formatResult)
                {
                    throw CommonException.ExceptionFactory.CreateException(IndexingExceptionEnum.IndexFieldInvalidFormatRegex, new Dictionary<IndexingExceptionParamEnum, Object>(){{IndexingExceptionParamEnum.IndexFormat, value}});
                }

                m_Format = value;
                m_RegexFormat = new Regex(regex);
                if (!string.IsNullOrEmpty(value) && m_MinimumLength > m_MaximumLength)
                {
                    m_MinimumLength = m_MaximumLength;
                }
                IsChanged = true;
                SetMinMaxLength_IfFormatNull(m_MinimumLength);
            }
        }

        public bool FormatEnabled => !m_ReadOnly && m_FieldType == Type.SingleLine;

        public Regex RegexFormat => m_RegexFormat;

        /// <summary>
        /// Gets or sets the minimum length of the index field.
        /// </summary>
        public int MinimumLength
        {
            get => m_MinimumLength;
            // Zero is always accepted. A positive minimum needs MinimumLengthEnabled, meaning the
            // field is not read-only and is SingleLine. With a format present, the value may not
            // exceed the maximum recomputed from that format.
            set
            {
                if (value < 0)
                {
                    throw CommonException.ExceptionFactory.CreateException(IndexingExceptionEnum.IndexFieldNegativeMinLength);
                }

                if (0 < value && !MinimumLengthEnabled)
                {
                    throw CommonException.ExceptionFactory.CreateException(IndexingExceptionEnum.IndexFieldMinLengthNotEnable);
                }

                FormatString.Validate(m_Format, false, out m_MaximumLength, out var _);
                if (!string.IsNullOrEmpty(m_Format) && value > m_MaximumLength)
                {
                    throw CommonException.ExceptionFactory.CreateException(IndexingExceptionEnum.IndexFieldInvalidMinLength);
                }
                m_MinimumLength = value;
                IsChanged = true;
                SetMinMaxLength_IfFormatNull(m_MinimumLength);
            }
        }

        /// <summary>
        /// Only acts when there is no format. It sets the given minimum and the 999 cap; with a
        /// format, both limits are left as they are.
        /// </summary>
        private void SetMinMaxLength_IfFormatNull(int defaultMinLength)
        {
            if (string.IsNullOrEmpty(m_Format))
            {
                m_MinimumLength = defaultMinLength;
                m_MaximumLength = MAXIMUM_LENGTH;
            }
        }

        /// <summary>
        /// Gets the maximum length of the index field.
        /// </summary>
        public int MaximumLength => m_MaximumLength;

        public bool MinimumLengthEnabled => !m_ReadOnly && m_FieldType == Type.SingleLine;

        /// <summary>
        /// Gets or sets the index page.
        /// </summary>
        public int OnPage
        {
            get => m_OnPage;
            // Pages start at 1. Every accepted assignment, even of the same value, marks OCR as
            // needing an update.
            set
            {
                if (value < 1)
                {
                    throw CommonException.ExceptionFactory.CreateException(IndexingExceptionEnum.IndexFieldInvalidOnPage);
                }
                else if (value > 1 && !OnPageEnabled)
                {
                    throw CommonException.ExceptionFactory.CreateException(IndexingExceptionEnum.IndexFieldOnPageNotEnable);
                }
                m_RequiredUpdateOCR = true;

                m_OnPage = value;
                IsChanged = true;
            }
        }

        public bool RequiredUpdateOCR
        {
            get => m_RequiredUpdateOCR;
            set => m_RequiredUpdateOCR = value;
        }

        public bool OnPageEnabled => true;

        /// <summary>
        /// Gets or sets the index sticky.
        /// </summary>
        public bool Sticky
        {
            get => m_Sticky;
            // Turning sticky on requires StickyAvailable; turning it off is always allowed.
            set
            {
                if (value && !StickyAvailable)
                {
                    throw CommonException.ExceptionFactory.CreateException(IndexingExceptionEnum.IndexFieldStickyNotAvailable);
                }
                m_Sticky = value;
                IsChanged = true;
            }
        }

        public bool StickyAvailable
        {
            get => IsStickyAvailable(m_Default);
        }

        /// <summary>
        /// This field to make sure if Sticky is Enabled or Disable by default, by default StickyEbale is set to true
        /// </summary>
        public bool StickyEnabled
        {
            get => stickyEnabled;
            set => stickyEnabled = value;
        }
    
        /// <summary>
        /// An empty default always allows sticky. Otherwise the default must match at least one of
        /// the three barcode masks, so a default with no barcode token returns false.
        /// </summary>
        public static bool IsStickyAvailable(string defaultValue)
        {
            if (string.IsNullOrEmpty(defaultValue))
            {
                return true;
            }

            DefaultIndexValue[] values = { DefaultIndexValue.Barcode, DefaultIndexValue.AllBarcodeData, DefaultIndexValue.BarcodeType };

            foreach (DefaultIndexValue value in values)
            {
                MatchCollection mc = value.MaskRegex.Matches(defaultValue);

                if (mc.Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets or sets the index read only.
        /// </summary>
        public bool ReadOnly
        {
            get => m_ReadOnly;
            // Making the field read-only clears the format through the Format property. This
            // rebuilds the regex and resets the maximum length to the no-format value.
            set
            {
                m_ReadOnly = value;
                if (value)
                {
                    Format = string.Empty;
                }
                IsChanged = true;
            }
        }

        public bool ReadOnlyEnabled
        {
            // DatabaseLookup fields cannot be read-only. This also keeps read-only DatabaseLookup
            // fields inside CheckValue's validation.
            get => !(m_FieldType == Type.DatabaseLookup);
        }

        public bool IsDBLookup
        {
            get => FieldType == Type.DatabaseLookup;
        }

        public bool ShowInDocTitle
        {
            get => m_ShowInDocTitle;
            set
            {
                m_ShowInDocTitle = value;
                IsChanged = true;
            }
        }

        /// <summary>
        /// Gets or sets the index required.
        /// </summary>
        public bool Required
        {
            get => m_Required;
            set
            {
                // Required cannot be switched on for a read-only field.
                if (value && !RequiredEnabled)
                {
                    throw CommonException.ExceptionFactory.CreateException(IndexingExceptionEnum.IndexFieldRequiredNotEnable);
                }
                m_Required = value;
                IsChanged = true;
            }
        }

        public bool RequiredEnabled
        {
            get => !m_ReadOnly;
        }

        public Point Offset
        {
            get => m_Offset;
            set => m_Offset = value;
        }

        public int ZoomScale
        {
            get => m_nZoomScale;
            set => m_nZoomScale = value;
        }

        public OCRZoneInfo ZoneInfo
        {
            get => m_zoneInfo;

            set => m_zoneInfo = value;
        }

        public Type FieldType
        {
            get => m_FieldType;
            set {
                m_FieldType = value;
                IsChanged = true;
            }
        }

        /// <summary>
        /// The choice list.
        /// </summary>
        public List<string> AvailableValues
        {
            get
            {
                // The placeholder resource string is split on CR and LF with empty lines dropped.
                // The result replaces the stored list, so the expansion happens once. Later reads
                // return the same list instance.
                if (m_AvailableValues.Count == 1 && m_AvailableValues[0] == Resources.IndexField_Default_ChoiceList)
                {
                    m_AvailableValues = new List<string>(Resources.IndexField_Default_ChoiceList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
                }

                return m_AvailableValues;
            }

            set
            {
                m_AvailableValues = value;
                IsChanged = true;
            }
        }

        public LoadTableType LoadType
        {
            get => m_loadType;
            set { 
                m_loadType = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Chains to the parameterless constructor first, because the Label setter indexes the data
        /// source list that constructor creates.
        /// </summary>
        public IndexFieldInfo(string label) : this()
        {
            Label = label;
        }
        #endregion

        #region Index value methods

        /// <summary>
        /// Validates the value of the index field and throws when it is not valid.
        /// </summary>
        public void ValidateValue(string value)
        {
            CheckValue(value, true);
        }

        /// <summary>
        /// Validates as a normal entry, not an export check, so partial database lookups are tested
        /// against the table.
        /// </summary>
        public bool CheckValue(string value, bool throwException)
        {
            return CheckValue(value, false, throwException);
        }

        /// <summary>
        /// Validate value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isCheckOnExport">Used to check if need to check index on Export (for DB_Lookup)</param>
        /// <param name="throwException"></param>
        /// <returns></returns>
        public bool CheckValue(string value, bool isCheckOnExport, bool throwException)
        {
            //No need to check readonly field (See KCNE-2513)
            if (m_ReadOnly && ReadOnlyEnabled)
            {
                return true;
            }
            // If required field has empty value it's not valid.
            if (m_Required && string.IsNullOrEmpty(value))
            {
                if (throwException)
                {
                    throw CommonException.ExceptionFactory.CreateException(IndexingExceptionEnum.IndexValidateRequiredEmpty, new Dictionary<IndexingExceptionParamEnum, Object>(){{IndexingExceptionParamEnum.IndexFieldLabel, m_Label}});
                }
                return false;
            }

            if (!string.IsNullOrEmpty(value))
            {
                if (m_FieldType == Type.SingleLine)
                {
                    //No need to check MINIMUM symbols count if readonly (See KCNE-2512)
                    if (!m_ReadOnly && m_MinimumLength > 0 && value.Length < m_MinimumLength)
                    {
                        if (throwException)
                        {
                            throw CommonException.ExceptionFactory.CreateException(IndexingExceptionEnum.IndexValidateShorterThanMin, new Dictionary<IndexingExceptionParamEnum, Object>(){{IndexingExceptionParamEnum.IndexFieldMinimumLength, m_MinimumLength}});
                        }
                        return false;
                    }

                    // A value must match the format regex and then pass
                    // FormatString.ValidateDateTime. Both must succeed.
                    if (RegexFormat != null && !string.IsNullOrEmpty(RegexFormat.ToString()))
                    {
                        var isValid = RegexFormat.IsMatch(value);
                        if (isValid)
                        {
                            isValid = FormatString.ValidateDateTime(RegexFormat, value);
                        }
                        if (!isValid)
                        {
                            if (throwException)
                            {
                                throw CommonException.ExceptionFactory.CreateException(IndexingExceptionEnum.IndexValidateInvalidValueRegex, new Dictionary<IndexingExceptionParamEnum, Object>(){{IndexingExceptionParamEnum.IndexFieldValue, value}, {IndexingExceptionParamEnum.IndexFieldFormat, m_Format}});
                            }
                            return false;
                        }
                    }
                }
                else if (FieldType == Type.ChoiceList)
                {
                    if (!IsAvailableValue(value))
                    {
                        if (throwException)
                        {
                            throw CommonException.ExceptionFactory.CreateException(IndexingExceptionEnum.IndexValidateInvalidChoiceListValue, new Dictionary<IndexingExceptionParamEnum, Object>(){{IndexingExceptionParamEnum.IndexFieldValue, value}});
                        }
                        return false;
                    }
                }
                else if (FieldType == Type.DatabaseLookup && !isCheckOnExport && LoadType == LoadTableType.Partial)
                {
                    if (DataHelper.DataSourceIsEmpty(DataSource[(int)FieldType]))
                    {
                        return true;
                    }
                    if (!DataSource[(int)FieldType].ActiveTable.ItemFound(value))
                    {
                        if (throwException)
                        {
                            throw CommonException.ExceptionFactory.CreateException(IndexingExceptionEnum.IndexValidateInvalidDBLookupValue, new Dictionary<IndexingExceptionParamEnum, Object>(){{IndexingExceptionParamEnum.IndexFieldValue, value}});
                        }
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Scans the raw list, not the AvailableValues getter, and ignores case. An entry matches
        /// if it starts with value + ";" or equals value. For example, the entry "US;United States"
        /// accepts "us" but not "United States".
        /// </summary>
        public bool IsAvailableValue(string value)
        {
            foreach (var item in m_AvailableValues)
            {   
                // Try with LINK first 
                if (item.IndexOf(value + ";", StringComparison.OrdinalIgnoreCase) == 0 ||
                // If the field is not sticky field then LINK is a DESC then it is case the all value here is link (Finally all value will be link when job profile is oepned with latest version)
                item.Equals(value, StringComparison.OrdinalIgnoreCase)
                ) 
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region ZoneOCRSetting
        public ZonalOCRSettings OCRSetting
        {
            get => m_zonalOcrSetting;
            set => m_zonalOcrSetting = value;
        }


        public string IndexSetupBarCodeTypeXText
        {
            get => m_indexSetupBarCodeTypeXText;
            set => m_indexSetupBarCodeTypeXText = value;
        }

        public string IndexSetupBarCodeValueXText
        {
            get => m_indexSetupBarCodeValueXText;
            set => m_indexSetupBarCodeValueXText = value;
        }
        #endregion
    }
}
