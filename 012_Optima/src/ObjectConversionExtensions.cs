/*
 * Extension methods that read loosely typed values, such as database fields, into numbers and
 * dates. Null, DBNull and values whose ToString is empty become 0 or a fixed fallback date.
 * Anything else goes through Convert, which throws when it cannot convert the value, for example a
 * whitespace-only string.
 */
using System;

internal static class ObjectConversionExtensions
{
    public static int ToInt(this object a)
    {
        if (a == null || a.GetType() == typeof(DBNull) || string.IsNullOrEmpty(a.ToString()))
        {
            return 0;
        }
        else
        {
            return Convert.ToInt32(a);
        }
    }

    public static double ToDouble(this object a)
    {
        if (a == null || a.GetType() == typeof(DBNull) || string.IsNullOrEmpty(a.ToString()))
        {
            return 0.0;
        }
        else
        {
            return Convert.ToDouble(a);
        }
    }

    public static decimal ToDecimal(this object a)
    {
        if (a == null || a.GetType() == typeof(DBNull) || string.IsNullOrEmpty(a.ToString()))
        {
            return 0.00m;
        }
        else
        {
            return Convert.ToDecimal(a);
        }
    }

    public static DateTime ToDateTime(this object a)
    {
        if (a == null || a.GetType() == typeof(DBNull) || string.IsNullOrEmpty(a.ToString()))
        {
            // Empty input gives the fixed date built here, not DateTime.MinValue.
            return new DateTime(1899, 12, 30);
        }
        else
        {
            return Convert.ToDateTime(a);
        }
    }
}
