/*
 * Builds PostgreSQL SELECT text with double-quoted identifiers, LIMIT for row counts and DISTINCT
 * ON when specific columns are selected. The general builder takes a ready WHERE condition plus
 * grouping and ordering, while the exact-match and top-match builders create their condition from
 * the value and the column type. Integer prefix searches become a set of numeric ranges, and dates
 * become separate day, month and year comparisons, so neither needs the column converted to text
 * first. Table names may include a schema, which the table helpers split, quote or join.
 */
using System;
using System.Data.Common;
using System.Globalization;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Data.Query
{
    internal sealed class PostgresQueryBuilder : GenericODBCQueryBuilder
    {
        /// <summary>
        /// whereCondition is inserted after WHERE exactly as given, so it must already be valid SQL
        /// with quoted names. The clauses follow the order WHERE, GROUP BY, ORDER BY.
        /// </summary>
        public override string BuildSelectQuery(string table, bool distinct, string[] columns, string whereCondition, string[] groupByColumns, string[] orderByColumn, bool orderDesc)
        {
            string selectStatement = string.Empty;
            string columnsString = string.Empty;
            string groupByColumnsString = string.Empty;
            string orderString = string.Empty;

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
                if (columnsString == "*") // DISTINCT ON (*), not working
                {
                    selectStatement = "SELECT DISTINCT " + columnsString + " FROM " + table;
                }
                else
                {
                    // DISTINCT ON over the selected list removes duplicate rows. PostgreSQL then
                    // requires any ORDER BY to begin with those same expressions, so orderByColumn
                    // must start with the selected columns or the query is rejected.
                    selectStatement = "SELECT DISTINCT ON (" + columnsString + ") " + columnsString + " FROM " + table;
                }
            }
            else
            {
                selectStatement = "SELECT " + columnsString + " FROM " + table;
            }

            if (!string.IsNullOrEmpty(whereCondition))
            {
                selectStatement += " WHERE " + whereCondition;
            }

            if (groupByColumns != null && groupByColumns.Length > 0)
            {
                for (int i = 0; i < groupByColumns.Length; i++)
                {
                    groupByColumnsString += StandardizeColumnName(groupByColumns[i]) + ",";
                }

                // GROUP BY columns are quoted the same way as the select list, so they refer to
                // the same identifiers.
                selectStatement += " GROUP BY " + groupByColumnsString.Trim(',');
            }

            if (orderByColumn != null && orderByColumn.Length > 0)
            {
                for (int i = 0; i < orderByColumn.Length; i++)
                {
                    orderString += StandardizeColumnName(orderByColumn[i]) + (orderDesc ? " DESC," : " ASC,");
                }
                selectStatement += " ORDER BY " + orderString.Trim(',');
            }

            return selectStatement;
        }

        public override string BuildSelectExactMatchedQuery(string table, string[] columns, string matchedColumn, Type columnType, string matchedValue)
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

            // LIMIT 1 returns one matching row; nothing sets the order, so the server decides
            // which row comes back.
            selectStatement = "SELECT " + columnsString + " FROM " + table + " WHERE " + condition + " LIMIT 1";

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
                if (columnsString == "*") // DISTINCT ON (*), not working
                {
                    selectStatement = "SELECT DISTINCT " + columnsString + " FROM " + table;
                }
                else
                {
                    // The DISTINCT ON ordering rule described for BuildSelectQuery applies here to
                    // orderByColumn too.
                    selectStatement = "SELECT DISTINCT ON (" + columnsString + ") " + columnsString + " FROM " + table;
                }
            }
            else
            {
                selectStatement = "SELECT " + columnsString + " FROM " + table;
            }

            if (!string.IsNullOrEmpty(likeValue))
            {
                selectStatement += " WHERE " + BuildLIKECondition(likeValue.ToString(), StandardizeColumnName(matchedColumn), columnType);
            }

            if (orderByColumn != null && orderByColumn.Length > 0)
            {
                for (int i = 0; i < orderByColumn.Length; i++)
                {
                    orderString += StandardizeColumnName(orderByColumn[i]) + (orderDesc ? " DESC," : " ASC,");
                }
                selectStatement += " ORDER BY " + orderString.Trim(',');
            }

            // LIMIT comes after ORDER BY, so the first topRows rows of the sorted result are kept.
            selectStatement = selectStatement + " LIMIT " + topRows.ToString();
            return selectStatement;
        }

        /// <summary>
        /// "public.items" becomes "public"."items". Quoting keeps the exact case, so the names must
        /// match the case stored in the catalog. A name without a dot goes to the base class.
        /// </summary>
        public override string StandardizeTableName(string table)
        {
            if (table.Contains("."))
            {
                string[] parts = table.Split('.');
                return "\"" + parts[0] + "\".\"" + parts[1] + "\"";
            }
            return base.StandardizeTableName(table);
        }

        public override string StandardizeColumnName(string column)
        {
            return "\"" + column + "\"";
        }

        /// <summary>
        /// Keeps the second dot-separated part, so "public.items" gives "items".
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
        /// With a null or empty schema the bare table name is returned, so StandardizeTableName and
        /// GetDatabaseTableName take their no-dot path.
        /// </summary>
        public override string GetQualifiedTableName(string tableSchem, string tableName)
        {
            string table = tableName;
            if (!string.IsNullOrEmpty(tableSchem))
            {
                table = tableSchem + "." + tableName;
            }
            return table;
        }

        private string BuildLIKECondition(string value, string columnName, Type type)
        {
            value = value.ToUpper();
            string condition = string.Empty;
            if (type.Equals(typeof(DateTime)))
            {
                var actualCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                // The value is parsed with the current UI culture, and each part is compared as
                // text. EXTRACT yields unpadded numbers and Day, Month and Year print without
                // leading zeros, so day 5 is '5' on both sides and the match covers the whole day.
                condition = @"CAST(EXTRACT(DAY FROM " + columnName + @") AS VARCHAR(2))='" + DateTime.Parse(value, actualCulture).Day.ToString() +
                    @"' AND CAST(EXTRACT(MONTH FROM " + columnName + @") AS VARCHAR(2))='" + DateTime.Parse(value, actualCulture).Month.ToString() +
                    @"' AND CAST(EXTRACT(YEAR FROM " + columnName + @") AS VARCHAR(4))='" + DateTime.Parse(value, actualCulture).Year.ToString() + @"'";
            }
            else if (type.Equals(typeof(int)))
            {
                // long.Parse with the invariant culture removes leading zeros, so "0012" becomes
                // 12, and it throws FormatException on non-numeric text.
                value = long.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                condition = "(";
                int times = 21;
                string firstPartCond = "";
                string lastPartCond = "";
                // Each pass adds one range covering every number formed by the value followed by
                // i-1 more digits: "12" gives 12..12, then 120..129, then 1200..1299, up to twenty
                // appended digits, more than a 64-bit integer holds. The ORed ranges therefore
                // match integers whose decimal form starts with 12 while the column stays numeric.
                for (int i = 1; i <= times; i++)
                {
                    condition = condition + @"(" + columnName + @">=" + value + firstPartCond + @" AND " + columnName + @"<=" + value + lastPartCond + ")";
                    if (i < times) condition += " OR ";
                    firstPartCond += "0";
                    lastPartCond += "9";
                }
                condition += ")";
            }
            else
            {
                // Text types use an uppercase prefix match; for example, "ab" gives UPPER("name")
                // LIKE 'AB%'.
                condition = @"UPPER(" + columnName + @") LIKE '" + value + @"%'";
            }
            return condition;
        }

        /// <summary>
        /// Int values are reparsed to the same form as in the LIKE builder. Dates use the same day,
        /// month and year comparison, so an equality and a prefix search match the same day. Other
        /// types compare UPPER(column) exactly with the upper-cased value.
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
                var actualCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                condition = @"CAST(EXTRACT(DAY FROM " + columnName + @") AS VARCHAR(2))='" + DateTime.Parse(value, actualCulture).Day.ToString() +
                    @"' AND CAST(EXTRACT(MONTH FROM " + columnName + @") AS VARCHAR(2))='" + DateTime.Parse(value, actualCulture).Month.ToString() +
                    @"' AND CAST(EXTRACT(YEAR FROM " + columnName + @") AS VARCHAR(4))='" + DateTime.Parse(value, actualCulture).Year.ToString() + @"'";
            }
            else
            {
                condition = string.Format(@"UPPER(" + columnName + @")='{0}'", value);
            }
            return condition;
        }
    }
}
