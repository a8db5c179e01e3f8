using System;
using System.Globalization;

namespace Optima.Common.Helpers
{
    public static class DecimalExtensions
    {
        public static string ToSQL(this decimal _valueToConvert)
        {
            // The en-US culture gives a dot decimal separator and no grouping, which suits SQL
            // literals whatever the user's locale.
            var ci = new System.Globalization.CultureInfo("en-US");
            return Convert.ToString(_valueToConvert, ci);
        }

        public static int ToInt(this decimal value)
        {
            // Convert.ToInt32 rounds to even (2.5 gives 2) and throws outside the Int32 range.
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// This extension method to decimal type formats the value with two decimal places,
        /// the given decimal separator and no thousands separator.
        /// </summary>
        public static string ToString(this decimal value, string decimalSeparator, int numberOfDecimalPlaces, string groupSeparator)
        {
            // numberOfDecimalPlaces and groupSeparator are ignored; the output always has exactly
            // two decimals and no grouping.
            NumberFormatInfo info = new NumberFormatInfo();
            info.NumberDecimalDigits = 2;
            info.NumberDecimalSeparator = decimalSeparator;
            info.NumberGroupSeparator = "";
            return value.ToString("0.00", info);
        }
    }
}
