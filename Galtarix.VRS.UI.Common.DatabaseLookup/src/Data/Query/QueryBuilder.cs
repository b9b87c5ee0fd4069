/*
 * Composes SQL SELECT text from a table name, column lists and optional conditions, with virtual
 * hooks that a subclass overrides to quote or map names for its database. Every builder passes the
 * table through StandardizeTableName and each column through StandardizeColumnName, then joins the
 * columns with commas and trims the trailing one. Text values go through NormalizeQueryStringValue
 * before being embedded in quotes. The base hooks return their input unchanged, and the schema
 * lookups return null or zero. The methods keep no state, so they can be called in any order.
 */
using System;
using System.Data.Common;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using System.Data;
using System.Globalization;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Data.Query
{
	public abstract class QueryBuilder
	{
		#region public methods

		/// <summary>
		/// Clauses are appended in SQL order: WHERE, GROUP BY, ORDER BY. For example, ("T", false,
		/// {"A","B"}, "A&gt;1", null, {"B"}, true) gives "SELECT A,B FROM T WHERE A&gt;1 ORDER BY B
		/// DESC". The whereCondition is inserted as given, with no name standardizing or quote
		/// doubling.
		/// </summary>
		public virtual string BuildSelectQuery(string table, bool distinct, string[] columns, string whereCondition, string[] groupByColumns, string[] orderByColumn, bool orderDesc)
		{
			string mSelectQuery = string.Empty;
			string mSelectColumns = string.Empty;
			string mGroupBy = string.Empty;
			string orderBy = string.Empty;
			table = StandardizeTableName(table);
			// A null or empty column list selects every column with "*".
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
				// Removes the comma left after the last column, so {"A","B"} becomes "A,B".
				mSelectColumns = mSelectColumns.Trim(new char[] { ',' });
			}
			if (distinct)
	            mSelectQuery = "SELECT DISTINCT " + mSelectColumns + " FROM " + table;
			else
				mSelectQuery = "SELECT " + mSelectColumns + " FROM " + table;
			if (!string.IsNullOrEmpty(whereCondition))
			{
				mSelectQuery = mSelectQuery + " WHERE " + whereCondition;
			}
			if(groupByColumns != null && groupByColumns.Length > 0)
			{		
				for (int i = 0; i < groupByColumns.Length; i++)
                {
					mGroupBy += StandardizeColumnName(groupByColumns[i]) + ",";
                }		
				mSelectQuery = mSelectQuery + " GROUP BY " + mGroupBy.Trim(new char[] { ',' });
			}
			if (orderByColumn != null 
				&& orderByColumn.Length > 0)
			{			
				for (int i = 0; i < orderByColumn.Length; i++)
                {
					// The single orderDesc flag applies one direction to every ORDER BY column.
					orderBy += StandardizeColumnName(orderByColumn[i]) + (orderDesc ? " DESC," : " ASC,");
                }		
				mSelectQuery = mSelectQuery + " ORDER BY " + orderBy.Trim(new char[] { ',' });
			}
			return mSelectQuery;
		}		
		
		public virtual string NormalizeQueryStringValue(string value)
		{
			// Doubles each single quote so the value stays inside one SQL string literal, turning
			// O'Neil into O''Neil.
			return value.Replace("'", "''");
		}

        public virtual string BuildSelectExactMatchedQuery(string table, string[] columns, string matchedColumn, Type columnType, string matchedValue)
        {
            string mSelectQuery = string.Empty;
            string mSelectColumns = string.Empty;
            // With "{0}" as the placeholder, this returns just the standardized matchedColumn
            // name.
            string condition = AddWhereCondition("{0}", new string[] { matchedColumn });
            matchedValue = NormalizeQueryStringValue(matchedValue);
            // An int column compares against the parsed number without quotes, so "42" gives
            // Id=42. A non-numeric value makes int.Parse throw. Any other type is quoted, as in
            // Name='O''Neil'.
            if (columnType.Equals(typeof(int)))
                condition = string.Format(condition + "={0}", int.Parse(matchedValue, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            else
                condition = string.Format(condition + "='{0}'", matchedValue);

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
            mSelectQuery = "SELECT " + mSelectColumns + " FROM " + table + " WHERE " + condition;

            return mSelectQuery;
        }

        public virtual string BuildSelectTopMatchedQuery(string table, bool distinct, int topRows,
            string[] columns, string matchedColumn, Type columnType, string likeValue, string[] orderByColumn, bool orderDesc)
        {
            string mSelectQuery = string.Empty;
            string mSelectColumns = string.Empty;
            string orderBy = string.Empty;
            table = StandardizeTableName(table);
            // Quotes are doubled before the empty check. An empty value leaves out the WHERE
            // clause and returns the first topRows rows unfiltered.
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
                // Adds a trailing % so the match is a prefix search: "ab" becomes LIKE 'ab%'.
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

        public virtual string BuildSelectCountQuery(string table, string column)
        {
            string mSelectQuery = string.Empty;
            string mSelectColumns = string.Empty;

            table = StandardizeTableName(table);
            // A null or empty column gives COUNT(*), which counts every row.
            if (string.IsNullOrEmpty(column))
            {
                mSelectColumns = "*";
            }
            else
            {
                mSelectColumns = StandardizeColumnName(column);
            }

            mSelectQuery = "SELECT COUNT(" + mSelectColumns + ") FROM " + table;

            return mSelectQuery;
        }

        /// <summary>
        /// Fills the placeholders with the standardized names, so "{0} &gt; {1}" with ("A","B")
        /// becomes "A &gt; B". The names are written back into the arguments array, so the caller's
        /// array changes too.
        /// </summary>
        public virtual string AddWhereCondition(string conditionPlaceHold, params string[] arguments)
        {
            // An empty placeholder returns an empty string, and BuildSelectQuery then adds no
            // WHERE clause.
            if (string.IsNullOrEmpty(conditionPlaceHold))
            {
                return string.Empty;
            }
            for (int i = 0; i < arguments.Length; i++)
            {
                arguments[i] = StandardizeColumnName(arguments[i]);
            }

            return string.Format(conditionPlaceHold, arguments);
        }   

        /// <summary>
        /// This is a hook for subclasses, for example to quote or qualify names. The base version
        /// returns the name as given.
        /// </summary>
        public virtual string StandardizeTableName(string table)
        {
            return table;
        }

        public virtual string StandardizeColumnName(string column)
        {
            return column;
        }

        public virtual string GetFriendlyTableName(string databaseTable)
        {
            return databaseTable;
        }
		
		public virtual string GetDatabaseTableName(string databaseTable)
        {
            return databaseTable;
        }

        public virtual string GetQualifiedTableName(string tableSchem, string tableName)
        {
            return tableName;
        }

        /// <summary>
        /// The base version returns null and leaves table as it is. Overrides can use the ref
        /// parameter to update the caller's TableObject.
        /// </summary>
        public virtual DataTable GetTableSchema(DbConnection dbConn, ref TableObject table)
        {
            return null;
        }

        /// <summary>
        /// The base version returns 0 for any column.
        /// </summary>
        public virtual int GetColumnDataType(DbConnection dbConn, ref TableObject table, string colName)
        {
            return 0;
        }
        #endregion
    }
}
