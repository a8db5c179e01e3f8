/*
 * String utilities for list filtering and display text: joining non-empty parts, stripping leading
 * digit and ampersand prefixes, building culture-tolerant number patterns for Search, escaping
 * values for ADO filters and LIKE patterns, splitting text at a length limit, rewriting SQL
 * CONVERT calls into DataView Convert syntax, and removing whitespace. Most members stand alone.
 * ReplaceDataType uses the ConvertCall regex and ClrTypeName, and recurses into both the converted
 * inner expression and the rest of the filter.
 */
namespace Optima.Common.Helpers {
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.IO;
    using System.Collections.Concurrent;

    public class StringHelper {
        public const string Tab = "\t";
        public const string LF = "\n";
        public const string CR = "\r";

        /// <summary>
        /// Null and empty parts are dropped before joining, so no doubled separators appear, e.g.
        /// ("-", "a", "", "b") gives "a-b".
        /// </summary>
        public string JoinNonEmpty(String separator, params String[] strings) {
            return String.Join(separator, Array.FindAll(strings, s => !String.IsNullOrEmpty(s)));
        }
        public string RemoveAmpersandsAndDigits(string str)
        {
            // A prefix is dropped only if a space sits after position 0 and every character before
            // it is a digit or '&'. Substring keeps that space, so "12& Plik" becomes " Plik".
            var spaceIdx = str.IndexOf(' ');
            if (spaceIdx > 0)
            {
                //sprawdz czy wszystkie znaki przed pierwsza spacja to to cyfry lub '&'
                bool onlyAmpInDigit = true;
                for (int i = 0; i < spaceIdx && onlyAmpInDigit; i++)
                {
                    int n = 0;
                    char ch = str[i];
                    if (ch != ' ' && !int.TryParse(ch.ToString(), out n) && ch != '&')
                        onlyAmpInDigit = false;
                }

                if(onlyAmpInDigit) //usun to wszystko bo tylko to sa znaki specjalne
                    str = str.Substring(spaceIdx);
            }
            // Ampersands left anywhere in the text are removed too, so "&Plik" becomes "Plik".
            return str.Replace("&", string.Empty);
        }

        public string ParsePattern(string pattern) {
            // The text is escaped first so it matches literally. Each digit run is then rebuilt
            // with an optional currency or number group separator between its digits, so a search
            // for "1234" also matches "1 234" or "1,234", depending on the current UI culture.
            pattern = Regex.Escape(pattern);
            MatchCollection m = Regex.Matches(pattern, @"(\d+)");
            if (m.Count > 0) {
                foreach (Match match in m) {
                    string[] chars = Array.ConvertAll(match.Value.ToCharArray(), o => o.ToString());
                    string s_pattern = string.Join("((" + Regex.Escape(CultureInfo.CurrentUICulture.NumberFormat.CurrencyGroupSeparator) + "|" + Regex.Escape(CultureInfo.CurrentUICulture.NumberFormat.NumberGroupSeparator) + ")?)", chars);
                    pattern = pattern.Replace(match.Value, s_pattern);
                }
            }
            return pattern;
        }
        public bool Search(string input, string pattern, out string foundText) {
            // Matching ignores case. A failed match leaves foundText as an empty string.
            Match match = Regex.Match(input, pattern, RegexOptions.IgnoreCase);
            foundText = match.Value;
            return match.Success;
        }

        /// <summary>
        /// Rewrites the T-SQL CONVERT(type, expression) calls of a list filter into the DataView form
        /// Convert(expression, 'System.Type'), so the same filter can be applied to rows held in memory.
        /// </summary>
        public static string ReplaceDataType(string filterExpression) {
            // The scan starts at depth 1, just after the comma of CONVERT, and counts parentheses
            // outside single-quoted literals until the closing one. Unbalanced input is returned
            // unchanged. For example, "CONVERT(VARCHAR(10), Data) = 'x'" gives inner "Data" and
            // returns "Convert(Data, 'System.String') = 'x'".
            if (String.IsNullOrEmpty(filterExpression))
                return filterExpression;
            Match match = ConvertCall.Match(filterExpression);
            if (!match.Success)
                return filterExpression;
            int start = match.Index + match.Length, depth = 1, i = start;
            bool quoted = false;
            for (; i < filterExpression.Length && depth > 0; i++) {
                char c = filterExpression[i];
                if (c == '\'') quoted = !quoted;
                else if (!quoted && c == '(') depth++;
                else if (!quoted && c == ')') depth--;
            }
            if (depth > 0)
                return filterExpression;
            string inner = ReplaceDataType(filterExpression.Substring(start, i - 1 - start));
            string typeName = ClrTypeName(match.Groups["type"].Value);
            // For unknown types, the original CONVERT text is kept but wraps the already rewritten
            // inner expression. The remainder is processed recursively so every later call is
            // rewritten as well.
            string converted = typeName == null
                ? filterExpression.Substring(match.Index, match.Length) + inner + ")"
                : "Convert(" + inner + ", '" + typeName + "')";
            return filterExpression.Substring(0, match.Index) + converted + ReplaceDataType(filterExpression.Substring(i));
        }

        /// <summary>
        /// The type is letters only. A size such as (10), (18, 2) or (MAX) is skipped, and the
        /// match ends after the comma and any spaces, so the converted expression begins at the
        /// match end.
        /// </summary>
        private static readonly Regex ConvertCall = new Regex(@"\bCONVERT\s*\(\s*(?<type>[A-Za-z]+)\s*(\(\s*[\d\s,]*\s*\)|\(\s*MAX\s*\))?\s*,\s*", RegexOptions.IgnoreCase);

        /// <summary>
        /// Matching is case-insensitive. Any unlisted type returns null, which makes
        /// ReplaceDataType leave that call in its SQL form.
        /// </summary>
        private static string ClrTypeName(string sqlType) {
            switch (sqlType.ToUpperInvariant()) {
                case "INT": return "System.Int32";
                case "SMALLINT": return "System.Int16";
                case "TINYINT": return "System.Byte";
                case "BIGINT": return "System.Int64";
                case "BIT": return "System.Boolean";
                case "DECIMAL": case "NUMERIC": case "MONEY": case "SMALLMONEY": return "System.Decimal";
                case "FLOAT": return "System.Double";
                case "REAL": return "System.Single";
                case "DATETIME": case "SMALLDATETIME": case "DATE": case "DATETIME2": return "System.DateTime";
                case "VARCHAR": case "NVARCHAR": case "CHAR": case "NCHAR": case "TEXT": case "NTEXT": return "System.String";
                case "UNIQUEIDENTIFIER": return "System.Guid";
                default: return null;
            }
        }

        /// <summary>
        /// Each byte becomes two uppercase hex digits, e.g. {0x0A, 0xFF} gives "0AFF".
        /// </summary>
        public static string ByteArrayToHexString(byte[] array) {
            StringBuilder b = new StringBuilder();
            foreach (byte item in array) {
                b.Append(item.ToString("X2"));
            }
            return b.ToString();
        }

        /// <summary>
        /// Formatuje string w taki sposób żeby nie zostawić łamiących apostrofów, np. gdy wyszukiwane będą nazwy towarów (BAG'A S) - jako apostrof traktowany jest tylko '
        /// </summary>
        /// <param name="value">Wartość do przetworzenia</param>
        /// <returns>Dostosowany do użycia w ADO string</returns>
        public static string EscapeAdoSpecialCharacters(string value) {
            // Doubling each apostrophe keeps it inside a quoted literal, e.g. "BAG'A S" becomes
            // "BAG''A S".
            return value.Replace("'","''");
        }

        public static string[] SplitOnPosition(string text, int maxLen) {
            // The break position is one past the last space, comma, period or hyphen found in the
            // first maxLen characters. LastIndexOfAny gives -1 when there is none, so position 0
            // selects a hard split at maxLen. Both halves are trimmed.
            int position = text.Sub(0, maxLen).LastIndexOfAny(" ,.-".ToCharArray()) + 1;
            string[] result = new string[] { String.Empty, String.Empty };

            if (position > 0) {
                result[0] = text.Sub(0, position).Trim();
                result[1] = text.Sub(position).Trim();
            } else {
                result[0] = text.Sub(0, maxLen).Trim();
                result[1] = text.Sub(maxLen).Trim();
            }
            return result;
        }

        public static string EscapeSpecialCharacters(string value) {
			// Text without '_', '%' or '[' is returned as is. Otherwise each of these is wrapped
			// in brackets so LIKE reads it literally, e.g. "50%_a" becomes "50[%][_]a".
			if (value.IndexOfAny(new[] { '_', '%', '[' }) < 0)
				return value;

			var sb = new StringBuilder();
			var reader = new StringReader(value);

			for (var character = reader.Read(); character != -1; character = reader.Read()) {
				switch ((char)character) {
					case '%':
					case '[':
					case '_':
						sb.Append('[');
						sb.Append((char)character);
						sb.Append(']');
						continue;
				}
				sb.Append((char)character);
			}

			return sb.ToString();
		}

        public static string RemoveWhitespace(string value) {
            // Null input gives an empty string, not null. Char.IsWhiteSpace also drops tabs, line
            // breaks and non-breaking spaces.
            if (String.IsNullOrEmpty(value))
                return String.Empty;

            return new String(Enumerable.ToArray(from c in value
                                                 where !Char.IsWhiteSpace(c)
                                                 select c));
        }

        /// <summary>
        /// Hyphens are dropped along with whitespace, e.g. "12-34 56" gives "123456".
        /// </summary>
        public static string RemoveHyphensAndWhitespace(string value) {
            if (String.IsNullOrEmpty(value))
                return String.Empty;

            return new String(Enumerable.ToArray(from c in value
                                                 where !Char.IsWhiteSpace(c) && c != '-'
                                                 select c));
        }
    }
}
