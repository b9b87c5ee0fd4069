/*
 * Fills a data source with table entries read from the ODBC "Tables" and "Views" schema
 * collections. It also builds smaller or fuller copies of a data source around its active table.
 * Every schema read opens the data source's connection with Connect and closes it with Disconnect
 * in a finally block, so the connection is closed on every exit. Raw catalog names are turned into
 * friendly names by the data source's QueryBuilder. ExpandDataSource relies on GenerateTables to
 * repopulate a fresh data source, while CompactDataSource keeps only a copy of the active table.
 */
using System;
using System.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Data.Query;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Odbc;
using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Data
{
  public class OdbcDataSourceProvider : DataSourceProvider
  {
    #region Overwrite methods
    /// <summary>
    /// Looks up the DSN named by the connection's dsn property through DsnProvider. For the Excel
    /// driver type it switches the local flags to drop user tables and add views. Without a dsn
    /// property the defaults stay.
    /// </summary>
    public override void GenerateTables(DataSourceObject dataSource)
    {
      bool includeViews = false;
      bool includeUserTables = true;
      bool includeSystemTables = true;

      //Exception: for Excel DSN, we need to add type TABLE beside NAME but SELECT * FROM vsheet1 dosen't work
      //*Note vsheet1$ works, but since connected sheets can have any name, instead we retrieve the schema
      if(!string.IsNullOrEmpty(dataSource.Connection.GetProperty("dsn")))
      {
        using(DsnProvider dsnProvider = DsnProvider.Instance())
        {
          Dsn dsnInfo = dsnProvider.GetByName(dataSource.Connection.GetProperty("dsn"));

          if(dsnInfo.DsnDriverType == DsnDriverType.MSExcel)
          {
            includeUserTables = false;
            includeViews = true;
          }
        }
      }

      GenerateTables(dataSource, includeSystemTables, includeUserTables, includeViews);
    }

    /// <summary>
    /// Rebuilds the table list from the "Tables" collection and, when includeViews is set, appends
    /// every row of the "Views" collection. Each name is made friendly and then qualified with its
    /// schema, and its catalog, schema and type are stored on the new TableObject. The list is
    /// cleared before connecting, so a failed connect or a missing query builder leaves it empty.
    /// </summary>
    public void GenerateTables(DataSourceObject dataSource, bool includeUserTables, bool includeViews, bool includeSystemTables)
    {
      DataTable tables;

      string strFilterExpression = String.Empty;
      try
      {
        dataSource.Tables.Clear();
        dataSource.Connect();
        QueryBuilder queryBuilder = DataHelper.CreateQueryBuilder(dataSource);
        if(queryBuilder == null)
        {
          return;
        }

        tables = dataSource.Connection.GetSchema("Tables");

        if (tables != null)
        {
          using(tables)
          {
            // The DataTable.Select filter is joined with AND, and an empty filter selects every
            // row. With both flags false it reads TABLE_TYPE NOT LIKE 'SYSTEM TABLE' AND
            // TABLE_TYPE NOT LIKE 'TABLE'. Without wildcards this excludes only those exact types,
            // so other types such as VIEW still pass.
            if(!includeSystemTables)
            {
              if(String.IsNullOrEmpty(strFilterExpression))
              {
                strFilterExpression = "TABLE_TYPE NOT LIKE 'SYSTEM TABLE'";
              }
              else
              {
                strFilterExpression += " AND TABLE_TYPE NOT LIKE 'SYSTEM TABLE'";
              }
            }
            if (!includeUserTables)
            {
              if (String.IsNullOrEmpty(strFilterExpression))
              {
                strFilterExpression = "TABLE_TYPE NOT LIKE 'TABLE'";
              }
              else
              {
                strFilterExpression += " AND TABLE_TYPE NOT LIKE 'TABLE'";
              }
            }

            foreach(DataRow row in tables.Select(strFilterExpression))
            {
              string tableSchem = GetTableSchema(row);
              string tableCategory = GetTableCategory(row);
              string tableType = row["TABLE_TYPE"].ToString();
              string tableName = queryBuilder.GetFriendlyTableName(row["TABLE_NAME"].ToString());
              
              tableName = queryBuilder.GetQualifiedTableName(tableSchem, tableName);

              TableObject newTable = new TableObject(tableName, tableCategory, tableSchem, tableType);
              dataSource.AddTable(newTable);
            }
          }
        }

        #region Get Views

        if (includeViews)
        {
          tables = dataSource.Connection.GetSchema("Views");

          if (tables != null)
          {
            using (tables)
            {
              foreach (DataRow row in tables.Rows)
              {
                string tableSchem = GetTableSchema(row);
                string tableCategory = GetTableCategory(row);
                string tableType = row["TABLE_TYPE"].ToString();
                string tableName = queryBuilder.GetFriendlyTableName(row["TABLE_NAME"].ToString());

                tableName = queryBuilder.GetQualifiedTableName(tableSchem, tableName);

                TableObject newTable = new TableObject(tableName, tableCategory, tableSchem, tableType);
                dataSource.AddTable(newTable);
              }
            }
          }
        }
        
        #endregion
      }
      finally
      {
        dataSource.Disconnect();
      }
    }

    /// <summary>
    /// Unlike the four-argument overload, this neither clears the existing list nor qualifies names
    /// with their schema. It loads each table's fields through GenerateTableSchema before adding
    /// the table. System tables are kept only when includeSystemTables is true.
    /// </summary>
    public override void GenerateTables(DataSourceObject dataSource, bool includeSystemTables)
    {
      try
      {
        dataSource.Connect();

        QueryBuilder queryBuilder = DataHelper.CreateQueryBuilder(dataSource);
        if(queryBuilder == null)
        {
          return;
        }

        DataTable table = dataSource.Connection.GetSchema("Tables");
        if(table!=null)
        {
          using(table)
          {
            DataRow[] rows = includeSystemTables ? table.Select() : table.Select("TABLE_TYPE NOT LIKE 'SYSTEM TABLE'");
            foreach(DataRow row in rows)
            {
              string tableSchem = GetTableSchema(row);
              string tableCategory = GetTableCategory(row);
              string tableType = row["TABLE_TYPE"].ToString();
              TableObject newTable = new TableObject(queryBuilder.GetFriendlyTableName(row["TABLE_NAME"].ToString()), tableCategory, tableSchem, tableType);

              GenerateTableSchema(dataSource, newTable);
              dataSource.AddTable(newTable);
            }
          }
        }
      }
      finally
      {
        dataSource.Disconnect();
      }
    }

    /// <summary>
    /// Replaces the table's field list with the one read by the query builder. The builder fills
    /// table.Fields and returns a schema DataTable, which this method only disposes. With no query
    /// builder the method returns before Fields is cleared, so the old list stays.
    /// </summary>
    public override void GenerateTableSchema(DataSourceObject dataSource, TableObject table)
    {
      DataTable schemaTable = null;
      try
      {
        dataSource.Connect();
        QueryBuilder queryBuilder = DataHelper.CreateQueryBuilder(dataSource);
        if(queryBuilder == null)
        {
          return;
        }
        //Remove old schema
        table.Fields.Clear();

        schemaTable = queryBuilder.GetTableSchema(dataSource.Connection.CoreConnection, ref table);
      }
      finally
      {
        if (schemaTable != null)
        {
          // The empty using block only disposes the schema table.
          using(schemaTable)
          {
          }
        }
        schemaTable = null;
        dataSource.Disconnect();
      }
    }

    /// <summary>
    /// Returns a new data source of the same type holding a cloned connection, if there is one, and
    /// a copy of the active table only. The active table name is copied after that table has been
    /// added.
    /// </summary>
    public override DataSourceObject CompactDataSource(DataSourceObject dataSource)
    {
      if(dataSource == null)
      {
        throw new ArgumentNullException("DataSourceProvider:FoldUpDataSource:dataSource");
      }

      DataSourceObject targetDataSource = new DataSourceObject(dataSource.Type);
      //Clone data source connection information
      if (dataSource.Connection != null)
      {
        targetDataSource.Connection = dataSource.Connection.Clone();
      }

      //Clone tables
      targetDataSource.AddTable(dataSource.ActiveTable.Copy());

      //Copy the active table name to the target data source
      targetDataSource.ActiveTableName = dataSource.ActiveTableName;

      return targetDataSource;
    }

    /// <summary>
    /// Rebuilds the full table list from the database using a clone of the connection, which must
    /// not be null. It then restores the active table and its index and description fields from the
    /// source. With no active table name in the source, the rebuilt data source keeps whatever
    /// GenerateTables leaves.
    /// </summary>
    public override DataSourceObject ExpandDataSource(DataSourceObject dataSource)
    {
      if(dataSource == null)
      {
        throw new ArgumentNullException("DataSourceProvider:ExpandDataSource:dataSource");
      }

      DataSourceObject expandDataSource = new DataSourceObject(dataSource.Type);
      //Clone data source connection information
      expandDataSource.Connection = dataSource.Connection.Clone();

      GenerateTables(expandDataSource);

      if(!string.IsNullOrEmpty(dataSource.ActiveTableName))
      {
        expandDataSource.ActiveTableName = dataSource.ActiveTableName;
        expandDataSource.ActiveTable.IndexField = dataSource.ActiveTable.IndexField;
        expandDataSource.ActiveTable.DescriptionField = dataSource.ActiveTable.DescriptionField;
      }

      return expandDataSource;
    }
    #endregion
    #region helper routines

    /// <summary>
    /// Because the Obsolete attribute has its error flag set, any call to this method fails to
    /// compile. Oracle builders always get the schema prefix. SqlQueryBuilder, PostgresQueryBuilder
    /// and DB2QueryBuilder get it only when the schema is not empty, and all other builders get the
    /// bare name.
    /// </summary>
    [Obsolete( "CreateQualifiedTableName", true )]
    private String CreateQualifiedTableName(QueryBuilder queryBuilder, string tableSchem, string tableName)
    {
      String strQualifiedTableName = tableName;
      if (queryBuilder is OracleQueryBuilder)
      {
          strQualifiedTableName = tableSchem + "." + tableName;
      }
      else if (queryBuilder is SqlQueryBuilder || queryBuilder is PostgresQueryBuilder || queryBuilder is DB2QueryBuilder)
      {
        if (!String.IsNullOrEmpty(tableSchem))
        {
          strQualifiedTableName = tableSchem + "." + tableName;
        }
      }
      return strQualifiedTableName;
    }

    /// <summary>
    /// Reads TABLE_SCHEM, the ODBC 3 column name, and falls back to TABLE_OWNER, its ODBC 2 name.
    /// Returns an empty string when the row has neither column.
    /// </summary>
    private string GetTableSchema(DataRow row)
    {
      String tableSchem = String.Empty;
      if (row.Table.Columns.Contains("TABLE_SCHEM"))
      {
        tableSchem = row["TABLE_SCHEM"].ToString();
      }
      else if (row.Table.Columns.Contains("TABLE_OWNER"))
      {
        tableSchem = row["TABLE_OWNER"].ToString();
      }
      return tableSchem;
    }

    /// <summary>
    /// Uses the same fallback for the catalog: TABLE_CAT first, then TABLE_QUALIFIER, otherwise an
    /// empty string.
    /// </summary>
    private string GetTableCategory(DataRow row)
    {
      String tableCategory = String.Empty;
      if (row.Table.Columns.Contains("TABLE_CAT"))
      {
        tableCategory = row["TABLE_CAT"].ToString();
      }
      else if (row.Table.Columns.Contains("TABLE_QUALIFIER"))
      {
        tableCategory = row["TABLE_QUALIFIER"].ToString();
      }
      return tableCategory;
    }
    #endregion
  }
}
