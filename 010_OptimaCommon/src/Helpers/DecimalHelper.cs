/*
 * Parses decimal text by rewriting both ',' and '.' to the installed UI culture's decimal
 * separator and then parsing with that culture. When parsing fails it returns a caller-supplied
 * default, or zero.
 */
namespace Optima.Common.Helpers
{
    using System.Globalization;
    using System;

    public class DecimalHelper
    {
        public static decimal ConvertToDecimalByParsing(string strToConvert, decimal defaultValueIfConversionFail)
        {
            decimal dec;
            if (!TryParse(strToConvert, out dec))
            {
                return defaultValueIfConversionFail;
            }
            else
            {
                return dec;
            }
        }

        public static decimal ConvertToDecimalByParsing(string strToConvert)
        {
            return ConvertToDecimalByParsing(strToConvert, decimal.Zero);
        }

        /// <summary>
        /// Tries to parse a decimal number from a string based on the current culture.
        /// Works with both ',' and '.' separators
        /// </summary>
        public static bool TryParse(string strToConvert, out decimal dec)
        {
            // InstalledUICulture is the operating system's install culture, not the thread's
            // CurrentCulture.
            CultureInfo currentCulture = CultureInfo.InstalledUICulture;
            string currentCultureDecimalSep = currentCulture.NumberFormat.NumberDecimalSeparator;
            // Every comma and dot becomes the decimal separator, so group separators cannot be
            // used: "1.234,5" ends up with two separators and fails. A null string throws here.
            strToConvert = strToConvert.Replace(",", currentCultureDecimalSep).Replace(".", currentCultureDecimalSep);
            return decimal.TryParse(strToConvert, NumberStyles.Any, currentCulture, out dec);
        }
    }
}
