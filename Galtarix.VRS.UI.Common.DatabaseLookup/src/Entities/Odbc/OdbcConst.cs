using System;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Odbc
{
    /// <summary>
    /// ODBC constants.
    /// </summary>
    public static class OdbcConst
    {
        /// <summary>
        /// ODBC SQL type codes of a column (DATA_TYPE of the Columns schema), as
        /// <see cref="Utils.DataHelper.DbTypeToType"/> reads them.
        /// </summary>
        public enum InfoColumnDataTypes
        {
            StringData = 12,    // SQL_VARCHAR
            IntegerData = 4,    // SQL_INTEGER
            FloatData = 8,      // SQL_DOUBLE
            DateTimeData = 93,  // SQL_TYPE_TIMESTAMP
            BitData = -7,       // SQL_BIT
            GuidData = -11,     // SQL_GUID
            BinaryData = -2     // SQL_BINARY
        }

        /// <summary>
        /// The type code of a column of the given .NET type.
        /// </summary>
        public static InfoColumnDataTypes GetDataType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.String:
                case TypeCode.Char:
                    return InfoColumnDataTypes.StringData;
                case TypeCode.Boolean:
                    return InfoColumnDataTypes.BitData;
                case TypeCode.DateTime:
                    return InfoColumnDataTypes.DateTimeData;
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return InfoColumnDataTypes.FloatData;
                case TypeCode.Object:
                    return type == typeof(Guid) ? InfoColumnDataTypes.GuidData : type == typeof(byte[]) ? InfoColumnDataTypes.BinaryData : InfoColumnDataTypes.StringData;
                default:
                    return InfoColumnDataTypes.IntegerData;
            }
        }
    }
}
