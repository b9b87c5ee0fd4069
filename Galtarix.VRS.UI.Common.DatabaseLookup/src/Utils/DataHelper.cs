using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Text;
using Galtarix.VRS.UI.Common.DatabaseLookup.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Data.Query;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Odbc;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Utils {
    /// <summary>
    /// Provides helper methods to work with data.
    /// </summary>
    public sealed class DataHelper {
        /// <summary>
        /// Translates the specified SQL data type code to specified .NET data type.
        /// </summary>
        /// <param name="dataType">Represents SQL data type code</param>
        /// <returns>The <see cref="Type"/> describes native data type.</returns>
        public static Type DbTypeToType(int dataType) {
            // The codes follow the ODBC SQL type numbering read from the driver; any code not
            // listed, and zero, falls back to string.
            switch (dataType) {
                case -10:
                case -9:
                case -8:
                case -1:
                case 1:
                case 12:
                    return typeof(string);
                case -11:
                    return typeof(Guid);
                case -6:
                case -5:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                    // Decimal, numeric, float, real and double codes also map to int, so callers
                    // treat every numeric column as one kind.
                    return typeof(int);
                case 91:
                case 93:
                    return typeof(DateTime);
                case -7:
                    return typeof(bool);
                case -350:
                case -150:
                case -99:
                case -98:
                case -4:
                case -3:
                case -2:
                    // Binary and large-object codes, including driver-specific negative codes, map
                    // to a byte array.
                    return typeof(byte[]);
                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// Validates data with the specified type.
        /// </summary>
        /// <param name="value">Data that is represented as a string.</param>
        /// <param name="withType">The specified type that data will be validated with.</param>
        /// <returns>True if data is validated with the specified type. Otherwise, returns False.</returns>
        public static bool ValidateDataType(string value, Type withType) {
            // Only FormatException counts as invalid; a null value or null type throws out of this
            // method instead of returning False.
            bool isValid = false;
            try {
                if (withType.Equals(typeof(System.DateTime))) {
                    DateTime.Parse(value);
                }
                else if (withType.Equals(typeof(System.Guid))) {
                    GuidConverter guidConverter = new GuidConverter();
                    guidConverter.ConvertFrom(value);
                }
                else if (withType.Equals(typeof(int))) {
                    // Parsed as double rather than int, because the int type here also stands for
                    // decimal and floating columns, so "3.5" passes.
                    double.Parse(value);
                }
                else if (withType.Equals(typeof(bool))) {
                    bool.Parse(value);
                }
                // Types other than DateTime, Guid, int and bool are not checked, so string and
                // byte array values always pass.
                isValid = true;
            }
            catch (FormatException) {
            }
            return isValid;
        }

        /// <summary>
        /// Gets data type of the specified row.
        /// </summary>
        /// <param name="tableSchema">The Datatable that contains the meta information about the table structure.</param>
        /// <param name="rowName">Name of row.</param>
        /// <returns>Data type of the specified row.</returns>
        /// <remarks>
        /// NOTE: This method is removed because it may not work well with some databases using 
        /// OLEDB drivers
        /// USE QueryBuilder.GetColumnDataType INSTEAD.
        /// </remarks>
        [Obsolete("GetDataType is now obsoleted.", true)]
        public static int GetDataType(DataTable tableSchema, string rowName) {
            int dataType = 0;

            if (tableSchema == null) {
                return dataType;
            }

            foreach (DataRow row in tableSchema.Rows) {
                if (row["COLUMN_NAME"].ToString() == rowName) {
                    // If DATA_TYPE does not parse, TryParse leaves dataType at 0, which
                    // DbTypeToType turns into string.
                    int.TryParse(row["DATA_TYPE"].ToString(), out dataType);
                    break;
                }
            }

            return dataType;
        }

        /// <summary>
        /// Gets the schema of the specified table.
        /// </summary>
        /// <param name="dataSource">The instance of <see cref="DataSourceObject"/>.</param>
        /// <param name="table">The table name.</param>
        /// <remarks>
        /// NOTE: This method is removed because it may not work well with some databases using 
        /// ODBC drivers.
        /// USE QueryBuilder.GetColumnDataType INSTEAD.
        /// </remarks>
        [Obsolete("GetTableSchema is now obsoleted.", true)]
        public static DataTable GetTableSchema(DataSourceObject dataSource, TableObject table) {
            DataTable tableSchema = null;

            if (dataSource == null || table == null) {
                return tableSchema;
            }

            try {
                dataSource.Connect();
                QueryBuilder queryBuilder = CreateQueryBuilder(dataSource);
                string[] restrictionValues;
                if (!string.IsNullOrEmpty(table.Schema)) {
                    // GetSchema restrictions for Columns are catalog, schema, table, column; null
                    // leaves that part open.
                    restrictionValues = new string[] { null, table.Schema, queryBuilder.GetDatabaseTableName(table.Name), null };
                }
                else {
                    restrictionValues = new string[] { null, null, queryBuilder.GetDatabaseTableName(table.Name), null };
                }
                tableSchema = dataSource.Connection.GetSchema("Columns", restrictionValues);
            }
            finally {
                // Runs even when the connect or schema call throws, so the connection never stays
                // open after this method.
                dataSource.Disconnect();
            }

            return tableSchema;
        }

        /// <summary>
        /// Determines whether the specified table is empty.
        /// </summary>
        /// <param name="dataSourceObject">The instance of <see cref="DataSourceObject"/></param>
        /// <returns>True if the table is empty, otherwise it returns False.</returns>
        public static bool IsTableEmpty(DataSourceObject dataSourceObject) {
            // Starts as True, so a null data source or any failure below reports the table as
            // empty.
            bool isEmpty = true;
            if (dataSourceObject != null) {
                DataSet ds = null;
                DataProvider dataProvider = null;

                try {
                    if (dataSourceObject.Type == DataSourceType.Odbc) {
                        // For any other data source type dataProvider stays null, and the
                        // ExecuteDataSet call below throws; the catch then logs it and leaves the
                        // result empty.
                        dataProvider = OdbcDataProvider.Instance();
                    }

                    // Reset error messages
                    dataSourceObject.ErrorMessage = null;

                    Type dataColumnType = null;
                    // Built before Connect because it looks up the driver through the DSN; it may
                    // return null, which then fails inside the try.
                    QueryBuilder queryBuilder = CreateQueryBuilder(dataSourceObject);
                    dataSourceObject.Connect();

                    // GetColumnDataType takes the table by ref, so a local copy is passed to keep
                    // the ActiveTable reference unchanged.
                    TableObject table = dataSourceObject.ActiveTable;   // We dont't want to change the current order column
                    dataColumnType = DbTypeToType(
                        queryBuilder.GetColumnDataType(
                            dataSourceObject.Connection.CoreConnection,
                            ref table,
                            table.IndexField));
                    // Asks for the top 1 row, which is enough to tell whether any row exists.
                    string selectQuery = queryBuilder.BuildSelectTopMatchedQuery(
                        dataSourceObject.ActiveTableName,
                        false,
                        1,
                        null,
                        dataSourceObject.ActiveTable.IndexField,
                        dataColumnType,
                        "",
                        null,
                        false);

                    ds = dataProvider.ExecuteDataSet(dataSourceObject.Connection, selectQuery, new string[] { dataSourceObject.ActiveTableName });
                    // The table is looked up by the active table name given as the result table
                    // name to ExecuteDataSet.
                    if (ds != null && ds.Tables[dataSourceObject.ActiveTableName].Rows != null && ds.Tables[dataSourceObject.ActiveTableName].Rows.Count > 0) {
                        isEmpty = false;
                    }
                }
                catch (Exception ex) {
                    LogManager.GetInstance().Log("DataHelper.IsTableEmpty", ex, LogLevel2.Error);
                    // Set error messages
                    dataSourceObject.ErrorMessage = ex.Message;
                }
                finally {
                    if (ds != null) ds.Dispose();
                    ds = null;
                    if (dataProvider != null) dataProvider.Dispose();
                    // Disconnect runs on success and on failure, after the data set and provider
                    // are disposed.
                    dataSourceObject.Disconnect();
                }
            }

            return isEmpty;
        }

        /// <summary>
        /// Determines whether the specified value is existing in the index field.
        /// </summary>
        /// <param name="fieldValue">The string value that will be checked.</param>
        /// <param name="dataSourceObject">The instance of <see cref="DataSourceObject"/>.</param>
        /// <returns>True if the specified value is existed, otherwise it returns False.</returns>
        /// <remarks>
        /// Eg. COMPAQ = "CO" --&gt; False; COMPAQ = "COMPAQ" --&gt; True.
        /// </remarks>
        public static bool IsFieldExisted(string fieldValue, DataSourceObject dataSourceObject) {
            // Exact match, case-insensitive: a null or empty result table counts as not found.
            bool isDataFound = false;
            if (dataSourceObject != null) {
                try {
                    // Reset error messages
                    dataSourceObject.ErrorMessage = null;
                    // Get the data type stored in the index field 
                    DataTable dtData = GetExistedFieldDataTable(fieldValue, dataSourceObject);
                    if (dtData != null) {
                        // The table is disposed here, so it is not handed back to the caller.
                        using (dtData) {
                            if (dtData.Rows != null && dtData.Rows.Count > 0) {
                                isDataFound = true;
                            }
                        }
                    }
                }
                catch (Exception ex) {
                    LogManager.GetInstance().Log("DataHelper.IsFieldExisted", ex, LogLevel2.Error);
                    // Set error messages
                    dataSourceObject.ErrorMessage = ex.Message;
                }
            }

            return isDataFound;
        }

        /// <summary>
        /// Searches data from existed database which is contained in <paramref name="dataSourceObject"/>
        /// that must matches exactly with picking string you provided.
        /// </summary>
        /// <param name="fieldValue">The string that will be used to search exactly in field.</param>
        /// <param name="dataSourceObject">The <see cref="DataSourceObject"/> that contains information of database.</param>
        /// <returns>Null if empty, otherwise it returns exactly result.</returns>
        public static DataTable GetExistedFieldDataTable(string fieldValue, DataSourceObject dataSourceObject) {
            // Starts as an empty table, so an invalid value or a null data source returns an empty
            // table, while an exception returns null.
            DataTable dtData = new DataTable();
            if (dataSourceObject != null) {
                DataProvider dataProvider = null;
                Type dataColumnType = null;
                try {
                    TableObject table;
                    if (dataSourceObject.Type == DataSourceType.Odbc) {
                        dataProvider = OdbcDataProvider.Instance();
                    }
                    dataSourceObject.Connect();
                    // Reset error messages
                    dataSourceObject.ErrorMessage = null;

                    QueryBuilder queryBuilder = CreateQueryBuilder(dataSourceObject);
                    if (queryBuilder == null) {
                        // A DSN that cannot be found gives a null builder; it is turned into an
                        // exception so the caller gets an ErrorMessage.
                        throw new Exception("QueryBuilder is null!");
                    }
                    table = dataSourceObject.ActiveTable;
                    dataColumnType = DbTypeToType(
                        queryBuilder.GetColumnDataType(
                            dataSourceObject.Connection.CoreConnection,
                            ref table,
                            dataSourceObject.ActiveTable.IndexField));
                    // A value that cannot parse as the column type cannot match, so no query is
                    // run and an empty table is returned.
                    if (!ValidateDataType(fieldValue, dataColumnType)) {
                        return dtData;
                    }
                    string selectQuery = queryBuilder.BuildSelectExactMatchedQuery(
                        dataSourceObject.ActiveTableName,
                        null,
                        dataSourceObject.ActiveTable.IndexField,
                        dataColumnType,
                        fieldValue);
                    // The table taken from ds stays in use after ds is disposed at the end of the
                    // using block.
                    DataSet ds = dataProvider.ExecuteDataSet(dataSourceObject.Connection.ToString(), selectQuery, new string[] { dataSourceObject.ActiveTableName });
                    if (ds != null) {
                        using (ds) {
                            dtData = ds.Tables[dataSourceObject.ActiveTableName];
                            if (dtData.Rows.Count > 0) {
                                // Removes the returned row if it is not exactly matching.
                                // Eg. searching on "name" column with match value is "COMPAQ" and the "name" column contains both "COMPAQ" and "COMPAQ A4"
                                // --> remove "COMPAQ A4" row from return values, with using Lower() method to avoid the default "like" in SQL where "a" is not distinct with "A" -_-!
                                DataColumn indexColumn = dtData.Columns[dataSourceObject.ActiveTable.IndexField];
                                // Rows that are not the same text ignoring case are removed; i is
                                // stepped back after each removal so the row moved into slot i is
                                // not skipped.
                                for (int i = 0; i < dtData.Rows.Count; i++) {
                                    // Example: with fieldValue "compaq", rows "COMPAQ" and "COMPAQ
                                    // A4" give one kept row, "COMPAQ".
                                    if (!dtData.Rows[i].ItemArray[indexColumn.Ordinal].ToString().ToLower().Equals(fieldValue.ToLower())) {
                                        dtData.Rows.Remove(dtData.Rows[i]);
                                        i--;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex) {
                    LogManager.GetInstance().Log("DataHelper.GetExistedFieldDataTable", ex, LogLevel2.Error);
                    // Set error messages
                    dataSourceObject.ErrorMessage = ex.Message;
                    dtData = null;
                }
                finally {
                    // Disconnect runs even on the early return for an invalid value.
                    dataSourceObject.Disconnect();
                }
            }
            return dtData;
        }

        /// <summary>
        /// Determines whether the specified datasource is empty.
        /// </summary>
        /// <param name="dataSource">The specified datasource.</param>
        /// <returns>True if the specified datasource is empty. Otherwise, returns False.</returns>
        public static bool DataSourceIsEmpty(object dataSource) {
            // Null, and any type not handled below, count as empty.
            if (dataSource == null) {
                return true;
            }

            if (dataSource is DataSet) {
                // A data set is empty only when it has no tables or every table has zero rows.
                if (((DataSet)dataSource).Tables.Count > 0) {
                    foreach (DataTable table in ((DataSet)dataSource).Tables) {
                        // The ds is non-empty if any table in it is non-empty
                        if (table.Rows.Count > 0) {
                            return false;
                        }
                    }
                }

                return true;
            }
            else if (dataSource is DataSourceObject) {
                if (((DataSourceObject)dataSource).TableCount == 0) {
                    return true;
                }

                // Only the active table is checked, not the other tables of the data source.
                return DataSourceIsEmpty(((DataSourceObject)dataSource).ActiveTable);
            }
            else if (dataSource is TableObject) {
                return DataSourceIsEmpty(((TableObject)dataSource).Data);
            }
            else if (dataSource is DataTable) {
                return ((DataTable)dataSource).Rows.Count == 0;
            }
            else if (dataSource is ArrayList) {
                return ((ArrayList)dataSource).Count == 0;
            }

            return true;
        }

        /// <summary>
        /// Gets the count of the specified object.
        /// </summary>
        /// <param name="dataSource">The specified object.</param>
        /// <returns>The count of the specified object.</returns>
        public static int Count(object dataSource) {
            // Handled before the type checks, so the type-specific counts below only run on
            // non-empty sources.
            if (DataSourceIsEmpty(dataSource)) {
                return 0;
            }

            if (dataSource is DataTable) {
                return ((DataTable)dataSource).Rows.Count;
            }
            else if (dataSource is TableObject) {
                return ((TableObject)dataSource).Rows.Count;
            }
            else if (dataSource is ArrayList) {
                return ((ArrayList)dataSource).Count;
            }

            // DataSet and DataSourceObject are not counted here and give 0 even when they hold
            // rows.
            return 0;
        }

        /// <summary>
        /// Determines minimum data length from a DataTable that is binded to a control.
        /// </summary>
        /// <param name="table">The <see cref="DataTable"/>.</param>
        /// <param name="column">The data column from where to get the longest length of data.</param>
        /// <returns>Minimum length(s) of data.</returns>
        public static int MinDataLength(DataTable table, string column) {
            // A null or empty table gives 0; a missing column name throws from the row indexer.
            if (table == null || table.Rows.Count == 0) {
                return 0;
            }

            // DBNull values turn into an empty string, so they count as length 0.
            int minLength = table.Rows[0][column].ToString().Length;
            for (int i = 1; i < table.Rows.Count; i++) {
                int length = table.Rows[i][column].ToString().Length;
                if (length < minLength) {
                    minLength = length;
                }
            }

            return minLength;
        }

        /// <summary>
        /// Determines maximum data length from a DataTable that is binded to a control.
        /// </summary>
        /// <param name="table">The <see cref="DataTable"/>.</param>
        /// <param name="column">The data column from where to get the longest length of data.</param>
        /// <returns>Maximum length(s) of data.</returns>
        public static int MaxDataLength(DataTable table, string column) {
            if (table == null || table.Rows.Count == 0) {
                return 0;
            }

            // DBNull values turn into an empty string, so they count as length 0.
            int maxLength = table.Rows[0][column].ToString().Length;
            for (int i = 1; i < table.Rows.Count; i++) {
                int length = table.Rows[i][column].ToString().Length;
                if (length > maxLength) {
                    maxLength = length;
                }
            }

            return maxLength;
        }
        /// <summary>
        /// Parses to datatable from collection.
        /// </summary>
        /// <typeparam name="T">The type of object in collection.</typeparam>
        /// <param name="objCollection">The object collection that will be parsed.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <returns>The Datatable.</returns>
        public static DataTable ParseFromCollectionToDataTable<T>(ICollection<T> objCollection, string tableName) {
            DataTable dtObj = new DataTable(tableName);
            DataColumnCollection columns = dtObj.Columns;
            //Gets all properties in type specified.
            List<PropertyInfo> lstPropertyInfo = Reflection.GetProperties<T>();
            foreach (PropertyInfo pInfor in lstPropertyInfo) {
                // One column per property, named and typed as the property.
                columns.Add(pInfor.Name, pInfor.PropertyType);
            }
            //Adds each row
            if (objCollection.Count > 0) {
                foreach (T obj in objCollection) {
                    //Creates new row.
                    DataRow row = dtObj.NewRow();
                    foreach (PropertyInfo pInfor in lstPropertyInfo) {
                        // Null property values are stored as DBNull, since a DataRow does not take
                        // null.
                        row[pInfor.Name] = (Reflection.GetProperty(obj, pInfor.Name) ?? DBNull.Value);
                    }
                    dtObj.Rows.Add(row);
                }
            }
            return dtObj;
        }
        /// <summary>
        /// Parses from data table to string.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <returns>A string.</returns>
        public static string ParseFromDataTableToString(DataTable table) {
            // Uses every column in table order; a null table throws here, outside the catch of the
            // overload.
            string[] columns = new string[table.Columns.Count];
            for (int i = 0; i < columns.Length; i++) {
                columns[i] = table.Columns[i].ColumnName;
            }
            return DataHelper.ParseFromDataTableToString(table, columns);
        }

        /// <summary>
        /// Parses from data table to string.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="columns">The list of columns that will be parsed.</param>
        /// <returns>Values that are parsed from Datatable.</returns>
        public static string ParseFromDataTableToString(DataTable table, string[] columns) {
            string strRow = "";
            StringBuilder strTemp = new StringBuilder();
            try {
                foreach (DataRow dr in table.Rows) {
                    // Validate the first column
                    if (!string.IsNullOrEmpty(DBNull.Value == dr[columns[0]] ? string.Empty : dr[columns[0]].ToString().Trim().ToUpper())) {
                        // Select the columns depend on colups parameter
                        foreach (string colup in columns) {
                            // Each value is trimmed and followed by ';'; the outer Trim(';') also
                            // strips ';' from empty trailing or leading values, so "A;;" becomes
                            // "A".
                            strRow = strRow + (dr[colup] == null ? string.Empty : dr[colup].ToString().Trim()) + ";";
                        }
                        strTemp.AppendLine(strRow.Trim(';'));
                        strRow = "";
                    }
                }
            }
            catch (Exception ex) {
                // Any failure, such as an unknown column or an empty columns array, is logged and
                // the lines built so far are returned.
                LogManager.GetInstance().Log("DataHelper - ParseFromDataTableToString", ex, LogLevel2.Warn);
            }
            return strTemp.ToString();
        }

        /// <summary>
        /// Parses from data view to data table.
        /// </summary>
        /// <param name="dataView">The dataview to be parsed.</param>
        /// <returns>DataTable which converted from DataView</returns>
        public static DataTable ParseFromDataViewToDataTable(DataView dataView) {
            if (dataView == null) {
                throw new ArgumentNullException("DataView", "DataView cannot be null");
            }
            // Clone copies only the structure; rows are copied one by one so only the rows visible
            // in the view, in view order, are kept.
            DataTable dt = dataView.Table.Clone();
            int index = 0;
            string[] columns = new string[dt.Columns.Count];
            foreach (DataColumn col in dt.Columns) {
                columns[index++] = col.ColumnName;
            }
            foreach (DataRowView drv in dataView) {
                DataRow row = dt.NewRow();
                try {
                    foreach (string col in columns) {
                        // If a column cannot be read, the rest of that row stays at default values
                        // but the row is still added.
                        row[col] = drv[col];
                    }
                }
                catch (Exception ex) {
                    // Can not select, there may exist the aliases(max, month... or something) in query statement
                    LogManager.GetInstance().Log("DataHelper - ParseFromDataViewToDataTable", ex, LogLevel2.Warn);
                }
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// Parses from bytes to string with specified encoding.
        /// </summary>
        /// <param name="bytes">Bytes that will be parsed.</param>
        /// <param name="encoding">Specified encoding.</param>
        /// <returns>Bytes that is represented by string format.</returns>
        public static String ParseFromBytesToString(Byte[] bytes, Encoding encoding) {
            if (bytes == null) {
                return string.Empty;
            }

            // Stops at the first zero byte, so a zero-terminated buffer gives only the text before
            // it; no zero byte decodes the whole array.
            int zeroTermPos = Array.IndexOf<Byte>(bytes, (Byte)0);
            if (zeroTermPos >= 0) {
                return encoding.GetString(bytes, 0, zeroTermPos);
            }

            return encoding.GetString(bytes);
        }

        /// <summary>
        /// Parses a string to array of bytes.
        /// </summary>
        /// <param name="str">The object string that will be parsed.</param>
        /// <param name="encoding">The encoding of source string.</param>
        /// <returns>The array of bytes that is parsed from source string.</returns>
        public static Byte[] ParseFromStringToBytes(String str, Encoding encoding) {
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// Parses from bytes to base64 string.
        /// </summary>
        /// <param name="bytes">Bytes array that will be parsed.</param>
        /// <returns>Base64 string representing array of bytes.</returns>
        public static string ParseFromBytesToBase64String(byte[] bytes) {
            // Null and empty arrays both give an empty string, so the round trip below turns them
            // into null.
            if (bytes == null || bytes.Length == 0) {
                return string.Empty;
            }

            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Parses from base64 string to bytes.
        /// </summary>
        /// <param name="baseString">Base64 string that will be parsed.</param>
        /// <returns>Bytes that is represented by base64 string.</returns>
        public static byte[] ParseFromBase64StringToBytes(string baseString) {
            if (string.IsNullOrEmpty(baseString) || baseString.Length == 0) {
                return null;
            }

            try {
                return Convert.FromBase64String(baseString);
            }
            catch (FormatException) {
                // The inner exception is dropped; only this message reaches the caller.
                throw new FormatException("Cannot convert the provided base 64 string");
            }
        }

        /// <summary>
        /// Create the type of <see cref="QueryBuilder"/> used to build query to access provider.
        /// </summary>
        /// <param name="dataSource">The <see cref="DataSourceObject"/> that contains the authentication information.</param>
        /// <returns>The specialist <see cref="QueryBuilder"/>.</returns>
        public static QueryBuilder CreateQueryBuilder(DataSourceObject dataSource) {
            Dsn dsn = null;
            using (DsnProvider dsnProvider = new DsnProvider()) {
                // The driver type comes from the DSN named by the connection's "dsn" property.
                dsn = dsnProvider.GetByName(dataSource.Connection.GetProperty("dsn"));
            }

			if (dsn == null) {
				// Callers must handle null: no DSN means no query builder.
				return null;
			}

			DBLookupLog logHelper;
			string qbStr;

			logHelper = new DBLookupLog();
			logHelper.LogAction("CreateQueryBuilder1: DsnDriverName: {0}", new object[] { dsn.DsnDriverName });

			QueryBuilder workWith;

            if (dsn.DsnDriverType == DsnDriverType.MSAccess) {
                workWith = new AccessQueryBuilder();
            }
            else if (dsn.DsnDriverType == DsnDriverType.MSExcel) {
                workWith = new ExcelQueryBuilder();
            }
            else if (dsn.DsnDriverType == DsnDriverType.Oracle) {
                workWith = new OracleQueryBuilder();
            }
            else if (dsn.DsnDriverType == DsnDriverType.MySQL) {
                workWith = new MySQLQueryBuilder();
            }
            else if (dsn.DsnDriverType == DsnDriverType.Postgres) {
                workWith = new PostgresQueryBuilder();
            }
            else if (dsn.DsnDriverType == DsnDriverType.DB2) {
                workWith = new DB2QueryBuilder();
            }
            else if (dsn.DsnDriverType == DsnDriverType.Text) {
                workWith = new TextQueryBuilder();
            }
            else if (dsn.DsnDriverType == DsnDriverType.Informix) {
                workWith = new InformixQueryBuilder();
            }
            else if (dsn.DsnDriverType == DsnDriverType.MSSQLServer) {
                workWith = new SqlQueryBuilder();
            }
            else if (dsn.DsnDriverType == DsnDriverType.FileMaker) {
                workWith = new FileMakerQueryBuilder();
            }
            else {
                // Any driver type not listed uses the generic ODBC builder.
                workWith = new GenericODBCQueryBuilder();
            }

			qbStr = workWith.GetType().ToString();
			// The namespace prefix is stripped so the log shows only the short builder type name.
			qbStr = qbStr.Replace("Galtarix.VRS.UI.Common.DatabaseLookup.Data.", "");
			logHelper.LogAction("CreateQueryBuilder2: {0}, {1}", new object[] { dsn.DsnDriverType.ToString(), qbStr });

			return workWith;
        }
    }
}
