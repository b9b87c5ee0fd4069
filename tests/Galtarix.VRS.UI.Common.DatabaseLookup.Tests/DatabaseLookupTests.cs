/*
 * Tests for the database lookup behind a job's index fields. The static constructor points the
 * process's registry at the test registry and writes user DSN entries there, so every later ODBC
 * call finds them. CreateDataSource builds the ODBC source used by every test: the customers
 * table, with code as its index field. DatabaseFact tests query the live database named by Dsn.
 * The plain Fact tests need no database: they cover an unknown DSN, choosing a query builder from
 * a DSN's driver, saving a source to a file and reading it back, in-memory row search, and paging.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS.UI.Common.DatabaseLookup.Common;
using Galtarix.VRS.UI.Common.DatabaseLookup.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Services.Paging;
using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;
using Microsoft.Win32;
using Xunit;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Tests
{
    public class DatabaseLookupTests
    {
        /// <summary>
        /// Shared with the jobs' lookup test, so that both query the same DSN that
        /// DatabaseFactAttribute names.
        /// </summary>
        public const string Dsn = DatabaseFactAttribute.Dsn;
        /// <summary>
        /// The user DSN branch under HKEY_CURRENT_USER; the trailing backslash lets a DSN or list
        /// name be appended directly.
        /// </summary>
        private const string OdbcIni = @"SOFTWARE\ODBC\ODBC.INI\";

        /// <summary>
        /// Runs once before the class's first test, so AddDsn below writes into the test registry
        /// rather than the machine's.
        /// </summary>
        static DatabaseLookupTests()
        {
            // The jobs' test start's registry: the process takes the registry path at its first
            // registry call, which may be this one.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", TestEnvironment.Registry);
            // What the ODBC administrator leaves in the registry for user DSNs.
            AddDsn(Dsn, "PostgreSQL Unicode");
            // These two DSNs exist only for the query-builder theory, which picks a builder from
            // the driver name; no connection is opened through them.
            AddDsn("TestMySQL", "MySQL ODBC 8.0 Unicode Driver");
            AddDsn("TestOther", "SQLite3");
        }

        /// <summary>
        /// Writes the two entries a user DSN needs: the name-to-driver pair in the "ODBC Data
        /// Sources" list, and a key of its own holding Driver and Servername. CreateSubKey also
        /// opens an existing key, so writing a DSN again overwrites its values.
        /// </summary>
        private static void AddDsn(string name, string driver)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OdbcIni + "ODBC Data Sources"))
            {
                key.SetValue(name, driver);
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OdbcIni + name))
            {
                key.SetValue("Driver", driver);
                key.SetValue("Servername", "localhost");
            }
        }

        /// <summary>
        /// The lookup of a job's index field: the customers table, indexed on code.
        /// </summary>
        private static DataSourceObject CreateDataSource(string dsn)
        {
            DataSourceObject dataSource = new DataSourceObject(DataSourceType.Odbc);
            dataSource.Connection.AddProperty("dsn", dsn);
            dataSource.Connection.AddProperty("uid", "lookup");
            dataSource.Connection.AddProperty("pwd", "lookup");
            // The field list is in the same order as the columns that TablesAndColumnsAreListed
            // expects the schema to report.
            dataSource.AddTable(new TableObject("customers", "code", "name", new List<string> { "code", "name", "city", "credit" }));
            // Selects the table that DataHelper and the providers reach through ActiveTable.
            dataSource.ActiveTableName = "customers";
            return dataSource;
        }

        [DatabaseFact]
        public void IndexValueIsCheckedAgainstTheTable()
        {
            DataSourceObject dataSource = CreateDataSource(Dsn);

            Assert.False(DataHelper.IsTableEmpty(dataSource));
            // The lowercase value still finds the stored C200, so matching on a text index ignores
            // case, as the UPPER comparison in the Postgres query below shows.
            Assert.True(DataHelper.IsFieldExisted("c200", dataSource));
            TableObject table = new TableObject();
            // Assigning the matching rows to Data lets ExtractRowValue read the first row by
            // column name.
            table.Data = DataHelper.GetExistedFieldDataTable("C200", dataSource);
            SimplifiedDictionary<string, string> row = table.ExtractRowValue(0);
            Assert.Equal(1, table.Rows.Count);
            Assert.Equal("Borel", row["name"]);
            Assert.Equal("Nantes", row["city"]);

            Assert.False(DataHelper.IsFieldExisted("C999", dataSource));
            // A value that finds no row is not an error: ErrorMessage stays null, unlike the
            // unknown-DSN case below.
            Assert.Null(dataSource.ErrorMessage);
            // A value that is no number cannot match the integer column: no query, no row.
            dataSource.ActiveTable.IndexField = "credit";
            Assert.False(DataHelper.IsFieldExisted("many", dataSource));
            Assert.True(DataHelper.IsFieldExisted("500", dataSource));
        }

        [DatabaseFact]
        public void WholeTableIsLoadedAndSearched()
        {
            DataSourceObject dataSource = CreateDataSource(Dsn);

            // Loads every row of the table into the active table, rather than only the rows
            // matching one value.
            new OdbcDataProvider().FillDataSource(dataSource, "customers");

            TableObject table = dataSource.ActiveTable;
            Assert.Equal(3, table.Rows.Count);
            // The lowercase "c100" finds the row stored as C100; a code that is absent gives -1.
            Assert.Equal("Acme Tools", table.ExtractRowValue(table.FindItemExaclty("c100"))["name"]);
            Assert.Equal(-1, table.FindItemExaclty("C300"));
        }

        [DatabaseFact]
        public void TablesAndColumnsAreListed()
        {
            DataSourceObject dataSource = CreateDataSource(Dsn);
            OdbcDataSourceProvider provider = new OdbcDataSourceProvider();

            // Tables are listed under schema-qualified names, so the table is fetched as
            // "public.customers". GenerateTableSchema then fills its Fields in column order.
            provider.GenerateTables(dataSource);
            TableObject table = dataSource.GetTable("public.customers");
            Assert.Equal(TableObject.TableType.UserTable, table.Type);
            provider.GenerateTableSchema(dataSource, table);
            Assert.Equal(new[] { "code", "name", "city", "credit" }, table.Fields);
        }

        [Fact]
        public void UnknownDsnIsReportedAsAnError()
        {
            // NoSuchDsn was never written to the registry by AddDsn.
            DataSourceObject dataSource = CreateDataSource("NoSuchDsn");

            // The table check reports an empty table, which lets every value pass, and the cause.
            Assert.True(DataHelper.IsTableEmpty(dataSource));
            Assert.Equal("DSN 'NoSuchDsn' not found.", dataSource.ErrorMessage);
        }

        [Theory]
        [InlineData(Dsn, "PostgresQueryBuilder", "SELECT * FROM \"public\".\"customers\" WHERE UPPER(\"code\")='O''NEIL' LIMIT 1", "SELECT * FROM \"public\".\"customers\" WHERE \"credit\"=42 LIMIT 1")]
        [InlineData("TestMySQL", "MySQLQueryBuilder", "SELECT * FROM `public.customers` WHERE UPPER(`code`)='O''NEIL' LIMIT 1", "SELECT * FROM `public.customers` WHERE `credit`=42 LIMIT 1")]
        [InlineData("TestOther", "GenericODBCQueryBuilder", "SELECT * FROM public.customers WHERE code='O''Neil'", "SELECT * FROM public.customers WHERE credit=42")]
        public void QueryIsBuiltForTheDsnDriver(string dsn, string builder, string textQuery, string numberQuery)
        {
            // The builder class is chosen from the Driver value that AddDsn stored for the DSN.
            Data.Query.QueryBuilder queryBuilder = DataHelper.CreateQueryBuilder(CreateDataSource(dsn));

            Assert.Equal(builder, queryBuilder.GetType().Name);
            // For "O'Neil", the Postgres and MySQL builders compare UPPER of the column with
            // 'O''NEIL': the quote is doubled and the value is uppercased. The generic builder
            // keeps the value's case and leaves identifiers unquoted. An int value such as 42 is
            // written without quotes by every builder.
            Assert.Equal(textQuery, queryBuilder.BuildSelectExactMatchedQuery("public.customers", null, "code", typeof(string), "O'Neil"));
            Assert.Equal(numberQuery, queryBuilder.BuildSelectExactMatchedQuery("public.customers", null, "credit", typeof(int), "42"));
        }

        [Fact]
        public void DataSourceIsSavedAndLoadedWithTheJob()
        {
            DataSourceObject dataSource = CreateDataSource(Dsn);
            string file = Path.GetTempFileName();
            try
            {
                TextSerializer serializer = new TextSerializer(file);
                serializer.Write("DataSource", dataSource);
                // Closing the serializer before the read is what makes the written data available
                // to TextDeserializer.
                serializer.Close();
                DataSourceObject loaded = new TextDeserializer(file).Read<DataSourceObject>("DataSource");

                Assert.Equal(dataSource.Connection.ToString(), loaded.Connection.ToString());
                // The password comes back from the file with the rest of the connection
                // properties.
                Assert.Equal("lookup", loaded.Connection.GetProperty("pwd"));
                Assert.Equal("code", loaded.ActiveTable.IndexField);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void RowsAreFoundByIndexValueOrPrefix()
        {
            // Enough rows that the search indexes prefixes over several levels.
            DataTable data = new DataTable("codes");
            data.Columns.Add("code");
            // 7919 shares no factor with 3000, so i*7919 % 3000 yields each of K0000 to K2999
            // exactly once, in scrambled order. For example, i=1 gives K1919 and i=2 gives K0838.
            for (int i = 0; i < 3000; i++)
            {
                data.Rows.Add("K" + (i * 7919 % 3000).ToString("D4"));
            }
            // A second row whose code differs from K0042 only in case. The asserts expect K0042 to
            // count as duplicated, while K0043, present once, does not.
            data.Rows.Add("k0042");
            TableObject table = new TableObject { IndexField = "code" };
            table.Data = data;

            int index = table.FindItemExaclty("K2999");
            Assert.Equal("K2999", table.Rows[index]["code"]);
            // Every code from K0010 to K0019 starts with "k001" when case is ignored; the assert
            // expects the search to land on K0010.
            Assert.Equal("K0010", table.Rows[table.FindItemStartsWith("k001")]["code"]);
            Assert.Equal(-1, table.FindItemExaclty("K300"));
            Assert.Equal(-1, table.FindItemStartsWith("X"));
            Assert.True(table.CheckForDuplication(new Dictionary<string, string> { { "code", "K0042" } }, false));
            Assert.False(table.CheckForDuplication(new Dictionary<string, string> { { "code", "K0043" } }, false));
        }

        [Fact]
        public void RowIsFoundByAllItsValuesWhenItsIndexValueRepeats()
        {
            DataTable data = new DataTable("customers");
            data.Columns.Add("code");
            data.Columns.Add("name");
            data.Rows.Add("B1", "Borel");
            data.Rows.Add("B1", "Borel Fils");
            data.Rows.Add("A1", "Acme");
            TableObject table = new TableObject { IndexField = "code" };
            table.Data = data;

            int index;
            // Row 1 holds code B1 and name "Borel Fils". Because B1 also keys row 0, FindRowIndex
            // has to compare the other values to return index 1 rather than 0.
            Assert.True(table.FindRowIndex(table.ExtractRowValue(1), out index));
            Assert.Equal("Borel Fils", table.Rows[index]["name"]);
        }

        [Fact]
        public void RemovedRangeOfPagesTakesTheirKeysAlong()
        {
            PageCollection pages = new PageCollection();
            for (int i = 0; i < 5; i++)
            {
                pages.Add(new Page { PageNumber = i });
            }

            // The two pages are removed by position; the assert shows that their keys 0 and 1 go
            // too, and lookups by number keep working for the rest.
            pages.RemoveRange(0, 2);

            Assert.Equal(new[] { 2, 3, 4 }, pages.Keys);
            Assert.Equal(3, pages.GetByNumber(3).PageNumber);
        }

        [Fact]
        public void PageOfAnItemIsLoadedWithoutAnActiveNeighbour()
        {
            DataTable data = new DataTable("codes");
            data.Columns.Add("code");
            for (int i = 0; i < 300; i++)
            {
                data.Rows.Add("K" + i);
            }
            // Init wraps the 300-row table, and the provider is given the same table as its
            // collection.
            PagingController<DataTable> controller = PagingController<DataTable>.Init(data);
            controller.Provider.Collection = data;

            // No page active yet, then a jump from page 0 to page 3.
            controller.VerifyItem(10);
            Assert.Equal(new[] { 0 }, controller.Provider.ActivePages.Keys);
            // Item 280 lies on page 3, far from page 0. After the jump only page 3 is active; page
            // 0 is dropped rather than kept as a neighbour.
            controller.VerifyItem(280);
            Assert.Equal(new[] { 3 }, controller.Provider.ActivePages.Keys);
            Assert.Equal("K267", ((DataTable)controller.Provider.MagnifyingCollection).Rows[0]["code"]);
        }
    }
}
