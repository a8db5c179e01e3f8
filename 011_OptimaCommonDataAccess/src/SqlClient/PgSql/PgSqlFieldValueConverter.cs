/*
 * Turns CLR values into PostgreSQL literal text for query filters. Dates go through ToSqlWithTime,
 * and decimal, double and float are written in invariant culture. Strings are quoted with embedded
 * single quotes doubled, and booleans become bit literals. Any other value, including null, is
 * returned unchanged.
 */
using Optima.Common.DataAccess.Querying;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using System;
using System.Globalization;
using System.ComponentModel;

namespace Optima.Common.DataAccess.SqlClient.PgSql
{
    [Localizable(false)]
    public class PgSqlFieldValueConverter : IFieldValueConverter
    {
        public object ConvertValue(object value, bool convertType = false)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToSqlWithTime(DbServerType.PostgreSql);
            }
            if (value is decimal ||
                value is double ||
                value is float)
            {
                // Invariant formatting keeps a dot decimal separator, so 1.5 is written as 1.5
                // even under a culture that writes 1,5.
                return ((IConvertible)value).ToString(CultureInfo.InvariantCulture.NumberFormat);
            }

            var asString = value as string;
            if (asString != null)
            {
                // Doubling quotes keeps the literal intact: it's becomes 'it''s', or N'it''s' when
                // convertType is true.
                return (convertType ? "N" : String.Empty) + "'" + asString.Replace("'", "''") + "'";
            }

            var asBool = value as bool?;
            if (asBool != null)
            {
                // A boxed bool matches the nullable test, so true is written as B'1' and false as
                // B'0'.
                return asBool.Value ? "B'1'" : "B'0'";
            }

            return value;
        }

        public object[] ConvertValues(object[] values, bool convertType = false)
        {
            // Each element is converted on its own into a new array, and the input array is left
            // as it was.
            var result = new object[values.Length];
            for (var i = 0; i < values.Length; i++)
            {
                result[i] = ConvertValue(values[i], convertType);
            }
            return result;
        }
    }
}
