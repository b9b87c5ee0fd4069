/*
 * Holds static state shared across the whole database lookup: the selected DSN, a lazily loaded
 * DSN list, the current data source and the lookup data source. DsnCollection asks DsnProvider for
 * the list only when it reads null, so ClearIndexCaches forces a reload on the next read.
 * ClearIndexCaches also resets the current DSN and the current data source, but leaves
 * LookUpDataSource in place.
 */
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Odbc;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Common {
    public sealed class Context {
        #region Properties

        static private Dsn _currentDsn;
        public static Dsn CurrentDsn {
            get { return _currentDsn; }
            set { _currentDsn = value; }
        }

        static private DataCollection<Dsn> _dsnCollection; 
        public static DataCollection<Dsn> DsnCollection {
            get
                {
                    // Assigning null through the setter has the same effect, so the next read
                    // fetches a fresh list.
                    if (_dsnCollection == null)
                    {
                        _dsnCollection = DsnProvider.Instance().GetDsnList();
                    }
                    return _dsnCollection;
                }
            set { _dsnCollection = value; }
        }

        static private DataSourceObject _currentDataSource;
        public static DataSourceObject CurrentDataSource {
            get { return _currentDataSource; }
            set { _currentDataSource = value; }
        }

        static private DataSourceObject _lookupDataSource;
        public static DataSourceObject LookUpDataSource {
            get { return _lookupDataSource; }
            set { _lookupDataSource = value; }
        }
        #endregion

        #region Clear Caches

        static public void ClearIndexCaches() {
            _dsnCollection = null;
            _currentDsn = null;
            _currentDataSource = null;
        }

        #endregion
    }
}
