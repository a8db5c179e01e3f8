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
    }
}
