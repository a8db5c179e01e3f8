/*
 * Extension conversions from loosely typed values. Null, DBNull and any value whose ToString is
 * empty map to a default (zero, or a fixed DateTime for dates) instead of being passed to Convert.
 */
using System;

namespace ValueConversions
{
	internal static class ObjectExtensions2
	{
		public static int ToInt(this object value)
		{
			return IsEmpty(value) ? 0 : Convert.ToInt32(value);
		}

		public static double ToDouble(this object value)
		{
			return IsEmpty(value) ? 0d : Convert.ToDouble(value);
		}

		public static decimal ToDecimal(this object value)
		{
			return IsEmpty(value) ? 0.00m : Convert.ToDecimal(value);
		}

		public static DateTime ToDateTime(this object value)
		{
			return IsEmpty(value) ? new DateTime(1899, 12, 30) : Convert.ToDateTime(value);
		}

		private static bool IsEmpty(object value)
		{
			return value == null || value is DBNull || string.IsNullOrEmpty(value.ToString());
		}
	}
}
