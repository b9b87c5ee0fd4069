/*
 * Driver kinds behind a DSN; Unknown is -1, so MSAccess starts at 0.
 */
namespace Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Odbc
{
    public enum DsnDriverType
    {
        Unknown = -1,
        MSAccess,
        MSExcel,
        MSSQLServer,
        Oracle,
        Postgres,
        DB2,
        MySQL,
        Informix,
        FileMaker,
        Text
    }
}
