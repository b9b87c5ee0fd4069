/*
 * Wraps an IndexFieldInfo record and exposes it two ways: to the jobs-management code, and through
 * explicit members to the scripting IndexField interface. Most properties read and write straight
 * through to that shared info object, so replacing it swaps every setting at once.
 * CalculateDefaultValue expands the placeholder tokens in Default against a DiskDocument, using
 * job, batch, scan time, barcode and ODBC row data. For database-lookup fields it also fills the
 * document's ODBC values from a per-field cache or from the data source. Several members read
 * JobsManager's current job, batch or document, so that singleton must be set up before they are
 * used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement.Data;
using Galtarix.Eclipse.JobsManagement.Properties;
using Galtarix.VRS.UI.Common.DatabaseLookup;
using Galtarix.VRS.UI.Common.DatabaseLookup.Common;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.EclipseModule;
using FormatString = Galtarix.Eclipse.EclipseTools.FormatString;

namespace Galtarix.Eclipse.JobsManagement
{
    /// <summary>
    /// Represents the attributes of an Index Field in Document Index Values.
    /// </summary>
    public class IndexField : MarshalByRefObject, Base.IIndexField, Galtarix.EclipseModule.IndexField
    {
        /// <summary>
        /// Holds every stored setting of the field. The setter replaces the whole backing object,
        /// so every pass-through property below at once reports the new object's values.
        /// </summary>
        public IndexFieldInfo IndexFieldInfo
        {
            get
            {
                return this._IndexFieldInfo;
            }
            set
            {
                this._IndexFieldInfo = value;
            }
        }

        /// <summary>
        /// Field initializers run in every constructor. The IndexFieldInfo(IndexFieldInfo)
        /// constructor therefore first builds this instance and then drops it for the supplied one.
        /// </summary>
        private IndexFieldInfo _IndexFieldInfo = new IndexFieldInfo();

        /// <summary>
        /// Gets the value to identify the data source is a database for the choice list index field.
        /// </summary>
        /// <value>
        ///		<c>true</c> if the data source is a database; otherwise, <c>false</c>.
        /// </value>
        public bool ChoiceListDbLookUp
        {
            get
            {
                return this.IndexFieldInfo.ChoiceListDbLookUp;
            }
            set
            {
                this.IndexFieldInfo.ChoiceListDbLookUp = value;
            }
        }

        /// <summary>
        /// Gets the regular expression that represents valid field values.
        /// </summary>
        public Regex ElementMask
        {
            get
            {
                return this.IndexFieldInfo.ElementMask;
            }
            set
            {
                this.IndexFieldInfo.ElementMask = value;
            }
        }

        /// <summary>
        /// returns true if the provided object refers to the same datasource and set of selected table and fields
        /// </summary>
        /// <param name="Odbc"></param>
        /// <returns></returns>
        public bool HasDbReference(OdbcIndexValue Odbc)
        {
            // Any exception thrown while comparing is turned into false, so callers cannot tell a
            // failed comparison from a real mismatch.
            try
            { return this.IndexFieldInfo.HasDbReference(Odbc); }
            catch { return false; }
        }

        /// <summary>
        /// Gets the data source for the choice list index field to be a database.
        /// </summary>
        public DataSourceObject DataSource
        {
            get
            {
                // The info keeps one data source slot per field type, indexed by FieldType's
                // integer value. Changing FieldType therefore changes which slot this property
                // reads and writes.
                return this.IndexFieldInfo.DataSource[Convert.ToInt32(this.FieldType)];
            }
            set
            {
                this.IndexFieldInfo.DataSource[Convert.ToInt32(this.FieldType)] = value;
                // Flags the info as changed so that storing a new data source counts as a
                // modification.
                this.IndexFieldInfo.IsChanged = true;
            }
        }

        /// <summary>
        /// Gets the unique identifier for the Index Field.
        /// </summary>
        public Guid Id
        {
            // Read-only here; only the parameterless constructor assigns a new Guid, while the
            // IndexFieldInfo constructor keeps the supplied object's Id.
            get { return this.IndexFieldInfo.Id; }
        }

        /// <summary>
        /// Gets or sets the label for the Index Field.        
        /// </summary>
        public string Label
        {
            get { return this.IndexFieldInfo.Label; }
            set { this.IndexFieldInfo.Label = value; }
        }

        public void ValidateLabel(string label)
        {
            // Any rule or exception comes from IndexFieldInfo.ValidateLabel; the label is only
            // checked and is not stored.
            this.IndexFieldInfo.ValidateLabel(label);
        }

        /// <summary>
        /// Writes straight to the info and skips the choice-list membership check that the Default
        /// setter performs.
        /// </summary>
        public void SetDefault(string value)
        {
            this.IndexFieldInfo.Default = value;
        }

        /// <summary>
        /// Gets or sets the value of the Default setting for the Index Field.       
        /// </summary> 
        public string Default
        {
            get { return this.IndexFieldInfo.Default ; }
            set
            {
                // The membership check runs only when there is a JobsManager with a current job,
                // the field is a choice list and the value is non-empty. In every other case,
                // including an empty value, the value is stored unchecked. CheckValue is called
                // with throwException false, so it returns false instead of raising its own error.
                if (JobsManager.GetInstance() != null && JobsManager.GetInstance().CurrentJob != null && (this.FieldType == IndexFieldInfo.Type.ChoiceList)
                    && !string.IsNullOrEmpty(value) && !this.CheckValue(value, false))
                {
                    // The error carries the rejected value, and the old Default stays in place
                    // because the store below is never reached.
                    throw ExceptionFactory.CreateException(IndexingExceptionEnum.ChoiceListSetting_NotInChoiceList, new Dictionary<IndexingExceptionParamEnum, object>() { { IndexingExceptionParamEnum.NotInChoiceList, value } });
                }
                this.IndexFieldInfo.Default = value;
            }
        }

        // Formats Defined in the FormatString class
        /// <summary>
        /// Gets or sets the value of the format of the Index Field.        
        /// </summary>
        public string Format
        {
            // The text is expected to be one of the formats FormatString recognises; the explicit
            // Length, Numeric and SqlType members branch on FormatString.TryParse of this value.
            get { return this.IndexFieldInfo.Format; }
            set { this.IndexFieldInfo.Format = value; }
        }

        public bool FormatEnabled
        {
            get
            {
                return this.IndexFieldInfo.FormatEnabled;
            }
        }

        /// <summary>
        /// Exposed only to this class and derived types; the pattern comes from IndexFieldInfo.
        /// </summary>
        protected Regex RegexFormat
        {
            get
            {
                return this.IndexFieldInfo.RegexFormat;
            }
        }

        /// <summary>
        /// Gets or sets the number of characters specified as the minimum number of 
        /// characters in the Index Field.
        /// </summary>
        /// <value>
        /// The minimum number of character to return.
        /// </value>
        public int MinimumLength
        {
            get { return this.IndexFieldInfo.MinimumLength; }
            set { this.IndexFieldInfo.MinimumLength = value; }
        }

        /// <summary>
        /// Gets the number of characters specified as the maximum number of 
        /// characters in the Index Field.
        /// </summary>
        /// <value>
        /// The maximum number of character to return.
        /// </value>
        public int MaximumLength
        {
            // There is no setter here, so the maximum can only change through IndexFieldInfo.
            get { return this.IndexFieldInfo.MaximumLength; }
        }

        public bool MinimumLengthEnabled
        {
            get
            {
                return this.IndexFieldInfo.MinimumLengthEnabled;
            }
        }

        /// <summary>
        /// Gets or sets the page for the Index Field.        
        /// </summary>
        public int OnPage
        {
            get { return this.IndexFieldInfo.OnPage; }
            // Used as the page number when CalculateDefaultValue reads barcode values and barcode
            // type names for this field.
            set { this.IndexFieldInfo.OnPage = value; }
        }

        public bool RequiredUpdateOCR
        {
            get { return this.IndexFieldInfo.RequiredUpdateOCR; }
            set { this.IndexFieldInfo.RequiredUpdateOCR = value; }
        }

        public bool OnPageEnabled
        {
            get
            {
                return this.IndexFieldInfo.OnPageEnabled;
            }
        }

        /// <summary>
        /// Keyed by the resolved lookup value from CalculateDefaultValue. Each entry is the same
        /// dictionary object that was handed to a document, so documents that resolve to the same
        /// value share one dictionary.
        /// </summary>
        private SortedList<string, SimplifiedDictionary<string, string>> _cachedOdbcIndexValues = new SortedList<string, SimplifiedDictionary<string, string>>();
        /// <summary>
        /// Gets or sets the cached odbc index values, keyed by the looked-up value.
        /// </summary>
        /// <value>The odbc index values.</value>
        public SortedList<string, SimplifiedDictionary<string, string>> CachedOdbcIndexValues
        {
            get { return this._cachedOdbcIndexValues; }
            // Replacing the cache discards every stored row. Later lookups then query the data
            // source again.
            set { this._cachedOdbcIndexValues = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show in doc title].
        /// </summary>
        /// <value><c>true</c> if [show in doc title]; otherwise, <c>false</c>.</value>
        public bool ShowInDocTitle
        {
            get { return this.IndexFieldInfo.ShowInDocTitle; }
            set { this.IndexFieldInfo.ShowInDocTitle = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Index Field is sticky.
        /// </summary>
        /// <value>
        /// The value of the Sticky setting for the Index Field.
        /// </value>
        public bool Sticky
        {
            get { return this.IndexFieldInfo.Sticky; }
            set { this.IndexFieldInfo.Sticky = value; }
        }

        public bool StickyAvailable
        {
            get
            {
                // Depends on the current Default, so assigning a different default can change the
                // result.
                return IndexFieldInfo.IsStickyAvailable(this.IndexFieldInfo.Default);
            }
        }

        public bool StickyEnabled
        {
            get
            {
                return this.IndexFieldInfo.StickyEnabled;
            }
            set
            {
                this.IndexFieldInfo.StickyEnabled = value;
            }
        }

        /// <summary>
        /// Lets callers test a candidate default before assigning it, without needing an instance.
        /// </summary>
        public static bool IsStickyAvailable(string defaultValue)
        {
            return IndexFieldInfo.IsStickyAvailable(defaultValue);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the value of an Index Field is read only.
        /// </summary>
        /// <value>
        /// The value of the Read Only setting for the Index Field.
        /// </value>
        public bool ReadOnly
        {
            get { return this.IndexFieldInfo.ReadOnly; }
            // The scripting interface's ReadOnly setter writes through here as well.
            set { this.IndexFieldInfo.ReadOnly = value; }
        }

        public bool ReadOnlyEnabled
        {
            get
            {
                return this.IndexFieldInfo.ReadOnlyEnabled;
            }
        }

        public bool IsDBLookup
        {
            get
            {
                return this.IndexFieldInfo.IsDBLookup;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Index Field is required. If so, an
        /// error will occur if the Index Field is left blank in Scan and Verify.
        /// </summary>
        /// <value>
        /// If <see langword="true"/> the Index Field is required.
        /// </value>
        public bool Required
        {
            get { return this.IndexFieldInfo.Required; }
            set { this.IndexFieldInfo.Required = value; }
        }

        public bool RequiredEnabled
        {
            get
            {
                return this.IndexFieldInfo.RequiredEnabled;
            }
        }

        /// <summary>
        /// Gets or sets the OnPage offset for the Index Field.        
        /// </summary>
        /// <value>
        /// The OnPage offset.
        /// </value>
        public Point Offset
        {
            get { return this.IndexFieldInfo.Offset; }
            set { this.IndexFieldInfo.Offset = value; }
        }

        /// <summary>
        /// Gets or sets the scale of the Index Field.
        /// </summary>
        /// <value>
        /// The scale represented as a value without the percent symbol.
        /// </value>
        public int ZoomScale
        {
            get { return this.IndexFieldInfo.ZoomScale; }
            set { this.IndexFieldInfo.ZoomScale = value; }
        }

        /// <summary>
        /// Gets or sets the OCR Zone that defines the location and scale
        /// of the OnPage anchor for the Index Field on the paper document.  
        /// </summary>
        /// <value>
        /// The OnPage OCR Zone.
        /// </value>
        internal OCRZoneInfo ZoneInfo
        {
            get { return this.IndexFieldInfo.ZoneInfo; }
            set { this.IndexFieldInfo.ZoneInfo = value; }
        }

        /// <summary>
        /// Gets or sets the type of Index Field.
        /// </summary>
        /// <value>
        /// The type of Index Field.
        /// </value>
        public IndexFieldInfo.Type FieldType
        {
            // Changing the type also changes which DataSource slot is used and which branch
            // CalculateDefaultValue, CheckMatchingRowValue and UpdateElementMask take.
            get { return this.IndexFieldInfo.FieldType; }
            set { this.IndexFieldInfo.FieldType = value; }
        }

        /// <summary>
        /// Gets or sets the Available Values of an Index Field.
        /// </summary>
        /// <value>
        /// The value of a parameter.
        /// </value>
        public ReadOnlyCollection<string> AvailableValues
        {
            get
            {
                // Callers get a read-only view; only code in this assembly can replace the values,
                // through the internal setter.
                return this.IndexFieldInfo.AvailableValues.AsReadOnly();
            }
            internal set
            {
                // The list is cleared and refilled rather than replaced, so the info keeps the
                // same list object. On null, AddRange throws after the clear, which leaves the
                // list empty and IsChanged untouched.
                this.IndexFieldInfo.AvailableValues.Clear();
                this.IndexFieldInfo.AvailableValues.AddRange(value);
                this.IndexFieldInfo.IsChanged = true;
            }
        }

        public LoadTableType LoadType
        {
            get
            {
                return this.IndexFieldInfo.LoadType;
            }
            set
            {
                // FullTable loads are skipped by CheckMatchingRowValue and are the only ones
                // RefreshDataSource reloads.
                this.IndexFieldInfo.LoadType = value;
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the field gets a fresh Id before the label
        /// is set.
        /// </summary>
        internal IndexField(string label)
            : this()
        {
            this.Label = label;
        }

        /// <summary>
        /// Adopts the given info as-is, including its Id. No new Guid is assigned on this path.
        /// </summary>
        internal IndexField(IndexFieldInfo indexFieldInfo)
        {
            this.IndexFieldInfo = indexFieldInfo;
        }

        /// <summary>
        /// Created once per instance and never replaced. The SuggestedValues property and
        /// SuggestedValueCount both read this object.
        /// </summary>
        private Galtarix.EclipseModule.SuggestedValues m_SuggestedValues = new SuggestedValues();

        /// <summary>
        /// Validate the value of this Index Field instance
        /// </summary>
        public void ValidateValue(string value)
        {
            // All rules and exceptions come from IndexFieldInfo.ValidateValue.
            this.IndexFieldInfo.ValidateValue(value);
        }

        /// <summary>
        /// Validate the value of this Index Field instance for matching rows from the
        /// database.
        /// </summary>
        public void ValidateMatchingRowValue(string value)
        {
            // Passing true makes a missing row raise DbLookupSetting_NoMatchingRow rather than
            // return false. The boolean result is discarded.
            CheckMatchingRowValue(value, true);
        }

        /// <summary>
        /// Checks if the value of this Index Field has a matching row in the associated database
        /// </summary>
        /// <param name="value"></param>
        /// <returns>
        /// Returns true if there is a matching row in the datasource for the value; otherwise, false.
        /// </returns>
        internal bool CheckMatchingRowValue(string value, bool throwException)
        {
            // A lookup happens only for a non-empty value on a database-lookup field whose
            // LoadType is not FullTable and whose data source has an active table. Every other
            // case returns true, so the check passes when it cannot be made. For example, "A12" on
            // a choice-list field returns true without touching the data source.
            if (!string.IsNullOrEmpty(value))
            {
                if (this.FieldType == IndexFieldInfo.Type.DatabaseLookup && this.LoadType != LoadTableType.FullTable && this.DataSource != null && this.DataSource.ActiveTable != null)
                {
                    // A table with no rows counts as a match for any value.
                    if (DataHelper.IsTableEmpty(this.DataSource))
                    {
                        return true;
                    }

                    // DataHelper searches the data source for the value. Only a negative answer
                    // leads to the error or the false result.
                    bool exists = DataHelper.IsFieldExisted(value, this.DataSource);
                    if (!exists)
                    {
                        if (throwException)
                        {
                            throw ExceptionFactory.CreateException(IndexingExceptionEnum.DbLookupSetting_NoMatchingRow, new Dictionary<IndexingExceptionParamEnum, object>() { { IndexingExceptionParamEnum.NoMatchingRow, value } });
                        }
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks if the given value is valid.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal bool CheckValue(string value, bool throwException)
        {
            // This overload fixes isOnExport to false; the three-argument overload below lets
            // export code pass it explicitly.
            return this.IndexFieldInfo.CheckValue(value, false, throwException);
        }

        internal bool CheckValue(string value, bool isOnExport, bool throwException)
        {
            return this.IndexFieldInfo.CheckValue(value, isOnExport, throwException);
        }

        internal bool IsAvailableValue(string value)
        {
            return this.IndexFieldInfo.IsAvailableValue(value);
        }

        /// <summary>
        /// Returns the expanded default for doc, or null when the result is empty. missingBarcodes
        /// receives the barcode indexes whose tokens resolved to nothing, with 0 for the
        /// all-barcode-data token. For choice lists the default is returned only if it matches the
        /// value part of some available entry. For other types, the text of each token matched by a
        /// default-index value's mask is replaced with its computed text.
        /// </summary>
        internal string CalculateDefaultValue(DiskDocument doc, out List<int> missingBarcodes)
        {

            string retVal = string.Empty;
            // Always a new list, even for choice lists, where nothing is ever added.
            missingBarcodes = new List<int>();
            if (this.FieldType == IndexFieldInfo.Type.ChoiceList)
            {
                // An available entry may hold a separate display value; only its extracted value
                // part is compared with Default. If nothing matches, retVal stays empty and the
                // method returns null. Example: Default "B" and an entry whose value part is "B"
                // give "B". Choice-list defaults are never token-expanded.
                foreach (string availableValue in this.AvailableValues)
                {
                    string availableV;
                    string displayValue;
                    doc.OfBatch.OfJob.DefaultIndexValue.ExtractChoiceListValue(availableValue, out availableV, out displayValue);
                    if (this.Default == availableV)
                    {
                        retVal = this.Default;
                    }
                }
            }
            else
            {
                // Expansion starts from the raw Default, and tokens are replaced inside this copy.
                retVal = this.Default;

                // The scan time is read once, so all date and time tokens in one default describe
                // the same moment.
                System.DateTime time = doc.ScanDateTime();

                foreach (DefaultIndexValue idxValue in doc.OfBatch.OfJob.DefaultIndexValue.AvailableValues)
                {
                    // Values with an empty mask pattern cannot form tokens and are skipped.
                    if (!idxValue.MaskRegexStr.Equals(string.Empty))
                    {
                        // Matches are taken from the unchanged Default, while replacements are
                        // applied to retVal. String.Replace replaces every occurrence, so if one
                        // token appears twice, the first match fills both places and the second
                        // finds nothing left to replace.
                        foreach (Match tempResult in idxValue.MaskRegex.Matches(this.Default))
                        {
                            string defaultValue;
                            // Each branch compares against one known DefaultIndexValue entry. An
                            // entry that matches no branch replaces its token with an empty
                            // string, as the final else shows.
                            if (idxValue == DefaultIndexValue.JobName)
                                defaultValue = doc.OfBatch.OfJob.Name;
                            else if (idxValue == DefaultIndexValue.BatchName)
                                defaultValue = doc.OfBatch.Name;
                            else if (idxValue == DefaultIndexValue.UserName)
                                defaultValue = Utilities.GetUserName();
                            else if (idxValue == DefaultIndexValue.StationID)
                                defaultValue = Utilities.GetStationID();
                            else if (idxValue == DefaultIndexValue.BatchProcessPath)
                                defaultValue = Paths.BatchOutputPath(doc.OfBatch.BatchPath);
                            else if (idxValue == DefaultIndexValue.ScanProfile)
                                defaultValue = (doc.PageCount > 0) ? doc.GetPage(1).ScanProfile : string.Empty;
                            else if (idxValue == DefaultIndexValue.DocumentNumber)
                                defaultValue = doc.Number.ToString();
                            else if (idxValue == DefaultIndexValue.DocumentNumberP)
                            {
                                int docLength;
                                // The padded width comes from the match's "length" group. For
                                // example, length 5 and document 42 build the format "{0:D5}",
                                // which gives "00042". A width smaller than the number keeps all
                                // its digits. A non-numeric or zero width gives an empty string.
                                if (int.TryParse(tempResult.Result("${length}"), out docLength) && docLength > 0)
                                {
                                    defaultValue = string.Format("{0:D" + docLength.ToString() + "}", doc.Number);
                                }
                                else
                                {
                                    defaultValue = string.Empty;
                                }
                            }
                            else if (idxValue == DefaultIndexValue.PageCount)
                                defaultValue = doc.PageCount.ToString();
                            else if (idxValue == DefaultIndexValue.PageCountP)
                            {
                                int docLength;
                                // Same width rule as the document number. For example, 7 pages
                                // with length 3 give "007".
                                if (int.TryParse(tempResult.Result("${length}"), out docLength) && docLength > 0)
                                {
                                    defaultValue = string.Format("{0:D" + docLength.ToString() + "}", doc.PageCount);
                                }
                                else
                                {
                                    defaultValue = string.Empty;
                                }
                            }
                            else if (idxValue == DefaultIndexValue.ScanDate)
                                defaultValue = time.ToShortDateString();
                            else if (idxValue == DefaultIndexValue.DD)
                                defaultValue = time.ToString("dd");
                            else if (idxValue == DefaultIndexValue.MM)
                                defaultValue = time.ToString("MM");
                            else if (idxValue == DefaultIndexValue.DDD)
                                defaultValue = time.ToString("ddd");
                            else if (idxValue == DefaultIndexValue.MMM)
                                defaultValue = time.ToString("MMM");
                            else if (idxValue == DefaultIndexValue.JJJ)
                                defaultValue = string.Format("{0:D3}", time.DayOfYear);
                            else if (idxValue == DefaultIndexValue.YY)
                                defaultValue = time.ToString("yy");
                            else if (idxValue == DefaultIndexValue.YYYY)
                                defaultValue = time.ToString("yyyy");
                            else if (idxValue == DefaultIndexValue.MMDDYYYY)
                                defaultValue = time.ToString("MMddyyyy");
                            else if (idxValue == DefaultIndexValue.YYYYMMDD)
                                defaultValue = time.ToString("yyyyMMdd");
                            else if (idxValue == DefaultIndexValue.DDMMYYYY)
                                defaultValue = time.ToString("ddMMyyyy");
                            else if (idxValue == DefaultIndexValue.YYJJJ)
                                defaultValue = string.Format("{0:D2}{1:D3}", time.Year % 100, time.DayOfYear);
                            else if (idxValue == DefaultIndexValue.ScanTime)
                                defaultValue = time.ToLongTimeString();
                            else if (idxValue == DefaultIndexValue.HH)
                                defaultValue = time.ToString("HH");
                            else if (idxValue == DefaultIndexValue.hh)
                                defaultValue = time.ToString("hh");
                            else if (idxValue == DefaultIndexValue.mm)
                                defaultValue = time.ToString("mm");
                            else if (idxValue == DefaultIndexValue.ss)
                                defaultValue = time.ToString("ss");
                            else if (idxValue == DefaultIndexValue.tt)
                                defaultValue = time.ToString("tt");
                            else if (idxValue == DefaultIndexValue.hhmmsstt)
                                defaultValue = time.ToString("hhmmsstt");
                            else if (idxValue == DefaultIndexValue.HHmmss)
                                defaultValue = time.ToString("HHmmss");
                            else if (idxValue == DefaultIndexValue.Barcode)
                            {
                                int idx;
                                // Only a positive index taken from the match's "index" group reads
                                // a barcode from this field's OnPage page. An empty barcode
                                // records its index once. An index of zero or a non-numeric index
                                // gives an empty string and records nothing.
                                if (int.TryParse(tempResult.Result("${index}"), out idx) && idx > 0)
                                {
                                    string data = doc.GetBarCodeValue(idx, this.OnPage);
                                    defaultValue = data;
                                    if (string.IsNullOrEmpty(data) && !missingBarcodes.Contains(idx))
                                    {
                                        missingBarcodes.Add(idx);
                                    }
                                }
                                else
                                {
                                    defaultValue = string.Empty;
                                }
                            }
                            else if (idxValue == DefaultIndexValue.AllBarcodeData)
                            {
                                // Index 0 asks for all barcode data on the field's page. An empty
                                // result adds 0 to missingBarcodes.
                                string data = doc.GetBarCodeValue(0, this.OnPage);
                                defaultValue = data;
                                if (string.IsNullOrEmpty(data))
                                {
                                    missingBarcodes.Add(0);
                                }
                            }
                            else if (idxValue == DefaultIndexValue.EndorserString)
                            {
                                // A null or empty imprinted value becomes an empty string, so the
                                // token is removed rather than left in place.
                                string text = doc.GetImprintedValue(1);
                                if (!string.IsNullOrEmpty(text))
                                {
                                    defaultValue = text;
                                }
                                else
                                {
                                    defaultValue = string.Empty;
                                }
                            }
                            else if (idxValue == DefaultIndexValue.BarcodeType)
                            {
                                int idx;
                                // Uses the same index rules as the Barcode branch. A missing type
                                // name records the index too, so callers cannot tell a missing
                                // value from a missing type.
                                if (int.TryParse(tempResult.Result("${index}"), out idx) && idx > 0)
                                {
                                    defaultValue = doc.GetBarCodeTypeName(idx, this.OnPage);
                                    if (string.IsNullOrEmpty(defaultValue) && !missingBarcodes.Contains(idx))
                                    {
                                        missingBarcodes.Add(idx);
                                    }
                                }
                                else
                                {
                                    defaultValue = string.Empty;
                                }
                            }
                            else if (idxValue == doc.OfBatch.OfJob.DefaultIndexValue.Odbc)
                            {
                                // Drops the first six characters and the last one of the matched
                                // token. The lowercased remainder is the key into the document's
                                // ODBC values, so a 12-character token yields a 5-character field
                                // name.
                                string fieldName = tempResult.Value.Substring(6, tempResult.Length - 7);
                                defaultValue = doc.OdbcIndexValues[fieldName.ToLower()];

                            }
                            else
                                defaultValue = string.Empty;

                            // Replace swaps every occurrence of the token's text in retVal, not
                            // just the matched one.
                            retVal = retVal.Replace(tempResult.Value, defaultValue);
                        }
                    }
                }

                // Runs after expansion, so the lookup uses the final value. An empty result leaves
                // the document's ODBC values untouched.
                if (this.FieldType == IndexFieldInfo.Type.DatabaseLookup && !string.IsNullOrEmpty(retVal))
                {
                    // Check if the information has been queried and cached or not
                    if (this.CachedOdbcIndexValues.ContainsKey(retVal))
                    {
                        // Skips Clear when the document already holds this cached dictionary, so
                        // that the shared entry is not emptied before it is reassigned.
                        if (!object.ReferenceEquals(doc.OdbcIndexValues, this.CachedOdbcIndexValues[retVal]))
                            doc.OdbcIndexValues.Clear();
                        doc.OdbcIndexValues = this.CachedOdbcIndexValues[retVal];
                    }
                    else
                    {
                        // When DataHelper reports the data source as empty, the matching rows are
                        // fetched on demand and the first one is used. Otherwise the row is
                        // located in the active table that is already loaded.
                        if (DataHelper.DataSourceIsEmpty(this.DataSource))
                        {
                            DataTable tableData = DataHelper.GetExistedFieldDataTable(retVal, this.DataSource);
                            TableObject table = new TableObject();
                            table.Data = tableData;
                            // If the query returns no table, the document keeps its earlier
                            // values, and those values are still cached under retVal below.
                            if (tableData != null)
                            {
                                doc.OdbcIndexValues.Clear();
                                // After new row values are assigned, UpdateRelatedDbIndexFields
                                // lets the document push them into its other lookup-driven index
                                // fields.
                                doc.OdbcIndexValues = table.ExtractRowValue(0);
                                doc.UpdateRelatedDbIndexFields();
                            }
                        }
                        else
                        {
                            doc.OdbcIndexValues.Clear();
                            // Looks up the row index of retVal in the loaded active table and
                            // passes it straight to ExtractRowValue.
                            int selectedRowIndex = this.DataSource.ActiveTable.FindItemExaclty(retVal);
                            doc.OdbcIndexValues = this.DataSource.ActiveTable.ExtractRowValue(selectedRowIndex);
                            doc.UpdateRelatedDbIndexFields();
                        }
                        // Caches whatever the document now holds, so later documents with the same
                        // value reuse it without querying again. ContainsKey was checked above, so
                        // Add cannot meet a duplicate key here.
                        this.CachedOdbcIndexValues.Add(retVal, doc.OdbcIndexValues);
                    }
                }
            }
            // An empty expansion is reported as null rather than as an empty string.
            if (!string.IsNullOrEmpty(retVal))
            {
                return retVal;
            }
            return null;
        }

        public IndexField()
            : base()
        {
            // Every field built through this constructor, including those from the label
            // constructor, gets a new unique Id.
            this.IndexFieldInfo.Id = System.Guid.NewGuid();
        }

        internal void UpdateElementMask()
        {
            // Needs a current job, because JobsManager.GetInstance().CurrentJob is used without a
            // null check in the single-line and database-lookup cases.
            switch (this.FieldType)
            {
                case IndexFieldInfo.Type.SingleLine:
                    // Refreshes the job's Odbc entry and available values first, so the mask built
                    // next includes the current lookup columns.
                    CreateDefaultValueOdbc();
                    this.ElementMask = JobsManager.GetInstance().CurrentJob.DefaultIndexValue.CreateElementMask(JobsManager.GetInstance().CurrentJob.DefaultIndexValue.AvailableValues);
                    break;
                case IndexFieldInfo.Type.ChoiceList:
                    // Choice lists get no element mask.
                    this.ElementMask = null;
                    break;
                case IndexFieldInfo.Type.DatabaseLookup:

                    List<DefaultIndexValue> retVal = new List<DefaultIndexValue>();
                    foreach (DefaultIndexValue obj in JobsManager.GetInstance().CurrentJob.DefaultIndexValue.AvailableValues)
                    {
                        // The is test leaves out ODBC entries, including any derived types. The
                        // resulting mask for lookup fields therefore covers every default-index
                        // value except the ODBC one.
                        if (!(obj is OdbcIndexValue))
                        {
                            retVal.Add(obj);
                        }
                    }
                    this.ElementMask = JobsManager.GetInstance().CurrentJob.DefaultIndexValue.CreateElementMask(retVal.ToArray());
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds an OdbcIndexValue whose capture pattern is an alternation with one
        /// case-insensitive group per field of the DB-lookup field's active table. Each group comes
        /// from inserting the regex-escaped field name into the DefaultValue_Odbc resource format.
        /// With two fields X and Y, the pattern is "((?i:fx))|((?i:fy))", where fx and fy are the
        /// formatted names. The job's available default values are then rebuilt.
        /// </summary>
        public void CreateDefaultValueOdbc()
        {
            if (JobsManager.GetInstance().CurrentJob != null && JobsManager.GetInstance().CurrentJob.DbLookupIndexField != null)
            {
                DataSourceObject ds = JobsManager.GetInstance().CurrentJob.DbLookupIndexField.DataSource;
                if (ds != null && ds.ActiveTable != null && ds.ActiveTable.Fields != null)
                {
                    //use a lot of clever regex here in the text to transparently handle  this
                    //required is Aa, but optionally overrides < (=) > constructs as well as quoted fields.  These can be use to embedd spaces, and language ambiguous characters that defy [0-9a-zA-Z]
                    string[] fields = ds.ActiveTable.Fields.ToArray();
                    for (int idx = 0; idx < fields.Length; ++idx)
                    fields[idx] = "((?i:" + string.Format(Resources.DefaultValue_Odbc, Regex.Escape(fields[idx])) + "))";
                    string origCapture = String.Join("|", fields);
                    JobsManager.GetInstance().CurrentJob.DefaultIndexValue.Odbc = new OdbcIndexValue(Resources.DefaultValue_Odbc, Resources.DefaultValueDescription_Odbc, origCapture);
                }
            }
            if (JobsManager.GetInstance().CurrentJob != null)
            {
                // Runs even when no Odbc value was rebuilt above, passing whatever Odbc entry the
                // job already holds.
                JobsManager.GetInstance().CurrentJob.DefaultIndexValue.CreateAvailableValues(JobsManager.GetInstance().CurrentJob.DefaultIndexValue.Odbc);
            }
        }

        public void RefreshDataSource()
        {
            // Only FullTable loads are refreshed. The second argument to RefreshDataSource is
            // always false here.
            if (this.LoadType == LoadTableType.FullTable)
            {
                DataObjectController.Instance().RefreshDataSource(this.DataSource, false);
            }
        }

        public void ClearCachedDataTable()
        {
            // Does nothing when no table data is loaded. Otherwise SetData(null) drops the loaded
            // rows from the active table.
            if (this.DataSource != null && this.DataSource.ActiveTable != null && this.DataSource.ActiveTable.Data != null)
            {
                this.DataSource.ActiveTable.SetData(null);
            }
        }

        /// <summary>
        /// Determines whether [is data table cached].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is data table cached]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsDataTableCached()
        {
            bool retVal = false;
            // A loaded DataTable counts as cached only if it has a non-empty TableName. An unnamed
            // table returns false.
            if (this.DataSource != null && this.DataSource.ActiveTable != null
                && this.DataSource.ActiveTable.Data != null && !string.IsNullOrEmpty(this.DataSource.ActiveTable.Data.TableName))
            {
                retVal = true;
            }
            return retVal;
        }

        public static string GetTypeName(IndexFieldInfo.Type type)
        {
            // Looks up a resource named after the enum member, so ChoiceList reads
            // "IndexField_Type_ChoiceList". If the resource is missing, the enum name itself is
            // returned.
            return Resources.ResourceManager.GetString(string.Format("IndexField_Type_{0}", type), Resources.Culture) ?? type.ToString();
        }

        public static string GetTypeDescription(IndexFieldInfo.Type type)
        {
            // A missing resource gives an empty description rather than null.
            return Resources.ResourceManager.GetString(string.Format("IndexField_Type_{0}_Description", type), Resources.Culture) ?? string.Empty;
        }

        public static bool HasSetup(IndexFieldInfo.Type type)
        {
            // Only choice-list and database-lookup fields need extra setup; single-line fields do
            // not.
            return (type == IndexFieldInfo.Type.ChoiceList || type == IndexFieldInfo.Type.DatabaseLookup);
        }

        public static IndexFieldInfo.Type GetType(string typeName)
        {
            // Reverses GetTypeName with an exact, case-sensitive comparison against the current
            // culture's names. Any other string, including an unknown one, maps to DatabaseLookup,
            // and a null name throws NullReferenceException.
            if (typeName.Equals(IndexField.GetTypeName(IndexFieldInfo.Type.ChoiceList)))
            {
                return IndexFieldInfo.Type.ChoiceList;
            }
            else if (typeName.Equals(IndexField.GetTypeName(IndexFieldInfo.Type.SingleLine)))
            {
                return IndexFieldInfo.Type.SingleLine;
            }
            else
            {
                return IndexFieldInfo.Type.DatabaseLookup;
            }
        }

        public Galtarix.EclipseModule.Batch Batch
        {
            get
            {
                // Returns the JobsManager's current batch, which is not tied to this field
                // instance.
                if (JobsManager.GetInstance() != null && JobsManager.GetInstance().CurrentBatch != null)
                    return JobsManager.GetInstance().CurrentBatch;
                else
                    return null;
            }
        }

        string Galtarix.EclipseModule.IndexField.DefaultValue
        {
            get
            {
                // Returns the raw Default with its tokens unexpanded.
                return this.Default;
            }
        }

        public Galtarix.EclipseModule.Document Document
        {
            get
            {
                // Returns whichever document is current globally. Confidence and Value below act
                // on this document.
                if (JobsManager.GetInstance() != null && JobsManager.GetInstance().CurrentDocument != null)
                    return JobsManager.GetInstance().CurrentDocument;
                else
                    return null;
            }
        }

        int Galtarix.EclipseModule.IndexField.Length
        {
            get
            {
                // No format gives 25000. String and number formats give 0, and any other
                // recognised format gives MaximumLength.
                if (string.IsNullOrEmpty(this.Format))
                    return 25000;

                if (FormatString.TryParse(this.Format) == Galtarix.Eclipse.EclipseTools.DataType.String)
                    return 0;
                else if (FormatString.TryParse(this.Format) == Galtarix.Eclipse.EclipseTools.DataType.Number)
                    return 0;
                else
                    return this.MaximumLength;
            }
        }

        string Galtarix.EclipseModule.IndexField.Name
        {
            get
            {
                return this.Label;
            }
        }

        bool Galtarix.EclipseModule.IndexField.Numeric
        {
            get
            {
                if (string.IsNullOrEmpty(this.Format))
                    return false;

                // True only when the format parses as a number format.
                if (FormatString.TryParse(this.Format) == Galtarix.Eclipse.EclipseTools.DataType.String)
                    return false;
                else if (FormatString.TryParse(this.Format) == Galtarix.Eclipse.EclipseTools.DataType.Number)
                    return true;
                else
                    return false;
            }
        }

        int Galtarix.EclipseModule.IndexField.NumericPrecision
        {
            get
            {
                if (string.IsNullOrEmpty(this.Format))
                    return 0;

                // A number format gives 10; every other case gives 0.
                if (FormatString.TryParse(this.Format) == Galtarix.Eclipse.EclipseTools.DataType.String)
                    return 0;
                else if (FormatString.TryParse(this.Format) == Galtarix.Eclipse.EclipseTools.DataType.Number)
                    return 10;
                else
                    return 0;
            }
        }

        int Galtarix.EclipseModule.IndexField.NumericScale
        {
            get
            {
                // Returns 0 on every path.
                if (string.IsNullOrEmpty(this.Format))
                    return 0;

                if (FormatString.TryParse(this.Format) == Galtarix.Eclipse.EclipseTools.DataType.String)
                    return 0;
                else
                    FormatString.TryParse(this.Format);
                return 0;
            }
        }

        bool Galtarix.EclipseModule.IndexField.Required
        {
            get
            {
                return this.Required;
            }
        }

        bool Galtarix.EclipseModule.IndexField.Sticky
        {
            get
            {
                return this.Sticky;
            }
        }

        int Galtarix.EclipseModule.IndexField.SqlType
        {
            get
            {
                // No format and unrecognised formats give 12. String formats give 9 and number
                // formats give 4.
                if (string.IsNullOrEmpty(this.Format))
                    return 12;

                if (FormatString.TryParse(this.Format) == Galtarix.Eclipse.EclipseTools.DataType.String)
                    return 9;
                else if (FormatString.TryParse(this.Format) == Galtarix.Eclipse.EclipseTools.DataType.Number)
                    return 4;
                else
                    return 12;
            }
        }

        int Galtarix.EclipseModule.IndexField.SuggestedValueCount
        {
            get
            {
                // Counts the per-instance SuggestedValues collection created with the field.
                return this.SuggestedValues.Count;
            }
        }

        public Galtarix.EclipseModule.SuggestedValues SuggestedValues
        {
            get
            {
                return m_SuggestedValues;
            }
        }

        int Galtarix.EclipseModule.IndexField.Confidence
        {
            get
            {
                // Reads the confidence stored under this field's Id in the current document. The
                // cast assumes the current document is a DiskDocument.
                if (this.Document != null)
                {
                    return ((DiskDocument)this.Document).GetConfidenceValue(Id);
                }
                else
                {
                    LogManager.GetInstance().Log(this, "Document is NULL", LogLevel2.VERBOSE);
                    // Without a current document the getter logs at verbose level and reports full
                    // confidence, 100.
                    return 100;
                }
            }
            set
            {
                // Without a current document the value is only logged, not stored.
                if (this.Document != null)
                {
                    ((DiskDocument)this.Document).SetConfidenceValue(this.Id, value);
                }
                else
                {
                    LogManager.GetInstance().Log(this, "Document is NULL", LogLevel2.VERBOSE);
                }
            }
        }

        string Galtarix.EclipseModule.IndexField.DisplayLabel
        {
            get
            {
                return this.Label;
            }
            // Assignments are ignored, so the display label always equals Label.
            set
            {
            }
        }

        bool Galtarix.EclipseModule.IndexField.ReadOnly
        {
            get
            {
                return this.ReadOnly;
            }
            set
            {
                // Writes through to the shared info, so the change is visible to all code using
                // this field.
                this.ReadOnly = value;
            }
        }

        string Galtarix.EclipseModule.IndexField.Value
        {
            get
            {
                if (this.Document != null)
                {
                    // Reads the current document's value by Label, while the setter writes by Id.
                    return ((DiskDocument)this.Document).GetIndexDataValue(this.Label);
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (this.Document != null)
                {
                    // Any exception from SetIndexValue is swallowed. A rejected value therefore
                    // leaves the old one in place and gives the script no signal.
                    try
                    {
                        // Values set through scripting are always stored with confidence 100.
                        int confidence = 100;
                        ((DiskDocument)this.Document).SetIndexValue(this.Id, value, confidence, true, true);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    LogManager.GetInstance().Log(this, "Document is NULL", LogLevel2.VERBOSE);
                }
            }
        }

        // Members of the scripting interface that this index field does not support.
        string Galtarix.EclipseModule.IndexField.Description
        {
            get { throw new Exception("Not supported."); }
        }
        object Galtarix.EclipseModule.IndexField.Folder
        {
            get { throw new Exception("Not supported."); }
        }
        bool Galtarix.EclipseModule.IndexField.Hidden
        {
            get { throw new Exception("Not supported."); }
        }
        int Galtarix.EclipseModule.IndexField.OrderNumber
        {
            get { throw new Exception("Not supported."); }
        }
        Galtarix.EclipseModule.Page Galtarix.EclipseModule.IndexField.Page
        {
            get { throw new Exception("Not supported."); }
        }
        object Galtarix.EclipseModule.IndexField.Table
        {
            get { throw new Exception("Not supported."); }
        }
        bool Galtarix.EclipseModule.IndexField.Total
        {
            get { throw new Exception("Not supported."); }
        }
        string Galtarix.EclipseModule.IndexField.TypeName
        {
            get { throw new Exception("Not supported."); }
        }
        int Galtarix.EclipseModule.IndexField.ZoneHeight
        {
            get { throw new Exception("Not supported."); }
        }
        int Galtarix.EclipseModule.IndexField.ZoneLeft
        {
            get { throw new Exception("Not supported."); }
        }
        int Galtarix.EclipseModule.IndexField.ZoneTop
        {
            get { throw new Exception("Not supported."); }
        }
        int Galtarix.EclipseModule.IndexField.ZoneWidth
        {
            get { throw new Exception("Not supported."); }
        }
        /// <summary>
        /// Both accessors throw, so scripts cannot read or assign this member.
        /// </summary>
        object Galtarix.EclipseModule.IndexField.ApiInterface
        {
            get { throw new Exception("Not supported."); }
            set { throw new Exception("Not supported."); }
        }
        /// <summary>
        /// Throws before strName is used or assigned.
        /// </summary>
        string Galtarix.EclipseModule.IndexField.CustomStorageString(ref string strName)
        {
            throw new Exception("Not supported.");
        }
        bool Galtarix.EclipseModule.IndexField.SuggestedValuesForceMatch
        {
            get { throw new Exception("Not supported."); }
            set { throw new Exception("Not supported."); }
        }
        bool Galtarix.EclipseModule.IndexField.SuggestedValuesForceMatchCaseSensitive
        {
            get { throw new Exception("Not supported."); }
            set { throw new Exception("Not supported."); }
        }
        string Galtarix.EclipseModule.IndexField.TypeCustomStorageString(ref string strName)
        {
            throw new Exception("Not supported.");
        }

        /// <summary>
        /// Pass-through to IndexFieldInfo, like the barcode value text below.
        /// </summary>
        public string IndexSetupBarCodeTypeXText
        {
            get
            {
                return this.IndexFieldInfo.IndexSetupBarCodeTypeXText;
            }
            set
            {
                this.IndexFieldInfo.IndexSetupBarCodeTypeXText = value;
            }
        }

        public string IndexSetupBarCodeValueXText
        {
            get
            {
                return this.IndexFieldInfo.IndexSetupBarCodeValueXText;
            }
            set
            {
                this.IndexFieldInfo.IndexSetupBarCodeValueXText = value;
            }
        }

        /// <summary>
        /// We override this to prevent the defualt lease, which is 5 minutes from going null.
        /// See http://www.ondotnet.com/pub/a/dotnet/excerpt/ent_guide_3/index5.html?page=last for more details on lease and sponsors
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // Returning null gives this remoted object an infinite lease, so the remoting lifetime
            // manager never times it out.
            return null;
        }
    }
}
