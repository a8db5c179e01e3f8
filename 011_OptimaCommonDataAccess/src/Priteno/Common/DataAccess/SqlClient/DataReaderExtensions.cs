/*
 * Extension methods that read one typed column from an IDataReader and turn a database NULL into a
 * fixed default instead of letting the typed getter fail: 0 for numbers, String.Empty, null,
 * Guid.Empty, false or DateTime.MinValue. Each type has two overloads. The by-name one looks up
 * the ordinal with GetOrdinal and delegates to the by-ordinal one, which does the IsDBNull test
 * and then calls the reader's typed getter. Because a NULL and a stored default look the same to
 * the caller, a column holding 0 or an empty string cannot be told apart from a missing value.
 */
using System;
using System.Data;

namespace Optima.Common.DataAccess.SqlClient
{
    public static class DataReaderExtensions
    {
        /// <summary>
        /// An unknown column name fails in GetOrdinal before any NULL check is made.
        /// </summary>
        public static int GetSafeByte(this IDataReader reader, string name)
        {
            return reader.GetSafeByte(reader.GetOrdinal(name));
        }

        /// <summary>
        /// The byte read is widened to int; a NULL and a stored 0 both come back as 0.
        /// </summary>
        public static int GetSafeByte(this IDataReader reader, int i)
        {
            // GetByte is called directly, without conversion, so the column's provider type must
            // match what GetByte accepts; the same holds for the other typed getters below, except
            // GetSafeFloat.
            return reader.IsDBNull(i) ? 0 : reader.GetByte(i);
        }

        public static int GetSafeInt32(this IDataReader reader, string name)
        {
            return reader.GetSafeInt32(reader.GetOrdinal(name));
        }

        public static int GetSafeInt32(this IDataReader reader, int i)
        {
            return reader.IsDBNull(i) ? 0 : reader.GetInt32(i);
        }

        public static string GetSafeString(this IDataReader reader, string name)
        {
            return reader.GetSafeString(reader.GetOrdinal(name));
        }

        public static string GetSafeString(this IDataReader reader, int i)
        {
            // NULL becomes String.Empty, never null, so callers can use the result without a null
            // check but cannot see that the value was missing.
            return reader.IsDBNull(i) ? String.Empty : reader.GetString(i);
        }

        public static double GetSafeDouble(this IDataReader reader, string name)
        {
            return reader.GetSafeDouble(reader.GetOrdinal(name));
        }

        public static double GetSafeDouble(this IDataReader reader, int i)
        {
            return reader.IsDBNull(i) ? 0 : reader.GetDouble(i);
        }

        public static object GetSafeValue(this IDataReader reader, string name)
        {
            return reader.GetSafeValue(reader.GetOrdinal(name));
        }

        public static object GetSafeValue(this IDataReader reader, int i)
        {
            // Returns null rather than DBNull.Value, so callers can test the result with == null
            // or ??.
            return reader.IsDBNull(i) ? null : reader.GetValue(i);
        }

        public static Guid GetSafeGuid(this IDataReader reader, string name)
        {
            return reader.GetSafeGuid(reader.GetOrdinal(name));
        }

        public static Guid GetSafeGuid(this IDataReader reader, int i)
        {
            return reader.IsDBNull(i) ? Guid.Empty : reader.GetGuid(i);
        }

        public static bool GetSafeBoolean(this IDataReader reader, string name)
        {
            return reader.GetSafeBoolean(reader.GetOrdinal(name));
        }

        public static bool GetSafeBoolean(this IDataReader reader, int i)
        {
            // The && short-circuits, so GetBoolean is reached only for a non-NULL value; NULL
            // reads as false.
            return !reader.IsDBNull(i) && reader.GetBoolean(i);
        }

        public static DateTime GetSafeDateTime(this IDataReader reader, string name)
        {
            return reader.GetSafeDateTime(reader.GetOrdinal(name));
        }

        public static DateTime GetSafeDateTime(this IDataReader reader, int i)
        {
            // DateTime.MinValue stands in for NULL; callers must compare against it to detect a
            // missing date.
            return reader.IsDBNull(i) ? DateTime.MinValue : reader.GetDateTime(i);
        }

        public static decimal GetSafeDecimal(this IDataReader reader, string name)
        {
            return reader.GetSafeDecimal(reader.GetOrdinal(name));
        }

        public static decimal GetSafeDecimal(this IDataReader reader, int i)
        {
            return reader.IsDBNull(i) ? Decimal.Zero : reader.GetDecimal(i);
        }

        public static float GetSafeFloat(this IDataReader reader, string name)
        {
            return reader.GetSafeFloat(reader.GetOrdinal(name));
        }

        public static float GetSafeFloat(this IDataReader reader, int i)
        {
            // Reads the raw value and converts it to float, so real and float columns both work;
            // values beyond float range become infinity and extra precision is lost.
            return reader.IsDBNull(i) ? default(float) : Convert.ToSingle(reader.GetValue(i));
        }

        public static short GetSafeInt16(this IDataReader reader, string name)
        {
            return reader.GetSafeInt16(reader.GetOrdinal(name));
        }

        public static short GetSafeInt16(this IDataReader reader, int i)
        {
            // default(short) is 0, the same default the other numeric readers use.
            return reader.IsDBNull(i) ? default(short) : reader.GetInt16(i);
        }

        public static long GetSafeInt64(this IDataReader reader, string name)
        {
            return reader.GetSafeInt64(reader.GetOrdinal(name));
        }

        public static long GetSafeInt64(this IDataReader reader, int i)
        {
            // The literal 0 is widened to long, so NULL gives 0L.
            return reader.IsDBNull(i) ? 0 : reader.GetInt64(i);
        }
    }
}
