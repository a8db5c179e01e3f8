/*
 * Turns CLR values into SQL Server literal text for building query strings. Dates go through the
 * SQL date helper, and decimal and floating values are formatted invariantly. Strings are quoted
 * with inner quotes doubled, and booleans become 1 or 0. Any other value passes through unchanged.
 */
using System;
using System.Globalization;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Enums;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.SqlClient.MsSql
{
    [System.ComponentModel.Localizable(false)]
    public class MsSqlFieldValueConverter : IFieldValueConverter
    {
        public object ConvertValue(object value, bool convertType = false)
        {
            if (value is DateTime)
            {
                return ((DateTime) value).ToSqlWithTime(DbServerType.MsSql);
            }

            if (value is decimal || value is double || value is float)
            {
                return ((IConvertible) value).ToString(CultureInfo.InvariantCulture.NumberFormat);
            }

            if (value is string)
            {
                // convertType adds the N prefix for a Unicode literal; for example, O'Neil becomes
                // N'O''Neil'.
                return (convertType ? "N" : string.Empty) + "'" + (value as string).Replace("'", "''") + "'";
            }

            // A boxed bool matches bool? here, so true gives 1. A null value never reaches this
            // branch because the type test fails on null.
            if (value is bool?)
            {
                var boolNull = value as bool?;
                return boolNull.Value ? 1 : 0;
            }

            return value;
        }

        public object[] ConvertValues(object[] values, bool convertType = false)
        {
            var convertedValues = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                convertedValues[i] = ConvertValue(values[i], convertType);
            }
            return convertedValues;
        }
    }
}
