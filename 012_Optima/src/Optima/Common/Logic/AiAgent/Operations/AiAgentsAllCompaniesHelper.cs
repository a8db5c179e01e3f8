/*
 * Copies one company configuration switch for AI agents from the session's company to the other
 * company databases listed in CDN.Bazy. GetOtherCompanyDatabases returns the access strings of the
 * other active 'NET:' databases. ApplyToCompanies maps the configuration name to a parameter
 * number and hands each database to TrySetConfigurationInBase, running up to eight at once on a
 * dataflow block. That method opens an OptimaApi on the access string and writes the value. When
 * the value is false, it calls ClearStaleAgentStateForCompany to reset agent status columns in
 * CDN.DokumentyKSeF. Failures in a single database are logged and counted rather than rethrown, so
 * one bad base does not stop the others.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks.Dataflow;
using Optima.Common.DataAccess;

namespace Optima.Common.Logic.AiAgent.Operations
{
    /// <summary>
    /// Propagacja ustawień agentów AI na wszystkie pozostałe firmy (bazy)
    /// zdefiniowane w CDN.Bazy.
    /// </summary>
    public static class AiAgentsAllCompaniesHelper
    {
        private static readonly log4net.ILog _log =
            log4net.LogManager.GetLogger(typeof(AiAgentsAllCompaniesHelper));

        /// <summary>
        /// Case-insensitive map from configuration name to the company configuration parameter
        /// number written by setConfigurationGroupColumn1. A name absent here makes
        /// ApplyToCompanies log a warning and write nothing.
        /// </summary>
        private static readonly IDictionary<string, int> _configParameterNumbers =
            new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
            {
                { "KSeFAntiFraudAgentOn", 3397 },
                { "KSeFInvoiceCategorizerOn", 3398 },
                { "KSeFInvoiceQualifierOn", 3399 },
                { "VatPurchaseInvoiceBookingAgentOn", 3403 },
                { "ContractTerminationAgentOn", 3408 },
                { "HrAssistantAgentOn", 3418 },
                { "PaymentVoiceAgentOn", 3422 },
                { "ClientProfileAgentOn", 3424 },
                { "AIAgentClientProfile202701On", 3434 },
                { "PaymentSettlementAgentOn", 3429 }
            };

        /// <summary>
        /// Mapowanie nazwy konfiguracji na kolumnę statusu oraz (opcjonalnie) kolumnę
        /// wyniku w CDN.DokumentyKSeF, zerowane przy wyłączeniu agenta.
        /// </summary>
        private static readonly IDictionary<string, DkfResultResetRule> _dkfResultResetByConfigName =
            new Dictionary<string, DkfResultResetRule>(StringComparer.OrdinalIgnoreCase)
            {
                { "KSeFAntiFraudAgentOn",
                    new DkfResultResetRule("DKF_ContractorVerificationStatus",
                        "DKF_ContractorVerificationResult") },
                { "KSeFInvoiceCategorizerOn",
                    new DkfResultResetRule("DKF_AutomaticHeaderCategorizationStatus", null) },
                { "KSeFInvoiceQualifierOn",
                    new DkfResultResetRule("DKF_AutomaticInvoiceQualificationStatus", null) }
            };

        /// <summary>
        /// Status dokumentu w CDN.DokumentyKSeF, który jest zerowany przy wyłączeniu agenta.
        /// </summary>
        private const int DkfStatusTranslated = 4;

        /// <summary>
        /// Pobiera identyfikatory (Baz_Dostep) wszystkich aktywnych firm z dostępem
        /// 'NET:', innych niż bieżąca firma sesji.
        /// </summary>
        public static IList<string> GetOtherCompanyDatabases(OptimaContext context)
        {
            // Any failure, including reading the session's login info, yields an empty list
            // instead of an exception, so a caller passing the result on simply updates no bases.
            try
            {
                // The session's own firm is excluded so the list holds only the other companies.
                int currentFirmId = context.OptimaAccess.LoginInfo.Firm.ID;

                // Returns only active bases whose access string starts with NET:. The firm ID goes
                // in as a SQL parameter.
                const string sql =
                    @"SELECT Baz_Dostep FROM CDN.Bazy
                      WHERE Baz_Nieaktywna = 0 AND Baz_Dostep LIKE 'NET:%'
                        AND Baz_BazID <> @currentFirmId";

                // Rows are reduced to non-blank strings, e.g. "NET:A", null and " " give only
                // "NET:A".
                return context.Data.SqlUtils.GetSqlList(
                        sql,
                        true,
                        new SqlParameter("@currentFirmId", currentFirmId))
                    .OfType<string>()
                    .Where(bazDostep => !string.IsNullOrWhiteSpace(bazDostep))
                    .ToList();
            }
            catch (Exception exception)
            {
                _log.Warn("Agenci AI: nie udalo sie odczytac listy baz firmowych " +
                    "z bazy konfiguracyjnej.", exception);

                return new List<string>();
            }
        }

        /// <summary>
        /// Ustawia wartość pojedynczego parametru konfiguracji firmy we wszystkich
        /// wskazanych bazach firmowych.
        /// </summary>
        public static void ApplyToCompanies(
            IEnumerable<string> companyDatabases,
            string configName,
            bool value)
        {
            // A null list ends the call silently, without a log entry.
            if (companyDatabases == null)
            {
                return;
            }

            // Lookup ignores case, so "ksefantifraudagenton" finds the same number as
            // "KSeFAntiFraudAgentOn".
            if (!_configParameterNumbers.TryGetValue(configName, out int parameterNumber))
            {
                _log.Warn($"Agenci AI: brak numeru parametru konfiguracji firmy dla " +
                    $"'{configName}' — ustawienie nie zostalo przeniesione na pozostale firmy.");

                return;
            }

            // Blank entries are dropped again because callers may pass any sequence. Materializing
            // it enumerates the input once and allows the Count check.
            List<string> otherBases = companyDatabases
                .Where(bazDostep => !string.IsNullOrWhiteSpace(bazDostep))
                .ToList();

            if (otherBases.Count == 0)
            {
                return;
            }

            // Both counters are updated from parallel workers, hence the Interlocked increments.
            int written = 0;
            int failed = 0;

            // TrySetConfigurationInBase catches every exception and returns false, so each posted
            // base ends up in exactly one of the two counters.
            Action<string> worker = bazDostep =>
            {
                if (TrySetConfigurationInBase(bazDostep, configName, parameterNumber, value))
                {
                    System.Threading.Interlocked.Increment(ref written);
                }
                else
                {
                    System.Threading.Interlocked.Increment(ref failed);
                }
            };

            // Up to eight bases are written concurrently. Each base is independent, so processing
            // order is not kept.
            var actionBlock = new ActionBlock<string>(
                worker,
                new ExecutionDataflowBlockOptions
                {
                    MaxDegreeOfParallelism = 8,
                    EnsureOrdered = false
                });

            foreach (string bazDostep in otherBases)
            {
                actionBlock.Post(bazDostep);
            }

            // Complete must come after every Post. It lets Completion finish once the queue
            // drains; without it the Wait below would block forever.
            actionBlock.Complete();

            try
            {
                // Blocks the caller until all bases are processed. A fault in the block surfaces
                // here and is only logged.
                actionBlock.Completion.Wait();
            }
            catch (Exception exception)
            {
                _log.Warn($"Agenci AI: przetwarzanie baz firmowych dla " +
                    $"'{configName}' zakonczylo sie bledem.", exception);
            }

            // With 10 bases and 2 failures this logs 8 written and 2 skipped.
            _log.Info($"Agenci AI: ustawienie '{configName}' = {value} przeniesione na " +
                $"{written} baz(y) firmowych, pominietych z powodu bledu: {failed}.");
        }

        /// <summary>
        /// Pojedyncza baza firmowa — otwiera połączenie i ustawia parametr
        /// konfiguracji firmy na wskazanej wartości.
        /// </summary>
        private static bool TrySetConfigurationInBase(
            string bazDostep,
            string configName,
            int parameterNumber,
            bool value)
        {
            // Declared outside try so the catch can log the company name when it was resolved, and
            // the access string otherwise.
            string companyName = null;

            try
            {
                companyName = Optima.Common.Logic.OptimaApi
                    .GetCompanyNameFromDatabaseAccess(bazDostep);

                // A separate OptimaApi is created for each base, bound to that base's access
                // string.
                var api = new Optima.Common.Logic.OptimaApi(bazDostep);

                // The bool is stored as integer "1" or "0".
                api.setConfigurationGroupColumn1(
                    parameterNumber,
                    value ? "1" : "0",
                    OptimaConfigurationDataType.Integer);

                // Przy wyłączeniu usunąć stan wcześniejszych osądów agenta w tej bazie.
                if (!value)
                {
                    // Only disabling clears agent state; enabling leaves CDN.DokumentyKSeF
                    // untouched. An exception here reports the base as failed although the
                    // parameter was already written.
                    ClearStaleAgentStateForCompany(api, configName);
                }

                return true;
            }
            catch (Exception exception)
            {
                _log.Warn($"Agenci AI: nie udalo sie ustawic '{configName}' w bazie " +
                    $"'{companyName ?? bazDostep}'.", exception);

                return false;
            }
        }

        /// <summary>
        /// Zeruje zapisany status (i ewentualnie wynik) agenta dla faktur KSeF
        /// danej bazy firmowej.
        /// </summary>
        private static void ClearStaleAgentStateForCompany(Optima.Common.Logic.OptimaApi api, string configName)
        {
            // Only three configuration names have reset rules. Others, e.g. HrAssistantAgentOn,
            // return without touching CDN.DokumentyKSeF.
            if (!_dkfResultResetByConfigName.TryGetValue(configName, out DkfResultResetRule resetRule))
            {
                return;
            }

            // KSeFAntiFraudAgentOn gives "DKF_ContractorVerificationStatus = 0,
            // DKF_ContractorVerificationResult = 0", while KSeFInvoiceCategorizerOn gives only
            // "DKF_AutomaticHeaderCategorizationStatus = 0".
            string setClause = resetRule.ResultColumn == null
                ? resetRule.StatusColumn + " = 0"
                : resetRule.StatusColumn + " = 0, " + resetRule.ResultColumn + " = 0";

            // Only rows whose status equals DkfStatusTranslated are reset, e.g. "... SET
            // DKF_AutomaticInvoiceQualificationStatus = 0 WHERE
            // DKF_AutomaticInvoiceQualificationStatus = 4". Column names come from the fixed rule
            // map, not from the caller.
            string sql = "UPDATE CDN.DokumentyKSeF SET " + setClause + " " +
                $"WHERE {resetRule.StatusColumn} = {DkfStatusTranslated}";

            api.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Pair of column names for one agent. A null ResultColumn means only the status column is
        /// reset.
        /// </summary>
        private class DkfResultResetRule
        {
            public DkfResultResetRule(string statusColumn, string resultColumn)
            {
                StatusColumn = statusColumn;
                ResultColumn = resultColumn;
            }

            public string StatusColumn { get; }

            public string ResultColumn { get; }
        }
    }
}
