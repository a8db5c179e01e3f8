/*
 * Converts loosely typed values, such as command arguments, to a requested type without throwing.
 * TryConvert returns false, with result left at default, for null, DBNull or any failed
 * conversion, because every exception is caught. DateTime targets get string parsing with optional
 * exact formats. Other targets go through Convert.ChangeType with the invariant culture unless a
 * provider is given.
 */
#nullable enable
using System;
using System.Globalization;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Optima.Common.Logic.AiAssistant.Ksiegowosc
{
    public static class ConversionHelper
    {
        /// <summary>
        /// DefaultDateFormat exposes this value so callers can pass it to TryConvert as a custom
        /// format.
        /// </summary>
        private static readonly string _defaultDateFormat = "yyyy-MM-dd";

        public static string DefaultDateFormat
        {
            get { return _defaultDateFormat; }
        }

        /// <summary>
        /// Generic conversion method that tries to convert a value to type T.
        /// Supports custom date formats and conversions of convertible values.
        /// </summary>
        public static bool TryConvert<T>(object input, out T result, IFormatProvider? formatProvider = null, string[]? customFormats = null)
        {
            result = default!;
            try
            {
                if (input == null || input == DBNull.Value) return false;

                Type targetType = typeof(T);

                // Direct cast
                if (input is T typedInput)
                {
                    result = typedInput;
                    return true;
                }

                // Special handling for DateTime
                if (targetType == typeof(DateTime))
                {
                    var inputString = input as string;
                    if (inputString != null)
                    {
                        // Custom date formats (optional)
                        if (customFormats != null && customFormats.Length > 0)
                        {
                            // Exact formats are tried before general parsing. A string that
                            // matches neither reaches the IConvertible branch, where ChangeType
                            // throws and the catch returns false.
                            if (DateTime.TryParseExact(inputString, customFormats, formatProvider ?? CultureInfo.InvariantCulture,
                                DateTimeStyles.None, out var exactDate))
                            {
                                result = (T)(object)exactDate;
                                return true;
                            }
                        }

                        // Standard DateTime parsing
                        if (DateTime.TryParse(inputString, formatProvider ?? CultureInfo.InvariantCulture,
                            DateTimeStyles.None, out var parsedDate))
                        {
                            result = (T)(object)parsedDate;
                            return true;
                        }
                    }

                    // DateTime from IConvertible (e.g., numbers or other DateTime-like types)
                    if (input is IConvertible)
                    {
                        // For a non-string input such as an int, ChangeType to DateTime throws
                        // InvalidCastException, and the catch turns that into false.
                        result = (T)Convert.ChangeType(input, targetType, formatProvider ?? CultureInfo.InvariantCulture);
                        return true;
                    }

                    return false;
                }

                // Numeric or other convertible types
                if (input is IConvertible)
                {
                    // Example: "12" to int gives 12. "12.5" to int throws FormatException and
                    // returns false. The double 12.7 to int rounds to 13.
                    result = (T)Convert.ChangeType(input, targetType, formatProvider ?? CultureInfo.InvariantCulture);
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
