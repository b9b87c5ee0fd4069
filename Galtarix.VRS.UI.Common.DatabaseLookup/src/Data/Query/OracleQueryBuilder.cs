/*
 * Builds Oracle SELECT text with double-quoted identifiers; tables are always written as
 * schema.table and row limits use ROWNUM. GetQualifiedTableName joins schema and name with a dot,
 * StandardizeTableName splits that form to quote each part, and GetDatabaseTableName returns the
 * part after the dot. Conditions upper-case text on both sides and compare dates as YYYY-MM-DD
 * strings produced by TO_CHAR.
 */
using System;
using System.Globalization;
using System.Threading;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Data.Query
{
    internal sealed class OracleQueryBuilder : GenericODBCQueryBuilder
    {
        public override string BuildSelectExactMatchedQuery(string table, string[] columns, string matchedColumn, System.Type columnType, string matchedValue)
        {
            string selectStatement = string.Empty;
            string columnsString = string.Empty;

            // Standardize values
            matchedValue = NormalizeQueryStringValue(matchedValue);

            //Build must match/equal query condition according on column data type
            string condition = string.Empty;

            condition = BuildEQUALCondition(matchedValue, StandardizeColumnName(matchedColumn), columnType);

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

            // ROWNUM <= 1 stops after the first matching row; no ordering is applied, so the
            // database decides which matching row is returned.
            selectStatement = "SELECT " + columnsString + " FROM " + table + " WHERE " + condition + " AND ROWNUM <= 1";

            return selectStatement;
        }

        public override string BuildSelectTopMatchedQuery(string table, bool distinct, int topRows, string[] columns, string matchedColumn, Type columnType, string likeValue, string[] orderByColumn, bool orderDesc)
        {
            string selectStatement = string.Empty;
            string columnsString = string.Empty;
            string orderString = string.Empty;

            // Standardize values
            likeValue = NormalizeQueryStringValue(likeValue);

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

            if (distinct)
            {
                selectStatement = "SELECT DISTINCT " + columnsString + " FROM " + table;
            }
            else
            {
                selectStatement = "SELECT " + columnsString + " FROM " + table;
            }

            // The WHERE clause always ends in 1=1, so the same text works whether or not a LIKE
            // condition comes first: "ab" gives WHERE UPPER("NAME") LIKE 'AB%' AND 1=1, and an
            // empty value gives WHERE 1=1.
            if (!string.IsNullOrEmpty(likeValue))
            {
                selectStatement += " WHERE " + BuildLIKECondition(likeValue.ToString(), StandardizeColumnName(matchedColumn), columnType);
                selectStatement += " AND ";
            }
            else
            {
                selectStatement += " WHERE ";
            }
            selectStatement = selectStatement + "1=1";

            if (orderByColumn != null && orderByColumn.Length > 0)
            {
                for (int i = 0; i < orderByColumn.Length; i++)
                {
                    orderString += StandardizeColumnName(orderByColumn[i]) + (orderDesc ? " DESC," : " ASC,");
                }
                selectStatement += " ORDER BY " + orderString.Trim(',');
            }
            // Oracle numbers rows with ROWNUM before ORDER BY runs at the same level, so the
            // sorted query is wrapped and the limit is applied outside it; this keeps the first
            // topRows rows in the requested order.
            selectStatement = "SELECT * FROM (" + selectStatement + ") WHERE ROWNUM <=" + topRows.ToString();
            return selectStatement;
        }

        /// <summary>
        /// Expects a "schema.table" name, so "HR.ITEMS" becomes "HR"."ITEMS". A name with no dot
        /// makes arr[1] throw IndexOutOfRangeException, and any further dotted parts are dropped.
        /// Double quotes keep the exact case, so both parts must match the case stored in the
        /// catalog.
        /// </summary>
        public override string StandardizeTableName(string table)
        {
            string[] arr = table.Split('.');
            return "\"" + arr[0] + "\".\"" + arr[1] + "\"";
        }

        public override string StandardizeColumnName(string column)
        {
            return "\"" + column + "\"";
        }

        /// <summary>
        /// Returns the part after the first dot and, like StandardizeTableName, needs the name to
        /// contain a dot.
        /// </summary>
        public override string GetDatabaseTableName(string table)
        {
            return table.Split('.')[1];
        }

        /// <summary>
        /// Always inserts the dot, which produces the form that StandardizeTableName and
        /// GetDatabaseTableName split apart.
        /// </summary>
        public override string GetQualifiedTableName(string tableSchem, string tableName)
        {
            return tableSchem + "." + tableName;
        }

        /// <summary>
        /// A date filter is a whole-day equality rather than a prefix match; other types use an
        /// uppercase prefix LIKE.
        /// </summary>
        private string BuildLIKECondition(string value, string columnName, Type type)
        {
            value = value.ToUpper();
            string condition = string.Empty;
            if (type.Equals(typeof(DateTime)))
            {
                IFormatProvider actualCulture = Thread.CurrentThread.CurrentUICulture;
                value = DateTime.Parse(value).ToString(@"yyyy-MM-dd", actualCulture);
                condition = string.Format(@"TO_CHAR(" + columnName + @", 'YYYY-MM-DD')='{0}'", value);
            }
            else
            {
                condition = @"UPPER(" + columnName + @") LIKE '" + value + @"%'";
            }
            return condition;
        }

        /// <summary>
        /// Int values are reparsed with the invariant culture, so "007" becomes 7 and non-numeric
        /// text throws FormatException. Dates become YYYY-MM-DD text compared with TO_CHAR of the
        /// column. Everything else is an exact equality that ignores case through UPPER.
        /// </summary>
        private string BuildEQUALCondition(string value, string columnName, Type type)
        {
            value = value.ToUpper();
            string condition = string.Empty;
            if (type.Equals(typeof(int)))
            {
                condition = string.Format(columnName + "={0}", long.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            else if (type.Equals(typeof(DateTime)))
            {
                IFormatProvider actualCulture = Thread.CurrentThread.CurrentUICulture;
                value = DateTime.Parse(value).ToString(@"yyyy-MM-dd", actualCulture);
                condition = string.Format(@"TO_CHAR(" + columnName + @", 'YYYY-MM-DD')='{0}'", value);
            }
            else
            {
                condition = string.Format(@"UPPER(" + columnName + @")='{0}'", value);
            }
            return condition;
        }
    }
}
