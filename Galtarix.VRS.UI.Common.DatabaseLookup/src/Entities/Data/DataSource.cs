namespace Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data
{
    using System;
    using System.Data;
    using Galtarix.Eclipse.Toolkit;
    using System.Collections.Generic;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Services.Search;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Search;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Common;
    using Galtarix.VRS.UI.Common.Tools;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Properties;

    /// <summary>
    /// Defines the supporting methods that used to the table object, it MUST be overriden in child class.
    /// </summary>
    public abstract class DataSourceProvider : IDisposable
    {
        #region Declaration constructos and destructos for this class ...
        protected DataSourceProvider()
		{
		}
		#endregion
		
        #region Declare some abstract methods ...
        /// <summary>
        /// Implementations fill dataSource with its table list. This overload takes no flag for
        /// system tables.
        /// </summary>
        public abstract void GenerateTables(DataSourceObject dataSource);
        public abstract void GenerateTables(DataSourceObject dataSource, bool includeSystemTables);

        public abstract DataSourceObject CompactDataSource(DataSourceObject dataSource);
        public abstract DataSourceObject ExpandDataSource(DataSourceObject dataSource);

        /// <summary>
        /// Fills the column layout of the given table from the data source.
        /// </summary>
        public abstract void GenerateTableSchema(DataSourceObject dataSource, TableObject table);
        #endregion

        #region Override method from IDisposale interface ...
        /// <summary>
        /// Dispose only forwards to the virtual overload, so subclasses release their resources by
        /// overriding Dispose(bool).
        /// </summary>
        public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool bDisposing)
		{
			// nothing
		}
		#endregion
    }
}
namespace Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Galtarix.Eclipse.Toolkit;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Common;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Services.Search;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Properties;
    using Galtarix.VRS.UI.Common.Tools;

    /// <summary>
	/// Represents a database table.
	/// </summary>
	public class TableObject : ISerialize
    {
        #region Define static readonly / const data ...
        /// <summary>
        /// The unique id column name
        /// </summary>
        public const string PID_COLUMN = "817E9491-D1FE-449b-A184-1B491F7BC9F5";
        #endregion

        #region Defines enumeration type ...
        /// <summary>
        /// Defines the kind type for this class
        /// </summary>
        public enum TableType
        {
            /// <summary>System table</summary>
            SystemTable,        // SystemTable

            /// <summary>User table</summary>
            UserTable,          // UserTable
            
            /// <summary>View type</summary>
            View,               // View

            /// <summary>Unknown table type</summary>
            Unknown,
        }
        #endregion

        #region Define some private members ...
        /// <summary>
        /// Holds the name columns of table, It's used to load entries from database
        /// </summary>
        private List<string> _fields;
        /// <summary>
        /// The table name.
        /// </summary>
        private string _name;
        /// <summary>
        /// The table object data
        /// </summary>
        private DataTable _dataTable;
        /// <summary>
        /// This kind for performance purpose only.
        /// </summary>
        private string _cachedItem;
        private bool _requireSearchEngine = true;
        /// <summary>
        /// Determine if this table will be serialized it's data or not
        /// </summary>
        private bool _serializeData;
        /// <summary>
        /// Determine whether the table is visible.
        /// </summary>
        private bool _isVisible = true;
        private string _indexField;
        private string _descriptionField;
        private SearchController _searchController;
        private string _schema;
        private string _category;
        private TableType _tableType;
        private DataSourceObject _dataSource;

        #endregion

        #region Declaration Constructor and Deconstructor for this class
        public TableObject()
        {
            _name = string.Empty;
            _dataTable = new DataTable();
            _fields = new List<string>();
            _tableType = TableType.Unknown;
        }

        public TableObject(string indexField, string descriptionField)
            : this()
        {
            _indexField = indexField;
            _descriptionField = descriptionField;
        }

        /// <summary>
        /// The given list is kept as Fields without a copy, and the table gets one column per
        /// entry.
        /// </summary>
        public TableObject(string name, string indexField, string descriptionField, List<string> fields)
            : this(indexField, descriptionField)
        {
            _name = name;
            _fields = fields;
            CreateTable(name);
        }

        public TableObject(string name, string category, string schema, string type)
            : this()
        {
            _name = name;
            _category = category;
            _schema = schema;
            // The type text is matched ignoring case. Any text other than "system table", "table"
            // or "view" keeps the Unknown set by the default constructor.
            if (string.IsNullOrEmpty(type))
            {
                _tableType = TableType.Unknown;
            }
            else if (type.ToLower().Equals("system table"))
            {
                _tableType = TableType.SystemTable;
            }
            else if (type.ToLower().Equals("table"))
            {
                _tableType = TableType.UserTable;
            }
            else if (type.ToLower().Equals("view"))
            {
                _tableType = TableType.View;
            }
        }
        #endregion

        #region Declaration whole properties that accessing inside class ...

        /// <summary>
        /// The table's name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Index field
        /// </summary>
        public string IndexField
        {
            get { return _indexField; }
            set { _indexField = value; }
        }

        /// <summary>
        /// Description field
        /// </summary>
        public string DescriptionField
        {
            get { return _descriptionField; }
            set { _descriptionField = value; }
        }

        /// <summary>
        /// The table name column collection 
        /// </summary>
        public List<string> Fields
        {
            get { return _fields; }
        }

        /// <summary>
        /// Gets the fields, that are used in for work with items of table, include index and description fields.
        /// </summary>
        public List<string> WorkingFields
        {
            get
            {
                List<string> fields = new List<string>();

                fields.Add(IndexField);
                // The description field is added only when it is set and differs from the index
                // field, so the list holds one or two names with the index first.
                if (!string.IsNullOrEmpty(DescriptionField) && !DescriptionField.Equals(IndexField))
                {
                    fields.Add(DescriptionField);
                }
                return fields;
            }
        }

        /// <summary>
        /// The entry's data table instance
        /// </summary>
        /// <remarks>
        /// The search engine will consume data table as default
        /// </remarks>
        public DataTable Data
        {
            get
            {
                return _dataTable;
            }

            // An empty or null table drops the current data and search index. Only null also
            // clears Fields, so an empty table keeps the old column names.
            set
            {
                // check whether the entry is not serializable
                if (DataHelper.DataSourceIsEmpty(value))
                {
                    if (!DataHelper.DataSourceIsEmpty(_dataTable))
                    {
                        _dataTable.Clear();
                    }
                    _dataTable = null;

                    // Clear the fields if need
                    if (value == null)
                    {
                        Fields.Clear();
                    }

                    // destroy search controller
                    if (_searchController != null)
                    {
                        _searchController.Clear();
                    }
                    _searchController = null;
                    return;
                }

                // initinalize fields
                _dataTable     = value;
                // Assigning a table renames this object after the table's TableName and rebuilds
                // Fields from its columns.
                _name = _dataTable.TableName;
                InitFields();

                // initialize search data
                if (_requireSearchEngine)
                {
                    if (_searchController == null)
                        _searchController = SearchController.Instance();
                    // The search index is keyed on IndexField, which InitFields has just made sure
                    // names a real column.
                    _searchController.InitDBSearch(value, IndexField, true);
                }
            }
        }

        /// <summary>
        /// The columns collection of table object
        /// </summary>
        public DataColumnCollection Columns
        {
            get { return _dataTable.Columns; }
        }

        /// <summary>
        /// Gets the index column of this table.
        /// </summary>
        public DataColumn IndexColumn
        {
            get { return Columns[IndexField]; }
        }

        /// <summary>
        /// The rows collection of table object
        /// </summary>
        public DataRowCollection Rows
        {
            get { return _dataTable.Rows; }
        }

        /// <summary>
        /// Cached items
        /// </summary>
        /// <remarks>
        /// This kind for performance purpose only.
        /// </remarks>
        public string CachedItem
        {
            get { return _cachedItem; }
            set { _cachedItem = value; }
        }

        /// <summary>
        /// Determine if this table will be serialized it's data or not
        /// </summary>
        public bool SerializeData
        {
            get { return _serializeData; }
            set { _serializeData = value; }
        }

        /// <summary>
        /// Determine wether consume search engine.
        /// </summary>
        public bool RequireSearchEngine
        {
            get { return _requireSearchEngine; }
            set { _requireSearchEngine = value; }
        }

        /// <summary>
        /// Category
        /// </summary>
        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }

        /// <summary>
        /// Schema
        /// </summary>
        public string Schema
        {
            get { return _schema; }
            set { _schema = value; }
        }

        /// <summary>
        /// Type
        /// </summary>
        public TableType Type
        {
            get { return _tableType; }
            set { _tableType = value; }
        }

        /// <summary>
        /// Link this table with the datasource instance
        /// </summary>
        public DataSourceObject DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        /// <summary>
        /// Gets the search provider.
        /// </summary>
        public SearchController SearchController
        {
            get { return _searchController; }
        }

        /// <summary>
        /// Gets a bool value indicated whether the current table should be recognize as a visible item in the UI.
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }

        #endregion


        #region Decarate some operations inside this class ...

        #region ISerialize interface ...
        public int ClassVersion
        {
            get
            {
                return 2;
            }
        }

        public void Serialize(Serializer serializer)
        {
            serializer.Write("Name", _name);
            serializer.Write("IndexField", _indexField);
            serializer.Write("DescriptionField", _descriptionField);
            serializer.Write("SerializeData", _serializeData);
            serializer.Write("RequireSearchEngine", _requireSearchEngine);            
			serializer.WriteList<string>("Fields", _fields);
            serializer.Write("Schema", _schema);
            serializer.Write("Category", _category);
            serializer.Write("Type", _tableType);
			
            // serialize the data ?
            if (_serializeData)
            {
                serializer.Write("CachedItem", _cachedItem);
                if (_dataTable.Columns.Count > 0)
                {
                    // XmlWriteMode.WriteSchema keeps the column types so ReadXml can rebuild the
                    // table without a separate schema.
                    _dataTable.WriteXml(_cachedItem, XmlWriteMode.WriteSchema);
                }
            }
        }

        /// <summary>
        /// Deserialize the rows data.
        /// </summary>
        /// <param name="deserializer">Deserialize componenet</param>
        /// <remarks>
        /// True. if serialize data from old database lookup schema (vrs file)
        /// False, if serialize data from new databse lookup schema (vrs file)
        /// </remarks>
        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            _name = deserializer.Read<string>("Name");
            _indexField = deserializer.Read<string>("IndexField");
            _descriptionField = deserializer.Read<string>("DescriptionField");
            _serializeData = deserializer.Read<bool>("SerializeData");
            _requireSearchEngine	  =	deserializer.Read<bool>("RequireSearchEngine");
			_fields	=	deserializer.ReadList<string>("Fields");
            _schema = deserializer.Read<string>("Schema");
            _category = deserializer.Read<string>("Category");
            _tableType = deserializer.Read<TableType>("Type");

            // serialize the data ?
            if (_serializeData)
            {
                _cachedItem = deserializer.Read<string>("CachedItem");
                try
                {
                    DataTable table = new DataTable();
                    table.ReadXml(CachedItem);
                    Data = table;
                }
                catch
                {
                }
            }
        }
        #endregion
        
        #region Defindd some supporting microthods in the TableObject class

        /// <summary>Inits the column name collection</summary>
        private void InitFields()
        {
            _fields.Clear();
            foreach (DataColumn column in _dataTable.Columns)
            {
                _fields.Add(column.ColumnName);
            }

            // ensure the index column ?
            if (string.IsNullOrEmpty(_indexField) || !_fields.Contains(_indexField))
            {
                // An index field that is unset or missing falls back to the first column. A table
                // with no columns throws here.
                _indexField = _fields[0];
            }
        }

        private void CreateTable(string tableName)
        {
            _dataTable.TableName = tableName;
            DataColumnCollection columns = _dataTable.Columns;
            foreach (string column in Fields)
            {
                columns.Add(column);                
            }
        }

        /// <summary>Removes the duplication row entries.</summary>
        /// <returns><see cref="System.Collections.Generic.List{T}"/>of <see cref="object"/></returns>
        /// <remarks>Duplicates are compared case-insensitively.</remarks>
        public List<object[]> RemoveDuplication()
        {
            List<object[]> duplicateRows = new List<object[]>();
            Dictionary<int, int> trackedIndex = new Dictionary<int, int>();
            List<string> selectFields     = WorkingFields;
            bool caseSensitive      = false;
            if (DataHelper.DataSourceIsEmpty(Data))
            {
                return duplicateRows;
            }
            // Fails early if a working field is not a column. A missing column would otherwise
            // throw in the middle of the loop after some rows had already been removed.
            ValidateFieldNames(selectFields, Data.Columns);

            Dictionary<string, int> valueMapping = new Dictionary<string, int>();
            string rowSig          = "-|-";
            string cellValue       = string.Empty;
            string rowValue        = string.Empty;
            for (int index = 0; index < Rows.Count; index++)
            {
                for (int fIndex = 0; fIndex < selectFields.Count; fIndex++)
                {
                    // convert to string representation
                    cellValue = Rows[index][selectFields[fIndex]].ToString();
                    if (!caseSensitive)
                    {
                        cellValue = cellValue.ToLower();
                    }

                    // The separator keeps values from running together. "ab"+"c" and "a"+"bc" give
                    // "ab-|-c-|-" and "a-|-bc-|-" and stay apart.
                    rowValue += cellValue + rowSig;
                }

                // check the output...
                if (!string.IsNullOrEmpty(rowValue))
                {
                    if (!valueMapping.ContainsKey(rowValue))
                    {
                        valueMapping.Add(rowValue, index);
                    }
                    else
                    {
                        // The first row with a given key stays in the table. Its copy goes into
                        // the result once, and trackedIndex keeps the slot of the last entry in
                        // its group so later copies are inserted right after it.
                        int originalRow = valueMapping[rowValue];
                        if (!trackedIndex.ContainsKey(originalRow))
                        {
                            duplicateRows.Add(Rows[originalRow].ItemArray);
                            trackedIndex.Add(originalRow, duplicateRows.Count - 1);
                        }

                        int newIndex = trackedIndex[originalRow] + 1;
                        // Inserting in the middle of the list shifts the slots that trackedIndex
                        // holds for groups stored later in the list. A later duplicate of one of
                        // those groups then lands at a shifted position.
                        duplicateRows.Insert(newIndex, Rows[index].ItemArray);
                        trackedIndex[originalRow] = newIndex;

                        // The index steps back after the removal so the row that moves up into
                        // this slot is not skipped.
                        Rows.RemoveAt(index--);
                    }
                    rowValue = string.Empty;
                    cellValue = string.Empty;
                }
            }
            // The row positions changed, so the search index is rebuilt. Otherwise the cached
            // entries are cleared.
            if (RequireSearchEngine)
                StartSearchEngine();
            else
                InvalidateSearchEngine();

            return duplicateRows;
        }

        /// <summary>
        /// Deletes all duplicated entries without returning them.
        /// </summary>
        public void RemoveDuplicationWithoutReturningRemovedEntries()
        {
            List<string> selectFields     = WorkingFields;
            bool caseSensitive      = false;
            if (DataHelper.DataSourceIsEmpty(Data))
            {
                return;
            }

            Dictionary<string, bool> valueMapping = new Dictionary<string, bool>();
            string rowSig          = "-|-";
            string cellValue       = string.Empty;
            string rowValue        = string.Empty;
            for (int index  = 0; index < Rows.Count; index++)
            {
                for (int fIndex = 0; fIndex < selectFields.Count; fIndex++)
                {
                    // convert to string representation
                    cellValue = Rows[index][selectFields[fIndex]].ToString();
                    if (!caseSensitive)
                    {
                        cellValue = cellValue.ToLower();
                    }

                    rowValue += cellValue + rowSig;
                }

                // check the output...
                if (!string.IsNullOrEmpty(rowValue))
                {
                    if (!valueMapping.ContainsKey(rowValue))
                       valueMapping.Add(rowValue, true);
                    else
                        Rows.RemoveAt(index--);

                    rowValue = string.Empty;
                    cellValue = string.Empty;
                }
            }
        }

        /// <summary>
        /// The index is built only when there is data and an index field, and an existing
        /// controller is reused.
        /// </summary>
        public void StartSearchEngine()
        {
            if (DataHelper.DataSourceIsEmpty(Data))
                return;

            InitSearchController();

            if (!string.IsNullOrEmpty(IndexField))
                SearchController.InitDBSearch(this.Data, IndexField, true);
        }

        /// <summary>
        /// Clears all cached items
        /// </summary>
        public void InvalidateSearchEngine()
        {            
            if (SearchController != null)
                SearchController.Clear();
        }

        public void InitSearchController()
        {
            if (_searchController == null)
                _searchController = SearchController.Instance();
        }

        /// <summary>
        /// Validates the fields names to ensure that they all exist in the table.
        /// </summary>
        /// <param name="fields">Fields to be validated against this table object.</param>
        /// <param name="cols">The data table columns collection.</param>
        /// <exception cref="System.ArgumentNullException">Because The parameter is null or not valid.</exception>
        /// <exception cref="System.Exception">Base on each error message. Not exactly.</exception>
        public void ValidateFieldNames(IList<string> fields, DataColumnCollection cols)
        {
            // validate params
            if (fields == null || fields.Count == 0)
            {
                throw new ArgumentNullException("fields");
            }
            
            // validate field existance
            foreach (string field in fields)
            {
                if (!cols.Contains(field))
                {
                    string dataSourceIndexLabel = DataSource != null ? DataSource.IndexLabel : string.Empty;
                    throw new Exception(string.Format(Resources.Error_TableColumnNotExisted, field, dataSourceIndexLabel));
                }
            }
        }

        /// <summary>Checks for value duplication.</summary>
        /// <param name="fieldValues">key = field name and value = field value.</param>
        /// <param name="caseSensitive">true if compare with case sensitive.</param>
        /// <returns>true if found, otherwise will return false.</returns>
        /// <exception cref="System.ArgumentNullException">Because The parameter is null or not valid.</exception>
        public bool CheckForDuplication(IDictionary<string, string> fieldValues, bool caseSensitive)
        {
            // a few check
            if (fieldValues.ContainsKey(IndexField) == false)
            {
                return false;            
            }
            int startRow    = -1;
            int endRow      = -1;
            int exeIndex    = -1;

            if (this.SearchController == null)            
            {
                return false;                
            }
            // LocateVisualIndex returns the first position of the index value in the search table
            // and sets endRow to the last one. The scan below walks that inclusive range.
            startRow    = SearchController.LocateVisualIndex(fieldValues[IndexField], true, out endRow);
            // A match at the last row is treated as no duplicate.
            if (startRow == -1 || startRow == (this.Rows.Count - 1))
            {
                return false;
            }

            // count blank entry
            if (ContainsBlankEntry())
                startRow ++;

            // tracked values // each key value has format: value-|-value-|-value-|-... (value = field value)
            DataTable srcTable      = ((DBSearchProvider)this.SearchController.SearchProvider).Table;
            Dictionary<string, bool> trackedValues = new Dictionary<string, bool>();
            string rowValue         = string.Empty;
            int duplicated          = 0;

            //first check - default all the values will be added to tracked values
            foreach (string key in fieldValues.Keys)
            {
                // The key joins every given value with "-|-" in dictionary order. Example:
                // {"a","B"} gives "a-|-B-|-", lowered to "a-|-b-|-" when the check ignores case.
                rowValue += fieldValues[key] + "-|-";
            }
            if (!caseSensitive)
                rowValue = rowValue.ToLower();
            // The candidate's own key is seeded with true. duplicated counts rows in range that
            // repeat it, and more than one such row reports a duplicate, so the candidate's own
            // stored row plus one more copy gives true.
            trackedValues.Add(rowValue, true);
            rowValue = string.Empty;

            // second check for duplicated values            
            while (startRow <= endRow)
            {
                // update the sub key group
                foreach (string key in fieldValues.Keys)
                {
                    // check for valid field
                    if (Columns.Contains(key) && DataHelper.Count(srcTable) > 0)
                    {
                        // The search table's position is mapped to the real data row before
                        // reading the field values.
                        exeIndex = Convert.ToInt32(srcTable.Rows[startRow]["DCB55C1D-349C-4c2f-A943-FC32F9E4BC21"]);
                        rowValue += Rows[exeIndex][key] + "-|-"; // each key value has format: value-|-value-|-value-|-... (value = field value)
                    }
                }

                // found an valid sub key?
                if (!string.IsNullOrEmpty(rowValue))
                {
                    // thread case sensitive or not
                    if (!caseSensitive)
                        rowValue = rowValue.ToLower();

                    // found the duplication
                    if (trackedValues.ContainsKey(rowValue))
                    {
                        // the original row may not duplication
                        if (trackedValues[rowValue])
                            duplicated ++;

                        // retrun a valid result
                        if (duplicated > 1)
                            return true;
                    }
                    else
                    {
                        // A key that differs from the candidate is recorded with false, so later
                        // rows repeating it never raise the count.
                        trackedValues.Add(rowValue, false);
                    }
                }
                // continue...
                rowValue = string.Empty;
                startRow ++;
            }
            return false;
        }

        /// <summary>
        /// Sets the datasource datatable to this tableobject instance.
        /// </summary>
        /// <param name="data">The <see cref="System.Data.DataTable"/> instance</param>
        public void SetData(DataTable data)
        {
            // check whether the entry is not serializable
            if (DataHelper.DataSourceIsEmpty(data))
            {
                if (!DataHelper.DataSourceIsEmpty(_dataTable))
                {
                    _dataTable.Clear();
                }

                _dataTable = null;

                DestroySearchEngine();
                return;
            }    			
            _dataTable = data;
        }

        private void DestroySearchEngine()
        {
            if (_searchController != null)
                _searchController.Clear();
            _searchController = null;

        }

        /// <summary>
        /// Gets the duplicate portion of the data table.
        /// </summary>
        /// <returns>A table clone of this table with only the duplicated entries in it.</returns>
        /// <remarks>
        /// This method depends on <see cref="RemoveDuplication"/> to determine duplicate/unique entries.
        /// </remarks>
        public TableObject ExtractDuplication()
        {
            return ExtractDuplication(RequireSearchEngine);
        }

        /// <summary>
        /// Gets the duplicate portion of the data table.
        /// </summary>
        /// <returns>A table clone of this table with only the duplicated entries in it.</returns>
        /// <remarks>
        /// This method depends on <see cref="RemoveDuplication"/> to determine duplicate/unique entries.
        /// </remarks>
        public TableObject ExtractDuplication(bool initSearch)
        {
            TableObject table         = Clone();
            table.RequireSearchEngine = initSearch;

            List<object[]> removedRows = RemoveDuplication();
            if (removedRows.Count > 0)
            {
                // Clone copies the column layout only, so the ItemArray values line up with the
                // columns by position.
                DataTable newTable = _dataTable.Clone();
                foreach (object[] row in removedRows)
                {
                    DataRow newRow = newTable.NewRow();
                    for (int i = 0; i < row.Length; i++)
                    {
                        newRow[i] = row[i];
                    }
                    newTable.Rows.Add(newRow);
                }
                table.Data = newTable;

            }
            return table;
        }

        /// <summary>
        /// Shallow copy: the DataTable, data source and search controller are shared with this
        /// instance, so changing the rows of either copy affects both. Only the field list is
        /// copied.
        /// </summary>
        public TableObject Copy()
        {
            TableObject table = new TableObject();



            table._cachedItem         = this._cachedItem;
            table._category           = this._category;
            table._dataSource         = this._dataSource;
            table._dataTable          = this._dataTable;
            table._descriptionField   = this._descriptionField;
            if (this._fields != null && this._fields.Count > 0)
            {
                table._fields.AddRange(this._fields.ToArray());
            }
            table._indexField         = this._indexField;
            table._name               = this._name;
            table._requireSearchEngine= this._requireSearchEngine;
            table._schema             = this._schema;
            table._searchController   = this._searchController;
            table._serializeData      = this._serializeData;
            table._tableType          = this._tableType;

            return table;
        }

        /// <summary>
        /// Clones the instance.
        /// The instance's data table not be kept.
        /// </summary>
        /// <returns>A table clone of this table.</returns>
        public TableObject Clone()
        {
            TableObject table         = new TableObject();

            table._category           = this._category;
            table._descriptionField   = this._descriptionField;
            if (this._fields!= null && this._fields.Count > 0)
            {
                table._fields.AddRange(this._fields.ToArray());
            }
            table._indexField         = this._indexField;
            table._name               = this._name;
            table._requireSearchEngine= this._requireSearchEngine;
            table._schema             = this._schema;
            table._serializeData      = this._serializeData;
            table._tableType          = this._tableType;

            return table;
        }

        /// <summary>
        /// Find the exact item includes the blank entry.
        /// </summary>
        /// <param name="value">Value to search</param>
        /// <returns>the position of item if found, otherwise will return -1.</returns>
        public int FindItemExaclty(string value)
        {
            int index;
            // With no search controller, nothing is found. With a blank entry present, -1 comes
            // back as 0, which is the blank row's index.
            if (_searchController != null)
            {
                index   = _searchController.SearchExactly(value);
            }
            else
            {
                index   = -1;
            }

            // ensure blank entry
            if (!ContainsBlankEntry())
                return index;
            else
                return index + 1;            
        }

        /// <summary>Checks for item existing.
        /// It will base on search algorithm to check.</summary>
        /// <param name="item">an item</param>
        /// <returns>True: if item maybe exised, otherwise will return False.</returns>
        public bool ItemFound(string item)
        {
            int index   = FindItemExaclty(item);
            // This undoes the blank-entry shift from FindItemExaclty so a miss reads as -1 again.
            if (ContainsBlankEntry())
                index--;

            return !(index == -1);
        }

        /// <summary>
        /// Find the first item that starts with the value, includes the blank entry.
        /// </summary>
        /// <param name="value">Value to search</param>
        /// <returns>the position of item if found, otherwise will return -1.</returns>
        public int FindItemStartsWith(string value)
        {
            int index;
            if (_searchController != null)
            {
                index   = _searchController.SearchStartsWith(value);
            }
            else
            {
                index   = -1;
            }

            // ensure blank entry
            if (!ContainsBlankEntry())
                return index;
            else
                return index + 1;
        }

        /// <summary>Extract row data at the specified position.
        /// This method may return an empty collection while the specified row index does not belong to this table object.</summary>
        /// <param name="rowIndex">a row index.</param>
        /// <returns><see cref="SimplifiedDictionary{TKey, TValue}"/> key = lower-case of field name</returns>
        public SimplifiedDictionary<string, string> ExtractRowValue(int rowIndex)
        {
            SimplifiedDictionary<string, string> rowValues = new SimplifiedDictionary<string, string>();
            // With a blank entry present, row 0 is the blank row and is reported as -1 with no
            // field values. Any other visual index is mapped back by one for PID_COLUMN, so visual
            // row 3 stores "2", but the field values are still read from Rows[rowIndex] at the
            // visual index.
            if (ContainsBlankEntry() && (rowIndex == 0))
                rowIndex = -1;
            if (ContainsBlankEntry() && rowIndex != -1)            
                rowValues.Add(PID_COLUMN, Convert.ToString(rowIndex - 1));                            
            else
                rowValues.Add(PID_COLUMN, rowIndex.ToString());

            if (rowIndex > -1)
            {
                foreach (string field in Fields)
                {
                    try
                    {
                        rowValues.Add(field.ToLower(), Rows[rowIndex][field].ToString());
                    }
                    catch (InvalidCastException)
                    {
                    }
                }
            }
            return rowValues;
        }

        /// <summary>
        /// rowValues must hold an entry under the lower-case name of every working field that is a
        /// column, or the indexer lookup fails. The caller's catch then handles it.
        /// </summary>
        private bool FindRowIndexWithOnlyIndexFieldAndDescriptionField(SimplifiedDictionary<string, string> rowValues, out int foundIndex)
        {
            // count blank entry
            foundIndex = ContainsBlankEntry() ? 0 : -1;
            int startRow          = -1;
            int endRow            = -1;
            int exeIndex          = -1;
            if (SearchController != null)
            {
                startRow          = SearchController.LocateVisualIndex(rowValues[IndexField.ToLower()], true, out endRow);
            }

            // tracked values // each key value has format: value-|-value-|-value-|-... (value = field value)
            DataTable srcTable      = ((DBSearchProvider)this.SearchController.SearchProvider).Table;
            Dictionary<string, bool> trackedValues = new Dictionary<string, bool>();
            string rowValue         = string.Empty;
            List<string> fields     = WorkingFields;

            // first check - default all the values will be added to tracked values
            foreach (string field in fields)
            {
                if (Columns.Contains(field))
                {
                    rowValue += rowValues[field.ToLower()].ToLower() + "-|-";
                }
            }

            trackedValues.Add(rowValue, true);
            rowValue = string.Empty;

            // second check for unique values
            bool foundDuplicatedRecord = false;
            while (startRow <= endRow)
            {
                // update the sub key group
                foreach (string field in fields)
                {
                    if (DataHelper.Count(srcTable) > 0)
                    {
                        exeIndex = Convert.ToInt32(srcTable.Rows[startRow]["DCB55C1D-349C-4c2f-A943-FC32F9E4BC21"]);
                        rowValue += Rows[exeIndex][field].ToString().ToLower() + "-|-"; // each key value has format: value-|-value-|-value-|-... (value = field value)            
                    }
                }

                // found an unique sub key?
                if (!string.IsNullOrEmpty(rowValue))
                {
                    // found the duplication
                    if (trackedValues.ContainsKey(rowValue))
                    {
                        foundDuplicatedRecord = true;
                        break;
                    }
                    else
                        trackedValues.Add(rowValue, false);
                }
                // continue...
                rowValue    = string.Empty;                
                startRow ++;
            }
            
            if (foundDuplicatedRecord)
            {                
                // Only a matching row yields an index. Otherwise foundIndex keeps its blank-aware
                // default of 0 or -1.
                foundIndex = ContainsBlankEntry() ? exeIndex + 1 : exeIndex;
            }

            return foundDuplicatedRecord;
        }

        /// <summary>
        /// Find the first row that matched the specified <paramref name="rowValues"/> on table
        /// </summary>
        /// <param name="rowValues">A simplified dictionary where the keys are the field names.</param>
        /// <param name="foundIndex">A row index where the fields are match the specified dictionary</param>
        public bool FindRowIndex(SimplifiedDictionary<string, string> rowValues, out int foundIndex)
        {
            // The default foundIndex is 0 when a blank entry exists, which points at the blank
            // row, and -1 otherwise.
            bool bFound = false; foundIndex = ContainsBlankEntry() ? 0 : -1; // default notfound and not offsed the blank entry
            try
            {
                if (rowValues == null || rowValues.Count == 0)
                {
                    return false;
                }

                // rowValues must hold PID_COLUMN as an integer string. A missing key or a
                // non-numeric value throws, and the catch below logs it and reports not found.
                int tableRow                = Convert.ToInt32(rowValues[PID_COLUMN]);
                if (tableRow == -1 || !rowValues.ContainsKey(IndexField.ToLower()))
                {
                    return false;
                }

                // PID_COLUMN holds the row index with the blank entry left out, so the index moves
                // forward one here when the blank row is present. Example: a stored "4" becomes
                // visual row 5.
                if (ContainsBlankEntry())
                    tableRow ++;
                // map to search data source
                DataTable srcTable      = ((DBSearchProvider)this.SearchController.SearchProvider).Table;

                int startRow            = -1;
                int endRow              = -1;
                int exeIndex            = -1;
                if (SearchController != null)
                {
                     startRow            = SearchController.LocateVisualIndex(rowValues[IndexField.ToLower()], true, out endRow);
                }

                if (startRow == -1)
                    return false;

                // target is the unique row, return exactly this row
                if (startRow == endRow)
                {
                    if (DataHelper.Count(srcTable) > 0)
                    {
                        // The search provider's table keeps rows in its own order, and this column
                        // carries each row's index into Rows. exeIndex turns a search position
                        // into a data row.
                        exeIndex = Convert.ToInt32(srcTable.Rows[startRow]["DCB55C1D-349C-4c2f-A943-FC32F9E4BC21"]);
                    }

                    foundIndex = ContainsBlankEntry() ? exeIndex + 1 : exeIndex;
                    return true;
                }

                // tracked values // each key value has format: value-|-value-|-value-|-... (value = field value)
                Dictionary<string, bool> trackedValues = new Dictionary<string, bool>();
                string rowValue         = string.Empty;

                // first check - default all the values will be added to tracked values
                foreach (string key in rowValues.Keys)
                {
                    if (!key.Equals(PID_COLUMN) && Columns.Contains(key))
                    {
                        rowValue += rowValues[key].ToString().ToLower() + "-|-";
                    }
                }

                // The caller's own values are seeded with true, so the first search row that
                // builds the same key ends the scan as a match.
                trackedValues.Add(rowValue, true);
                rowValue = string.Empty;

                // second check for unique values
                bool foundDuplicatedRecord = false;
                while (startRow <= endRow)
                {
                    // update the sub key group
                    foreach (string key in rowValues.Keys)
                    {
                        if (!key.Equals(PID_COLUMN) && Columns.Contains(key) && DataHelper.Count(srcTable) > 0)
                        {
                            exeIndex = Convert.ToInt32(srcTable.Rows[startRow]["DCB55C1D-349C-4c2f-A943-FC32F9E4BC21"]);
                            rowValue += Rows[exeIndex][key].ToString().ToLower() + "-|-"; // each key value has format: value-|-value-|-value-|-... (value = field value)
                        }
                    }

                    // found an unique sub key?
                    if (!string.IsNullOrEmpty(rowValue))
                    {
                        // found the duplication
                        if (trackedValues.ContainsKey(rowValue))
                        {
                            foundDuplicatedRecord = true;
                            break;
                        }
                        else   
                            trackedValues.Add(rowValue, false);
                    }
                    // continue...
                    rowValue    = string.Empty;
                    startRow ++;
                }
                
                if (foundDuplicatedRecord)
                {                    
                    foundIndex = ContainsBlankEntry() ? exeIndex + 1 : exeIndex;
                    bFound = true;
                }
                else
                {
                    // Create a new dictionary which only included the indexfield and description column
                    bFound = FindRowIndexWithOnlyIndexFieldAndDescriptionField(rowValues, out foundIndex);
                }
            }
            catch (Exception ex)
            {
                LogManager.GetInstance().Log(this, ex, LogLevel2.Exception);
                bFound = false;
            }
            return bFound;
        }

        /// <summary>
        /// Performs object comparison.
        /// </summary>
        /// <param name="obj">A <see cref="System.Object"/> to compare against.</param>
        /// <returns>True when the object is <see cref="TableObject"/> and its name is the same as this instance.False, otherwise.</returns>
        public override bool Equals(object obj)
        {
            // Equality is by name only and is case-sensitive. A null Name on this instance throws.
            return obj is TableObject && ((TableObject)obj).Name.Equals(this.Name);
        }

        /// <summary>
        /// Gets the hashcode value of this instance.
        /// </summary>
        /// <returns>The hashcode value of this instance.</returns>
        /// <remarks>
        /// This method is overriden to make sure that when the Equals method is overriden, GetHashCode will produce different result for unique instances.
        /// </remarks>
        public override int GetHashCode()
        {
            // Hashing stays per instance, so two equal-named tables usually hash differently, and
            // hashed collections keyed on TableObject will not treat them as one.
            return base.GetHashCode();
        }

        /// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>Determines whether this instance [contains blank entry].</summary>
        /// <returns><c>true</c> if a blank entry exists as the first row; otherwise, <c>false</c>.</returns>
        public bool ContainsBlankEntry()
        {
            // A blank entry is recognised only by a DBNull index value in the first row, so a real
            // row with a null index at position 0 is taken for the blank entry and shifts every
            // index returned by the find methods by one.
            return !DataHelper.DataSourceIsEmpty(Data) && (Rows[0][IndexField].Equals(System.DBNull.Value));
        }

        public void RemoveBinaryFields()
        {
            // Binary columns are removed from both the table and Fields so the two stay in step.
            if (_dataTable != null && _dataTable.Columns != null)
            {
                // Create a list of names of the columns that have binary type
                List<string> removedColumns = new List<string>();
                foreach (DataColumn column in _dataTable.Columns)
                {
                    if (column.DataType.Equals(typeof(byte[])))
                    {
                        removedColumns.Add(column.ColumnName);
                    }
                }

                // Remove them from DataTable and field list
                foreach (string column in removedColumns)
                {
                    _dataTable.Columns.Remove(column);
                    _fields.Remove(column);
                }
            }
        }

        /// <summary>
        /// Removes the blank data entry.
        /// </summary>
        public void RemoveBlankEntry()
        {
            if (ContainsBlankEntry())
                Rows.RemoveAt(0);
        }

        /// <summary>Inserts the blank data entry.</summary>
        /// <remarks>Make sure that blank entry is added 1st on view list</remarks>
        public void InsertBlankEntry()
        {
            if (!ContainsBlankEntry())
                Rows.InsertAt(this.Data.NewRow(), 0);
        }

        #endregion


        #endregion
    }

    /// <summary>
    /// Represents a database table collection 
    /// </summary>
    public class TableObjectCollection : SimplifiedDictionary<string, TableObject>
    {
        #region Declaration whole constructor and deconstructor in this class ...
        public TableObjectCollection()
        {
        }
        #endregion

        #region Declaration properties that accessing inside this class ...
        public TableObject this[int index]
        {
            get { return base[index].Value; }
        }
        #endregion

        #region Decarate some supported methods inside this class ...
        /// <summary>Adds the specified table</summary>
        /// <param name="table">The instance <see cref="TableObject"/></param>
        public void Add(TableObject table)
        {
            if (table == null)
            {
                return;
            }
            // Tables are keyed by name, so the name must be set before the table is added.
            Add(table.Name, table);
        }

        /// <summary>Removes the specified table</summary>
        /// <param name="table">The instance <see cref="TableObject"/></param>
        public void Remove(TableObject table)
        {
            if (table == null)
            {
                return;
            }
            Remove(table.Name);
        }

        /// <summary>Determines whether the collection contains a specified table.</summary>
        /// <param name="table">The instance <see cref="TableObject"/></param>
        /// <returns>true if found the specified table otherwise will be false.</returns>
        public bool Contains(TableObject table)
        {
            if (table == null)
            {
                return false;
            }
            return ContainsKey(table.Name);
        }

        public TableObjectCollection Clone()
        {
            TableObjectCollection tables = new TableObjectCollection();
            foreach (Common.DictionaryEntry<string, TableObject> entry in _entries)
            {
                // The collection clones through Copy, so each cloned table shares its DataTable
                // and search controller with the source.
                tables.Add(entry.Key, entry.Value.Copy());
            }
            return tables;
        }
        
        /// <summary>
        /// Only visible tables of the given type are returned, sorted by name. Two visible tables
        /// with the same name make SortedList.Add throw.
        /// </summary>
        public System.Collections.Generic.SortedList<string, TableObject> ToSortedList(TableObject.TableType type)
        {
            System.Collections.Generic.SortedList<string, TableObject> tables = new System.Collections.Generic.SortedList<string, TableObject>();

            foreach (string key in this.Keys)
            {
                TableObject table = this[key];
                if (table.Type == type && table.IsVisible)
                    tables.Add(table.Name, table);
            }

            return tables;
        }

        public System.Collections.Generic.SortedList<string, TableObject> ToSortedList()
        {
            System.Collections.Generic.SortedList<string, TableObject> tables = new System.Collections.Generic.SortedList<string, TableObject>();

            int i = 0;
            while (i < this.Count)
            {                
                if (this[i].IsVisible)
                    tables.Add(this[i].Name, this[i]);
                i++;
            }

            return tables;
        }

        /// <summary>
        /// Hidden tables are left out of the saved collection. They are filtered from a clone of
        /// the entries, so the live collection keeps them.
        /// </summary>
        public override void Serialize(Serializer serializer)
            {
            DataCollection<DictionaryEntry<string, TableObject> > newEntries = _entries.Clone();
            
            for (int index = 0; index < newEntries.Count; index++)
            {
                if (!newEntries[index].Value.IsVisible)
                    newEntries.RemoveAt(index--);
            }

            serializer.Write("Entries", newEntries);
        }


        #endregion
    }
}

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Data
{
    using System;
    using System.Data;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
    /// <summary>Defines the supporting methods that used to the data</summary>
    public abstract class DataProvider : IDisposable
    {
        #region Declaraion some constructors for this class ...
        protected DataProvider()
        {
        }
        #endregion

        #region define supported abtract methods ...
        public abstract DataSet ExecuteDataSet(ConnectionObject connection, string commandText, string[] tableNames);
        public abstract DataSet ExecuteDataSet(string connectionString, string commandText, string[] tableNames);
        public abstract DataSet ExecuteDataSet(string connectionString, string commandText, string[] tableNames, 
            params object[] parameters);
        public abstract void FillDataSource(DataSourceObject dataSource, string tableName);
        /// <summary>
        /// distinctColumn and additionColumns choose which columns are loaded, with distinct values
        /// taken on distinctColumn.
        /// </summary>
        public abstract void FillDataSource(DataSourceObject dataSource, string tableName, string distinctColumn, params string[] additionColumns);
        public abstract void FillDataSource(DataSourceObject dataSource, string tableName, bool limitedItem, int maximumAllowed, string distinctColumn, params string[] additionColumns);

        /// <summary>
        /// itemCount returns the number of distinct values found.
        /// </summary>
        public abstract DataSet ExecuteDistinct(DataSourceObject dataSource, string tableName, string columnName, out int itemCount);
        #endregion

        #region Declaration override methods from IDisposable interface ...
        public void Dispose()
        {
            Dispose(true);
        }
        protected virtual void Dispose(bool disposing)
        {
            // nothing
        }
        #endregion
    }
}
