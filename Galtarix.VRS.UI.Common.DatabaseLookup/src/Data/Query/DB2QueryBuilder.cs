/*
 * Builds SQL for this builder, limiting rows with FETCH FIRST n ROWS ONLY instead of TOP. Prefix
 * searches and exact matches both compare in upper case and pick the comparison from the column's
 * .NET type. Table names can carry a schema prefix, which GetQualifiedTableName adds and
 * GetDatabaseTableName strips.
 */
using System;
using System.Data.Common;
using System.Data.Odbc;
using System.Globalization;
using System.Threading;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Odbc;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Data.Query
{
  sealed internal class DB2QueryBuilder : GenericODBCQueryBuilder
  {
    #region QueryBuilder methods
    //*Note like expression is case-sensitive

    public override string BuildSelectExactMatchedQuery(string table, string[] columns, string matchedColumn, Type columnType,
      string matchedValue)
    {
      // FETCH FIRST 1 ROWS ONLY goes after the WHERE clause, so at most one matching row comes
      // back.
      string columnList = string.Empty;

      matchedValue = NormalizeQueryStringValue(matchedValue);
      string whereClause = string.Empty;
      whereClause = BuildEQUALCondition(matchedValue , StandardizeColumnName(matchedColumn), columnType);

      table = StandardizeTableName(table);

      if (columns == null || columns.Length <= 0)
      {
        columnList = "*";
      }
      else
      {
        for (int i = 0; i < columns.Length; i++)
        {
          columnList += String.Format("{0},", StandardizeColumnName(columns[i]));
        }
        columnList = columnList.Trim(new char[] { ',' });
      }

      string statement = "SELECT " + columnList + " FROM " + table + " WHERE " + whereClause;
      statement += " FETCH FIRST 1 ROWS ONLY";

      return statement;
    }

    public override string BuildSelectTopMatchedQuery(string table, bool distinct, int topRows, string[] columns,
      string matchedColumn, Type columnType, string likeValue, string[] orderByColumn, bool orderDesc)
    {
      // The row limit is appended last, after any ORDER BY, so it applies to the sorted rows. The
      // WHERE clause comes from BuildLIKECondition and is left out when the normalized likeValue
      // is empty.
      string query = string.Empty;
      string columnList = string.Empty;
      string orderList = string.Empty;

      table = StandardizeTableName(table);
      likeValue = NormalizeQueryStringValue(likeValue);
      if (columns == null || columns.Length <= 0)
      {
        columnList = "*";
      }
      else
      {
        for (int i = 0; i < columns.Length; i++)
        {
          columnList += String.Format("{0},", StandardizeColumnName(columns[i]));
        }
        columnList = columnList.Trim(new char[] { ',' });
      }

      if (distinct)
      {
        query = "SELECT DISTINCT " + columnList + " FROM " + table;
      }
      else
      {
        query = "SELECT " + columnList + " FROM " + table;
      }

      if (!String.IsNullOrEmpty(likeValue))
      {
        query = query + " WHERE " + BuildLIKECondition(likeValue.ToString(), StandardizeColumnName(matchedColumn), columnType);
      }
      if (orderByColumn != null && orderByColumn.Length > 0)
      {
        for (int i = 0; i < orderByColumn.Length; i++)
        {
          orderList += String.Format("{0},", StandardizeColumnName(orderByColumn[i]) + (orderDesc ? " DESC" : " ASC"));
        }
        query = query + " ORDER BY " + orderList.Trim(new char[] { ',' });
      }

      query = query + " FETCH FIRST " + topRows.ToString() + " ROWS ONLY";

      return query;

    }

    /// <summary>
    /// Returns only the second dot-separated segment, so SALES.ORDERS gives ORDERS. Names without a
    /// dot go to the base implementation.
    /// </summary>
    public override String GetDatabaseTableName(String table)
    {
      if (table.Contains("."))
      {
        string [] words = table.Split('.');
        return words[1];
      }
      return base.GetDatabaseTableName(table);
    }

    /// <summary>
    /// Joins schema and name with a dot only when the schema is not empty: SALES and ORDERS give
    /// SALES.ORDERS, while an empty schema gives ORDERS.
    /// </summary>
    public override String GetQualifiedTableName(String tableSchem, String tableName)
    {
      String strQualifiedTableName = tableName;
      if (!String.IsNullOrEmpty(tableSchem))
      {
        strQualifiedTableName = tableSchem + "." + tableName;
      }
      return strQualifiedTableName;
    }

    #endregion

    #region helper functions

    /// <summary>
    /// For strings, the upper-cased value is paired with UPPER(column), which gives a
    /// case-insensitive prefix match.
    /// </summary>
    private String BuildLIKECondition(string value, string columnName, Type type)
    {
      //Like expression is case-sensitive, so compare in uppercase
      value = value.ToUpper();

      string condition = string.Empty;

      // Matches integers whose decimal text starts with the value by ORing 21 ranges, one for each
      // count of extra digits from 0 to 20. Value 12 gives the ranges 12 to 12, 120 to 129, 1200
      // to 1299, and so on.
      if (type.Equals(typeof(System.Int32)))
      {
        value = ToIntegerLiteral(value);
        condition = "(";
        int condLength = 21;
        string maxLessThan = "";
        string maxGreaterThan = "";
        for (int i = 1; i <= condLength; i++)
        {
          condition += "(" + columnName + ">=" + value + maxLessThan + " AND " + columnName + "<=" + value + maxGreaterThan + ")";
          if (i < condLength)
          {
            condition += " OR ";
          }
          maxLessThan += "0";
          maxGreaterThan += "9";
        }
        condition += ")";
      }
      else if (type.Equals(typeof(System.DateTime)))
      {
        // Dates match exactly, not by prefix: CHAR(column, ISO) renders the column as yyyy-MM-dd
        // text, which is compared with the parsed value.
        IFormatProvider format = Thread.CurrentThread.CurrentUICulture;
        value = DateTime.Parse(value).ToString("yyyy-MM-dd", format);
        condition = string.Format("CHAR(" + columnName + ", ISO)='{0}'", value);
      }
      else
      {
        condition = "UPPER(" + columnName + ") LIKE '" + value + "%'";
      }
      return condition;
    }

    /// <summary>
    /// Uses the same type rules as BuildLIKECondition but with equality. Int32 becomes a numeric
    /// literal, DateTime goes through CHAR(column, ISO), and every other type, Boolean included,
    /// becomes UPPER(column)='VALUE'.
    /// </summary>
    private String BuildEQUALCondition(string value, string columnName, Type type)
    {
      value = value.ToUpper();
      string condition = string.Empty;

      if (type.Equals(typeof(System.Int32)))
      {
        value = ToIntegerLiteral(value);
        condition = string.Format(columnName + "={0}", value);
      }
      else if (type.Equals(typeof(System.DateTime)))
      {
        IFormatProvider format = Thread.CurrentThread.CurrentUICulture;
        value = DateTime.Parse(value).ToString("yyyy-MM-dd", format);
        condition = string.Format("CHAR(" + columnName + ", ISO)='{0}'", value);
      }
      else
      {
        condition = string.Format("UPPER(" + columnName + ")='{0}'", value);
      }
      return condition;
    }

    /// <summary>
    /// Throws for text that is not an Int32, so only a parsed integer reaches the SQL.
    /// </summary>
    private static string ToIntegerLiteral(string value)
    {
      return Int32.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
    }

    #endregion
  }
}
