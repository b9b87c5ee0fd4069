/*
 * Describes one ODBC data source by name, driver name, description, server and driver path. The
 * driver name is classified into a DsnDriverType once, when the object is constructed.
 * ParseForOdbcDsn builds an instance from two parallel arrays of setting names and values and
 * picks out the description, server and driver entries. Equality and ToString use DsnName alone.
 * The older boolean driver checks remain as direct substring tests on the driver name, separate
 * from the classification.
 */
using System;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Odbc
{
    /// <summary>
    /// Contains information about an ODBC Data Source.
    /// There are two types of ODBC Data Source: System and User.
    /// The definition can be referred to the link: [http://support.microsoft.com/kb/303488]
    /// </summary>
    public class Dsn
    {
        private readonly String _dsnName;
        private readonly String _dsnDriverName;
        private readonly String _dsnDescription;
        private readonly String _dsnServerName;
        /// <summary>
        /// Holds the value of the setting named driver, exposed as DsnDriverPath.
        /// </summary>
        private readonly String _dsnDrivr;
        /// <summary>
        /// Assigned only in the constructors and never recomputed, because the field is readonly.
        /// </summary>
        private readonly DsnDriverType _dnsDriverType;

        public String DsnName
        {
            get
            {
                return _dsnName;
            }
        }
        public String DsnDriverName
        {
            get
            {
                return _dsnDriverName;
            }
        }
        public String DsnDescription
        {
            get
            {
                return _dsnDescription;
            }
        }
        public String DsnServerName
        {
            get
            {
                return _dsnServerName;
            }
        }
        public String DsnDriverPath
        {
            get
            {
                return _dsnDrivr;
            }
        }

        /// <summary>
        /// Every string stays null here. ToString then returns null, and passing such an instance
        /// as the argument to Equals throws a NullReferenceException on its null name.
        /// </summary>
        public Dsn()
        {
            _dnsDriverType = DsnDriverType.Unknown;
        }

        public Dsn(String dsnName, String dsnDriverName, String description,
        String server, String driver)
        {
            _dsnName = dsnName;
            _dsnDriverName = dsnDriverName;
            _dsnDescription = description;
            _dsnServerName = server;
            _dsnDrivr = driver;
            // The driver name is classified once, here, and the result never changes afterwards.
            _dnsDriverType = ParseDsnDriverType(dsnDriverName);
        }
        public static Dsn ParseForOdbcDsn(String dsnName, String dsnDriverName, String[] dsnElements, String[] dsnElmVals)
        {
            Dsn dsn = null;

            // Returns null when either array is null. Otherwise the arrays are read by index, so
            // dsnElmVals must be at least as long as dsnElements.
            if (dsnElements != null && dsnElmVals != null)
            {
                String dsnDescription = null;
                String dsnServer = null;
                String dsnDriver = null;

                for (int i = 0; i < dsnElements.Length; i++)
                {
                    // Names match case-insensitively via ToLower. Names other than these three are
                    // ignored, and if a name appears twice the later value wins.
                    if (dsnElements[i].ToLower().Equals("description"))
                    {
                        dsnDescription = dsnElmVals[i];
                    }
                    if (dsnElements[i].ToLower().Equals("server"))
                    {
                        dsnServer = dsnElmVals[i];
                    }
                    if (dsnElements[i].ToLower().Equals("driver"))
                    {
                        dsnDriver = dsnElmVals[i];
                    }

                }
                // Entries that were not found stay null; for example, a source with no server
                // setting gets a null DsnServerName.
                dsn = new Dsn(dsnName, dsnDriverName, dsnDescription, dsnServer, dsnDriver);
            }

            return dsn;
        }
        public override string ToString()
        {
            return DsnName;
        }

        public override int GetHashCode()
        {
            // Uses the default identity-based hash rather than one derived from DsnName.
            return base.GetHashCode();
        }
        /// <summary>
        /// Check the DsnName is equals.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            // Compares names with ordinal, case-sensitive string equality. A null argument or one
            // that is not a Dsn returns false.
            return ((obj is Dsn) && ((Dsn)obj).DsnName.Equals(DsnName));
        }


        public DsnDriverType DsnDriverType
        {
            get
            {
                return _dnsDriverType;
            }
        }

        #region OBSOLETED
        [Obsolete("Use DsnDriverType property instead.")]
        public Boolean UseAccessDriver
        {
            get
            {
                // True only when the name contains the first text together with either of the two
                // file-pattern texts.
                return (this.DsnDriverName.Contains("Microsoft Access") && (this.DsnDriverName.Contains("*.mdb") || (this.DsnDriverName.Contains("*.accdb"))));
            }
        }

        [Obsolete("Use DsnDriverType property instead.")]
        public Boolean UseExcelDriver
        {
            get
            {
                return this.DsnDriverName.Contains("Microsoft Excel");
            }
        }

        [Obsolete("Use DsnDriverType property instead.")]
        public Boolean UseSqlDriver
        {
            get
            {
                return (this.DsnDriverName.Contains("SQL Server"));
            }
        }

        [Obsolete("Use DsnDriverType property instead.")]
        public bool UseOracleDriver
        {
            get
            {
                return (this.DsnDriverName.Contains("Oracle"));
            }
        }

        [Obsolete("Use DsnDriverType property instead.")]
        public bool UsePostgresDriver
        {
            get
            {
                // Some of these older checks use case-sensitive Contains and some upper-case the
                // name first, so they can disagree with DsnDriverType, whose tests all ignore
                // case.
                return (this.DsnDriverName.ToUpper().Contains("POSTGRESQL"));
            }
        }

        [Obsolete("Use DsnDriverType property instead.")]
        public bool UseDB2Driver
        {
            get
            {
                return (this.DsnDriverName.ToUpper().Contains("DB2"));
            }
        }

        [Obsolete("Use DsnDriverType property instead.")]
        public bool UseMySQLDriver
        {
            get
            {
                return (this.DsnDriverName.Contains("MySQL"));
            }
        }

        public Boolean UseTextDriver
        {
            get
            {
                // This property is not marked obsolete, unlike its neighbours. Like them, it
                // throws when DsnDriverName is null.
                return (this.DsnDriverName.Contains("Microsoft Text"));
            }
        }

        [Obsolete("Use DsnDriverType property instead.")]
        public bool UseInformixDriver
        {
            get
            {
                return (this.DsnDriverName.ToUpper().Contains("INFORMIX"));
            }
        }
        #endregion

        #region Private Zone
        private DsnDriverType ParseDsnDriverType(String strDriverName)
        {
            String dsnDriverName = strDriverName;

            // Null, empty and whitespace-only names all classify as Unknown before any substring
            // test runs.
            if ((String.IsNullOrEmpty(dsnDriverName)) || (String.IsNullOrEmpty(dsnDriverName.Trim())))
            {
                return DsnDriverType.Unknown;
            }

            //Check for MS Access.
            if (dsnDriverName.IndexOf("Microsoft Access", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // The tests run in a fixed order and the first match wins. A name that matches
                // both this test and the later "*.txt" test is therefore classified as MSAccess,
                // not Text.
                return DsnDriverType.MSAccess;
            }
            //Check for MS Excel.
            if (dsnDriverName.IndexOf("Microsoft Excel", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return DsnDriverType.MSExcel;
            }
            //Check for MS SQL Server.
            if (dsnDriverName.IndexOf("SQL Server", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return DsnDriverType.MSSQLServer;
            }
            //Check for Oracle.
            if (dsnDriverName.IndexOf("Oracle", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return DsnDriverType.Oracle;
            }
            //Check for PostgreSQL.
            if (dsnDriverName.IndexOf("PostgreSQL", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return DsnDriverType.Postgres;
            }
            //Check for IBM DB2.
            if (dsnDriverName.IndexOf("IBM DB2 ODBC", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return DsnDriverType.DB2;
            }
            // This test and the next one add two more substrings that also map to DB2.
            if (dsnDriverName.IndexOf("IBM i Access ODBC", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return DsnDriverType.DB2;
            }
            if (dsnDriverName.IndexOf("iSeries Access ODBC", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return DsnDriverType.DB2;
            }
            //Check for MySQL.
            if (dsnDriverName.IndexOf("MySQL", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return DsnDriverType.MySQL;
            }
            //Check for Informix.
            if (dsnDriverName.IndexOf("INFORMIX", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return DsnDriverType.Informix;
            }
            //Check for FileMaker.
            if (dsnDriverName.IndexOf("FileMaker", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return DsnDriverType.FileMaker;
            }
            //Check for MS Text driver.
            if (dsnDriverName.IndexOf("Microsoft Text", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return DsnDriverType.Text;
            }
            //Check for Text file (contains *.txt).
            if (dsnDriverName.IndexOf("*.txt", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // The file-pattern tests catch text drivers whose names lack the earlier
                // text-driver substring.
                return DsnDriverType.Text;
            }
            //Check for CSV file (contains *.csv)
            if (dsnDriverName.IndexOf("*.csv", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return DsnDriverType.Text;
            }

            // Any name that matches none of the substrings above is Unknown.
            return DsnDriverType.Unknown;
        }
        #endregion
    }
}
