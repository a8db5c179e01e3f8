/*
 * Returns null for null, empty or whitespace-only input, and otherwise rebuilds the text paragraph
 * by paragraph. Each trimmed paragraph of up to 100 characters is kept whole, and longer ones are
 * greedily packed word by word into lines of at most 100 characters. Paragraphs and the wrapped
 * lines are joined with Environment.NewLine.
 */
using System;
using System.Text;

namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Wraps long AI justification text so SuperToolTip lines break
    /// at word boundaries instead of becoming one unbreakable line.
    /// </summary>
    public static class AiJustificationTooltip
    {
        public static string Wrap(string justification)
        {
            if (string.IsNullOrWhiteSpace(justification))
                return null;

            const int maxWidth = 100;
            // CRLF is replaced before any lone CR, so "a\r\nb" gives two paragraphs rather than
            // three with an empty one in the middle.
            var paragraphs = justification.Trim().Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            var sb = new StringBuilder(justification.Length + 32);

            for (int pi = 0; pi < paragraphs.Length; pi++)
            {
                // Blank lines inside the text give empty paragraphs, so they are kept as empty
                // lines.
                if (sb.Length > 0)
                    sb.Append(Environment.NewLine);

                string para = paragraphs[pi].Trim();
                if (para.Length <= maxWidth)
                {
                    sb.Append(para);
                    continue;
                }

                string[] words = para.Split(' ');
                int lineLen = 0;
                for (int i = 0; i < words.Length; i++)
                {
                    string w = words[i];
                    // Runs of spaces give empty words, so they collapse to a single space.
                    if (w.Length == 0)
                        continue;

                    // If lineLen is 95, a 5-letter word needs 95 + 1 + 5 = 101 characters, so it
                    // starts a new line. A word longer than 100 characters is never split and sits
                    // on its own line.
                    if (lineLen > 0 && lineLen + 1 + w.Length > maxWidth)
                    {
                        sb.Append(Environment.NewLine);
                        lineLen = 0;
                    }
                    else if (lineLen > 0)
                    {
                        sb.Append(' ');
                        lineLen++;
                    }

                    sb.Append(w);
                    lineLen += w.Length;
                }
            }

            return sb.ToString();
        }
    }
}
