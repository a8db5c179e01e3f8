/*
 * Converts recordset field values, mapping null or DBNull to 0 or to an empty string.
 * GetValOrDefaultString casts, so a non-string value throws InvalidCastException.
 */
using System;

namespace MailClient
{
    class RSHelper
    {
        public static long GetValOrDefaultLong(object val)
        {
            if (val != null && val != DBNull.Value)
                return Convert.ToInt64(val);
            else
                return 0;
        }

        public static string GetValOrDefaultString(object val)
        {
            if (val != null && val != DBNull.Value)
                return (string)val;
            else
                return "";
        }
    }
}
