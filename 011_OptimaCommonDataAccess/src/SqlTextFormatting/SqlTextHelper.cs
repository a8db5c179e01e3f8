/*
 * Helpers for assembling SQL text: optional fragments that collapse to empty for a null or empty
 * value, quote doubling, and removal of N prefixes from literals.
 */
using System.Text;
using Optima.Common.Helpers;

namespace SqlTextFormatting {
	class SqlTextHelper {
		internal string FormatOptionalPair(string keyword, string value) {
			return string.IsNullOrEmpty(value) ? string.Empty : (" " + keyword + " " + value + " ");
		}
		internal string FormatOptionalListItem(string item) {
			return string.IsNullOrEmpty(item) ? string.Empty : (", " + item + " ");
		}
		internal string EscapeQuotes(string text) {
			return text.DoubleApostrophe();
		}
		/// <summary>
		/// Tracks the open quote, drops an N right before an opening quote, and keeps doubled
		/// quotes inside the literal. Example: N'a''b' becomes 'a''b'.
		/// </summary>
		internal static string RemoveUnicodeLiteralPrefixes(string sql) {
			var result = new StringBuilder();
			var quotes = new[] { '\'', '"'};
			var openQuote = '\0';
			bool pendingClose = false;
			foreach ( char ch in sql ) {
				if ( pendingClose ) {
					pendingClose = false;
					if ( ch == openQuote ) {
						result.Append(ch);
						continue;
					} else openQuote = '\0';
				}
				if ( openQuote == 0 ) {
					if ( ch.In(quotes) ) {
						openQuote = ch;
						if ( result.Length > 0 && result[result.Length - 1] == 'N' ) {
							result.Remove(result.Length - 1, 1);
						}
					}
				} else if ( ch == openQuote ) {
					pendingClose = true;
				}
				result.Append(ch);
			}
			return result.ToString();
		}
	}
}
