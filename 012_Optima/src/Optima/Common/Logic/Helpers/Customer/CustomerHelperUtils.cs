/*
 * Normalizes numbers for comparison by removing a leading "PL" in any case, then all dashes and
 * spaces, and compares two numbers in that form. The input must not be null.
 */
using System;

namespace Optima.Common.Logic.Helpers.Customer
{
    public static class CustomerHelperUtils
    {
        public static string NormalizedAccountNumberWithoutPLPrefix(string _rachunekNumer)
        {
            string ret = _rachunekNumer;
            // Length above two keeps "PL" alone unchanged. For example, "pl 12-34" becomes "
            // 12-34" and then "1234".
            if (ret.Length > 2 && ret.Substring(0, 2).ToUpper() == "PL")
            {
                ret = ret.Substring(2);
            }

            ret = ret.Replace("-", "").Replace(" ", "");
            return ret;
        }

        public static bool CompareAccountNumbers(string _nrRach1, string _nrRach2)
        {
            return NormalizedAccountNumberWithoutPLPrefix(_nrRach1) == NormalizedAccountNumberWithoutPLPrefix(_nrRach2);
        }
    }
}
