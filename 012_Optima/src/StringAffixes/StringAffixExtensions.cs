using System;

namespace Optima.Common.Helpers
{
    /// <summary>
    /// Odcinanie przedrostka i przyrostka tekstu (nazwy baz, adresy serwisow); wielkosc liter bez znaczenia.
    /// </summary>
    internal static class StringAffixExtensions
    {
        /// <summary>Usuwa przedrostek (np. "CDN_" z nazwy bazy), jesli tekst sie od niego zaczyna.</summary>
        public static string RemoveStartChars(this string text, string prefix)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(prefix))
                return text;
            return text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? text.Substring(prefix.Length) : text;
        }

        /// <summary>Usuwa przyrostek (np. "/svc.asmx" z adresu serwisu), jesli tekst sie na nim konczy.</summary>
        public static string TrimLast(this string text, string suffix)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(suffix))
                return text;
            return text.EndsWith(suffix, StringComparison.OrdinalIgnoreCase) ? text.Substring(0, text.Length - suffix.Length) : text;
        }
    }
}
