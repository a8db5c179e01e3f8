/*
 * Reports whether the given SQL Server accepts either of two credential sets built by
 * SqlDataAccessor, one for the OptimaLogin target and one for the SaLogin target. Each set is
 * tried by opening and then closing a connection, and a successful open sets the result to true.
 */
using SqlDataAccess;
using System.Data.SqlClient;
using System.Security;

namespace Optima.DBDataAccessHelper
{
    public class SqlSecurityHelper
    {

        public static bool HasDefaultPassword(string SQLServer)
        {
            bool Value = false;
            SqlDataAccessor _dataAccessor = new SqlDataAccessor(SQLServer, "", false);
            string _sqlConnectionStr;
            SqlCredential _sqlCredential;

            //Sprawdź uwierzytelnienie SQL Server
            var tpl1 = _dataAccessor.BuildCredentialConnection(ConnectionTarget.OptimaLogin, 3);
            _sqlConnectionStr = tpl1.Item1;
            _sqlCredential = tpl1.Item2;

            try
            {
                using (SqlConnection con = new SqlConnection(_sqlConnectionStr))
                {
                    con.Credential = _sqlCredential;
                    con.Open();
                    Value = true;
                    con.Close();
                }
            }
            catch { }

            //Sprawdź uwierzytelnienie SQL Server
            var tpl2 = _dataAccessor.BuildCredentialConnection(ConnectionTarget.SaLogin, 3);
            _sqlConnectionStr = tpl2.Item1;
            _sqlCredential = tpl2.Item2;

            // This second attempt runs even when the first one succeeded. Any exception raised
            // while opening is swallowed, so a refused login or an unreachable server leaves the
            // result as it was.
            try
            {
                using (SqlConnection con = new SqlConnection(_sqlConnectionStr))
                {
                    con.Credential = _sqlCredential;
                    con.Open();
                    Value = true;
                    con.Close();
                }
            }
            catch { }

            // True when at least one of the two connections opened.
            return Value;
        }


    }
}
