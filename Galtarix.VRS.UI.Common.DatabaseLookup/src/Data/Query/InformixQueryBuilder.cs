/*
 * Builds Informix SELECT text for lookups: exact matches return the first row whose column equals
 * the value, and top matches return up to N rows whose column starts with the value. Both methods
 * normalize the value and pass the standardized column name to a private condition builder chosen
 * by column type; the row limit is written with SELECT FIRST. Text comparisons upper-case both
 * sides and dates are compared as yyyyMMdd strings. Every built query and condition is logged at
 * Debug level through LogManager.
 */
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Globalization;
using System.Threading;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Data.Query
{
    internal sealed class InformixQueryBuilder : GenericODBCQueryBuilder
    {
        public override string BuildSelectExactMatchedQuery(string table, string[] columns, string matchedColumn, Type columnType, string matchedValue)
        {
            string selectStatement = string.Empty;
            string columnsString = string.Empty;

            // Standardize values
            matchedValue = NormalizeQueryStringValue(matchedValue);

            //Build must match/equal query condition according on column data type
            string condition = string.Empty;
            // The matched column is standardized before it goes into the condition, so the
            // condition quotes it the same way as the select list.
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
            // FIRST 1 limits the lookup to a single row even when several rows match.
            selectStatement = "SELECT FIRST 1 " + columnsString + " FROM " + table + " WHERE " + condition;
            LogManager.GetInstance().Log(null, "InformixQueryBuilder.BuildSelectExactMatchedQuery = " + selectStatement, LogLevel2.Debug);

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
                // In this builder the row limit goes directly after SELECT and before DISTINCT.
                selectStatement = "SELECT FIRST " + topRows.ToString() + " DISTINCT " + columnsString + " FROM " + table;
            }
            else
            {
                selectStatement = "SELECT FIRST " + topRows.ToString() + " " + columnsString + " FROM " + table;
            }

            // When the normalized value is empty, no WHERE clause is added and the first topRows
            // rows come back unfiltered.
            if (!string.IsNullOrEmpty(likeValue))
            {
                selectStatement += " WHERE " + BuildLIKECondition(likeValue.ToString(), StandardizeColumnName(matchedColumn), columnType);
            }

            if (orderByColumn != null && orderByColumn.Length > 0)
            {
                for (int i = 0; i < orderByColumn.Length; i++)
                {
                    // One orderDesc flag sets the direction for every ordering column.
                    orderString += StandardizeColumnName(orderByColumn[i]) + (orderDesc ? " DESC," : " ASC,");
                }
                selectStatement += " ORDER BY " + orderString.Trim(',');
            }

            LogManager.GetInstance().Log(null, "InformixQueryBuilder.BuildSelectTopMatchedQuery = " + selectStatement, LogLevel2.Debug);

            return selectStatement;
        }

        /// <summary>
        /// Keeps the second dot-separated part, so "owner.items" yields "items"; a name without a
        /// dot is handled by the base class.
        /// </summary>
        public override string GetDatabaseTableName(string table)
        {
            if (table.Contains("."))
            {
                return table.Split('.')[1];
            }
            return base.GetDatabaseTableName(table);
        }

        /// <summary>
        /// A date is parsed and rewritten as yyyyMMdd, then compared with the column's TO_CHAR
        /// '%Y%m%d' text with no wildcard, so it matches a whole day rather than a prefix. Other
        /// types use an uppercase prefix match, so "ab" gives UPPER(col) LIKE 'AB%'.
        /// </summary>
        private string BuildLIKECondition(string value, string columnName, Type type)
        {
            // Upper-casing the value pairs with UPPER on the column, so text matches ignore case.
            value = value.ToUpper();
            string condition = string.Empty;

            if (type.Equals(typeof(DateTime)))
            {
                IFormatProvider actualCulture = Thread.CurrentThread.CurrentUICulture;
                value = DateTime.Parse(value).ToString(@"yyyyMMdd", actualCulture);
                condition = string.Format(@"TO_CHAR(" + columnName + @", '%Y%m%d') LIKE '{0}'", value);
            }
            else
            {
                condition = @"UPPER(" + columnName + @") LIKE '" + value + @"%'";
            }
            LogManager.GetInstance().Log(null, "InformixQueryBuilder.BuildLIKECondition = " + condition, LogLevel2.Debug);

            return condition;
        }

        /// <summary>
        /// Integers go through long.Parse with the invariant culture, so "007" becomes 7 and
        /// non-numeric text throws FormatException. Dates use the same yyyyMMdd comparison as the
        /// LIKE builder. Text uses LIKE with no trailing %, so it matches the whole uppercased
        /// value rather than a prefix.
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
                value = DateTime.Parse(value).ToString(@"yyyyMMdd", actualCulture);
                condition = string.Format(@"TO_CHAR(" + columnName + @", '%Y%m%d')='{0}'", value);
            }
            else
            {
                condition = string.Format(@"UPPER(" + columnName + @") LIKE '{0}'", value);
            }
            LogManager.GetInstance().Log(null, "InformixQueryBuilder.BuildEQUALCondition = " + condition, LogLevel2.Debug);

            return condition;
        }
    }
}
