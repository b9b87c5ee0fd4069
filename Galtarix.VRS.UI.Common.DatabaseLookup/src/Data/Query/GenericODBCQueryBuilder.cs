/*
 * Builds SELECT text for generic ODBC sources and reads column metadata through the ODBC schema
 * collections. Both query builders standardize the table and column names, fall back to '*' when
 * no columns are given, and join the pieces into one SELECT string. GetTableSchema fetches the
 * Columns collection and, as a side effect, rebuilds the table's field list without binary
 * columns. GetColumnDataType reuses that call to find one column's DATA_TYPE code. SqlQueryBuilder
 * and TextQueryBuilder derive from this class and override the naming and query pieces.
 */
using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Data.Query
{
    internal class GenericODBCQueryBuilder : QueryBuilder
    {
        /// <summary>
        /// Builds a prefix search over one column and adds a WHERE clause only when the normalized
        /// likeValue is non-empty; otherwise every row of the table is selected.
        /// </summary>
        public override string BuildSelectTopMatchedQuery(string table, bool distinct, int topRows, string[] columns, string matchedColumn, System.Type columnType, string likeValue, string[] orderByColumn, bool orderDesc)
        {
            string selectStatement = string.Empty;
            string columnsString = string.Empty;
            string orderString = string.Empty;

            // Standardize values
            table = StandardizeTableName(table);
            // Normalization runs before the empty check below, so the decision to add a WHERE
            // clause depends on the normalized text, not the raw argument.
            likeValue = NormalizeQueryStringValue(likeValue);

            // A null or empty column list selects every column with '*'.
            if (columns == null || columns.Length == 0)
            {
                columnsString = "*";
            }
            else
            {
                for (int i = 0; i < columns.Length; i++)
                {
                    columnsString += StandardizeColumnName(columns[i]) + ",";
                }
                // Each name is followed by a comma, so trimming removes the trailing one: two
                // columns give 'A,B' rather than 'A,B,'.
                columnsString = columnsString.Trim(',');
            }

            if (distinct)
            {
                selectStatement = "SELECT DISTINCT " + columnsString + " FROM " + table;
            }
            else
            {
                selectStatement = "SELECT " + columnsString + " FROM " + table;
            }

            if (!string.IsNullOrEmpty(likeValue))
            {
                // The trailing % makes this a starts-with match on matchedColumn.
                selectStatement += " WHERE " + StandardizeColumnName(matchedColumn) + " LIKE '" + likeValue.ToString() + "%'";
            }

            if (orderByColumn != null && orderByColumn.Length > 0)
            {
                for (int i = 0; i < orderByColumn.Length; i++)
                {
                    // orderDesc sets one direction for every ORDER BY column, so mixed directions
                    // cannot be expressed.
                    orderString += StandardizeColumnName(orderByColumn[i]) + (orderDesc ? " DESC," : " ASC,");
                }
                selectStatement += " ORDER BY " + orderString.Trim(',');
            }

            return selectStatement;
        }

        /// <summary>
        /// Builds a single equality filter whose form depends on columnType: int columns get an
        /// unquoted number, and every other type gets a quoted string.
        /// </summary>
        public override string BuildSelectExactMatchedQuery(string table, string[] columns, string matchedColumn, Type columnType, string matchedValue)
        {
            string selectStatement = string.Empty;
            string columnsString = string.Empty;
            string whereCondition = AddWhereCondition("{0}", matchedColumn);
            matchedValue = NormalizeQueryStringValue(matchedValue);
            if (columnType.Equals(typeof(int)))
            {
                // The value is round-tripped through long with the invariant culture, so only
                // plain integer text reaches the query: ' 007' becomes 7. Non-numeric text throws
                // a FormatException, and out-of-range text throws an OverflowException, before any
                // SQL is returned.
                whereCondition = string.Format(whereCondition + "={0}", long.Parse(matchedValue, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                whereCondition = string.Format(whereCondition + "='{0}'", matchedValue);
            }
            table = StandardizeTableName(table);
            if (columns == null || columns.Length == 0)
            {
                columnsString = "*";
            }
            else
            {
                for (int i = 0; i < columns.Length; i++)
                {
                    columnsString += StandardizeColumnName(columns[i]) + ",";
                }
                columnsString = columnsString.Trim(',');
            }

            selectStatement = "SELECT " + columnsString + " FROM " + table + " WHERE " + whereCondition;
            return selectStatement;
        }

        public override string GetQualifiedTableName(string tableSchem, string tableName)
        {
            return base.GetQualifiedTableName(tableSchem, tableName);
        }

        /// <summary>
        /// Fetches the ODBC Columns schema for the table and rebuilds table.Fields from it. The
        /// returned DataTable still holds every column row, including the binary ones left out of
        /// Fields, and the caller disposes it.
        /// </summary>
        public override DataTable GetTableSchema(DbConnection dbConn, ref Entities.Data.TableObject table)
        {
            DataTable dtColumns = null;
            string[] restrictions;

            // Restrictions follow the ODBC Columns order of catalog, schema, table and column, and
            // null leaves a position unfiltered. Without a schema, matching uses the table name
            // alone.
            if (!string.IsNullOrEmpty(table.Schema))
            {
                restrictions = new string[]
                        {
                            null,
                            table.Schema,
                            GetDatabaseTableName(table.Name), null
                        };
            }
            else
            {
                restrictions = new string[]
                        {
                            null,
                            null,
                            GetDatabaseTableName(table.Name),
                            null
                        };
            }

            dtColumns = OdbcHelper.GetSchema(dbConn, "Columns", restrictions, StandardizeTableName(table.Name));
            // Fields is cleared first so that repeated calls never append duplicates.
            table.Fields.Clear();
            foreach (DataRow dr in dtColumns.Rows)
            {
                int dataType = 0;
                // A row whose DATA_TYPE does not parse as int is kept, because only a recognised
                // byte[] mapping causes a skip.
                if (int.TryParse(dr["DATA_TYPE"].ToString(), out dataType))
                {
                    if (DataHelper.DbTypeToType(dataType).Equals(typeof(byte[])))
                    {
                        LogManager.GetInstance().Log(this, "Skipped Field:" + dr["COLUMN_NAME"].ToString() + ".TYPE_NAME:" + dr["TYPE_NAME"].ToString() + ".DATA_TYPE:" + dr["DATA_TYPE"].ToString(), LogLevel2.Error);
                        continue;
                    }
                }
                table.Fields.Add(dr["COLUMN_NAME"].ToString());
            }

            return dtColumns;
        }

        /// <summary>
        /// Returns the DATA_TYPE code of colName, matched case-insensitively, or 0 when the column
        /// is absent or its code does not parse. Because it calls GetTableSchema, table.Fields is
        /// rebuilt as a side effect of every lookup.
        /// </summary>
        public override int GetColumnDataType(DbConnection dbConn, ref Entities.Data.TableObject table, string colName)
        {
            int dataType = 0;
            DataTable dtColumns = null;
            try
            {
                dtColumns = GetTableSchema(dbConn, ref table);
                foreach (DataRow dr in dtColumns.Rows)
                {
                    string clName;
                    string dataTypeVal;
                    clName = dr["COLUMN_NAME"].ToString();
                    dataTypeVal = dr["DATA_TYPE"].ToString();
                    if (string.Compare(clName, colName, System.StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        int.TryParse(dataTypeVal, out dataType);
                        // Stops at the first name match.
                        break;
                    }
                }
            }
            finally
            {
                // The schema table is disposed in finally, so it is released even when
                // GetTableSchema or row access throws.
                if (dtColumns != null)
                {
                    dtColumns.Dispose();
                }
                dtColumns = null;
            }
            return dataType;
        }
    }
}
