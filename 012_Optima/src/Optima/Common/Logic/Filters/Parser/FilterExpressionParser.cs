/*
 * Static helpers that prepare filter expression text. One splits an expression into quoted phrases
 * and space-separated words; the other replaces #MM/dd/yyyy# date literals with numbers.
 */
using Optima.Common.Helpers;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;


namespace Optima.Common.Logic.Filters.Parser
{
    [Localizable(false)]
    public class FilterExpressionParser
    {
        #region Implementacja IFilterParser

        /// <summary>
        /// Quoted segments come first in the result, then the remaining words. The pattern is
        /// greedy, so a "x y" b gives x y, a, b, but two quoted parts on one line form a single
        /// match from the first quote to the last. A null expression makes Regex.Matches throw
        /// ArgumentNullException.
        /// </summary>
        public static string[] ParseFilterExpression(string expression)
        {
            List<string> matches = new List<string>();
            MatchCollection mc = Regex.Matches(expression, @""".*""");
            foreach (Match m in mc)
            {
                string match = m.Value.Trim('"');
                matches.AddIf(match, !string.IsNullOrEmpty(match));
            }

            string replaced = Regex.Replace(expression, @""".*""", "");
            matches.AddRange(replaced.Split(new char[]
			{
				' '
			}, StringSplitOptions.RemoveEmptyEntries));

            return matches.ToArray();
        }

        /// <summary>
        /// Konwertuje wyrażenie filtra do postaci odpowiadającej wyrażeniomz zaawansowanych list
        /// (zamienia daty zapisane jako #MM/dd/yyyy# na ich postać liczbową)
        /// </summary>
        /// <param name="expression">Wyrażenie filtra</param>
        /// <returns>Skonwertowane wyrażenie filtra</returns>
        public static string ConvertToAdvancedExpression(string expression)
        {
            string advancedExpression = expression;

            Regex dateRegex = new Regex(@"#\d\d/\d\d/\d\d\d\d#");
            // Dates are parsed month first with invariant culture; a literal that fits the pattern
            // but is no real date, such as #13/45/2020#, throws FormatException. Replace changes
            // every copy of a literal, so a repeated date is fully handled on its first pass.
            foreach (Match m in dateRegex.Matches(expression))
            {
                DateTime date = Convert.ToDateTime(m.Value.Trim('#'), DateTimeFormatInfo.InvariantInfo);
                // The "0" format writes the value as a whole number with no separators.
                advancedExpression = advancedExpression.Replace(m.Value, date.ToLegacyDate().ToString("0"));
            }

            return advancedExpression;
        }

        #endregion Implementacja IFilterParser
    }
}
