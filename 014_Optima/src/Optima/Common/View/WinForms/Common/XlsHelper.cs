/*
 * Turns any string into a usable Excel sheet name: empty input gets a default name, longer input
 * is cut to 31 characters, and each of : / ? * [ ] becomes an underscore.
 */
using Optima.Common.View.WinForms.ViewResources;
using System.Text.RegularExpressions;
using System;

namespace Optima.Common.View.WinForms.Common
{
    public class XlsHelper
    {

        private static readonly Regex CharactersToCheckRegex = new Regex(@"[:\/\?\*\[\]]", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        public static string ConvertToValidXlsSheetName(string name)
        {
            var result = name;
            if (String.IsNullOrEmpty(name))
            {
                result = XlsHelperResources.DefaultSheetName;
            }
            else if (name.Length > 31)
            {
                // Truncation comes before replacement, which keeps the length because each
                // replaced character becomes exactly one underscore.
                result = name.Remove(31);
            }
            result = CharactersToCheckRegex.Replace(result, "_");

            return result;
        }

    }
}
