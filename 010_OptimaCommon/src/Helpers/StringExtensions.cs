using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Optima.Common.Helpers
{
	/// <summary>
	/// Text helpers the program's code calls as extensions of string.
	/// </summary>
	public static class StringExtensions
	{
		public static bool IsNullOrEmpty(this string text)
		{
			return string.IsNullOrEmpty(text);
		}

		/// <summary>
		/// The enum member a text names (as the member's ToString() wrote it); defaultValue when the text names none.
		/// </summary>
		public static T ToEnum<T>(this string value, T defaultValue) where T : struct
		{
			T result;
			return Enum.TryParse(value, true, out result) ? result : defaultValue;
		}

		/// <summary>Null, empty or only white space.</summary>
		public static bool IsNullOrBlank(this string text)
		{
			return string.IsNullOrWhiteSpace(text);
		}

		/// <summary>
		/// Substring that never throws: a start past the end gives "", a length past the end is cut to the end.
		/// </summary>
		public static string Sub(this string text, int startIndex, int length)
		{
			if (text == null)
				return null;
			if (startIndex < 0)
				startIndex = 0;
			if (startIndex >= text.Length || length <= 0)
				return string.Empty;
			return text.Substring(startIndex, Math.Min(length, text.Length - startIndex));
		}

		public static string Sub(this string text, int startIndex)
		{
			return text == null ? null : text.Sub(startIndex, text.Length);
		}

		/// <summary>
		/// Replaces every occurrence of oldValue except the last one.
		/// </summary>
		public static string ReplaceAllButLast(this string text, string oldValue, string newValue)
		{
			if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(oldValue))
				return text;
			int last = text.LastIndexOf(oldValue, StringComparison.Ordinal);
			if (last < 0)
				return text;
			return text.Substring(0, last).Replace(oldValue, newValue) + text.Substring(last);
		}

		public static string ReplaceComaWithDot(this string text)
		{
			return text?.Replace(",", ".");
		}

		/// <summary>
		/// Decimal of the text in the current culture; a dot or a comma is taken as the decimal mark.
		/// </summary>
		public static decimal ToDec(this string text)
		{
			string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			string normalized = text.Trim().Replace(" ", string.Empty).Replace(",", separator).Replace(".", separator);
			return decimal.Parse(normalized, NumberStyles.Number, CultureInfo.CurrentCulture);
		}

		public static DateTime ToDateT(this string text)
		{
			return DateTime.Parse(text, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Letters without their diacritics ("Łódź" gives "Lodz").
		/// </summary>
		public static string RemoveAccent(this string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;
			string decomposed = text.Replace('ł', 'l').Replace('Ł', 'L').Normalize(NormalizationForm.FormD);
			var result = new StringBuilder(decomposed.Length);
			foreach (char c in decomposed.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark))
				result.Append(c);
			return result.ToString().Normalize(NormalizationForm.FormC);
		}

		/// <summary>
		/// The text without diacritics; with keepPolishLetters the text stays as it is (bank files that take
		/// Polish letters).
		/// </summary>
		public static string RemoveDiacritics(this string text, bool keepPolishLetters)
		{
			return keepPolishLetters ? text : text.RemoveAccent();
		}

		/// <summary>Only the digits of the text ("PL 61-1090" gives "611090").</summary>
		public static string RemoveNotDigit(string text)
		{
			return text == null ? null : new string(text.Where(char.IsDigit).ToArray());
		}

		public static bool EqualsIC(this string text, string other)
		{
			return string.Equals(text, other, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Both name the same path: full paths compared without case and without a trailing separator.
		/// </summary>
		public static bool PathEquals(this string path, string other)
		{
			if (path == null || other == null)
				return path == other;
			return string.Equals(NormalizePath(path), NormalizePath(other), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>Index of the last digit in the text, -1 when it has none (e.g. "12,50 zł" gives 4).</summary>
		public static int GetLastDigitIndex(this string text)
		{
			if (text == null)
				return -1;
			for (int i = text.Length - 1; i >= 0; i--)
				if (char.IsDigit(text[i]))
					return i;
			return -1;
		}

		public static string RemoveLastChar(this string text)
		{
			return string.IsNullOrEmpty(text) ? text : text.Substring(0, text.Length - 1);
		}

		private static string NormalizePath(string path)
		{
			return Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
		}

		/// <summary>
		/// Doubles each apostrophe, so the text can stand inside a quoted SQL literal.
		/// </summary>
		public static string DoubleApostrophe(this string text)
		{
			return text == null ? null : text.Replace("'", "''");
		}

		/// <summary>
		/// The text as a quoted SQL literal ('...', apostrophes doubled); null gives NULL.
		/// </summary>
		public static string ToSql(this string text)
		{
			return text == null ? "NULL" : "'" + text.DoubleApostrophe() + "'";
		}

		/// <summary>
		/// The text as a T-SQL N'...' literal; null gives NULL.
		/// </summary>
		public static string ToSqlNVarchar(this string text)
		{
			return text == null ? "NULL" : "N'" + text.DoubleApostrophe() + "'";
		}

		/// <summary>string.Format with the text as the format.</summary>
		public static string FormatString(this string format, params object[] args)
		{
			return string.Format(format, args);
		}

		/// <summary>Puts one space in place of each line break (CR LF, CR or LF), so the text stays on one line.</summary>
		public static string ReplaceNewLineBySpace(this string text)
		{
			if (text == null)
				return null;
			return text.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
		}

		public static System.Security.SecureString ToSecureString(this string text)
		{
			var secure = new System.Security.SecureString();
			if (text != null)
			{
				foreach (char c in text)
					secure.AppendChar(c);
			}
			secure.MakeReadOnly();
			return secure;
		}

		/// <summary>
		/// Drops the characters XML 1.0 does not allow (control characters other than tab, line feed and carriage
		/// return, unpaired surrogates, U+FFFE and U+FFFF).
		/// </summary>
		public static string RemoveIllegalXMLCharacters(this string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;
			var sb = new StringBuilder(text.Length);
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (char.IsHighSurrogate(c) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
				{
					sb.Append(c).Append(text[++i]);
				}
				else if (c == '\t' || c == '\n' || c == '\r' || (c >= 0x20 && c <= 0xD7FF) || (c >= 0xE000 && c <= 0xFFFD))
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
