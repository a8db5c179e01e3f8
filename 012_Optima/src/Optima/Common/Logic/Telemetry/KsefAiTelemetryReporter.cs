/*
 * Reports telemetry about KSeF AI agents: invocations, operator decisions on each suggested field,
 * and bulk confirmation of agent actions. Suggestion events record whether the agent's proposal
 * matched what was actually booked. Correctness is null when the agent proposed nothing for that
 * field. The proposed and actual values are read from CDN.DokumentyKSeF. ReportBooked turns the
 * target register into an action string, then EmitBookingDecisions queries the documents in
 * batches and emits three field events per booked document. Work is gated by the cached activity
 * flag, and failures are caught and logged at Debug.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using Optima.Common.Logic.AiAgent;
using Optima.Common.Logic.Telemetry.Events;
using Optima.Core.Abstractions;
using log4net;

namespace Optima.Common.Logic.Telemetry
{
    /// <summary>
    /// Telemetria agentów integracji KSeF/AI.
    ///
    /// Punkty zgłoszeń:
    ///  1. <see cref="ReportInvoked"/> — wywołanie agenta dla dokumentu KSeF.
    ///  2. <see cref="ReportBooked"/> — przeniesienie dokumentów do ewidencji docelowej.
    ///  3. <see cref="ReportCategoryChanged"/> — zmiana kategorii dokumentu.
    ///  4. <see cref="ReportAiActionsConfirmed"/> — „Zatwierdź akcje wybranych Agentów AI”.
    ///
    /// Wszystkie metody są defensywne — niepowodzenie telemetrii nie dotyka decyzji biznesowej.
    /// </summary>
    public sealed class KsefAiTelemetryReporter
    {
        /// <summary>
        /// Caps how many ids Dapper expands into one IN list. This keeps each command far below SQL
        /// Server's 2100-parameter limit. For example, 1,200 ids run as three queries of 500, 500
        /// and 200.
        /// </summary>
        private const int DapperInChunkSize = 500;

        private static readonly ILog Log = LogManager.GetLogger(typeof(KsefAiTelemetryReporter));

        private readonly ITelemetryCollector _collector;
        private readonly IOptimaDbConnectionFactory _db;
        private readonly bool _active;

        public KsefAiTelemetryReporter(
            ITelemetryCollector collector,
            IOptimaDbConnectionFactory connectionFactory,
            TelemetryOptions options)
        {
            _collector = collector;
            _db = connectionFactory;
            _active = TelemetryHelper.IsActive(options);
        }

        public void ReportInvoked(KsefAgentKind agent, int ksefDocumentId, string aiHubRequestId, bool success)
        {
            if (!_active) return;
            try
            {
                // Null here covers both a missing document row and a row with no KSeF number.
                string numerKsef = LoadKsefNumber(ksefDocumentId);
                if (numerKsef == null)
                {
                    Log.Debug($"Telemetria: pominięto zdarzenie wywołania agenta — nie udało się odczytać " +
                              $"numeru KSeF dokumentu {ksefDocumentId}.");
                    return;
                }
                _collector.Emit(KsefAgentEvents.Invoked(agent, ksefDocumentId, numerKsef, aiHubRequestId, success));
            }
            catch (Exception ex)
            {
                Log.Debug($"Telemetria: nie udało się zgłosić wywołania agenta dla dokumentu KSeF {ksefDocumentId}.", ex);
            }
        }

        /// <summary>
        /// Zgłasza decyzje operatora o propozycjach agentów po przeniesieniu dokumentów do ewidencji docelowej.
        /// </summary>
        /// <param name="ewidencjaDocelowa">Ewidencja docelowa.</param>
        public void ReportBooked(IEnumerable<int> ksefDocumentIds, int ewidencjaDocelowa)
        {
            // The _active check happens only later, in EmitBookingDecisions. So this mapping and
            // its skip log run even when telemetry is inactive.
            string action = KsefAgentEvents.ActionForTransfer(ewidencjaDocelowa);
            if (action == null)
            {
                Log.Debug($"Telemetria: pominięto decyzje o propozycjach agentów — ewidencja docelowa " +
                          $"{ewidencjaDocelowa} nie ma zarejestrowanej wartości ksef.action.");
                return;
            }
            EmitBookingDecisions(ksefDocumentIds, action);
        }

        /// <summary>
        /// Zgłasza decyzję o propozycji kategorii po zmianie kategorii dokumentu przez operatora.
        /// </summary>
        public void ReportCategoryChanged(int ksefDocumentId)
        {
            // Unlike the booking path, this emits regardless of the Booked flag, and only for the
            // Category field.
            if (!_active || ksefDocumentId <= 0) return;
            try
            {
                // A single-id array yields at most one row. A missing document emits nothing.
                foreach (DocumentDecisionRow row in LoadDocumentsDecision(new[] { ksefDocumentId }))
                {
                    EmitSuggestion(
                        row,
                        KsefSuggestionFields.Category,
                        "category_changed",
                        CategoryFieldSuggestionCorrect(row));
                }
            }
            catch (Exception ex)
            {
                Log.Debug($"Telemetria: nie udało się zgłosić decyzji o propozycji agenta " +
                          $"po zmianie kategorii dokumentu KSeF {ksefDocumentId}.", ex);
            }
        }

        /// <summary>Toolbar „Zatwierdź akcje wybranych Agentów AI”.</summary>
        public void ReportAiActionsConfirmed(int ksefDocumentId, KsefSuggestionFields confirmedFields)
        {
            // With no flags set, nothing is emitted and the database is not queried.
            if (!_active || confirmedFields == KsefSuggestionFields.None) return;
            try
            {
                string numerKsef = LoadKsefNumber(ksefDocumentId);
                if (numerKsef == null)
                {
                    Log.Debug($"Telemetria: pominięto zatwierdzenie akcji agentów — nie udało się odczytać " +
                              $"numeru KSeF dokumentu {ksefDocumentId}.");
                    return;
                }
                // The three fields are checked in a fixed order, and each set flag emits one event
                // marked correct. Category|Register gives two events; flags outside these three
                // are ignored.
                foreach (KsefSuggestionFields field in new[]
                         {
                             KsefSuggestionFields.Category,
                             KsefSuggestionFields.Register,
                             KsefSuggestionFields.ContractorVerification
                         })
                {
                    if (confirmedFields.HasFlag(field))
                    {
                        _collector.Emit(KsefAgentEvents.Suggestion(
                            field, ksefDocumentId, numerKsef, "ai_actions_confirmed", true));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Debug($"Telemetria: nie udało się zgłosić zatwierdzenia akcji agentów dla dokumentu " +
                          $"KSeF {ksefDocumentId}.", ex);
            }
        }

        /// <summary>
        /// Zgłasza decyzje operatora o propozycjach agentów dla przeniesionych dokumentów.
        /// </summary>
        private void EmitBookingDecisions(IEnumerable<int> dkfIds, string decision)
        {
            if (!_active) return;
            try
            {
                // Drops non-positive ids and duplicates; for example, {5, 5, 0, 7} becomes {5, 7}.
                // A null input leaves ids null and returns.
                int[] ids = dkfIds?.Where(id => id > 0).Distinct().ToArray();
                if (ids == null || ids.Length == 0) return;
                foreach (DocumentDecisionRow row in LoadDocumentsDecision(ids))
                {
                    // A document counts as booked when it is linked to a VAT, transaction or ED
                    // record. Unbooked documents produce no events.
                    if (row.Booked == 0) continue;

                    EmitSuggestion(
                        row,
                        KsefSuggestionFields.Category,
                        decision,
                        CategoryFieldSuggestionCorrect(row));
                    EmitSuggestion(
                        row,
                        KsefSuggestionFields.Register,
                        decision,
                        RegisterFieldSuggestionCorrect(row, decision));
                    // Contractor verification has no stored proposal to compare against, so it is
                    // always reported as correct.
                    EmitSuggestion(
                        row,
                        KsefSuggestionFields.ContractorVerification,
                        decision,
                        true);
                }
            }
            catch (Exception ex)
            {
                Log.Debug("Telemetria: nie udało się zgłosić decyzji o propozycjach agentów " +
                          "po przeniesieniu do rejestru.", ex);
            }
        }

        /// <summary>Poprawność propozycji Category — porównanie z realnym DKF_KatId; null = brak propozycji.</summary>
        private static bool? CategoryFieldSuggestionCorrect(DocumentDecisionRow row)
        {
            // CategoryByAi is null when the agent made no category proposal.
            if (!row.CategoryByAi.HasValue) return null;
            // Category comes from ISNULL(DKF_KatId, 0), so a document without a category compares
            // as 0.
            return row.Category == row.CategoryByAi.Value;
        }

        /// <summary>
        /// Poprawność propozycji Register — akcja dla ewidencji zaproponowanej przez agenta
        /// musi być zgodna z podjętą decyzją.
        /// Null, gdy agent ewidencji nie zasugerował.
        /// </summary>
        private static bool? RegisterFieldSuggestionCorrect(DocumentDecisionRow row, string decision)
        {
            if (!row.RegisterByAi.HasValue) return null;
            // The agent's proposed register is mapped to an action and compared with the decision.
            // Here decision always comes from ReportBooked and is non-null, so an unmapped
            // proposal counts as incorrect.
            return KsefAgentEvents.ActionForTransfer(row.RegisterByAi.Value) == decision;
        }

        private void EmitSuggestion(
            DocumentDecisionRow row,
            KsefSuggestionFields field,
            string decision,
            bool? correct)
        {
            _collector.Emit(KsefAgentEvents.Suggestion(
                field, row.Id, row.KsefNumber, decision, correct));
        }

        // ───────────────────────────────────────── odczyt bazy ─────────────────────────────────────────

        private string LoadKsefNumber(int ksefDocumentId)
        {
            using (IDbConnection connection = _db.CreateCompanyConnection())
            {
                return connection.QueryFirstOrDefault<string>(
                    "SELECT TOP 1 DKF_NumerKSeF FROM CDN.DokumentyKSeF WHERE DKF_DKFID = @Id",
                    new { Id = ksefDocumentId });
            }
        }

        private IEnumerable<DocumentDecisionRow> LoadDocumentsDecision(int[] ids)
        {
            // One connection is reused for all chunks and disposed after the last one.
            var rows = new List<DocumentDecisionRow>(ids.Length);
            using (IDbConnection connection = _db.CreateCompanyConnection())
            {
                for (int offset = 0; offset < ids.Length; offset += DapperInChunkSize)
                {
                    // For example, offset 500 takes ids 500 to 999.
                    int[] chunk = ids.Skip(offset).Take(DapperInChunkSize).ToArray();
                    // The nullable AI columns are cast to INT so they map onto int?. Booked is 1
                    // when any of the three link ids is non-zero.
                    rows.AddRange(connection.Query<DocumentDecisionRow>(
                        @"
SELECT
    DKF_DKFID                          AS Id,
    DKF_NumerKSeF                      AS KsefNumber,
    CAST(DKF_KatIdByAI AS INT)         AS CategoryByAi,
    ISNULL(DKF_KatId, 0)               AS Category,
    CAST(DKF_EwidencjaByAI AS INT)     AS RegisterByAi,
    CASE WHEN ISNULL(DKF_VaNId, 0) <> 0 OR ISNULL(DKF_TrNId, 0) <> 0 OR ISNULL(DKF_EDNId, 0) <> 0
         THEN 1 ELSE 0 END             AS Booked
FROM CDN.DokumentyKSeF
WHERE DKF_DKFID IN @Ids",
                        new { Ids = chunk }).ToList());
                }
            }
            return rows;
        }

        /// <summary>
        /// Dapper fills these properties by matching the SQL column aliases.
        /// </summary>
        private sealed class DocumentDecisionRow
        {
            public int Id { get; set; }
            public string KsefNumber { get; set; }
            public int? CategoryByAi { get; set; }
            public int Category { get; set; }
            public int? RegisterByAi { get; set; }
            public int Booked { get; set; }
        }
    }
}
