/*
 * Small text helpers for building SQL: conditional WHERE and comma fragments, apostrophe doubling,
 * and removal of the N prefix in front of string literals.
 */
using System.Text;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Querying
{
    internal class NullSqlStringParameterValueProvider
    {
        /// <summary>
        /// Returns the keyword and value padded with spaces, or an empty string for a null or empty
        /// value, so callers can append the result without checking.
        /// </summary>
        internal string GetWhere(string keyword, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return " " + keyword + " " + value + " ";
            }
            return string.Empty;
        }

        internal string GetComma(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return ", " + value + " ";
            }
            return string.Empty;
        }

        internal string DoubleApostrophe(string value)
        {
            return StringExtensions.DoubleApostrophe(value);
        }

        /// <summary>
        /// Walks the text and tracks which quote character is open; on entering a literal it drops
        /// an uppercase N written just before it. A closing quote followed by the same quote is an
        /// escaped quote and keeps the literal open, so N'a''b' becomes 'a''b'.
        /// </summary>
        internal static string RemoveUnicodePrefixes(string sql)
        {
            StringBuilder result = new StringBuilder();
            char[] quoteChars = new[] { '\'', '"' };
            char openQuote = '\0';
            bool quoteClosed = false;
            foreach (char current in sql)
            {
                // The character after a possible closing quote decides the case: the same quote
                // again stays inside the literal, and anything else ends it and is then handled as
                // ordinary text.
                if (quoteClosed)
                {
                    quoteClosed = false;
                    if (current == openQuote)
                    {
                        result.Append(current);
                        continue;
                    }
                    openQuote = '\0';
                }
                if (openQuote == '\0')
                {
                    if (CommonExtensions.In(current, quoteChars))
                    {
                        openQuote = current;
                        if (result.Length > 0 && result[result.Length - 1] == 'N')
                        {
                            result.Remove(result.Length - 1, 1);
                        }
                    }
                }
                else if (current == openQuote)
                {
                    quoteClosed = true;
                }
                result.Append(current);
            }
            return result.ToString();
        }
    }
}
