/*
 * Checks whether the logged-in operator has a KSeF token for the company's tax number that is
 * still valid. It asks the database for a CDN.KSeFTokens row that matches both and expires after
 * the server's current time.
 */
using Optima.Common.Logic;
using System.Data.SqlClient;

namespace Optima.Common.View.DokumentyKSeF.AuthenticateService
{
    public class OperatorTokenHelper
    {
        public static bool TokenIsValid()
        {
            // Dashes and spaces are stripped before matching, so "111-222-33 44" becomes
            // "1112223344".
            string contextId = OptimaContext.Instance.ConfigAccess.GetValue("FirmaNIP").Replace("-", "").Replace(" ", "");

            int operatorId = OptimaContext.Instance.LoginData.OperatorId;

            int isValid = OptimaContext.Instance.Data.SqlUtils.GetSqlInt(
                @"SELECT CASE WHEN EXISTS(SELECT 1 FROM CDN.KSeFTokens WHERE KFT_ContextId = @contextId 
                AND KFT_OpeId = @operatorId
                AND KFT_ValidUntil >
                                                                 GetDate()) THEN 1 ELSE 0 END AS TokenExists",
                false,
                new SqlParameter("@contextId", System.Data.SqlDbType.VarChar) { Value = contextId },
                new SqlParameter("@operatorId", System.Data.SqlDbType.Int) { Value = operatorId }
            );

            return isValid != 0;
        }
    }
}
