/*
 * Supports the Betterfly entry in the iKsiegowosc24 integration. It decides whether the service
 * login section is shown, and it requests Betterfly access using the company stamp NIP and e-mail.
 * The section is visible only for an accounting office installation with IWD activated and
 * configured for this database, and only when the logged-in operator is caretaker of a client in
 * the accounting database.
 */
namespace Optima.Common.View.iKsg24
{
    using System;
    using System.Data.SqlClient;
    using log4net;
    using Optima.Common.Logic;
    using Optima.Common.Logic.Iwd;
    using Optima.Common.View.Properties;
    using iKsiegowosc24Service;

    public static class BetterflyHelper
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(BetterflyHelper));

        public static bool IsServiceLoginSectionVisible(OptimaContext _optimaContext)
        {
            // A missing context or access object hides the section instead of throwing.
            if (_optimaContext == null || _optimaContext.OptimaAccess == null)
            {
                return false;
            }

            // The conditions short-circuit in order, so the SQL query in IsOperatorClientCaretaker
            // runs only when the earlier checks pass.
            bool warunkiSpelnione =
                _optimaContext.IsAccountingOfficeInstallation &&
                IWDHelper.IwdOnServerActivated(_optimaContext) &&
                IWDHelper.IsIwdForThisDbConfigured(_optimaContext, null) &&
                IsOperatorClientCaretaker(_optimaContext);

            return warunkiSpelnione;
        }

        public static BetterflyAccessResponse GetBetterflyAccess(OptimaContext _optimaContext)
        {
            var service = _optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service;

            // Without a configured service no request is made and null is returned.
            if (service == null)
            {
                return null;
            }

            var request = new BetterflyAccessRequest
            {
                Nip = _optimaContext.OptimaAccess.GlobalVariables.PieczatkaNipE,
                Email = _optimaContext.OptimaAccess.GlobalVariables.PieczatkaEmail
            };

            BetterflyAccessResponse response = null;
            Exception error = null;

            // The call runs inside a wait window, and any exception is captured in the closure and
            // handled after it returns, so a failure yields null and a log entry instead of an
            // exception.
            _optimaContext.LogManager.StartOpenWait(iKsiegowosc24Resources.ConnectingToDalnerixServer, () =>
            {
                try
                {
                    response = service.BetterflyAccess(request);
                }
                catch(Exception ex)
                {
                    error = ex;
                }
                
            });

            if (error != null)
            {
                Log.Error("Wystąpił błąd przy pobieraniu dostępu do Betterfly w iKsiegowosc24", error);
                return null;
            }

            return response;
        }

        private static bool IsOperatorClientCaretaker(OptimaContext context)
        {
            var helper = new AccountOfficeHelper(context);

            // Outside a client database the operator is never treated as a caretaker, so false is
            // returned at once.
            if (!helper.IsOnClientDB)
            {
                return false;
            }

            var accountingDbAccess = helper.ComputeSqlAccessToAccountingDB(0);
            var dbGuid = AccountOfficeHelper.GetDbGuidByID(context, context.LoginData.CompanyId);

            // Without a cross-database prefix or a database GUID the query cannot be built, so the
            // operator is treated as not a caretaker.
            if (String.IsNullOrEmpty(accountingDbAccess) || String.IsNullOrEmpty(dbGuid))
            {
                return false;
            }

            var parameters = new SqlParameter[]
            {
                new SqlParameter("@BazaBrGuid", dbGuid),
                new SqlParameter("@OperatorId", context.LoginData.OperatorId),
                new SqlParameter("@OperatorTyp", 8)
            };

            // The accounting database prefix is inserted into the SQL text. The operator matches
            // when it holds either of the two caretaker roles on any contractor linked to this
            // database's GUID.
            var sql =
                $@"SELECT 
                    CASE WHEN EXISTS 
                        (SELECT 1 FROM { accountingDbAccess }cdn.Kontrahenci
                            WHERE 
                            Knt_BazaBR_GUID = @BazaBrGuid
                            AND ( (Knt_OpiekunKsiegTyp = @OperatorTyp AND Knt_OpiekunKsiegID = @OperatorId) OR (Knt_OpiekunPiKTyp = @OperatorTyp AND Knt_OpiekunPiKID = @OperatorId) )
                    ) THEN 1 ELSE 0 END";

            try
            {
                var result = context.Data.SqlUtils.GetSqlInt(sql, false, parameters);
                return result == 1;
            }
            catch (Exception ex)
            {
                // Query failures are logged and hide the section.
                Log.Error("Błąd przy sprawdzaniu opiekuna kontrahenta w bazie BR (widoczność grupy Betterfly). " + ex.Message);
                return false;
            }
        }
    }
}
