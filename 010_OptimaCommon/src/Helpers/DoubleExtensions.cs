/*
 * Parses a string to double with the same separator rewrite as DecimalHelper.TryParse, returning a
 * default (zero when omitted) on failure. Also formats a double as a version string with four
 * decimals.
 */
using System;
using System.Globalization;

namespace Optima.Common.Helpers
{
    public static class DoubleExtensions
    {
        public static double ConvertToDoubleByParsing(this string strToConvert, double defaultValueIfConversionFail)
        {
            CultureInfo currentCulture = CultureInfo.InstalledUICulture;
            string currentCultureDecimalSep = currentCulture.NumberFormat.NumberDecimalSeparator;
            // Both ',' and '.' become the installed UI culture's separator, so text with group
            // separators fails and yields the default.
            strToConvert = strToConvert.Replace(",", currentCultureDecimalSep).Replace(".", currentCultureDecimalSep);
            double dec;
            if (!double.TryParse(strToConvert, NumberStyles.Any, currentCulture, out dec))
            {
                return defaultValueIfConversionFail;
            }
            else
            {
                return dec;
            }
        }

        public static double ConvertToDoubleByParsing(this string strToConvert)
        {
            return ConvertToDoubleByParsing(strToConvert, 0d);
        }

        public static string GetVersion(this double version)
        {
            // "0.0000" rounds to exactly four fraction digits, using the current culture's
            // separator before ReplaceComaWithDot receives the text.
            return version.ToString("0.0000").ReplaceComaWithDot();
        }
    }
}
