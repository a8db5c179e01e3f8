using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.Sms
{
    /// <summary>
    /// Cutting of a long SMS text into parts (used by SmsSplit.SplitMessage).
    /// </summary>
    internal static class SmsTextSplitExtensions
    {
        /// <summary>
        /// Cuts the text into parts of at most maxLength characters. A part ends after the last
        /// split character that fits; a stretch without any is cut at maxLength.
        /// </summary>
        internal static IEnumerable<string> SplitText(this string text, char[] splitChars, int maxLength)
        {
            int start = 0;
            while (text.Length - start > maxLength)
            {
                int cut = text.LastIndexOfAny(splitChars, start + maxLength - 1, maxLength);
                int length = cut >= start ? cut - start + 1 : maxLength;
                yield return text.Substring(start, length);
                start += length;
            }
            if (start < text.Length)
            {
                yield return text.Substring(start);
            }
        }
    }
}
