/*
 * Wraps ODBC data-source work behind one shared controller: building schemas, compacting and
 * expanding a data source, and filling it with table rows. Each public operation switches on the
 * data source type and handles only Odbc, returning false or null for any other type. Schema
 * generation and the plain fill first call CheckConnection, which opens and closes the connection
 * as a test and raises ConnectFailed when that fails. Most operations catch errors and report them
 * through ShowError, which uses Owner as the parent window when it is set; the ignoreShowError
 * flags suppress the message box but not the false result.
 */
using System;
using System.Windows.Forms;
using System.Data.Odbc;


using Galtarix.Eclipse.JobsManagement.Properties;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Data;
using System.ComponentModel.Design;
using System.Xml.Serialization;

namespace Galtarix.Eclipse.JobsManagement.Data
{
  public class DataObjectController
  {
    #region Member Variables 
    /// <summary>
    /// Lock object held while the shared instance is created in Instance.
    /// </summary>
    private static readonly object SyncLock = new object();
    private static DataObjectController _this = null;
    #endregion

    #region Components  
    /// <summary>
    /// Parent window for error message boxes; when it is null, ShowError opens a box without a
    /// parent.
    /// </summary>
    public IWin32Window Owner { set; get; }
    /// <summary>
    /// Raised by CheckConnection whenever opening the connection throws, including when the
    /// connection is null.
    /// </summary>
    public EventHandler ConnectFailed;
    #endregion

    #region Constructor
    // Static method to create a singleton instance of application object
    public static DataObjectController Instance()
    {
      // The instance is created on the first request and stored, and later calls return that
      // stored object. This means Owner and ConnectFailed subscribers are shared by every caller.
      if (_this == null)
      {
        lock (SyncLock)
        {
          _this = new DataObjectController();
        }
      }

      return _this;
    }
    #endregion

    #region Data Methods
    /// <summary>
    /// Tests the connection, then has a new ODBC schema provider build the tables into dataSource;
    /// the using block disposes the provider when true is returned. Any exception during generation
    /// gives false.
    /// </summary>
    public bool GenerateSchema(DataSourceObject dataSource, bool ignoreShowError)
    {
      if (!CheckConnection(dataSource.Connection, ignoreShowError))
        return false;

      switch (dataSource.Type)
      {
        case DataSourceType.Odbc:
          try
          {
            using (DataSourceProvider provider = new OdbcDataSourceProvider())
            {
              provider.GenerateTables(dataSource);
              return true;
            }
          }
          catch (Exception ex)
          {
            if (!ignoreShowError)
              ShowError(ex.Message);
            return false;
          }
      }

      return false;
    }

    /// <summary>
    /// Same flow as GenerateSchema, but builds the schema of the single given table.
    /// </summary>
    public bool GenerateTableSchema(DataSourceObject dataSource, TableObject table, bool ignoreShowError)
    {
      if (!CheckConnection(dataSource.Connection, ignoreShowError))
        return false;

      switch (dataSource.Type)
      {
        case DataSourceType.Odbc:
          try
          {
            using (DataSourceProvider provider = new OdbcDataSourceProvider())
            {
              provider.GenerateTableSchema(dataSource, table);
              return true;
            }
          }
          catch (Exception ex)
          {
            if (!ignoreShowError)
              ShowError(ex.Message);
            return false;
          }
      }

      return false;
    }

    /// <summary>
    /// A null source or a non-Odbc type gives null. Exceptions from the provider are not caught
    /// here and reach the caller.
    /// </summary>
    public DataSourceObject CompactDataSource(DataSourceObject dataSource)
    {
      if (dataSource != null)
        switch (dataSource.Type)
        {
          case DataSourceType.Odbc:
            using (DataSourceProvider provider = new OdbcDataSourceProvider())
            {
              return provider.CompactDataSource(dataSource);
            }
        }

      return null;
    }

    /// <summary>
    /// If the provider throws, the error box is always shown and the unexpanded dataSource is
    /// returned in place of a result.
    /// </summary>
    public DataSourceObject ExpandDataSource(DataSourceObject dataSource)
    {
      switch (dataSource.Type)
      {
        case DataSourceType.Odbc:
          try
          {
            using (DataSourceProvider provider = new OdbcDataSourceProvider())
            {
              return provider.ExpandDataSource(dataSource);
            }
          }
          catch (Exception ex)
          {
            this.ShowError(ex.Message);
            return dataSource;
          }
      }

      return null;
    }

    public bool RefreshDataSource(DataSourceObject dataSource, bool ignoreShowError)
    {
      if (dataSource == null || string.IsNullOrEmpty(dataSource.ActiveTableName) || dataSource.Connection == null)
        return false;

      // When no index field is set, the first field of the active table becomes the index field
      // and is written back to it; for example, fields [Id, Name] make Id the index. A table with
      // no fields returns false.
      if (string.IsNullOrEmpty(dataSource.ActiveTable.IndexField))
      {
        if (dataSource.ActiveTable.Fields.Count == 0)
          return false;

        dataSource.ActiveTable.IndexField = dataSource.ActiveTable.Fields[0];
      }

      try
      {
        return this.FillDataSource(dataSource, dataSource.ActiveTableName, ignoreShowError);
      }
      catch (Exception ex)
      {
        if (!ignoreShowError)
          ShowError(ex.Message);
        return false;
      }
    }

    /// <summary>
    /// Loads distinct values of the index field, adding the description field as an extra column
    /// when one is set. This method has no ignoreShowError flag, so errors are always shown.
    /// </summary>
    public bool RefreshDistinctDataSource(DataSourceObject dataSource)
    {
      if (dataSource == null || string.IsNullOrEmpty(dataSource.ActiveTableName) || dataSource.Connection == null)
        return false;

      if (string.IsNullOrEmpty(dataSource.ActiveTable.IndexField))
      {
        if (dataSource.ActiveTable.Fields.Count == 0)
          return false;

        dataSource.ActiveTable.IndexField = dataSource.ActiveTable.Fields[0];
      }

      try
      {
        if (!string.IsNullOrEmpty(dataSource.ActiveTable.DescriptionField))
          return this.FillDataSource(dataSource, dataSource.ActiveTableName, dataSource.ActiveTable.IndexField, dataSource.ActiveTable.DescriptionField);
        else
          return this.FillDataSource(dataSource, dataSource.ActiveTableName, dataSource.ActiveTable.IndexField);
      }
      catch (Exception ex)
      {
        this.ShowError(ex.Message);
        return false;
      }
    }

    /// <summary>
    /// A null dataSource throws instead of returning false. Only OdbcException is caught here, so
    /// other exceptions from the provider propagate to the caller. The provider returned by
    /// OdbcDataProvider.Instance is disposed by the using block after each fill.
    /// </summary>
    public bool FillDataSource(DataSourceObject dataSource, string tableName, bool ignoreShowError)
    {
      if (dataSource == null)
        throw new ArgumentNullException("DataObjectController:FillDataSource:dataSource");

      if (!CheckConnection(dataSource.Connection, ignoreShowError))
        return false;

      switch (dataSource.Type)
      {
        case DataSourceType.Odbc:
          try
          {
            using (DataProvider provider = OdbcDataProvider.Instance())
            {
              provider.FillDataSource(dataSource, tableName);
            }
            return true;
          }
          catch (OdbcException ex)
          {
            if (!ignoreShowError)
              ShowError(ex.Message);
            return false;
          }
      }

      return false;
    }

    /// <summary>
    /// Unlike the overload above, this one does not test the connection first. It passes
    /// distinctColumn and additionColumns to the provider's distinct fill and always shows errors.
    /// </summary>
    public bool FillDataSource(DataSourceObject dataSource, string tableName, string distinctColumn, params string[] additionColumns)
    {
      if (dataSource == null)
        throw new ArgumentNullException("DataObjectController:FillDataSource:dataSource");

      switch (dataSource.Type)
      {
        case DataSourceType.Odbc:
          try
          {
            using (DataProvider provider = OdbcDataProvider.Instance())
            {
              provider.FillDataSource(dataSource, tableName, distinctColumn, additionColumns);
              return true;
            }
          }
          catch (OdbcException ex)
          {
            this.ShowError(ex.Message);
            return false;
          }
      }

      return false;
    }

    /// <summary>
    /// limitedItem and maximumAllowed are passed unchanged to the provider together with the column
    /// list, and no connection test is made here.
    /// </summary>
    public bool FillDataSource(DataSourceObject dataSource, string tableName, bool limitedItem, int maximumAllowed, 
      string distinctColumn, params string[] additionColumns)
    {
      if (dataSource == null)
        throw new ArgumentNullException("DataObjectController:FillDataSource:dataSource");

      switch (dataSource.Type)
      {
        case DataSourceType.Odbc:
          try
          {
            using (DataProvider provider = OdbcDataProvider.Instance())
            {
              provider.FillDataSource(dataSource, tableName, limitedItem, maximumAllowed, distinctColumn, additionColumns);
            }
            return true;
          }
          catch (OdbcException ex)
          {
            this.ShowError(ex.Message);
            return false;
          }
      }

      return false;
    }

    public bool CheckConnection(ConnectionObject connection, bool ignoreShowError)
    {
      try
      {
        if (connection == null)
          throw new ArgumentNullException("DataObjectController:CheckConnection:connection");

        // Opening serves only as a test: the finally block closes the connection on both success
        // and failure, so later work must open it again.
        connection.Open();
        return true;
      }
      catch (Exception ex)
      {
        // The event is raised before any message box, so subscribers are told of the failure even
        // when ignoreShowError suppresses the box.
        RaiseConnectFailedEvent();
        if (!ignoreShowError)
          ShowError(ex.Message);
        return false;
      }
      finally
      {
        if (connection != null)
          connection.Close();
      }
    }
    #endregion

    #region Private 
    /// <summary>
    /// Shows the Ex_DataCannotBeRead resource text, a blank line and then the error message.
    /// </summary>
    private void ShowError(string error)
    {
        if (Owner != null)
        {
            EclipseMessageBox.ShowError(Owner, Resources.Ex_DataCannotBeRead + Environment.NewLine + 
                Environment.NewLine + error);
        }
        else
        {
            EclipseMessageBox.ShowError(Resources.Ex_DataCannotBeRead + Environment.NewLine + Environment.NewLine + error);
        }
    }

    private void RaiseConnectFailedEvent()
    {
      // Subscribers are checked first because invoking a null delegate would throw.
      if (this.ConnectFailed != null)
        this.ConnectFailed(this, EventArgs.Empty);
    }
    #endregion
  }
}
