/*
 * Reads a CRM contact's start or end term from cdn.CrmKontakty as text and formats it for display.
 * When m_CrmId is positive, the row is reached through cdn.CrmKontaktyCykl by that id and the
 * Crm-prefixed expressions are used; otherwise the row is found by DbId. The constructor copies
 * today's date into a static that all instances share.
 */
namespace CrmContactSchedule
{
    using CDNBase;
    using Services.ServiceOrderQueries;
    using Optima.Common.DataAccess.Logistyka;
    using Optima.Common.Helpers;
    using Optima.Common.Logic;
    using System.ComponentModel;

    internal class CrmContactTermProvider : DataProviderBase
    {
        /// <summary>
        /// A positive value switches both the expression and the query to the cycle-based lookup;
        /// zero or negative falls back to DbId.
        /// </summary>
        private readonly int m_CrmId;

        public CrmContactTermProvider(ILogin login, int id, int crmId) : base(login, id)
        {
            this.m_CrmId = crmId;

            // The target is static, so each new provider overwrites the value for every other
            // instance.
            KontaktyCrmDataProviderExpressions.Today = OptimaContext.Instance.OptimaAccess.GlobalVariables.Today;
        }

        public string GetCrmTermStart(bool FromDate)
        {
            return ConvertNullValue((this.m_CrmId > 0) ? this.GetSqlValueKontaktyCRMAsString(KontaktyCrmDataProviderExpressions.CrmTerminOd) : this.GetSqlValueKontaktyCRMAsString(KontaktyCrmDataProviderExpressions.TerminOd), FromDate);
        }

        public string GetCrmTermEnd(bool FromDate)
        {
            return ConvertNullValue((this.m_CrmId > 0) ? this.GetSqlValueKontaktyCRMAsString(KontaktyCrmDataProviderExpressions.CrmTerminDo) : this.GetSqlValueKontaktyCRMAsString(KontaktyCrmDataProviderExpressions.TerminDo), FromDate);
        }

        [Localizable(false)]
        private string GetSqlValueKontaktyCRMAsString(string expression)
        {
            // A zero DbId yields empty text even when m_CrmId is positive.
            if (this.DbId == 0)
                return string.Empty;

            string sqlQuery = string.Format("SELECT TOP 1 {0} FROM cdn.CrmKontakty WHERE CrK_CrKId = {1}", expression, DbId);

            if (m_CrmId > 0)
                sqlQuery = string.Format("SELECT TOP 1 {0} FROM cdn.CrmKontakty JOIN cdn.CrmKontaktyCykl ON CrC_CrKId = CrK_CrkId WHERE CrC_CrCId = {1}", expression, m_CrmId);

            return GetValueByQuery(sqlQuery, false);
        }

        private string ConvertNullValue(string value, bool FromDate)
        {
            if (value.IsNullOrEmpty())
                return string.Empty;

            string Result = value.Replace("|", "godzina:");

            // Example: "a|b--" becomes "agodzina:b--", or "agodzina:b" when FromDate is true.
            if (FromDate)
                Result = Result.Replace("--", "");

            return Result;
        }
    }
}
