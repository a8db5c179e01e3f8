/*
 * Sends HR assistant telemetry to the collector: agent invocations, operator decisions on alerts,
 * case closures and run summaries. Events about an employee carry a key computed from the
 * employee's PRA_ImportRowId, read from the company database, and the firm GUID from the login
 * context. If either value is missing, the event is dropped with a Debug log. Every public method
 * first checks the activity flag cached at construction. Each then runs its work inside its own
 * try/catch, so a database or collector failure never reaches the caller. ReportRun is the only
 * one that reads nothing from the database.
 */
using System;
using Dapper;
using Optima.Common.Logic.AiAgent;
using Optima.Common.Logic.AiAgent.Operations.HrAlerts;
using Optima.Common.Logic.Telemetry.Events;
using Optima.Core.Abstractions;
using log4net;

namespace Optima.Common.Logic.Telemetry
{
    /// <summary>
    /// Telemetria Asystenta kadrowego.
    ///
    /// <para>
    /// Gdy telemetria nieaktywna, metody natychmiast wychodzą. Każda operacja na telemetrię jest
    /// w całości zawinięta we własnym <c>try/catch</c> — zdarzenie telemetryczne nie może nigdy
    /// wpływać na zakończenie decyzji o alercie albo analizy.
    /// </para>
    /// </summary>
    public sealed class HrAlertsTelemetryReporter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(HrAlertsTelemetryReporter));

        private readonly ITelemetryCollector _collector;
        private readonly IOptimaDbConnectionFactory _db;
        /// <summary>
        /// Evaluated once, when the reporter is built. Because it is registered as a singleton,
        /// every later call uses this value.
        /// </summary>
        private readonly bool _active;

        public HrAlertsTelemetryReporter(
            ITelemetryCollector collector,
            IOptimaDbConnectionFactory connectionFactory,
            TelemetryOptions options)
        {
            _collector = collector;
            _db = connectionFactory;
            _active = TelemetryHelper.IsActive(options);
        }

        // ───────────────────────────────────────── operacja ─────────────────────────────────────────

        /// <summary>
        /// Zgłasza uruchomienie agenta dla jednego typu alertu i jednego pracownika.
        /// </summary>
        public void ReportInvoked(KnownAiAgent agent, HrAlertTyp typAlertu, int praId,
                                  string aiHubRunId, int? poziom, bool? wyswietlaj,
                                  bool nowyCykl, DateTime? terminDo, DateTime dataBiezaca,
                                  string outcome)
        {
            if (!_active) return;

            try
            {
                // With no PracKod row for praId, LoadImportRowId returns null.
                // TerminationEmployeeKey then logs and returns null, and the event is skipped.
                string key = TerminationEmployeeKey(LoadImportRowId(praId));
                if (key == null) return;

                // Whole-day difference with times stripped. A deadline three days after
                // dataBiezaca gives 3, a past deadline gives a negative number, and no deadline
                // gives null.
                int? wiekDni = terminDo.HasValue ? (terminDo.Value.Date - dataBiezaca.Date).Days : (int?)null;

                // The agent name comes from the passed agent enum, and the cycle flag is reduced
                // to the strings "new" or "update".
                _collector.Emit(HrAlertsAgentEvents.Invoked(
                    HrAlertsAgentEvents.AgentNameOf(agent),
                    key,
                    aiHubRunId,
                    (int)typAlertu,
                    poziom,
                    wyswietlaj,
                    nowyCykl ? "new" : "update",
                    wiekDni,
                    outcome));
            }
            catch (Exception ex)
            {
                Log.Debug($"Telemetria: nie udało się zgłosić wywołania agenta Asystenta kadrowego " +
                          $"dla pracownika {praId}.", ex);
            }
        }

        /// <summary>
        /// Zgłasza decyzję operatora o alercie: załatwiony albo ponownie otwarty.
        /// </summary>
        public void ReportDecision(int alhId, bool zalatwione)
        {
            // Non-positive ids are rejected before any database query.
            if (!_active || alhId <= 0) return;

            try
            {
                // The query joins CDN.PracKod, so an alert whose employee row is missing also
                // yields null and reaches this branch.
                AlertRow row = LoadAlert(alhId);
                if (row == null)
                {
                    Log.Debug($"Telemetria: pominięto decyzję o alercie {alhId} — brak wiersza w CDN.AlertyHR.");
                    return;
                }

                string key = TerminationEmployeeKey(row.ImportRowId);
                if (key == null) return;

                // Here the agent is derived from the stored alert type through Agent(), not passed
                // in by the caller.
                HrAlertTyp typ = (HrAlertTyp)row.TypAlertu;
                // AgeDays is computed by SQL Server, so the clock is the server's. DATEDIFF(DAY)
                // counts day boundaries, so an alert created late yesterday already has age 1.
                _collector.Emit(HrAlertsAgentEvents.Decision(
                    HrAlertsAgentEvents.AgentNameOf(typ.Agent()),
                    key,
                    row.TypAlertu,
                    row.Poziom,
                    row.AgeDays,
                    zalatwione ? "resolved" : "reopened"));
            }
            catch (Exception ex)
            {
                Log.Debug($"Telemetria: nie udało się zgłosić decyzji o alercie {alhId}.", ex);
            }
        }

        /// <summary>
        /// Zgłasza zakończenie sprawy Asystenta kadrowego dla pracownika.
        /// </summary>
        /// <param name="poziom">Poziom sprawy.</param>
        /// <param name="wiekDni">Wiek alertu w dniach.</param>
        /// <param name="dniDoTerminu">Liczba dni do terminu sprawy; null, gdy sprawa nie ma terminu.</param>
        public void ReportClosed(HrAlertTyp typAlertu, int praId, int poziom,
                                 int wiekDni, string przyczyna, string ktoZamknal, int? dniDoTerminu)
        {
            // Unlike ReportInvoked, the age and deadline distance arrive precomputed from the
            // caller.
            if (!_active) return;

            try
            {
                string key = TerminationEmployeeKey(LoadImportRowId(praId));
                if (key == null) return;

                _collector.Emit(HrAlertsAgentEvents.Closed(
                    HrAlertsAgentEvents.AgentNameOf(typAlertu.Agent()),
                    key,
                    (int)typAlertu,
                    poziom,
                    wiekDni,
                    przyczyna,
                    ktoZamknal,
                    dniDoTerminu));
            }
            catch (global::System.Exception ex)
            {
                Log.Debug($"Telemetria: nie udało się zgłosić zakończenia sprawy Asystenta kadrowego " +
                          $"dla pracownika {praId}.", ex);
            }
        }

        /// <summary>
        /// Run-level summary with counts and duration. It has no employee key and touches no
        /// database.
        /// </summary>
        public void ReportRun(string outcome, int fakty, int kandydaci, int opisane, long durationMs)
        {
            if (!_active) return;

            try
            {
                _collector.Emit(HrAlertsAgentEvents.Run(
                    outcome, fakty, kandydaci, opisane, durationMs));
            }
            catch (Exception ex)
            {
                Log.Debug("Telemetria: nie udało się zgłosić przebiegu Asystenta kadrowego.", ex);
            }
        }

        // ───────────────────────────────────────── pomocnicze ─────────────────────────────────────────

        private static string TerminationEmployeeKey(string importRowId)
        {
            // Empty or whitespace ids are treated like a missing row.
            if (string.IsNullOrWhiteSpace(importRowId))
            {
                Log.Debug("Telemetria: pominięto zdarzenie Asystenta kadrowego — pracownik nie ma PRA_ImportRowId.");
                return null;
            }

            // Read on every call. All callers invoke this inside their try blocks, so a null
            // anywhere in this chain ends up in their catch and is logged there.
            string firmGuid = OptimaContext.Instance.LoginData.Login.Firm.GUID;
            if (string.IsNullOrWhiteSpace(firmGuid))
            {
                Log.Debug("Telemetria: pominięto zdarzenie Asystenta kadrowego — nie udało się odczytać GUID-u bazy firmowej.");
                return null;
            }

            // The Events prefix is needed because this private method has the same name as the
            // type.
            return Events.TerminationEmployeeKey.Compute(importRowId, firmGuid);
        }

        private string LoadImportRowId(int praId)
        {
            // A separate connection is opened and disposed for each lookup.
            using (var connection = _db.CreateCompanyConnection())
            {
                // The GUID is converted to a 36-character string. QueryFirstOrDefault returns null
                // when no row matches.
                return connection.QueryFirstOrDefault<string>(
                    "SELECT TOP 1 CONVERT(VARCHAR(36), PRA_ImportRowId) FROM CDN.PracKod WHERE PRA_PraId = @Id",
                    new { Id = praId });
            }
        }

        private AlertRow LoadAlert(int alhId)
        {
            using (var connection = _db.CreateCompanyConnection())
            {
                return connection.QueryFirstOrDefault<AlertRow>(
                    @"
SELECT  a.ALH_TypAlertu                          AS TypAlertu,
        a.ALH_Poziom                             AS Poziom,
        DATEDIFF(DAY, a.ALH_TS_Zal, GETDATE())   AS AgeDays,
        CONVERT(VARCHAR(36), k.PRA_ImportRowId)  AS ImportRowId
FROM    CDN.AlertyHR a
        JOIN CDN.PracKod k ON k.PRA_PraId = a.ALH_PraId
WHERE   a.ALH_AlhId = @Id",
                    new { Id = alhId });
            }
        }

        /// <summary>
        /// Dapper fills these properties by matching the SQL column aliases.
        /// </summary>
        private sealed class AlertRow
        {
            public int TypAlertu { get; set; }
            public int Poziom { get; set; }
            public int AgeDays { get; set; }
            public string ImportRowId { get; set; }
        }
    }
}
