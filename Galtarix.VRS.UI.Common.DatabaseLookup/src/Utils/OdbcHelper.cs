using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Odbc;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Utils
{
    /// <summary>
    /// Runs ODBC commands into data sets, and reads the schema collections of a connection.
    /// </summary>
    public static class OdbcHelper
    {
        /// <summary>
        /// Fills the data set with the command's results, the n-th result as the n-th of the
        /// table names; the values are the command's '?' parameters, in order.
        /// </summary>
        public static void FillDataset(string connectionString, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params object[] parameters)
        {
            using (OdbcConnection connection = new OdbcConnection(connectionString))
            {
                FillDataset(connection, commandType, commandText, dataSet, tableNames, parameters);
            }
        }

        public static void FillDataset(OdbcConnection connection, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params object[] parameters)
        {
            using (OdbcCommand command = new OdbcCommand(commandText, connection))
            using (OdbcDataAdapter adapter = new OdbcDataAdapter(command))
            {
                command.CommandType = commandType;
                foreach (object value in parameters)
                {
                    command.Parameters.AddWithValue("?", value ?? DBNull.Value);
                }
                for (int i = 0; tableNames != null && i < tableNames.Length; i++)
                {
                    adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i, tableNames[i]);
                }
                adapter.Fill(dataSet);
            }
        }

        /// <summary>
        /// The connection's schema collection. Mono's OdbcConnection has no metadata for GetSchema
        /// and throws ArgumentNullException: there Tables and Views are read from
        /// information_schema, and Columns from the result columns of the table, named in SQL as
        /// table, with the ODBC type code of each column's type as DATA_TYPE.
        /// </summary>
        public static DataTable GetSchema(DbConnection connection, string collectionName, string[] restrictionValues, string table)
        {
            try
            {
                return connection.GetSchema(collectionName, restrictionValues);
            }
            catch (ArgumentNullException)
            {
            }
            DataTable schema = new DataTable(collectionName);
            using (DbCommand command = connection.CreateCommand())
            {
                if (collectionName == "Columns")
                {
                    command.CommandText = "SELECT * FROM " + table + " WHERE 1=0";
                    schema.Columns.Add("COLUMN_NAME");
                    schema.Columns.Add("DATA_TYPE", typeof(int));
                    schema.Columns.Add("TYPE_NAME");
                    using (DbDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                    {
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            schema.Rows.Add(reader.GetName(i), (int)OdbcConst.GetDataType(reader.GetFieldType(i)), reader.GetDataTypeName(i));
                        }
                    }
                    return schema;
                }
                command.CommandText = "SELECT table_catalog AS TABLE_CAT, table_schema AS TABLE_SCHEM, table_name AS TABLE_NAME, CASE WHEN table_schema IN ('pg_catalog', 'information_schema', 'mysql', 'performance_schema', 'sys') THEN 'SYSTEM TABLE' WHEN table_type = 'VIEW' THEN 'VIEW' ELSE 'TABLE' END AS TABLE_TYPE FROM information_schema.tables WHERE table_type " + (collectionName == "Views" ? "=" : "<>") + " 'VIEW'";
                using (DbDataReader reader = command.ExecuteReader())
                {
                    object[] values = new object[reader.FieldCount];
                    for (int i = 0; i < values.Length; i++)
                    {
                        schema.Columns.Add(reader.GetName(i).ToUpperInvariant());
                    }
                    while (reader.Read())
                    {
                        reader.GetValues(values);
                        schema.Rows.Add(values);
                    }
                }
            }
            return schema;
        }
    }
}
