/*
 * Builds SQL text with square-bracket quoting and a TOP n row limit, both for prefix searches and
 * for exact single-row matches. Every table and column name is wrapped by the two Standardize
 * overrides. Search values pass through NormalizeQueryStringValue before they are placed into the
 * statement. Exact matches compare in upper case and choose the comparison from the column's .NET
 * type.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Globalization;
using System.Threading;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Odbc;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Data.Query
{
  sealed internal class AccessQueryBuilder : GenericODBCQueryBuilder
  {

    #region QueryBuilder methods

    //Sample usage
    //SELECT TOP 20 guid,cal_no,cer_no FROM cert WHERE UCase(cer_no) LIKE 'CT%' ORDER BY cal_no
    //SELECT TOP 20 * FROM cert WHERE FORMAT([cer_dat], 'YYYY-MM-DD')='2006-03-21'
    public override string BuildSelectTopMatchedQuery(string table, bool distinct, int topRows, string[] columns, string matchedColumn, Type columnType, string likeValue, string[] orderByColumn, bool orderDesc)
    {
      // The column list is * when no columns are given; otherwise it is the bracketed names with
      // the trailing comma trimmed. The WHERE clause is a plain LIKE prefix whatever columnType
      // is, and it is left out when the normalized likeValue is empty. orderDesc applies to every
      // ORDER BY column. Columns {a,b}, topRows 5, matchedColumn c, likeValue X and order {a} on
      // table t give SELECT TOP 5 [a],[b] FROM [t] WHERE [c] LIKE 'X%' ORDER BY [a] ASC.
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

      if(distinct)
      {
        query = "SELECT DISTINCT TOP " + topRows.ToString() + " " + columnList + " FROM " + table;
      }
      else
      {
        query = "SELECT TOP " + topRows.ToString() + " " + columnList + " FROM " + table;
      }

      if (!String.IsNullOrEmpty(likeValue))
      {
        query = query + " WHERE " + StandardizeColumnName(matchedColumn) + " LIKE '" + likeValue.ToString() + "%'";
      }
      if (orderByColumn != null && orderByColumn.Length > 0)
      {
        for (int i = 0; i < orderByColumn.Length; i++)
        {
          orderList += String.Format("{0},", StandardizeColumnName(orderByColumn[i]) + (orderDesc ? " DESC" : " ASC"));
        }
        query = query + " ORDER BY " + orderList.Trim(new char[] { ',' });
      }

      return query;
    }

    public override string BuildSelectExactMatchedQuery(string table, string[] columns, string matchedColumn, Type columnType, string matchedValue)
    {
      // Returns at most one row, through TOP 1, whose matched column equals the value under
      // BuildEQUALCondition's type rules.
      string columnList = string.Empty;

      matchedValue = NormalizeQueryStringValue(matchedValue);
      string whereClause = string.Empty; 
      whereClause = BuildEQUALCondition(matchedValue, StandardizeColumnName(matchedColumn), columnType);
      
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

      return "SELECT TOP 1 " + columnList + " FROM " + table + " WHERE " + whereClause;
    }

    private String BuildLIKECondition(string value, string columnName, Type type)
    {
      //For access, Like Expression is case-insensitive
      value = value.ToUpper();

      string condition = string.Empty;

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
        IFormatProvider format = Thread.CurrentThread.CurrentUICulture;
        value = DateTime.Parse(value).ToString("yyyy-MM-dd", format);
        condition = string.Format("CHAR(" + columnName + ", ISO)='{0}'", value);
      }
      else
      {
        condition = "UCase(" + columnName + ") LIKE '" + value + "%'";
      }
      return condition;
    }

    /// <summary>
    /// The value is upper-cased first so that text compares against UCase of the column. Int32
    /// columns get a numeric literal. Boolean columns get a LIKE on the upper-cased text, such as
    /// TRUE. DateTime columns compare FORMAT output with the parsed date written as yyyy-MM-dd. All
    /// other types become UCase(column)='VALUE'.
    /// </summary>
    private String BuildEQUALCondition(string value, string columnName, Type type)
    {
      //change to uppercase for a case-insensitive comparison
      value = value.ToUpper();

      string condition = string.Empty;

      if(type.Equals(typeof(System.Int32)))
      {
        value = ToIntegerLiteral(value);
        condition = string.Format(columnName + "={0}", value);
      }
      else if(type.Equals(typeof(System.Boolean)))
      {
        condition = string.Format(columnName + " LIKE '{0}'", value);
      }
      else if (type.Equals(typeof(System.DateTime)))
      {
        // Parse without a provider reads the value in the thread's current culture, and only the
        // date part is kept in the output, so any time of day is ignored.
        IFormatProvider format = Thread.CurrentThread.CurrentUICulture;
        value = DateTime.Parse(value).ToString("yyyy-MM-dd", format);
        condition = string.Format("FORMAT({0}, 'YYYY-MM-DD')='{1}'", columnName, value);
      }
      else
      {
        condition = string.Format("UCase(" + columnName + ")='{0}'", value);
      }
      return condition;
    }

    /// <summary>
    /// Parses with the invariant culture and writes the number back, so "+007" becomes "7". Text
    /// that is not an Int32, including values outside its range, throws instead of reaching the
    /// SQL.
    /// </summary>
    private static string ToIntegerLiteral(string value)
    {
      return Int32.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Brackets let names with spaces work: Order Items becomes [Order Items].
    /// </summary>
    public override string StandardizeTableName(string table)
    {
      return ("[" + table + "]");
    }

    public override string StandardizeColumnName(string column)
    {
      return ("[" + column + "]");
    }

    #endregion
  }
}
