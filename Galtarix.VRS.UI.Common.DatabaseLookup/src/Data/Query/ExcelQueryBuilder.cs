/*
 * Builds SQL text for workbook sheets read through the ODBC builder base, where each sheet is
 * addressed as a table named after the sheet plus a "$". Both query builders normalize the
 * incoming value, bracket every column with StandardizeColumnName and turn the sheet name into a
 * bracketed "$" name with StandardizeTableName, then join the pieces into SELECT TOP text.
 * GetDatabaseTableName and GetFriendlyTableName convert between the plain sheet name and the "$"
 * form, using the same word-character test as StandardizeTableName to decide when quotes are
 * needed.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Data.Query
{
    internal sealed class ExcelQueryBuilder : GenericODBCQueryBuilder
    {
        /// <summary>
        /// Matches a name made only of letters, digits and underscores; any other character, such
        /// as a space, makes the table helpers wrap the sheet name in single quotes.
        /// </summary>
        private string _nameRegex = @"^\w*$";

        /// <summary>
        /// Normalizes the value, builds an equality condition for the column type, then writes TOP
        /// 1 so that only one row comes back even when several match.
        /// </summary>
        public override string BuildSelectExactMatchedQuery(string table, string[] columns, string matchedColumn, System.Type columnType, string matchedValue)
        {
            string selectStatement = string.Empty;
            string columnsString = string.Empty;

            // Standardize values
            matchedValue = NormalizeQueryStringValue(matchedValue);

            //Build must match/equal query condition according on column data type
            string condition = string.Empty;

            // The column is bracketed before it reaches the condition builder, so the condition
            // and the select list quote names the same way.
            condition = BuildEQUALCondition(matchedValue, StandardizeColumnName(matchedColumn), columnType);

            table = StandardizeTableName(table);

            // A null or empty column list selects every column.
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
                // Each name was written with a trailing comma, and Trim(',') drops the last one,
                // so ["A","B"] gives "[A],[B]".
                columnsString = columnsString.Trim(',');
            }

            selectStatement = "SELECT TOP 1 " + columnsString + " FROM " + table + " WHERE " + condition;

            return selectStatement;
        }

        /// <summary>
        /// Returns at most topRows rows; a WHERE clause is added only when the normalized value is
        /// not empty, and it is always a text prefix LIKE on the value as given, whatever the
        /// column type, so "ab" on column Name gives WHERE [Name] LIKE 'ab%'.
        /// </summary>
        public override string BuildSelectTopMatchedQuery(string table, bool distinct, int topRows, string[] columns, string matchedColumn, Type columnType, string likeValue, string[] orderByColumn, bool orderDesc)
        {
            string selectStatement = string.Empty;
            string columnsString = string.Empty;
            string orderString = string.Empty;

            table = StandardizeTableName(table);
            likeValue = NormalizeQueryStringValue(likeValue);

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
                selectStatement = "SELECT DISTINCT TOP " + topRows.ToString() + " " + columnsString + " FROM " + table;
            }
            else
            {
                selectStatement = "SELECT TOP " + topRows.ToString() + " " + columnsString + " FROM " + table;
            }

            if (!string.IsNullOrEmpty(likeValue))
            {
                selectStatement += " WHERE " + StandardizeColumnName(matchedColumn) + " LIKE '" + likeValue.ToString() + "%'";
            }

            if (orderByColumn != null && orderByColumn.Length > 0)
            {
                for (int i = 0; i < orderByColumn.Length; i++)
                {
                    // One orderDesc flag sets the direction for every ordering column, so
                    // ["A","B"] with orderDesc gives ORDER BY [A] DESC,[B] DESC.
                    orderString += StandardizeColumnName(orderByColumn[i]) + (orderDesc ? " DESC," : " ASC,");
                }
                selectStatement += " ORDER BY " + orderString.Trim(',');
            }

            return selectStatement;
        }

        /// <summary>
        /// The trailing "$" is removed only for the word-character test; "Sheet1" passes and gives
        /// [Sheet1$], while "My Sheet" fails on the space and gives ['My Sheet$'].
        /// </summary>
        public override string StandardizeTableName(string table)
        {
            string tableToValidate = table.EndsWith("$") ? table.Substring(0, table.Length - 1) : table;
            Regex rgx = new Regex(_nameRegex);
            if (!rgx.IsMatch(tableToValidate))
            {
                {
                    return "['" + table + "$']";
                }
            }
            else
            {
                return "[" + table + "$]";
            }
        }

        public override string StandardizeColumnName(string column)
        {
            return "[" + column + "]";
        }

        /// <summary>
        /// Removes the sheet suffix for display: "'My Sheet$'" has length 11, so Substring(1, 8)
        /// drops the leading quote and the trailing "$'" and leaves "My Sheet"; "Sheet1$" just
        /// loses its "$" and gives "Sheet1".
        /// </summary>
        public override string GetFriendlyTableName(string databaseTable)
        {
            if (databaseTable.EndsWith("$'"))
            {
                databaseTable = databaseTable.Substring(1, databaseTable.Length - 3);
            }
            if (databaseTable.EndsWith("$"))
            {
                databaseTable = databaseTable.Substring(0, databaseTable.Length - 1);
            }
            return databaseTable;
        }

        /// <summary>
        /// Adds the suffix back in catalog form, without brackets, so "Sheet1" becomes Sheet1$ and
        /// "My Sheet" becomes 'My Sheet$'.
        /// </summary>
        public override string GetDatabaseTableName(string databaseTable)
        {
            string tableToValidate = databaseTable.EndsWith("$") ? databaseTable.Substring(0, databaseTable.Length - 1) : databaseTable;
            Regex rgx = new Regex(_nameRegex);
            if (!rgx.IsMatch(tableToValidate))
            {
                {
                    return @"'" + databaseTable + @"$'";
                }
            }
            else
            {
                return databaseTable + "$";
            }
        }

        private string BuildLIKECondition(string value, string columnName, Type type)
        {
            string condition = string.Empty;
            if (type.Equals(typeof(int)))
            {
                value = long.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                condition = "(";
                int times = 21;
                string firstPartCond = "";
                string lastPartCond = "";
                for (int i = 1; i <= times; i++)
                {
                    condition = condition + @"(" + columnName + @">=" + value + firstPartCond + " AND " + columnName + @"<=" + value + lastPartCond + ")";
                    if (i < times) condition += " OR ";
                    firstPartCond += "0";
                    lastPartCond += "9";
                }
                condition += ")";
            }
            else if (type.Equals(typeof(DateTime)))
            {
                IFormatProvider actualCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                condition = DateTime.Parse(value).ToString(@"yyyy-MM-dd", actualCulture);
                condition = string.Format("CHAR(" + columnName + ", ISO)='{0}'", condition);
            }
            else
            {
                condition = columnName + @" LIKE '" + value + @"%'";
            }
            return condition;
        }

        /// <summary>
        /// Builds the equality test by type. Int values go through long.Parse with the invariant
        /// culture, so "0042" becomes 42 and non-numeric text throws FormatException. Bool compares
        /// the text with LIKE. Dates are parsed with the current culture and compared as yyyy-MM-dd
        /// against FORMAT of the column. Any other type is a quoted equality that keeps the value's
        /// original case.
        /// </summary>
        private string BuildEQUALCondition(string value, string columnName, Type type)
        {
            string condition = string.Empty;
            if (type.Equals(typeof(int)))
            {
                condition = string.Format(columnName + "={0}", long.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            else if (type.Equals(typeof(bool)))
            {
                condition = string.Format(columnName + @" LIKE '{0}'", value);
            }
            else if (type.Equals(typeof(DateTime)))
            {
                IFormatProvider actualCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                value = DateTime.Parse(value).ToString(@"yyyy-MM-dd", actualCulture);
                condition = string.Format(@"FORMAT({0}, 'YYYY-MM-DD')='{1}'", columnName, value);
            }
            else
            {
                condition = string.Format(columnName + @"='{0}'", value);
            }
            return condition;
        }
    }
}
