/*
 * Specializes the generic ODBC builder into two variants that override name quoting and both
 * SELECT builders. Both variants cap prefix searches with SELECT TOP topRows and return only the
 * first row for exact lookups through SELECT TOP 1. Each filter comes from a private condition
 * method chosen by the column's .NET type. SqlQueryBuilder upper-cases values and compares through
 * UPPER and CONVERT, while TextQueryBuilder compares values as given. All names are wrapped in
 * square brackets, and only SqlQueryBuilder splits a schema-qualified table name into two
 * bracketed parts.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.Common;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using System.Data.SqlTypes;
using System.Globalization;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Data.Query
{
    /// <summary>
    /// Emits T-SQL with schema-aware bracketed names, SELECT TOP, and case-insensitive matching
    /// through UPPER.
    /// </summary>
    internal sealed class SqlQueryBuilder : GenericODBCQueryBuilder
    {
        #region public overrided methods

        /// <summary>
        /// Returns only the first row whose matchedColumn satisfies BuildEQUALCondition for its
        /// type.
        /// </summary>
        public override string BuildSelectExactMatchedQuery(string table, string[] columns, string matchedColumn, Type columnType, string matchedValue)
        {
            string mSelectQuery = string.Empty;
            string mSelectColumns = string.Empty;

            // Normalization comes before condition building, so the upper-casing and parsing in
            // BuildEQUALCondition see the normalized text.
            matchedValue = NormalizeQueryStringValue(matchedValue);
            string condition = string.Empty;
            condition = BuildEQUALCondition(matchedValue, StandardizeColumnName(matchedColumn), columnType);
            table = StandardizeTableName(table);
            if (columns == null || columns.Length == 0)
            {
				mSelectColumns = "*";
            }
            else
            {
                for (int i = 0; i < columns.Length; i++)
                {
                    mSelectColumns += StandardizeColumnName(columns[i]) + ",";
                }
                mSelectColumns = mSelectColumns.Trim(new char[] { ',' });
            }
            // Example: table 'dbo.Users', columns {"Id"}, string column 'Name' and normalized
            // value 'ann' give SELECT TOP 1 [Id] FROM [dbo].[Users] WHERE UPPER([Name]) LIKE
            // 'ANN'.
            mSelectQuery = "SELECT TOP 1 " + mSelectColumns + " FROM " + table + " WHERE " + condition;

            return mSelectQuery;
        }

        /// <summary>
        /// Prefix search capped at topRows rows. When the normalized likeValue is empty, no WHERE
        /// clause is added and the first topRows rows of the table come back.
        /// </summary>
        public override string BuildSelectTopMatchedQuery(string table, bool distinct, int topRows, 
            string[] columns, string matchedColumn, Type columnType, string likeValue, string[] orderByColumn, bool orderDesc)
        {
            string mSelectQuery = string.Empty;
            string mSelectColumns = string.Empty;
            string orderBy = string.Empty;

			likeValue = NormalizeQueryStringValue(likeValue);
			table = StandardizeTableName(table);
			if (columns == null || columns.Length == 0)
			{
				mSelectColumns = "*";
			}
			else
			{
				for (int i = 0; i < columns.Length; i++)
				{
					mSelectColumns += StandardizeColumnName(columns[i]) + ",";
				}
				mSelectColumns = mSelectColumns.Trim(new char[] { ',' });
			}

            // DISTINCT is placed before TOP, as T-SQL syntax requires, and topRows is written into
            // the text as given.
            if (distinct)
                mSelectQuery = "SELECT DISTINCT TOP " + topRows.ToString() + " " + mSelectColumns + " FROM " + table;
            else
    			mSelectQuery = "SELECT TOP " + topRows.ToString() + " " + mSelectColumns + " FROM " + table;

            if (!string.IsNullOrEmpty(likeValue))
			{
				// Example: string column 'Name' with likeValue 'ab' gives WHERE UPPER([Name]) LIKE
				// 'AB%'. A DateTime column instead compares the whole day and adds no wildcard.
				mSelectQuery = mSelectQuery + " WHERE " + BuildLIKECondition(likeValue.ToString(), StandardizeColumnName(matchedColumn), columnType);
			}
			if (orderByColumn != null 
				&& orderByColumn.Length > 0)
			{			
				for (int i = 0; i < orderByColumn.Length; i++)
				{
					orderBy += StandardizeColumnName(orderByColumn[i]) + (orderDesc ? " DESC," : " ASC,");
				}		
				mSelectQuery = mSelectQuery + " ORDER BY " + orderBy.Trim(new char[] { ',' });
			}
			return mSelectQuery;
		}

        /// <summary>
        /// Joins schema and table with a dot when a schema is given, so 'dbo' and 'Users' give
        /// 'dbo.Users'. A null or empty schema returns the bare table name. The dotted form is the
        /// one StandardizeTableName splits into two bracketed parts.
        /// </summary>
        public override string GetQualifiedTableName(string tableSchem, string tableName)
        {
            string qualifiedTableName = tableName;

            if (!string.IsNullOrEmpty(tableSchem))
            {
                qualifiedTableName = tableSchem + "." + tableName;
            }

            return qualifiedTableName;
        }
        #endregion

        #region private methods
        private static string EscapeLikeValue(string valueWithoutWildcards)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < valueWithoutWildcards.Length; i++)
            {
                char c = valueWithoutWildcards[i];
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    sb.Append("[").Append(c).Append("]");
                else if (c == '\'')
                    sb.Append("''");
                else
                    sb.Append(c);
            }

            return sb.ToString();
        }

        /// <summary>
        /// 'dbo.Users' becomes '[dbo].[Users]', and 'Users' becomes '[Users]'.
        /// </summary>
        public override string StandardizeTableName(string table)
        {
            if (table.Contains("."))
            {
                string[] tempString = table.Split('.');
                return "[" + tempString[0] + "].[" + tempString[1] + "]";
            }
            else
                return "[" + table + "]";
        }

        /// <summary>
        /// Backslashes are doubled before ']' gets its backslash prefix, so the added backslash is
        /// not doubled again: 'a]b' becomes '[a\]b]'.
        /// </summary>
        public override string StandardizeColumnName(string column)
        {
            // escape '\'
            column = column.Replace(@"\", @"\\");
            // escape ']'
            column = column.Replace(@"]", @"\]");

            return "[" + column + "]";
        }

        /// <summary>
        /// Strips the schema prefix, so the table restriction in GetTableSchema gets the bare name:
        /// 'dbo.Users' gives 'Users'.
        /// </summary>
        public override string GetDatabaseTableName(string table)
        {
            if (table.Contains("."))
            {
                string[] tempString = table.Split('.');
                return tempString[1];
            }
            else
                return table;
        }

        private string BuildLIKECondition(string value, string columnName, Type type)
        {
            // Upper-casing the value to match UPPER(column) makes the non-date comparison
            // case-insensitive.
            value = value.ToUpper();
            string condition = string.Empty;
            if(type.Equals(typeof(DateTime)))
            {
                System.IFormatProvider format = System.Threading.Thread.CurrentThread.CurrentUICulture;
                // The date is parsed with DateTime.Parse, which throws a FormatException on
                // unreadable text, and rewritten as yyyyMMdd. That matches the text CONVERT style
                // 112 produces, so any time of day on that date matches.
                value = DateTime.Parse(value).ToString("yyyyMMdd", format);
                condition = string.Format("CONVERT(CHAR(8)," + columnName + ", 112) LIKE '{0}'", value);
            }
            else
                condition = "UPPER("+ columnName + ") LIKE '" + value + "%'";

            return condition;
        }

        /// <summary>
        /// Builds the exact-match condition by type. An int becomes an unquoted number, a DateTime
        /// becomes a same-day comparison, and anything else becomes UPPER(column) LIKE the
        /// upper-cased value without wildcards, so letter case is ignored.
        /// </summary>
        private string BuildEQUALCondition(string value, string columnName, Type type)
        {
            value = value.ToUpper();
            string condition = string.Empty;
            if(type.Equals(typeof(int)))
            {
                // Round-tripping through int with the invariant culture keeps only integer text: '
                // 42' becomes 42. Non-numeric text throws a FormatException, and values outside
                // the int range throw an OverflowException.
                value = int.Parse(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                condition = string.Format(columnName + "={0}", value);
            }
            else if(type.Equals(typeof(DateTime)))
            {
                System.IFormatProvider format = System.Threading.Thread.CurrentThread.CurrentUICulture;
                value = DateTime.Parse(value).ToString("yyyyMMdd", format);
                condition = string.Format("CONVERT(CHAR(8)," + columnName + ", 112)='{0}'", value);
            }
            else
                condition = string.Format("UPPER(" + columnName + ") LIKE '{0}'", value);

            return condition;
        }

        #endregion
    }

    /// <summary>
    /// Variant that brackets names exactly as given and compares values without case folding.
    /// </summary>
    internal sealed class TextQueryBuilder : GenericODBCQueryBuilder
    {
        #region public overrided methods

        /// <summary>
        /// Same shape as SqlQueryBuilder's prefix search, but the LIKE compares the column directly
        /// instead of through UPPER. Case sensitivity is therefore left to the data source.
        /// </summary>
        public override string BuildSelectTopMatchedQuery(string table, bool distinct, int topRows, 
            string[] columns, string matchedColumn, Type columnType, string likeValue, string[] orderByColumn, bool orderDesc)
        {
            string mSelectQuery = string.Empty;
            string mSelectColumns = string.Empty;
            string orderBy = string.Empty;
            table = StandardizeTableName(table);
            likeValue = NormalizeQueryStringValue(likeValue);
            if (columns == null || columns.Length == 0)
            {
                mSelectColumns = "*";
            }
            else
            {
                for (int i = 0; i < columns.Length; i++)
                {
                    mSelectColumns += StandardizeColumnName(columns[i]) + ",";
                }
                mSelectColumns = mSelectColumns.Trim(new char[] { ',' });
            }

            if (distinct)
                mSelectQuery = "SELECT DISTINCT TOP " + topRows.ToString() + " " + mSelectColumns + " FROM " + table;
            else
                mSelectQuery = "SELECT TOP " + topRows.ToString() + " " + mSelectColumns + " FROM " + table;

            if (!string.IsNullOrEmpty(likeValue))
            {
                // Example: likeValue 'ab' on 'Name' gives WHERE [Name] LIKE 'ab%'.
                mSelectQuery = mSelectQuery + " WHERE " + StandardizeColumnName(matchedColumn) + " LIKE '" + likeValue.ToString() + "%'";
            }
            if (orderByColumn != null
                && orderByColumn.Length > 0)
            {
                for (int i = 0; i < orderByColumn.Length; i++)
                {
                    orderBy += StandardizeColumnName(orderByColumn[i]) + (orderDesc ? " DESC," : " ASC,");
                }
                mSelectQuery = mSelectQuery + " ORDER BY " + orderBy.Trim(new char[] { ',' });
            }

            return mSelectQuery;
        }

        /// <summary>
        /// Uses this class's own private BuildEQUALCondition. The helpers are private and not
        /// virtual, so SqlQueryBuilder's versions never apply here.
        /// </summary>
        public override string BuildSelectExactMatchedQuery(string table, string[] columns, string matchedColumn, Type columnType, string matchedValue)
        {
            string mSelectQuery = string.Empty;
            string mSelectColumns = string.Empty;

            matchedValue = NormalizeQueryStringValue(matchedValue);
            string condition = string.Empty;
            condition = BuildEQUALCondition(matchedValue, StandardizeColumnName(matchedColumn), columnType);
            table = StandardizeTableName(table);
            if (columns == null || columns.Length == 0)
            {
                mSelectColumns = "*";
            }
            else
            {
                for (int i = 0; i < columns.Length; i++)
                {
                    mSelectColumns += StandardizeColumnName(columns[i]) + ",";
                }
                mSelectColumns = mSelectColumns.Trim(new char[] { ',' });
            }
            mSelectQuery = "SELECT TOP 1 " + mSelectColumns + " FROM " + table + " WHERE " + condition;

            return mSelectQuery;
        }

        private string BuildLIKECondition(string value, string columnName, Type type)
        {
            string condition = string.Empty;
            if (type.Equals(typeof(int)))
            {
                value = int.Parse(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                condition = "(";
                int blockCount = 21;
                // start: 10^1, increase 10^1
                string temp1 = "";
                string temp2 = "";
                for (int i = 1; i <= blockCount; i++)
                {
                    condition += "(" + columnName + ">=" + value + temp1 + " AND " + columnName + "<=" + value + temp2 + ")";
                    if (i < blockCount)
                        condition += " OR ";
                    temp1 += "0";
                    temp2 += "9";
                }
                condition += ")";
            }
            else if (type.Equals(typeof(DateTime)))
            {
                System.IFormatProvider format = System.Threading.Thread.CurrentThread.CurrentUICulture;
                condition = DateTime.Parse(value).ToString("yyyy-MM-dd", format);
                condition = string.Format("CHAR(" + columnName + ", ISO)='{0}'", condition);
            }
            else
                condition = columnName + " LIKE '" + value + "%'";
            return condition;
        }

        /// <summary>
        /// Unlike the SQL variant, values keep their case. Bool values are matched with LIKE
        /// against the text as given, and DateTime values are rewritten as yyyy-MM-dd and compared
        /// with FORMAT(column, 'YYYY-MM-DD').
        /// </summary>
        private string BuildEQUALCondition(string value, string columnName, Type type)
        {
            string condition = string.Empty;
            if (type.Equals(typeof(int)))
            {
                // Only integer text survives the invariant-culture round trip; anything else
                // throws before a condition is built.
                value = int.Parse(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                condition = string.Format(columnName + "={0}", value);
            }
            else if (type.Equals(typeof(bool)))
            {
                condition = string.Format(columnName + " LIKE '{0}'", value);
            }
            else if (type.Equals(typeof(DateTime)))
            {
                System.IFormatProvider format = System.Threading.Thread.CurrentThread.CurrentUICulture;
                value = DateTime.Parse(value).ToString("yyyy-MM-dd", format);
                condition = string.Format("FORMAT({0}, 'YYYY-MM-DD')='{1}'", columnName, value);
            }
            else
                condition = string.Format(columnName + "='{0}'", value);

            return condition;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Wraps the whole name, dots included, so 'dbo.Users' becomes '[dbo.Users]' as a single
        /// part.
        /// </summary>
        public override string StandardizeTableName(string table)
        {
            return "[" + table + "]";
        }

        /// <summary>
        /// Only brackets the name, without the backslash handling SqlQueryBuilder applies.
        /// </summary>
        public override string StandardizeColumnName(string column)
        {
            return "[" + column + "]";
        }
        #endregion
    }
}
