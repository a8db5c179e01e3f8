using System.Text.RegularExpressions;

namespace TorvoVel.Main.Extensions
{
    /// <summary>
    /// Text helpers for display templates; a null text stays null.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Puts the text on one line: each run of line breaks becomes one space.
        /// </summary>
        public static string ToSingleLine(this string value)
        {
            return value == null ? null : Regex.Replace(value, @"[\r\n]+", " ");
        }

        /// <summary>
        /// Cuts the text to maxLength characters, ending it with suffix when it was cut.
        /// </summary>
        public static string Truncate(this string value, int maxLength, string suffix)
        {
            if (value == null || value.Length <= maxLength)
                return value;

            return value.Substring(0, maxLength) + suffix;
        }
    }
}
