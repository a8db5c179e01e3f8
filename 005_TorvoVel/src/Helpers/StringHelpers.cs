using System.Globalization;

namespace TorvoVel.Helpers
{
    public static class StringHelpers
    {
        /// <summary>
        /// Label text kept in Polish because it is a display value.
        /// </summary>
        public const string PointOfDelivery = "Punkt odbioru";

        /// <summary>
        /// Returns null for null, empty, whitespace or unparsable input instead of throwing.
        /// </summary>
        public static decimal? ConvertToDecimalNullable(this string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            // Invariant culture means "1.5" parses, and a single comma decimal such as "1,5"
            // with no dot is read as one and a half.
            int comma = value.IndexOf(',');
            if (comma >= 0 && comma == value.LastIndexOf(',') && value.IndexOf('.') < 0)
            {
                value = value.Replace(',', '.');
            }

            if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal result))
            {
                return result;
            }

            return null;
        }
    }
}
