/*
 * Runs text queries over ODBC and loads the results into the data source's tables. Only the three
 * ExecuteDataSet overloads call OdbcHelper. Every other method gets SQL from the QueryBuilder that
 * DataHelper picks for the data source, runs it through ExecuteDataSet with Connection.ToString(),
 * and hands the resulting DataTable to a TableObject. Each fill filters out rows whose key column
 * is null and strips binary fields, and the two column fills also drop duplicate rows.
 * ExecuteDistinct first asks the database for DISTINCT and, if the driver rejects it, removes
 * duplicates in memory instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using Galtarix.Eclipse.CommonException;
using Galtarix.VRS.UI.Common.DatabaseLookup.Data.Query;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Odbc;
using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Data
{
  /// <summary>
  /// Odbc data provider class
  /// </summary>
  public class OdbcDataProvider : DataProvider
  {
    #region construcotr

    /// <summary>
    /// Returns a new provider on every call rather than a shared one; the class keeps no fields, so
    /// nothing is shared between callers.
    /// </summary>
    public static DataProvider Instance()
    {
      return new OdbcDataProvider();
    }

    #endregion

    #region Overwrite methods
    /// <summary>
    /// The OdbcConnection is built from the connection object's string and disposed when the fill
    /// ends, even if the fill throws. The DataSet is returned undisposed, so the caller owns it.
    /// Callers read the result back with the same name they passed in tableNames.
    /// </summary>
    public override DataSet ExecuteDataSet(ConnectionObject connection, string commandText, string[] tableNames)
    {
      DataSet ds = new DataSet();

      using(OdbcConnection odbcConnection = new OdbcConnection(connection.ConnectionString))
      {
        OdbcHelper.FillDataset(odbcConnection, CommandType.Text, commandText, ds, tableNames);
      }

      return ds;
    }

    /// <summary>
    /// Passes only the connection string, so the helper opens and closes the connection itself; all
    /// fill methods here go through this overload.
    /// </summary>
    public override DataSet ExecuteDataSet(string connectionString, string commandText, string[] tableNames)
    {
      DataSet ds = new DataSet();

      OdbcHelper.FillDataset(connectionString, CommandType.Text, commandText, ds, tableNames);

      return ds;
    }

    /// <summary>
    /// Same as the string overload, but the extra parameters are forwarded with the command text to
    /// the helper.
    /// </summary>
    public override DataSet ExecuteDataSet(string connectionString, string commandText, string[] tableNames, params object[] parameters)
    {
      DataSet ds = new DataSet();

      OdbcHelper.FillDataset(connectionString, CommandType.Text, commandText, ds, tableNames, parameters);

      return ds;
    }

    /// <summary>
    /// Loads every row whose index field is not null into the named table, then rebuilds its
    /// duplicate storage. A missing table, or no query builder for the data source, ends the call
    /// silently and leaves the table unchanged.
    /// </summary>
    public override void FillDataSource(DataSourceObject dataSource, string tableName)
    {
      string command = "";
      DataSet dataSet = null;

      TableObject table = dataSource.GetTable(tableName);
      if(table == null)
      {
        return;
      }
      QueryBuilder queryBuilder = DataHelper.CreateQueryBuilder(dataSource);
      if(queryBuilder == null)
      {
        return;
      }

      string whereCondition = queryBuilder.AddWhereCondition("{0} IS NOT NULL", new string[] { table.IndexField });

      command = queryBuilder.BuildSelectQuery(tableName, false, null, whereCondition, null, new string[] { table.IndexField }, false);

      dataSet = ExecuteDataSet(dataSource.Connection.ToString(), command, new string[] { tableName });
      if(dataSet != null)
      {
        using(dataSet)
        {
          // The flag is read before it is switched off below, so GenerateDuplicationStorage still
          // receives the table's original setting.
          bool rse = table.RequireSearchEngine;

          //check for table name
          dataSource.ValidateTableName(tableName);

          //refresh table working fields
          table.ValidateFieldNames(table.WorkingFields, dataSet.Tables[tableName].Columns);

          //Avoid check in Table Object DataProperty method
          table.RequireSearchEngine = false;
          table.Data = dataSet.Tables[tableName];
          table.RemoveBinaryFields();
          dataSource.GenerateDuplicationStorage(table, rse);
        }
      }
    }

    /// <summary>
    /// Selects distinctColumn followed by any additionColumns, for example code,name, keeping only
    /// rows where distinctColumn is not null. Duplicates are removed on a clone, and the stored
    /// table gets the data only through SetData at the end. When DataHelper reports the result
    /// empty, SetData is never called. The table must already be in dataSource.Tables, because it
    /// is indexed directly.
    /// </summary>
    public override void FillDataSource(DataSourceObject dataSource, string tableName, bool limitedItem, int maximumAllowed, string distinctColumn, params string[] additionColumns)
    {
      string command = "";
      int itemCount = 0;
      DataSet dataSet = null;
      QueryBuilder queryBuilder = DataHelper.CreateQueryBuilder(dataSource);
      if(queryBuilder == null)
      {
        return;
      }

      string whereCondition = queryBuilder.AddWhereCondition("{0} IS NOT NULL", new string[] { distinctColumn });

      if (additionColumns != null && additionColumns.Length > 0)
      {
        string[] targetFields = new string[additionColumns.Length + 1];
        targetFields[0] = distinctColumn;
        additionColumns.CopyTo(targetFields, 1);

        command = queryBuilder.BuildSelectQuery(tableName, false, targetFields, whereCondition, null, null, false);
      }
      else
      {
        command = queryBuilder.BuildSelectQuery(tableName, false, new string[] { distinctColumn }, whereCondition, null, null, false);
      }

      dataSet = null;
      dataSet = ExecuteDataSet(dataSource.Connection.ToString(), command, new string[] { tableName });
      if(!DataHelper.DataSourceIsEmpty(dataSet))
      {
        using(dataSet)
        {
          TableObject targetTable = dataSource.Tables[tableName].Clone();

          //Avoid check in Table Object DataProperty method
          targetTable.RequireSearchEngine = false;
          targetTable.Data = dataSet.Tables[tableName];
          targetTable.RemoveBinaryFields();
          targetTable.RemoveDuplicationWithoutReturningRemovedEntries();

          // The limit counts rows after duplicates are removed. With maximumAllowed 100, 100 rows
          // pass, while 101 rows throw a DatabaseError carrying the count 101, and the stored
          // table is left as it was.
          if (limitedItem)
          {
            itemCount = targetTable.Rows.Count;
            if (itemCount > maximumAllowed)
            {
              throw ExceptionFactory.CreateException(IndexingExceptionEnum.DatabaseError, new Dictionary<IndexingExceptionParamEnum, object>
              { 
                { IndexingExceptionParamEnum.Count , itemCount }
              });
            }
          }

          dataSource.Tables[tableName].SetData(targetTable.Data);
        }
      }
    }

    /// <summary>
    /// Works like the limited overload without the row limit. It also passes distinctColumn to
    /// BuildSelectQuery in the same argument position where the index-field fill passes the index
    /// field.
    /// </summary>
    public override void FillDataSource(DataSourceObject dataSource, string tableName, string distinctColumn, params string[] additionColumns)
    {
      string command = "";
      DataSet dataSet = null;
      QueryBuilder queryBuilder = DataHelper.CreateQueryBuilder(dataSource);
      if(queryBuilder == null)
      {
        return;
      }

      string whereCondition = queryBuilder.AddWhereCondition("{0} IS NOT NULL", new string[] { distinctColumn });

      if (additionColumns != null && additionColumns.Length > 0)
      {
        string[] targetFields = new string[additionColumns.Length + 1];
        targetFields[0] = distinctColumn;
        additionColumns.CopyTo(targetFields, 1);

        command = queryBuilder.BuildSelectQuery(tableName, false, targetFields, whereCondition, null, new String[] { distinctColumn }, false);
      }
      else
      {
        command = queryBuilder.BuildSelectQuery(tableName, false, new string[] { distinctColumn }, whereCondition, null, new String[] { distinctColumn }, false);
      }

      dataSet = ExecuteDataSet(dataSource.Connection.ToString(), command, new string[] { tableName });
      if(!DataHelper.DataSourceIsEmpty(dataSet))
      {
        using(dataSet)
        {
          TableObject targetTable = dataSource.Tables[tableName].Clone();

          //Avoid check in Table Object DataProperty method
          targetTable.RequireSearchEngine = false;
          targetTable.Data = dataSet.Tables[tableName];
          targetTable.RemoveBinaryFields();
          targetTable.RemoveDuplicationWithoutReturningRemovedEntries();

          dataSource.Tables[tableName].SetData(targetTable.Data);
        }
      }
    }

    /// <summary>
    /// Returns the non-null values of one column without duplicates, with their number in
    /// itemCount. itemCount is set to 0 first, so it stays 0 when the method returns null for a
    /// missing table or a missing query builder.
    /// </summary>
    public override DataSet ExecuteDistinct(DataSourceObject dataSource, string tableName, string columnName, out int itemCount)
    {
      TableObject table = dataSource.GetTable(tableName);
      itemCount = 0;
      if(table == null)
      {
        return null;
      }
      QueryBuilder queryBuilder = DataHelper.CreateQueryBuilder(dataSource);
      if(queryBuilder == null)
      {
        return null;
      }
      DataSet dataSet = null;
      string whereCondition = queryBuilder.AddWhereCondition("{0} IS NOT NULL", new string[] { columnName });
      string command = String.Empty;
      try
      {
        // First tries DISTINCT on the database. Any OdbcException raised while building or running
        // that query falls through to the in-memory path below.
        command = queryBuilder.BuildSelectQuery(tableName, true, new string[] { columnName }, whereCondition, null, null, false);
        dataSet = ExecuteDataSet(dataSource.Connection.ToString(), command, new string[] { tableName });
        itemCount = dataSet.Tables[tableName].Rows.Count;
        return dataSet;
      }
      catch (OdbcException)
      {
        // In some cases we cannot use distinct on the DataBase (e.g. when using Text ODBC driver on a .txt file).

        command = queryBuilder.BuildSelectQuery(tableName, false, new string[] { columnName }, whereCondition, null, null, false);
        dataSet = ExecuteDataSet(dataSource.Connection.ToString(), command, new string[] { tableName });

        // Keeps the first occurrence of each value, comparing in lower case. The index moves
        // forward when a row is read and steps back when that row is removed, so the row that
        // slides into its place is checked next. Values A, a, B keep A and B and give itemCount 2.
        // An exception from this second query is not caught.
        List<String> distinct = new List<String>();
        int i = 0;
        while ( i < dataSet.Tables[tableName].Rows.Count)
        {
          // ODBC driver for Text files can return lower/UPPER case for a column name
          string column = dataSet.Tables[tableName].Rows[i++][columnName].ToString().ToLower(); 

          if (distinct.Contains(column))
          {
            // remove the duplicate
            dataSet.Tables[tableName].Rows.RemoveAt(--i);
          }
          else
          {
            distinct.Add(column);
          }
        }
        itemCount = dataSet.Tables[tableName].Rows.Count;
        return dataSet;
      }
    }

    #endregion
  }
}
