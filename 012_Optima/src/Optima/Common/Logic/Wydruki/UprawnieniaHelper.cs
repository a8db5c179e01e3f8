using System.Globalization;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Warunki SQL uprawnień operatora do wydruków. Written from its callers (RepozytoriumWydrukow).
    /// </summary>
    internal static class UprawnieniaHelper
    {
        /// <summary>
        /// Warunek na zestawy wydruków (kolumny [prefiks]_Standardowy, [prefiks]_ID, [prefiks]_Rodzaj): zestawy podanych
        /// rodzajów, niezablokowane w CDN.WdrZakazyDoZestawow zalogowanemu operatorowi ani wszystkim operatorom (OpeID 0);
        /// ta sama reguła co ZestawWydrukow.DostepnyDlaOperatora.
        /// </summary>
        public static string CreateQueryWdZOperatorStatement(string prefiks, RodzajeWydrukow rodzajeWydrukow)
        {
            int operatorId = OptimaContext.Instance.LoginData.OperatorId;
            return "(" + RepozytoriumWydrukow.GetSQlKlauzulaWhereRodzajeWydrukow(prefiks, rodzajeWydrukow) + ")"
                + " AND NOT EXISTS (SELECT 1 FROM CDN.WdrZakazyDoZestawow WHERE WdZZ_Standardowy = " + prefiks + "_Standardowy"
                + " AND WdZZ_WdZID = " + prefiks + "_ID AND WdZZ_OpeID IN (0, " + operatorId.ToString(CultureInfo.InvariantCulture) + "))";
        }
    }
}
