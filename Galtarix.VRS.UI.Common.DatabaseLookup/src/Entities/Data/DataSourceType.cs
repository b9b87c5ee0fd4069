/*
 * Separates ODBC data sources from every other kind of data source.
 */
namespace Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data {
    public enum DataSourceType {
        Odbc,
        Others
    }
}
