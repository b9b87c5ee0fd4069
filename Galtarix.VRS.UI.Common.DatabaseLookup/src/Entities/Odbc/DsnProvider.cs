/*
 * Lists the ODBC data sources recorded in the Windows registry, reading user entries under
 * HKEY_CURRENT_USER and system entries under HKEY_LOCAL_MACHINE. Under each root, the value names
 * of the "ODBC Data Sources" key are data-source names and their values are driver names. A
 * per-source key under ODBC.INI supplies the remaining settings, which go to Dsn.ParseForOdbcDsn.
 * OpenComplexSubKey opens paths one segment at a time, so a missing key yields an empty list or
 * null rather than an exception. Every call reads the registry afresh.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Galtarix.VRS.UI.Common.DatabaseLookup.Common.Exceptions;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Odbc
{
    /// <summary>
    /// This class is only used with System DSN or User DSN.
    /// </summary>
    public class DsnProvider : IDisposable
    {
        #region Private Members

        /// <summary>
        /// Path relative to a registry root. The constructor builds the longer paths from it, and
        /// each ends with a backslash.
        /// </summary>
        private string ODBC_LOC_IN_REGISTRY;
        private string ODBC_INI_LOC_IN_REGISTRY;
        private string DSN_LOC_IN_REGISTRY;
        private string ODBCINST_INI_LOC_IN_REGISTRY;
        #endregion

        #region Public methods
        public static DsnProvider Instance()
        {
            // Creates a new provider on every call; no instance is shared.
            return new DsnProvider();
        }

        public DsnProvider()
        {
            ODBC_LOC_IN_REGISTRY = @"SOFTWARE\ODBC\";
            ODBC_INI_LOC_IN_REGISTRY = ODBC_LOC_IN_REGISTRY + @"ODBC.INI\";
            DSN_LOC_IN_REGISTRY = ODBC_INI_LOC_IN_REGISTRY + @"ODBC Data Sources\";
            ODBCINST_INI_LOC_IN_REGISTRY = ODBC_LOC_IN_REGISTRY + @"ODBCINST.INI\";
        }
        #endregion

        /// <summary>
        /// Findout the DSN by DSN's name.
        /// </summary>
        /// <param name="dsnName"></param>
        /// <returns></returns>
        public Dsn GetByName(String dsnName)
        {
            // Reads both roots on each lookup. User entries are placed ahead of system entries in
            // the list that is searched.
            DataCollection<Dsn> dsns = GetDsnList();

            int position = dsns.IndexOfFirstItem("DsnName", dsnName);
            if (position != -1)
            {
                return dsns[position];
            }

            // A name that is not found throws DsnNotFoundException, whereas GetSystemDSN and
            // GetUserDSN can return null.
            throw new DsnNotFoundException(dsnName);
        }
        /// <summary>
        /// Gets a list of all the ODBC Dns (whether System or User Dns)
        /// on this PC.
        /// </summary>
        /// <param name="baseKey">The base node where the Dns would be contained.
        /// registry.LocalMachine (if DSN is System Dsn) or
        /// Registry.CurrentUser (if DSN is User Dsn)</param>
        /// <returns></returns>
        private List<Dsn> GetDsnList(RegistryKey baseKey)
        {
            List<Dsn> dsns = new List<Dsn>();

            // A null root returns null rather than an empty list. The roots this class passes in,
            // Registry.LocalMachine and Registry.CurrentUser, are never null.
            if (baseKey == null)
            {
                return null;
            }

            // Each value name under this key is a data-source name; GetDSN opens the same key
            // again to read that name's driver.
            RegistryKey key = OpenComplexSubKey(baseKey, DSN_LOC_IN_REGISTRY, false);

            if (key != null)
            {
                String[] dsnNames = key.GetValueNames();
                if (dsnNames.Length != 0)
                {
                    for (int i = 0; i < dsnNames.Length; i++)
                    {
                        // Sources with no driver value or no settings key come back null and are
                        // skipped.
                        Dsn dsn = GetDSN(baseKey, dsnNames[i]);
                        if (dsn != null)
                        {
                            dsns.Add(dsn);
                        }
                    }
                }
                key.Close();
            }
            return dsns;
        }

        /// <summary>
        /// Gets the list of all the Dsn ( whether System or User ) on this PC. 
        /// </summary>
        /// <returns></returns>
        public DataCollection<Dsn> GetDsnList()
        {
            List<Dsn> userDSNs = GetUserDsnList();
            List<Dsn> systemDSNs = GetSystemDsnList();

            DataCollection<Dsn> newList = new DataCollection<Dsn>();

            // The user list goes in first, then the system list; with the fixed roots neither is
            // null.
            newList.AddRange(userDSNs);
            newList.AddRange(systemDSNs);

            return newList;
        }

        /// <summary>
        /// Get Dsn by name in a base key
        /// </summary>
        /// <param name="baseKey">Base key where the DSN would be contained.</param>
        /// <param name="dsnName">Name of DSN</param>
        /// <returns></returns>
        private Dsn GetDSN(RegistryKey baseKey, string dsnName)
        {
            string dsnDriverName = null;
            Dsn dsn = null;
            String[] subItemNames, subItemValues;
            RegistryKey key = OpenComplexSubKey(baseKey, DSN_LOC_IN_REGISTRY, false);

            if (key != null)
            {
                // The value stored under the data-source name is its driver name; a name with no
                // such value returns null.
                object driverValue = key.GetValue(dsnName);
                key.Close();
                if (driverValue == null)
                {
                    return null;
                }
                dsnDriverName = driverValue.ToString();
            }

            // If the data-sources key itself is missing, the driver name stays null and the
            // settings key is still read, which gives a Dsn of type Unknown.
            String subItemLocation = ODBC_INI_LOC_IN_REGISTRY + dsnName;

            key = OpenComplexSubKey(baseKey, subItemLocation, false);

            if (key != null)
            {
                subItemNames = key.GetValueNames();
                subItemValues = new string[subItemNames.Length];
                for (int i = 0; i < subItemNames.Length; i++)
                {
                    // Calls ToString on each value, so a multi-string or binary value yields its
                    // type name rather than its contents.
                    subItemValues[i] = key.GetValue(subItemNames[i]).ToString();
                }

                // Both arrays are filled by index, so ParseForOdbcDsn can pair each name with its
                // value.
                dsn = Dsn.ParseForOdbcDsn(dsnName, dsnDriverName, subItemNames, subItemValues);
                key.Close();
            }
            return dsn;
        }
        /// <summary>
        /// Gets a list of all the System ODBC Dns on this PC
        /// </summary>
        /// <returns></returns>
        public List<Dsn> GetSystemDsnList()
        {
            return GetDsnList(Registry.LocalMachine);
        }
        /// <summary>
        /// Gets the System ODBC Dsn by name
        /// </summary>
        /// <returns></returns>
        public Dsn GetSystemDSN(string dsnName)
        {
            return GetDSN(Registry.LocalMachine, dsnName);
        }
        /// <summary>
        /// Gets a list of all the User ODBC Dns on this PC
        /// </summary>
        /// <returns></returns>
        public List<Dsn> GetUserDsnList()
        {
            return GetDsnList(Registry.CurrentUser);
        }
        /// <summary>
        /// Gets the User ODBC Dsn by name
        /// </summary>
        /// <param name="dsnName"></param>
        /// <returns></returns>
        public Dsn GetUserDSN(string dsnName)
        {
            return GetDSN(Registry.CurrentUser, dsnName);
        }

        /// <summary>
        /// Open subKey
        /// </summary>
        /// <param name="baseKey">Main key.</param>
        /// <param name="complexKeyStr">Complex sub key. This key can include as many level as needed.
        /// e.g " SOFT_LOC" can be "software\Vendor\Product".</param>
        /// <param name="writable"> Keys is opened with the ability to write.</param>
        /// <returns></returns>
        private RegistryKey OpenComplexSubKey(RegistryKey baseKey, string complexKeyStr, bool writable)
        {
            int currentSeek = 0;
            String subKeyName;
            int findPosition;

            RegistryKey corekey = baseKey;

            if (baseKey == null)
            {
                return null;
            }

            if (complexKeyStr == null)
            {
                // A null path returns baseKey itself.
                return corekey;
            }

            // Splits the path on backslashes and opens one level per segment, skipping empty
            // segments such as the one after a trailing backslash. For
            // "SOFTWARE\ODBC\ODBC.INI\X\", the keys SOFTWARE, ODBC, ODBC.INI and X are opened in
            // turn.
            do
            {
                findPosition = complexKeyStr.IndexOf(@"\", currentSeek);

                if (findPosition != -1)
                {
                    subKeyName = complexKeyStr.Substring(currentSeek, findPosition - currentSeek);
                    currentSeek = findPosition + 1;
                }
                else
                {
                    subKeyName = complexKeyStr.Substring(currentSeek);
                }

                if (!subKeyName.Equals(String.Empty) && (corekey != null))
                {
                    // Once a segment is missing, corekey becomes null, the remaining segments are
                    // skipped, and the method returns null.
                    corekey = corekey.OpenSubKey(subKeyName, writable);
                }

            } while (findPosition != -1);

            return corekey;
        }

        #region IDisposable Members

        public void Dispose()
        {
            // The provider holds only path strings, so disposing it just suppresses finalization.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
