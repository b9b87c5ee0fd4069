/*
 * Adapts the generic ODBC builder by quoting only names that contain spaces and by reading column
 * metadata from a live query. GetTableSchema runs SELECT * on the table, adds the columns of
 * supported types to table.Fields and returns the reader's schema table. GetColumnDataType clears
 * the fields, calls GetTableSchema again, and maps one column's .NET type to an
 * OdbcConst.InfoColumnDataTypes value.
 */
using System;
using System.Data;
using System.Data.Common;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Odbc;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Data.Query
{
  sealed internal class FileMakerQueryBuilder : GenericODBCQueryBuilder
  {
    #region public interface

    /// <summary>
    /// Names containing a space are wrapped in double quotes, so Order Items becomes "Order Items".
    /// Other names, including null or empty ones, are returned unchanged.
    /// </summary>
    public override string StandardizeTableName(string table)
    {
      if (!String.IsNullOrEmpty(table) && table.Contains(" "))
      {
        return "\"" + table + "\"";
      }
      return table;
    }

    public override string StandardizeColumnName(string column)
    {
      if (!String.IsNullOrEmpty(column) && column.Contains(" "))
      {
        return "\"" + column + "\"";
      }
      return column;
    }

    public override DataTable GetTableSchema(DbConnection dbConn, ref TableObject table)
    {
      DbCommand selectCommand = null;
      DbDataReader reader = null;
      DataTable schemaTable = null;
      try
      {
        // The schema comes from the reader's GetSchemaTable, which has one row per result column.
        // Its ColumnName and DataType columns are found ignoring case.
        selectCommand = dbConn.CreateCommand();
        selectCommand.CommandText = "SELECT * FROM " + StandardizeTableName(table.Name);
        reader = selectCommand.ExecuteReader();
        schemaTable = reader.GetSchemaTable();
        foreach (DataRow row in schemaTable.Rows)
        {
          string columnName = string.Empty;
          Object typeObject = null;
          foreach (DataColumn col in schemaTable.Columns)
          {
            if (String.Compare(col.ColumnName, "ColumnName", StringComparison.OrdinalIgnoreCase) == 0)
            {
              columnName = row[col].ToString();
            }
            else if (String.Compare(col.ColumnName, "DataType", StringComparison.OrdinalIgnoreCase) == 0)
            {
              typeObject = row[col];
            }
          }
          //Only consider string, date/time and numeric types
          if (!String.IsNullOrEmpty(columnName) && typeObject != null && (((Type)typeObject) == typeof(System.String)
            || ((Type)typeObject) == typeof(System.DateTime) || ((Type)typeObject) == typeof(System.TimeSpan)
            || ((Type)typeObject) == typeof(System.Double) || ((Type)typeObject) == typeof(System.Single)
            || ((Type)typeObject) == typeof(System.Int16) || ((Type)typeObject) == typeof(System.Int32)))
          {
            //Add field name
            table.Fields.Add(columnName);
          }
        }
        // Fields is appended to, never cleared, so callers clear it first, as GenerateTableSchema
        // and GetColumnDataType do. The caller owns the returned table.
        return schemaTable;
      }
      finally
      {
        // Closes the reader before disposing the command, on success or failure.
        if (reader != null)
        {
          using (reader)
          {
            reader.Close();
          }
          reader = null;
        }
        if (selectCommand != null)
        {
          using (selectCommand)
          {
          }
          selectCommand = null;
        }
      }
    }

    /// <summary>
    /// Returns 0 when no schema row's name matches colName ignoring case, and stops at the first
    /// match. String maps to StringData, DateTime or TimeSpan to DateTimeData, Double or Single to
    /// FloatData, and Int16 or Int32 to IntegerData. Any other type, such as Decimal, maps to
    /// StringData, even though GetTableSchema leaves such columns out of Fields. As a side effect,
    /// table.Fields is rebuilt.
    /// </summary>
    public override int GetColumnDataType(DbConnection dbConn, ref TableObject table, string colName)
    {
      int dataType = 0;
      DataTable schemaTable = null;
      try
      {
        table.Fields.Clear();
        schemaTable = this.GetTableSchema(dbConn, ref table);
        if (schemaTable != null)
        {
          foreach (DataRow row in schemaTable.Rows)
          {
            string columnName = string.Empty;
            Object typeObject = null;
            foreach (DataColumn col in schemaTable.Columns)
            {
              if (String.Compare(col.ColumnName, "ColumnName", StringComparison.OrdinalIgnoreCase) == 0)
              {
                columnName = row[col].ToString();
              }
              else if (String.Compare(col.ColumnName, "DataType", StringComparison.OrdinalIgnoreCase) == 0)
              {
                typeObject = row[col];
              }
            }
            if (!String.IsNullOrEmpty(columnName) && String.Compare(colName, columnName, StringComparison.OrdinalIgnoreCase) == 0 && typeObject != null)
            {
              if (((Type)typeObject) == typeof(System.String))
              {
                dataType = (int)OdbcConst.InfoColumnDataTypes.StringData;
              }
              else if (((Type)typeObject) == typeof(System.DateTime) || ((Type)typeObject) == typeof(System.TimeSpan))
              {
                dataType = (int)OdbcConst.InfoColumnDataTypes.DateTimeData;
              }
              else if (((Type)typeObject) == typeof(System.Double) || ((Type)typeObject) == typeof(System.Single))
              {
                dataType = (int)OdbcConst.InfoColumnDataTypes.FloatData;
              }
              else if (((Type)typeObject) == typeof(System.Int16) || ((Type)typeObject) == typeof(System.Int32))
              {
                dataType = (int)OdbcConst.InfoColumnDataTypes.IntegerData;
              }
              else
              {
                dataType = (int)OdbcConst.InfoColumnDataTypes.StringData;
              }
              break;
            }
          }
        }
        return dataType;
      }
      finally
      {
        // Disposes the schema table that GetTableSchema returned once the lookup is done.
        if (schemaTable != null)
        {
          using (schemaTable) {}
        }
        schemaTable = null;
      }
    }

    #endregion
  }
}
