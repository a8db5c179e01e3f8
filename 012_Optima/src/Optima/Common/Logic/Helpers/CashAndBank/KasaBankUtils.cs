/*
 * Account-number normalization and comparison with the same logic as CashAndBankHelper: a leading
 * PL in any case is dropped when the string is longer than two characters, then hyphens and spaces
 * are removed.
 */
using System;

namespace Optima.Common.Logic.Helpers.CashAndBank
{
    public static class KasaBankUtils
    {
        public static string RachunekNrBezKresekSpacjiIKoduKrajuPL(string _rachunekNumer)
        {
            var ret = _rachunekNumer;

            if (ret.Length > 2 && ret.Substring(0, 2).ToUpper() == "PL")
            {
                ret = ret.Substring(2);
            }

            ret = ret.Replace("-", "").Replace(" ", "");
            return ret;
        }

        public static bool PorownajNumeryRachunkow(string _nrRach1, string _nrRach2)
        {
            return KasaBankUtils.RachunekNrBezKresekSpacjiIKoduKrajuPL(_nrRach1) == KasaBankUtils.RachunekNrBezKresekSpacjiIKoduKrajuPL(_nrRach2);
        }
    }
}
