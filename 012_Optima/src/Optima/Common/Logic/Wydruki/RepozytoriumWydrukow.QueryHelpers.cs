using System;
using System.Data;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// The operator text the printout edit locks (Wdr_Edycja, WdPW_Edycja) hold, which the other
    /// parts call but none holds; like RepozytoriumAnaliz.LadujKodOperatora it is the operator's
    /// code (Ope_Kod).
    /// </summary>
    public partial class RepozytoriumWydrukow
    {
        private string GetUserString(int operatorId)
        {
            using (IDbConnection cn = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand cmd = cn.CreateCommand();
                cmd.CommandText = "SELECT Ope_Kod FROM CDN.Operatorzy WHERE Ope_OpeID = @opeId";
                IDbDataParameter p = cmd.CreateParameter();
                p.ParameterName = "@opeId";
                p.Value = operatorId;
                cmd.Parameters.Add(p);
                object kod = cmd.ExecuteScalar();
                return kod == null || kod is DBNull ? string.Empty : Convert.ToString(kod);
            }
        }

        /// <summary>
        /// Warunek SQL na kolumnę [prefiks]_Rodzaj wybierający podane rodzaje wydruków, tak jak przy ustawianiu
        /// warunku auto (UstawWarunekAuto): oba rodzaje - bez ograniczenia, żaden - pusty wynik.
        /// </summary>
        internal static string GetSQlKlauzulaWhereRodzajeWydrukow(string prefiks, RodzajeWydrukow rodzajeWydrukow)
        {
            switch (rodzajeWydrukow)
            {
                case RodzajeWydrukow.TylkoRegularneWydruki:
                    return prefiks + "_Rodzaj = " + ((int)RodzajWydruku.RegularnyWydruk).ToString();
                case RodzajeWydrukow.TylkoFunkcjeDodatkowe:
                    return prefiks + "_Rodzaj = " + ((int)RodzajWydruku.FunkcjaDodatkowa).ToString();
                case RodzajeWydrukow.Zadne:
                    return "0=1";
                default:
                    return "1=1";
            }
        }
    }
}
