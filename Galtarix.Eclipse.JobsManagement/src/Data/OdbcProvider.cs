/*
 * Two ODBC-backed providers that fill a data source's tables. OdbcDataProvider builds SELECT
 * statements with the QueryBuilder chosen for the data source and runs them through
 * ExecuteDataSet, which passes the connection's string form to OdbcHelper. It then loads the rows
 * into a TableObject, dropping binary fields and duplicate rows. OdbcDataSourceProvider reads the
 * driver's "Tables", "Views" and "Columns" schema collections to rebuild the data source's table
 * list and each table's field names. Each schema method connects first and disconnects in a
 * finally block, so early returns and exceptions still close the connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using Galtarix.VRS.UI.Common.DatabaseLookup.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Odbc;
using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;
using Galtarix.VRS.UI.Common.DatabaseLookup.Data.Query;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.Eclipse.CommonException;

namespace Galtarix.Eclipse.JobsManagement.Data
{
    /// <summary>
    /// Provider implements the data operations.
    /// </summary>
    public class OdbcDataProvider : DataProvider
    {
        /// <summary>
        /// Factory that returns a new provider on every call; no instance is cached or shared.
        /// </summary>
        public static DataProvider Instance()
        {
            return new OdbcDataProvider();
        }

        /// <summary>
        /// Runs the command as plain text into a fresh DataSet; tableNames gives the result table
        /// its name, which is how every caller here finds it again with Tables[tableName].
        /// </summary>
        public override DataSet ExecuteDataSet(string connectionString, string commandText, string[] tableNames)
        {
            DataSet dataSet = new DataSet();
            OdbcHelper.FillDataset(connectionString, CommandType.Text, commandText, dataSet, tableNames);
            return dataSet;
        }

        /// <summary>
        /// Fills all records of database table into data table of the data source.
        /// </summary>
        /// <param name="dataSource">Data source, which table is filled.</param>
        /// <param name="tableName">Name of the source table, which table is filled into the data source.</param>
        public override void FillDataSource(DataSourceObject dataSource, string tableName)
        {
            string queryText = String.Empty;

            // An unknown table name makes GetTable return null, and the method returns with the
            // data source unchanged.
            TableObject dest = dataSource.GetTable(tableName);
            if (dest == null) { return; }

            // With no builder for this data source, no query can be formed, so nothing is loaded.
            QueryBuilder builder = DataHelper.CreateQueryBuilder(dataSource);
            if (builder == null) { return; }

            // The where clause drops rows whose index field is NULL; the index field is also
            // passed as the builder's sixth argument.
            String whereClause = builder.AddWhereCondition("{0} IS NOT NULL", dest.IndexField);
            queryText = builder.BuildSelectQuery(tableName, false, null, whereClause, null, new string[] { dest.IndexField }, false);
            DataSet dsAll = ExecuteDataSet(dataSource.Connection.ToString(), queryText, new string[] { tableName });
            

            // Variables used to store the old configuration about data needed to be loaded or not
            bool oldRequire = dest.RequireSearchEngine;
            // Needed to ensure the current needed field exist.
            dataSource.ValidateTableName(tableName);
            // Checks the table's working fields against the columns the query actually returned
            // before the data is attached.
            dest.ValidateFieldNames(dest.WorkingFields, dsAll.Tables[tableName].Columns);
            // The old RequireSearchEngine value was saved above, before this reset, so
            // GenerateDuplicationStorage still receives the earlier setting even though the table
            // now reports false.
            dest.RequireSearchEngine = false;
            // The table's data is replaced by the freshly queried rows; binary fields are removed
            // afterwards because RemoveBinaryFields works on the attached data.
            dest.Data = dsAll.Tables[tableName];
            dest.RemoveBinaryFields();
            dataSource.GenerateDuplicationStorage(dest, oldRequire);
        }

        /// <summary>
        /// Fills distinct records of database table into data table of the data source.
        /// </summary>
        /// <remarks>
        /// Every entry must be unique based on the specified columns.
        /// Once an entry match all conditions another won't retrieved.
        /// </remarks>
        /// <param name="dataSource">Data source, which table is filled.</param>
        /// <param name="tableName">Name of the source table, which table is filled into the data source.</param>
        /// <param name="limitedItem">Flag determines only limited count of records will add or not.</param>
        /// <param name="maximumAllowed">Maximum item count will add if limit flag set.</param>
        /// <param name="distinctColumn">Column to be distinct.</param>
        /// <param name="additionColumns">Column, which must be distinct with distinct column as a whole.</param>
        public override void FillDataSource(DataSourceObject dataSource, string tableName, bool limitedItem, int maximumAllowed, string distinctColumn, params string[] additionColumns)
        {
            string queryText = String.Empty;
            int totalNumberOfRecord = 0;
            QueryBuilder builder = DataHelper.CreateQueryBuilder(dataSource);
            String whereClause = builder.AddWhereCondition("{0} IS NOT NULL", distinctColumn);
            if (builder == null) { return; }

            // The distinct column always comes first, followed by the extra columns; for example,
            // "Code" with extras {"Name","Site"} gives {"Code","Name","Site"}.
            if (additionColumns != null && additionColumns.Length > 0)
            {
                string[] allColumns = new string[additionColumns.Length + 1];
                allColumns[0] = distinctColumn;
                additionColumns.CopyTo(allColumns, 1);
                // The second argument is false, so the database applies no DISTINCT; duplicate
                // rows are removed in memory after loading.
                queryText = builder.BuildSelectQuery(tableName, false, allColumns, whereClause, null, null, false);
            }
            else
            {
                queryText = builder.BuildSelectQuery(tableName, false, new string[] { distinctColumn }, whereClause, null, null, false);
            }

            string queryTextByDistinctColumn = builder.BuildSelectQuery(tableName, false, new string[] { distinctColumn }, whereClause, null, null, false);
            DataSet dsByDistinctColumn = null;
            // Runs queryText, which holds the distinct column plus any extra columns.
            dsByDistinctColumn = ExecuteDataSet(dataSource.Connection.ToString(), queryText, new string[] { tableName });
            // When the query returns nothing, the data source's table keeps its previous data.
            if (!DataHelper.DataSourceIsEmpty(dsByDistinctColumn))
            {
                // Filtering happens on a clone, so the real table only changes through SetData at
                // the end; if the limit check throws, the original data stays as it was.
                TableObject dest = dataSource.Tables[tableName].Clone();
                dest.RequireSearchEngine = false;
                dest.Data = dsByDistinctColumn.Tables[tableName];
                dest.RemoveBinaryFields();
                // Duplicates are removed before counting, so the limit applies to distinct rows,
                // not to raw query rows.
                dest.RemoveDuplicationWithoutReturningRemovedEntries();
                if (limitedItem)
                {
                    totalNumberOfRecord = dest.Rows.Count;
                    // For example, with maximumAllowed 500, 620 distinct rows throw
                    // IDX_CANNOT_DISPLAY_ITEMS with LIMIT 620, while exactly 500 rows pass and are
                    // stored.
                    if (totalNumberOfRecord > maximumAllowed)
                    {
                        throw ExceptionFactory.CreateException(IndexingExceptionEnum.IDX_CANNOT_DISPLAY_ITEMS,
                            new Dictionary<IndexingExceptionParamEnum, object> 											{ 	  											{IndexingExceptionParamEnum.LIMIT, totalNumberOfRecord }, }
                        );
                    }
                }
                // Only the filtered DataTable is copied back; the clone's other settings, such as
                // RequireSearchEngine, are not applied to the stored table.
                dataSource.Tables[tableName].SetData(dest.Data);
            }
        }

        /// <summary>
        /// Fills distinct records of database table into data table of the data source.
        /// </summary>
        /// <remarks>
        /// Every entry must be unique based on the specified columns.
        /// Once an entry match all conditions another won't retrieved.
        /// </remarks>
        /// <param name="dataSource">Data source, which table is filled.</param>
        /// <param name="tableName">Name of the source table, which table is filled into the data source.</param>
        /// <param name="distinctColumn">Column to be distinct.</param>
        /// <param name="additionColumns">Column, which must be distinct with distinct column as a whole.</param>
        public override void FillDataSource(DataSourceObject dataSource, string tableName, string distinctColumn, params string[] additionColumns)
        {
            string queryText = String.Empty;

            QueryBuilder builder = DataHelper.CreateQueryBuilder(dataSource);
            String whereClause = builder.AddWhereCondition("{0} IS NOT NULL", distinctColumn);
            if (builder == null) { return; }

            if (additionColumns != null && additionColumns.Length > 0)
            {
                string[] allColumns = new string[additionColumns.Length + 1];
                allColumns[0] = distinctColumn;
                additionColumns.CopyTo(allColumns, 1);
                // Unlike the limited overload, this one also passes the distinct column as the
                // builder's sixth argument, as FillDataSource does with the index field.
                queryText = builder.BuildSelectQuery(tableName, false, allColumns, whereClause, null, new string[] { distinctColumn }, false);
            }
            else
            {
                queryText = builder.BuildSelectQuery(tableName, false, new string[] { distinctColumn }, whereClause, null, new string[] { distinctColumn }, false);
            }

            string queryTextByDistinctColumn = builder.BuildSelectQuery(tableName, false, new string[] { distinctColumn }, whereClause, null, new string[] { distinctColumn }, false);
            // An empty result leaves the stored table untouched; there is no row limit in this
            // overload.
            DataSet dsByDistinctColumn = ExecuteDataSet(dataSource.Connection.ToString(), queryText, new string[] { tableName });
            if (!DataHelper.DataSourceIsEmpty(dsByDistinctColumn))
            {
                TableObject dest = dataSource.Tables[tableName].Clone();
                dest.RequireSearchEngine = false;
                dest.Data = dsByDistinctColumn.Tables[tableName];
                dest.RemoveBinaryFields();
                // Duplicate rows, judged by the clone's own rules, are removed before the data is
                // written back through SetData.
                dest.RemoveDuplicationWithoutReturningRemovedEntries();
                dataSource.Tables[tableName].SetData(dest.Data);
            }
        }

        /// <summary>
        /// Executes a query and returns require data set.
        /// </summary>
        /// <param name="dataSource">Data source, which contain the distinct column.</param>
        /// <param name="tableName">Name of the source table, which must exist in data source.</param>
        /// <param name="columnName">Distinct column name, which must exist in data source.</param>
        /// <returns>Data set with distinct values.</returns>
        public override DataSet ExecuteDistinct(DataSourceObject dataSource, string tableName, string columnName, out int itemCount)
        {
            TableObject dest = dataSource.GetTable(tableName);
            // itemCount is set before the early returns so the out parameter is always assigned,
            // and it stays 0 when null is returned.
            itemCount = 0;
            if (dest == null) { return null; }

            QueryBuilder builder = DataHelper.CreateQueryBuilder(dataSource);
            if (builder == null) { return null; }

            DataSet result = null;
            
            string whereClause = builder.AddWhereCondition("{0} IS NOT NULL", columnName);
            string queryText = string.Empty;

            // First asks the server for SELECT DISTINCT; if the driver rejects that with an
            // OdbcException, the catch block reruns the query without DISTINCT and removes
            // duplicates in memory.
            try
            {
                queryText = builder.BuildSelectQuery(tableName, true, new string[] { columnName }, whereClause, null, null, false);
                result = ExecuteDataSet(dataSource.Connection.ToString(), queryText, new string[] { tableName });
                // Counted from the named result table, so itemCount always equals the rows
                // actually returned.
                itemCount = result.Tables[tableName].Rows.Count;
                return result;
            }
            catch (OdbcException)
            {
                queryText = builder.BuildSelectQuery(tableName, false, new string[] { columnName }, whereClause, null, null, false);
                result = ExecuteDataSet(dataSource.Connection.ToString(), queryText, new string[] { tableName });
                List<string> distictrCheck = new List<string>();
                // The index is advanced inside the body; after a removal, --i steps back because
                // later rows have shifted down into the removed slot.
                for (int i = 0; i < result.Tables[tableName].Rows.Count; )
                {
                    // Comparison uses lowercase text, so the fallback treats "A" and "a" as one
                    // value. For example, "A","a","B" keeps "A" and "B": "a" matches the stored
                    // "a" and is removed, then "B" moves into index 1.
                    string checkValue = result.Tables[tableName].Rows[i++][columnName].ToString().ToLower();
                    if (distictrCheck.Contains(checkValue))
                    {
                        result.Tables[tableName].Rows.RemoveAt(--i);
                    }
                    else
                    {
                        distictrCheck.Add(checkValue);
                    }
                }

                // Counted after deduplication, so it matches the rows left in the returned set.
                itemCount = result.Tables[tableName].Rows.Count;
                return result;
            }
        }

        /// <summary>
        /// Holds no resources; Dispose only suppresses finalization.
        /// </summary>
        public override void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }

    public class OdbcDataSourceProvider : DataSourceProvider
    {
        /// <summary>
        /// Generates available tables and views.
        /// </summary>
        /// <param name="dataSource">Data source, which used to determinate the connection and where tables and views will added.</param>
        public override void GenerateTables(DataSourceObject dataSource)
        {
            bool includeSystemTables = false;
            bool includeUserTables = true;
            bool includeViews = true;

            // The DSN is looked up only when the connection has a non-empty "dsn" property; other
            // connections keep the defaults of user tables and views without system tables.
            if (!String.IsNullOrEmpty(dataSource.Connection.GetProperty("dsn")))
            {
                // The DSN provider is disposed by the using block as soon as the driver type has
                // been read.
                using (DsnProvider provider = DsnProvider.Instance())
                {
                    Dsn dsn = provider.GetByName(dataSource.Connection.GetProperty("dsn"));
                    if (dsn.UseExcelDriver)
                    {
                        //EXCEL DSN builds tables names with '$', '-' symbols which couldn't be parsed so follow
                        // algorithm for retrieving only User tables.
                        includeViews = false;
                        includeSystemTables = true;
                    }
                }
            }

            // For an Excel DSN, the call therefore asks for system tables but no views; otherwise
            // it asks for user tables and views only.
            GenerateTables(dataSource, includeUserTables, includeViews, includeSystemTables);
        }

        /// <summary>
        /// Builds a DataTable.Select filter from the flags, lists matching tables and optionally
        /// views, and adds each table under a schema-qualified name.
        /// </summary>
        public void GenerateTables(DataSourceObject dataSource, bool includeUserTables, bool includeViews, bool includeSystemTables)
        {
            DataTable metadata;
            string filterByKeyword = string.Empty;

            try
            {
                // The table list is cleared before connecting, so it is rebuilt from scratch; if
                // the connection fails, the data source is left with no tables.
                dataSource.Tables.Clear();
                dataSource.Connect();
                QueryBuilder builder = DataHelper.CreateQueryBuilder(dataSource);
                // Returning here still runs the finally block, so the connection is closed.
                if (builder == null) { return; }

                metadata = dataSource.Connection.GetSchema("Tables");

                // The filters are joined with AND; excluding both gives "TABLE_TYPE NOT LIKE
                // 'SYSTEM TABLE' AND TABLE_TYPE NOT LIKE 'TABLE'". An empty filter makes Select
                // return every row.
                if (!includeSystemTables)
                {
                    if (String.IsNullOrEmpty(filterByKeyword))
                        filterByKeyword = @"TABLE_TYPE NOT LIKE 'SYSTEM TABLE'";
                    else
                        filterByKeyword += @" AND TABLE_TYPE NOT LIKE 'SYSTEM TABLE'";
                }

                if (!includeUserTables)
                {
                    if (String.IsNullOrEmpty(filterByKeyword))
                        filterByKeyword = @"TABLE_TYPE NOT LIKE 'TABLE'";
                    else
                        filterByKeyword += @" AND TABLE_TYPE NOT LIKE 'TABLE'";
                }

                DataRow[] tables = metadata.Select(filterByKeyword);
                foreach (DataRow row in tables)
                {
                    string tableSchem = GetTableSchema(row);
                    string tableCategory = GetTableCategory(row);
                    string tableType = row["TABLE_TYPE"].ToString();
                    // The raw name is first turned into the builder's friendly form and then
                    // prefixed with the schema where the database type needs it.
                    string tableName = builder.GetFriendlyTableName(row["TABLE_NAME"].ToString());
                    tableName = CreateQualifiedTableName(builder, tableSchem, tableName);

                    TableObject table = new TableObject(tableName, tableCategory, tableSchem, tableType);
                    dataSource.AddTable(table);
                }

                // Views come from a separate schema collection and are not filtered by the system
                // and user table flags.
                if (includeViews)
                {
                    metadata = dataSource.Connection.GetSchema("Views");
                    foreach (DataRow row in metadata.Rows)
                    {
                        string tableSchem = GetTableSchema(row);
                        string tableCategory = GetTableCategory(row);
                        string tableType = row["TABLE_TYPE"].ToString();
                        string tableName = builder.GetFriendlyTableName(row["TABLE_NAME"].ToString());
                        tableName = CreateQualifiedTableName(builder, tableSchem, tableName);

                        TableObject table = new TableObject(tableName, tableCategory, tableSchem, tableType);
                        dataSource.AddTable(table);
                    }
                }
            }
            finally
            {
                dataSource.Disconnect();
            }
        }

        /// <summary>
        /// Generates list of tables with schems.
        /// </summary>
        /// <param name="dataSource">Data source, which used to determinate the connection and where tables and views will added.</param>
        public override void GenerateTables(DataSourceObject dataSource, bool includeSystemTables)
        {
            // Unlike the other overload, this one does not clear the existing table list, uses
            // unqualified friendly names, and loads each table's fields.
            try
            {
                dataSource.Connect();
                QueryBuilder builder = DataHelper.CreateQueryBuilder(dataSource);
                if (builder == null) { return; }

                DataTable tables = dataSource.Connection.GetSchema("Tables");
                // With includeSystemTables set, Select() with no filter returns every table row.
                DataRow[] entries = includeSystemTables ? tables.Select() : tables.Select(@"TABLE_TYPE NOT LIKE 'SYSTEM TABLE'");
                foreach (DataRow row in entries)
                {
                    string tableSchem = GetTableSchema(row);
                    string tableCategory = GetTableCategory(row);
                    string tableType = row["TABLE_TYPE"].ToString();
                    string tableName = builder.GetFriendlyTableName(row["TABLE_NAME"].ToString());

                    TableObject table = new TableObject(tableName, tableCategory, tableSchem, tableType);
                    // GenerateTableSchema connects and disconnects on its own; the table metadata
                    // is already held in memory, so the loop does not depend on the outer
                    // connection.
                    GenerateTableSchema(dataSource, table);
                    dataSource.AddTable(table);
                }
            }
            finally
            {
                dataSource.Disconnect();
            }
        }

        /// <summary>
        /// Generates table inforamtion.
        /// </summary>
        /// <param name="dataSource">Data source, which used to determinate the connection and where tables and views will added.</param>
        /// <param name="table">Table object for which all columns can be used in workflow as fields.</param>
        public override void GenerateTableSchema(DataSourceObject dataSource, TableObject table)
        {
            try
            {
                dataSource.Connect();
                QueryBuilder builder = DataHelper.CreateQueryBuilder(dataSource);
                if (builder == null) { return; }

                string[] restrictions;
                // ODBC Columns restrictions are ordered catalog, schema, table and column; the
                // schema is filled only when the table has one, and GetDatabaseTableName turns the
                // friendly name back into the database form.
                if (!String.IsNullOrEmpty(table.Schema))
                {
                    restrictions = new string[] { null, table.Schema, builder.GetDatabaseTableName(table.Name), null };
                }
                else
                {
                    restrictions = new string[] { null, null, builder.GetDatabaseTableName(table.Name), null };
                }

                DataTable dbcolumns = dataSource.Connection.GetSchema("Columns", restrictions);

                // Fields are cleared first so repeated calls replace the list rather than append
                // to it.
                table.Fields.Clear();
                foreach (DataRow row in dbcolumns.Rows)
                {
                    int dataType = 0;

                    // Columns whose DATA_TYPE maps to byte[] are logged at Fine level and skipped;
                    // a DATA_TYPE that does not parse as an integer keeps the column.
                    if (int.TryParse(row["DATA_TYPE"].ToString(), out dataType))
                    {
                        if (DataHelper.DbTypeToType(dataType).Equals(typeof(System.Byte[])))
                        {
                            LogManager.GetInstance().Log(this, "Skipped Field:" + row["COLUMN_NAME"].ToString() +
                                                             ".TYPE_NAME:" + row["TYPE_NAME"].ToString() +
                                                            ".DATA_TYPE:" + row["DATA_TYPE"].ToString(), LogLevel2.Fine);
                            continue;
                        }
                    }
                    table.Fields.Add(row["COLUMN_NAME"].ToString());
                }
            }
            finally
            {
                dataSource.Disconnect();
            }
        }

        /// <summary>
        /// Produces a copy holding only the active table, with the connection cloned only when one
        /// exists; the table is added before ActiveTableName is set, so the name refers to a table
        /// in the copy.
        /// </summary>
        public override DataSourceObject CompactDataSource(DataSourceObject dataSource)
        {
            if (dataSource == null) { throw new ArgumentNullException("DataSourceProvider:FoldUpDataSource:dataSource"); }
            DataSourceObject replace = new DataSourceObject(dataSource.Type);
            if(dataSource.Connection != null)
                replace.Connection = dataSource.Connection.Clone();
            replace.AddTable(dataSource.ActiveTable.Copy());
            replace.ActiveTableName = dataSource.ActiveTableName;
            return replace;
        }

        /// <summary>
        /// Rebuilds the full table list from the cloned connection, which is used without a null
        /// check here, unlike in CompactDataSource.
        /// </summary>
        public override DataSourceObject ExpandDataSource(DataSourceObject dataSource)
        {
            if (dataSource == null) { throw new ArgumentNullException("DataSourceProvider:ExpandDataSource:dataSource"); }

            DataSourceObject replace = new DataSourceObject(dataSource.Type);
            replace.Connection = dataSource.Connection.Clone();
            GenerateTables(replace);
            // Freshly generated tables carry no index or description field, so both are copied
            // from the old active table when an active table name is set.
            if (!String.IsNullOrEmpty(dataSource.ActiveTableName))
            {
                replace.ActiveTableName = dataSource.ActiveTableName;
                replace.ActiveTable.IndexField = dataSource.ActiveTable.IndexField;
                replace.ActiveTable.DescriptionField = dataSource.ActiveTable.DescriptionField;
            }
            return replace;
        }

        /// <summary>
        /// For example, schema "dbo" and name "Jobs" give "dbo.Jobs". Oracle builders always add
        /// the prefix; SQL, Postgres and DB2 builders add it only for a non-empty schema; other
        /// builders return the name unchanged.
        /// </summary>
        private string CreateQualifiedTableName(QueryBuilder queryBuilder, string tableSchem, string tableName)
        {
            string qualifiedTableName = tableName;
            if (queryBuilder is OracleQueryBuilder)
            {
                qualifiedTableName = tableSchem + "." + tableName;
            }
            else if (queryBuilder is SqlQueryBuilder || queryBuilder is PostgresQueryBuilder || queryBuilder is DB2QueryBuilder)
            {
                if (!String.IsNullOrEmpty(tableSchem))
                {
                    qualifiedTableName = tableSchem + "." + tableName;
                }
            }
            return qualifiedTableName;
        }

        /// <summary>
        /// Drivers name the schema column either TABLE_SCHEM or the older TABLE_OWNER; TABLE_SCHEM
        /// wins when both exist, and an empty string is returned when neither does.
        /// </summary>
        private string GetTableSchema(DataRow row)
        {
            string tableSchem = string.Empty;

            if (row.Table.Columns.Contains("TABLE_SCHEM"))
            {
                tableSchem = row["TABLE_SCHEM"].ToString();
            }
            else if (row.Table.Columns.Contains("TABLE_OWNER"))
            {
                tableSchem = row["TABLE_OWNER"].ToString();
            }

            return tableSchem;
        }

        /// <summary>
        /// The same fallback applies to the catalog: TABLE_CAT first, then TABLE_QUALIFIER,
        /// otherwise an empty string.
        /// </summary>
        private string GetTableCategory(DataRow row)
        {
            string tableCategory = string.Empty;

            if (row.Table.Columns.Contains("TABLE_CAT"))
            {
                tableCategory = row["TABLE_CAT"].ToString();
            }
            else if (row.Table.Columns.Contains("TABLE_QUALIFIER"))
            {
                tableCategory = row["TABLE_QUALIFIER"].ToString();
            }

            return tableCategory;
        }

        /// <summary>
        /// Holds no resources; Dispose only suppresses finalization.
        /// </summary>
        public override void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
