using System;

namespace Optima.Common.View.WinForms.Login
{
    /// <summary>
    /// Line handling of a multi-line text (the company list's tooltip, to which LoginView adds and from which it removes
    /// the start-company note). Declared nowhere in the first commit; written from its caller.
    /// </summary>
    internal static class StringLineExtensions
    {
        /// <summary>The text with the line added on a new line (the line alone when the text is empty).</summary>
        public static string AppendNewLine(this string text, string line)
        {
            return string.IsNullOrEmpty(text) ? line : text + Environment.NewLine + line;
        }

        /// <summary>The text without the line breaks left at its end.</summary>
        public static string RemoveNewLine(this string text)
        {
            return text == null ? null : text.TrimEnd('\r', '\n');
        }
    }
}
