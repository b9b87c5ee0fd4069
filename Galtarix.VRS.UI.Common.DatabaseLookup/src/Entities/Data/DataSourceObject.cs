/*
 * Groups a collection of named tables with one connection and a data-source type, tracks which
 * table is active, and records where tables are cached on disk. Setting Type to Odbc places a new
 * OdbcConnection inside the ConnectionObject. Connect and Disconnect simply forward to that
 * object. Each added table receives a back-reference to this owner, and Deserialize restores those
 * references after reading the tables. Duplicated key values of a table are kept in a second,
 * hidden table whose name is the first table's name plus a fixed suffix, which is how the lookup
 * methods find it again.
 */
using System;
using System.Data.Odbc;
using System.IO;

using Galtarix.VRS.UI.Common.DatabaseLookup.Properties;

using Galtarix.Eclipse.Toolkit;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data
{
	/// <summary>
	/// Define database connection properties
	/// </summary>
	public class DataSourceObject : ISerialize
	{
		#region Private Members
		/// <summary>
		/// Keyed by table name and also indexable by position; TableCount, ActiveTable and the
		/// lookups all read it directly.
		/// </summary>
		private TableObjectCollection _tables;
		/// <summary>
		/// Checked against the collection only when set through ActiveTableName; Clone and
		/// Deserialize assign it without that check.
		/// </summary>
		private string _activeTableName;
		private ConnectionObject _connection;
		private DataSourceType _type;
		/// <summary>
		/// Directory under which each table's cache file lives. Deserialize reads it back without
		/// recomputing the tables' cache paths.
		/// </summary>
		private string _location; //cached location
		private bool _connectSuccess;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets data source's index label
		/// </summary>
		public string IndexLabel { get; set; }


		/// <summary>
		/// Gets or sets the tables
		/// </summary>
		public TableObjectCollection Tables
		{
			get
			{
				return _tables;
			}
			set
			{
				_tables = value;
			}
		}

		/// <summary>
		/// Gets the table count
		/// </summary>
		public int TableCount
		{
			get
			{
				return _tables.Count;
			}
		}

		/// <summary>
		/// Gets the active table
		/// </summary>
		public TableObject ActiveTable
		{
			get
			{
				// Returns null instead of throwing when the stored name no longer names a table,
				// for example a name restored by Deserialize.
				if(_tables.ContainsKey(_activeTableName))
				{
					return _tables[_activeTableName];
				}
				else
				{
					return null;
				}
			}
		}

		public string ActiveTableName
		{
			get
			{
				return _activeTableName;
			}

			set
			{
				// A null or empty name is accepted and clears the choice. Any other name must
				// already be in the collection, or a NullReferenceException carrying the
				// TableNotFound text is thrown.
				if(!string.IsNullOrEmpty(value) && !_tables.ContainsKey(value))
				{
					throw new NullReferenceException(string.Format(Resources.TableNotFound, value));
				}

				_activeTableName = value;
			}
		}


		/// <summary>
		/// gets or sets the type of data source
		/// </summary>
		public DataSourceType Type
		{
			get
			{
				return _type;
			}
			set
			{
				// Stores the type first, then for Odbc replaces the core connection with a fresh
				// OdbcConnection. Other types leave the existing core connection as it is.
				_type = value;
				CreateConnection(value);
			}
		}


		/// <summary>
		/// Gets or sets the connection 
		/// </summary>
		public ConnectionObject Connection
		{
			get
			{
				return _connection;
			}
			set
			{
				_connection = value;
			}
		}

		public bool ConnectSuccess
		{
			get
			{
				return _connectSuccess;
			}

			set
			{
				_connectSuccess = value;
			}
		}

		/// <summary>
		/// Gets or sets the cached location
		/// </summary>
		public string Location
		{
			get
			{
				return _location;
			}
			set
			{
				// Clearing first tries to delete the old directory and then forgets the path.
				// Setting a value only reassigns each table's cache path and touches nothing on
				// disk.
				if(string.IsNullOrEmpty(value))
				{
					DeleteCacheLocation();
					_location = null;
				}
				else
				{
					_location = value;
					SetCacheLocation(_location);
				}
			}
		}

        /// <summary>
        /// Gets or sets the error message to be displayed when test connection fails
        /// </summary>
        public string ErrorMessage { get; set; }
		#endregion

		#region Constructor

		public DataSourceObject()
		{
			_tables = new TableObjectCollection();
			// Starts with an empty table collection and a ConnectionObject with no core
			// connection, so Connect does nothing until Type is set to Odbc.
			_connection = new ConnectionObject();
		}
		public DataSourceObject(DataSourceType type)
			: this()
		{
			Type = type;
			CreateConnection(type);
		}

		#endregion

		#region Private Methods
		private void SetCacheLocation(string location)
		{
			//every table will be persisted in a file located at cacheLocation/tableName 
			foreach(string table in _tables.Keys)
			{
				TableObject t = _tables[table];
				// For location C:\cache and a table named Orders, the cache path becomes
				// C:\cache\Orders. A table with no name gets a null path.
				t.CachedItem = string.IsNullOrEmpty(t.Name) ? null : location + @"\" + t.Name;
			}
		}

		private void DeleteCacheLocation()
		{
			try
			{
				// Directory.Delete without recursion throws on a missing or non-empty directory,
				// and every exception is swallowed here, so clearing Location never throws.
				Directory.Delete(_location);
			}
			catch
			{
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		///  Clones an indentical DataSourceObject instance
		/// </summary>
		/// <returns></returns>
		public DataSourceObject Clone()
		{
			// The object initializer writes fields directly and bypasses the Type setter, so the
			// only core connection is the one carried by the ConnectionObject clone. Location and
			// ErrorMessage are not copied.
			return new DataSourceObject()
			{
				_type = _type,
				_tables = _tables.Clone(),
				_connection = _connection.Clone(),
				_activeTableName = _activeTableName,
				_connectSuccess = _connectSuccess,
				IndexLabel = IndexLabel
			};
		}
		/// <summary>
		/// Add table to data source object
		/// </summary>
		/// <param name="table"></param>
		public void AddTable(TableObject table)
		{
			if(table == null)
			{
				throw new ArgumentNullException("DataSourceObject:AddTable:table");
			}

			// The back-reference is set before insertion, so the table can reach its data source
			// as soon as it is in the collection.
			table.DataSource = this;
			_tables.Add(table);
		}

		/// <summary>
		/// Add a copy of table which has duplicated acceptable key values.
		/// This method will ravel the duplicated acceptable key values to another table.
		/// </summary>
		/// <param name="table">An acceptable table.</param>
		/// <param name="useSearchEngine">Boolean value shows whether table is set using search engine or not</param>
		public void GenerateDuplicationStorage(TableObject table, bool useSearchEngine)
		{
			// The flag is set on the source table before extraction. The extracted table is
			// renamed with the suffix, hidden, and added through AddTable, so it also gets this
			// data source as owner.
			table.RequireSearchEngine = useSearchEngine;
			TableObject duplicatedTable = table.ExtractDuplication();
			duplicatedTable.Name = GetDuplicationStorageName(table.Name);
			duplicatedTable.IsVisible = false;
			AddTable(duplicatedTable);
		}

		/// <summary>
		/// Check wheter table name is valid or not
		/// </summary>
		/// <param name="tableName"></param>
		public void ValidateTableName(string tableName)
		{
			if (string.IsNullOrEmpty(tableName))
			{
				throw new ArgumentNullException("tableName");
			}

			if (!_tables.ContainsKey(tableName))
			{
				throw new NullReferenceException(string.Format(Resources.TableNotFound, tableName));
			}
		}

		/// <summary>
		/// Checked whether a table has duplication storage or not by name's rule.
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		public bool IsTableHavingDuplicationStorage(string tableName)
		{
			return this.Tables.ContainsKey(this.GetDuplicationStorageName(tableName));
		}

		/// <summary>
		/// String name of duplication storage bases on the table name
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		public string GetDuplicationStorageName(string tableName)
		{
			// For table Orders this yields "Orders$Duplication_Storage|KXP$".
			// IsTableHavingDuplicationStorage and both GetDuplicationStorage overloads depend on
			// this exact format.
			return tableName + "$Duplication_Storage|KXP$";
		}
		/// <summary>
		/// Gets a table object which stores duplication of the parameter table.
		/// Duplication of a table is a table which stores duplicated values of an acceptable key.
		/// </summary>
		/// <param name="table">Acceptable table.</param>
		/// <returns></returns>
		public TableObject GetDuplicationStorage(TableObject table)
		{
			if(table == null)
			{
				throw new ArgumentNullException("table");
			}
			return this.GetDuplicationStorage(table.Name);
		}
		/// <summary>
		/// Gets a table object which stores duplication of the parameter table.
		/// Duplication of a table is a table which stores duplicated values of an acceptable key.
		/// </summary>
		/// <param name="tableName">Name of the acceptable table.</param>
		/// <returns></returns>
		public TableObject GetDuplicationStorage(string tableName)
		{
			// A null or empty table name still produces a non-empty derived name, so GetTable's
			// empty-name guard does not reject it.
			return this.GetTable(GetDuplicationStorageName(tableName));
		}
		/// <summary>
		/// Get a table from this data source object
		/// </summary>
		/// <param name="name">Name of the table</param>
		/// <returns></returns>
		public TableObject GetTable(string name)
		{
			if(string.IsNullOrEmpty(name))
			{
				// Null and empty names throw ArgumentNullException before the collection is
				// consulted.
				throw new ArgumentNullException("DataSourceObject:GetTable:name");
			}

			return _tables[name];
		}
		/// <summary>
		/// Get a table from this data source object
		/// </summary>
		/// <param name="index">Index of the table</param>
		/// <returns></returns>
		public TableObject GetTable(int index)
		{
			return _tables[index];
		}
		/// <summary>
		/// Create ADO data provider connection
		/// </summary>
		/// <param name="type">type of provider</param>
		public void CreateConnection(DataSourceType type)
		{
			if (type == DataSourceType.Odbc)
			{
				// Only Odbc gets a provider connection; for any other type the existing core
				// connection is kept, and it may be null.
				Connection.CoreConnection = new OdbcConnection();
			}
		}

		/// <summary>
		/// Connect to the database
		/// </summary>
		public void Connect()
		{
			// Opens with a connection string rebuilt from the ConnectionObject's current
			// properties, and does nothing if no core connection exists.
			Connection.Open();
		}

		/// <summary>
		/// Disconnect to the database
		/// </summary>
		public void Disconnect()
		{
			Connection.Close();
		}
		#endregion

		#region ISerialize Members

		public void Serialize(Galtarix.Eclipse.Toolkit.Serializer serializer)
		{
			serializer.Write("ActiveTable", _activeTableName);
			serializer.Write("Tables", _tables);
			serializer.Write("Connection", _connection);
			serializer.Write("Type", _type);
			serializer.Write("Location", _location);
		}

		public void Deserialize(Galtarix.Eclipse.Toolkit.Deserializer deserializer, int classVersion)
		{
			_activeTableName = deserializer.Read<string>("ActiveTable");

			_tables = deserializer.Read<TableObjectCollection>("Tables");

			// update the datasource's reference inside those tables, otherwise they are a copy of the original tables
			for (int i = 0; i < _tables.Count; ++i)
			{
				_tables[i].DataSource = this;
			}

			_connection = deserializer.Read<ConnectionObject>("Connection");
			_type = deserializer.Read<DataSourceType>("Type");

			// The core connection is not serialized, so a fresh OdbcConnection is created here. It
			// is opened only on Connect, which copies the deserialized properties into it.
			if (_type == DataSourceType.Odbc)
			{
				Connection.CoreConnection = new OdbcConnection();
			}

			// Read straight into the field, so the Location setter's cache-path and
			// directory-deletion side effects do not run.
			_location = deserializer.Read<string>("Location");
		}

		public int ClassVersion
		{
			// Version 3 is reported, but Deserialize does not branch on classVersion.
			get { return 3; }
		}

		#endregion
	}
}
