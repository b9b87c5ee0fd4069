/*
 * Marks tests that need the ODBC test database and skips them when it can't be reached. One
 * connection attempt per process decides for every test, and any exception while opening counts as
 * unavailable.
 */
using System;
using System.Data.Odbc;
using Xunit;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Tests
{
    /// <summary>
    /// Runs only where setup-db.sh has set up the PostgreSQL test database and its DSN.
    /// </summary>
    public sealed class DatabaseFactAttribute : FactAttribute
    {
        public const string Dsn = "GaltarixLookupTest";
        /// <summary>
        /// Lazy, so the probe runs once, when the first attribute is built, and not once per test.
        /// </summary>
        private static readonly Lazy<bool> Available = new Lazy<bool>(() =>
        {
            try
            {
                using (OdbcConnection connection = new OdbcConnection("dsn=" + Dsn + ";uid=lookup;pwd=lookup"))
                {
                    connection.Open();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        });

        public DatabaseFactAttribute()
        {
            if (!Available.Value)
            {
                // xUnit reads Skip after construction; leaving it null lets the test run.
                Skip = "No PostgreSQL test database: run setup-db.sh";
            }
        }
    }
}
