/*
 * Reports telemetry for AI-assisted settlement runs and for settlement links stored in the
 * CDN.BnkAgentRozlPowiazania table. ReportRunClosed emits one aggregate run event and one event
 * per AI proposal. When an execution took place, it starts a background read of that run's live
 * links, which are sent as durable "linked" events. ReportDeletedSettlements runs in the
 * background. It sends soft-deleted links as durable "unsettled" events and deletes them once the
 * write is confirmed. It can also trim links older than 12 months, at most once per company while
 * the same company stays claimed. Failures are logged at Debug level and never reach the caller.
 */
using Dalnerix.Optima.Devices.Interfaces.Logging;
using Dapper;
using log4net;
using Optima.Common.Logic.Telemetry.Events;
using Optima.Core.Abstractions;
using Optima.Core.CashAndBank.Settlements.AiAssistedRecordSettlement.AiProvider;
using Optima.Core.CashAndBank.Settlements.AiAssistedRecordSettlement.Model;
using Optima.Core.CashAndBank.Settlements.AiAssistedRecordSettlement.Model.Enums;
using Optima.Core.CashAndBank.Settlements.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Common.Logic.Telemetry
{
  /// <summary>
  /// Wysyła telemetrię przebiegu agenta rozliczeń AI.
  ///
  /// Dwa strumienie zdarzeń: <c>settlement.*</c> (co operator zrobił z wynikami)
  /// oraz zdarzenia per trwałe powiązanie rozliczenia (powiązanie, nierozliczenie).
  /// </summary>
  public sealed class AiSettlementTelemetryReporter
  {
    private static readonly ILog logger = LogManager.GetLogger(typeof(AiSettlementTelemetryReporter));

    private readonly ITelemetryCollector _collector;
    private readonly IOptimaDbConnectionFactory _connectionFactory;
    /// <summary>
    /// Computed once in the constructor, so later changes to the options do not affect this
    /// instance.
    /// </summary>
    private readonly bool _isActive;
    /// <summary>
    /// Raw GUID of the company that last claimed the once-per-login sweep. It is shared across
    /// threads and accessed only through Volatile and Interlocked.
    /// </summary>
    private string _lastCleanupCompany;

    /// <summary>Inicjalizuje reporter.</summary>
    public AiSettlementTelemetryReporter(
      ITelemetryCollector collector,
      IOptimaDbConnectionFactory connectionFactory,
      TelemetryOptions options)
    {
      _collector = collector;
      _connectionFactory = connectionFactory;
      _isActive = TelemetryHelper.IsActive(options);
    }

    /// <summary>Raportuje zamknięcie pojedynczego uruchomienia: zdarzenie agregujące i zdarzenia per propozycja AI.</summary>
    /// <param name="selectedProposals">Zaakceptowane propozycje; <c>null</c> oznacza, że podgląd się nie odbył.</param>
    public void ReportRunClosed(
      SettlementProposalRunResult run,
      IList<SelectedSettlementProposal> selectedProposals,
      ExecuteProposalsResult executionResult)
    {
      if (!_isActive || run == null)
        return;

      try
      {
        // A null selection becomes an empty set, so every proposal counts as not accepted. Whether
        // a preview happened is passed on separately as selectedProposals != null.
        var selectedPairs = new HashSet<(int RecordId, int PaymentId)>((selectedProposals ?? Array.Empty<SelectedSettlementProposal>())
          .Select(proposal => (proposal.RecordId, proposal.PaymentId)));
        // When one (record, payment) pair has several results, the last one wins. For example,
        // results Failed then Executed for pair (5, 9) map (5, 9) to Executed.
        var executedStatusByPair = (executionResult?.ExecutedSettlementResults ?? new List<ExecutedSettlementResult>())
          .GroupBy(result => (result.RecordId, result.PaymentId))
          .ToDictionary(group => group.Key, group => group.Last().Status);

        _collector.Emit(BuildRunEvent(run, selectedProposals != null, selectedPairs, executionResult));

        foreach (var record in run.RecordsWithSettlementProposals)
        {
          // Only AI proposals get per-proposal events; stage-one matches appear only in the run
          // counters.
          foreach (var proposal in record.SettlementPaymentProposals.Where(proposal => proposal.MatchMethod == MatchMethod.AI))
          {
            var key = (record.Record.Id, proposal.Payment.Id);
            var executionStatus = executedStatusByPair.TryGetValue(key, out var status)
              ? AiSettlementAgentEvents.ExecutionStatusValue(status)
              : null;

            _collector.Emit(AiSettlementAgentEvents.Proposal(
              runId: run.RunId,
              confidence: proposal.Confidence,
              accepted: selectedPairs.Contains(key),
              sameEntitySuggested: EntitiesDiffer(record.Record.Entity, proposal.Payment.Entity),
              executionStatus: executionStatus));
          }
        }

        // Live links are reported only after an execution and only if the collector can write
        // durably.
        if (executionResult != null && _collector.CanEmitDurably)
        {
          var company = ResolveCompanyKey();

          if (company != null)
          {
            // Copies the id into a local so the background closure captures only the Guid and the
            // company key, not the whole run.
            var runId = run.RunId;

            // Fire and forget; DrainRunSettlementsAsync catches its own exceptions, so nothing is
            // left unobserved.
            _ = Task.Run(() => DrainRunSettlementsAsync(runId, company));
          }
        }
      }
      catch (Exception ex)
      {
        logger.Debug($"Telemetria: nie udało się zgłosić zamknięcia uruchomienia agenta rozliczeń {run.RunId}.", ex);
      }
    }

    /// <summary>
    /// Zgłasza usunięte powiązania rozliczeń jako zdarzenia trwałe (kasując je z tabeli po potwierdzonym
    /// zapisie) oraz — przy <paramref name="oncePerLogin"/>, co najwyżej raz na firmę w procesie —
    /// sprząta powiązania starsze niż 12 miesięcy.
    /// </summary>
    public void ReportDeletedSettlements(bool oncePerLogin)
    {
      // In full mode, soft-deleted links are drained durably. Without full mode, a once-per-login
      // call still runs the retention cleanup.
      var isFullModeCandidate = _isActive && _collector.CanEmitDurably;

      if (!isFullModeCandidate && !oncePerLogin)
        return;

      try
      {
        var company = ResolveCompanyKey();

        if (company == null)
          return;

        // Only the first claim for a company proceeds. Concurrent or repeated calls for the same
        // company return here.
        if (oncePerLogin && !TryClaimCompanySweep(company.FirmGuid))
          return;

        _ = Task.Run(async () =>
        {
          // The && short-circuits, so the drain runs only in full mode; otherwise promoted stays
          // false.
          var promoted = isFullModeCandidate && await DrainDeletedSettlementsAsync(company).ConfigureAwait(false);

          if (oncePerLogin)
            CleanupDeletedSettlements(!isFullModeCandidate);

          // Releases the claim whenever the drain failed or did not run, so a later login can
          // sweep again. The compare-exchange resets the field only if it still holds this
          // company.
          if (!promoted && oncePerLogin)
            Interlocked.CompareExchange(ref _lastCleanupCompany, null, company.FirmGuid);
        });
      }
      catch (Exception ex)
      {
        logger.Debug("Telemetria: nie udało się uruchomić zbioru usuniętych rozliczeń agenta rozliczeń.", ex);
      }
    }

    /// <summary>Sprzątanie partiami powiązań starszych niż 12 miesięcy; powiązania usunięte miękko tylko przy <paramref name="includeDeleted"/>.</summary>
    private void CleanupDeletedSettlements(bool includeDeleted)
    {
      try
      {
        using (var connection = _connectionFactory.CreateCompanyConnection())
        {
          // At most 10 batches of 500, so one call removes up to 5000 rows. READPAST skips rows
          // locked by a running drain instead of waiting for them.
          for (var batch = 0; batch < 10; batch++)
          {
            var stale = connection.Execute(new CommandDefinition(@"
DELETE TOP (@BatchSize)
FROM    CDN.BnkAgentRozlPowiazania WITH (ROWLOCK, READPAST)
WHERE   BARP_TS_Utworzenia < DATEADD(MONTH, -@RetentionMonths, GETDATE())
  AND   (@IncludeDeleted = 1 OR BARP_TS_Usuniecia IS NULL)",
              new { BatchSize = 500, RetentionMonths = 12, IncludeDeleted = includeDeleted },
              commandTimeout: 5));

            // A short batch means no more matching rows remained unlocked.
            if (stale < 500)
              break;
          }
        }
      }
      catch (Exception ex)
      {
        logger.Debug("Telemetria: sprzątanie starych powiązań rozliczeń agenta rozliczeń nie powiodło się.", ex);
      }
    }

    /// <summary>Wysyła usunięte powiązania rozliczeń jako zdarzenia trwałe i kasuje je po potwierdzonym zapisie; <c>false</c> przy niepotwierdzonym zapisie lub błędzie.</summary>
    private async Task<bool> DrainDeletedSettlementsAsync(AiSettlementTelemetryReporter.CompanyKey company)
    {
      try
      {
        using (var connection = _connectionFactory.CreateCompanyConnection())
        {
          // The connection is opened explicitly because BeginTransaction needs an open connection.
          connection.Open();

          for (var batch = 0; batch < 10; batch++)
          {
            using (var transaction = connection.BeginTransaction())
            {
              // UPDLOCK holds the selected rows until commit or rollback, and READPAST makes a
              // concurrent drain skip them, so no row is reported twice at once. The locks are
              // also held while the emit below is awaited.
              var deleted = connection.Query<DeletedLinkRow>(new CommandDefinition(@"
SELECT TOP (@BatchSize)
        barp.BARP_BARPID           AS Id,
        barp.BARP_BRKID            AS SettlementId,
        barp.BARP_UruchomienieGUID AS RunId,
        barp.BARP_Etap             AS Stage,
        barp.BARP_Pewnosc          AS Confidence,
        barp.BARP_TS_Utworzenia    AS CreatedAt,
        barp.BARP_TS_Usuniecia     AS DeletedAt
FROM    CDN.BnkAgentRozlPowiazania barp WITH (UPDLOCK, READPAST, ROWLOCK)
WHERE   barp.BARP_TS_Usuniecia IS NOT NULL
ORDER BY barp.BARP_BARPID",
                new { BatchSize = 500 },
                transaction: transaction,
                commandTimeout: 5))
                .ToList();

              if (deleted.Count == 0)
              {
                transaction.Commit();

                return true;
              }

              var events = deleted.Select(row => AiSettlementAgentEvents.Unsettled(
                  row.RunId,
                  SettlementKey.Compute(row.SettlementId, company.FirmGuid),
                  row.Stage,
                  row.Confidence,
                  Math.Max(0L, (long)(row.DeletedAt - row.CreatedAt).TotalSeconds)))
                .ToList();

              // Rolling back on an unconfirmed write keeps the rows, so the next drain retries
              // them. Later batches in this call are not attempted.
              if (!await _collector.EmitDurablyAsync(events, company.FirmGuidNormalized, CancellationToken.None).ConfigureAwait(false))
              {
                transaction.Rollback();

                logger.Debug($"Telemetria: {deleted.Count} usuniętych rozliczeń agenta rozliczeń czeka na następny zbiór — zapis zdarzeń niepotwierdzony.");

                return false;
              }

              // Dapper expands the Ids list into an IN list. Only the rows just reported are
              // deleted, inside the same transaction as the read.
              connection.Execute(new CommandDefinition(
                "DELETE FROM CDN.BnkAgentRozlPowiazania WHERE BARP_BARPID IN @Ids",
                new { Ids = deleted.Select(row => row.Id).ToList() },
                transaction: transaction,
                commandTimeout: 5));

              transaction.Commit();

              if (deleted.Count < 500)
                return true;
            }

          }

          // Reached after 10 full batches. Rows beyond 5000 stay for the next call.
          return true;
        }
      }
      catch (Exception ex)
      {
        logger.Debug("Telemetria: zbiór usuniętych rozliczeń agenta rozliczeń nie powiódł się.", ex);

        return false;
      }
    }

    /// <summary>Zdarzenia per trwałe powiązanie rozliczenia uruchomienia; do trzech prób zapisu co 5 s.</summary>
    private async Task DrainRunSettlementsAsync(Guid runId, AiSettlementTelemetryReporter.CompanyKey company)
    {
      try
      {
        List<LinkRow> links;

        using (var connection = _connectionFactory.CreateCompanyConnection())
        {
          // Reads only links of this run that are not soft-deleted. Dapper opens and closes the
          // connection for the query.
          links = connection.Query<LinkRow>(new CommandDefinition(@"
SELECT  barp.BARP_BRKID   AS SettlementId,
        barp.BARP_Etap    AS Stage,
        barp.BARP_Pewnosc AS Confidence
FROM    CDN.BnkAgentRozlPowiazania barp
WHERE   barp.BARP_UruchomienieGUID = @RunId
  AND   barp.BARP_TS_Usuniecia IS NULL",
            new { RunId = runId },
            commandTimeout: 5)).ToList();
        }

        if (links.Count == 0)
          return;

        var events = links.Select(row => AiSettlementAgentEvents.Linked(
          runId,
          SettlementKey.Compute(row.SettlementId, company.FirmGuid),
          row.Stage,
          row.Confidence))
          .ToList();

        // The same event list is sent up to three times, with 5 s waits only between attempts (10
        // s at most). A confirmed write ends the loop early.
        for (var attempt = 1; attempt <= 3; attempt++)
        {
          if (await _collector.EmitDurablyAsync(events, company.FirmGuidNormalized, CancellationToken.None).ConfigureAwait(false))
            return;

          if (attempt < 3)
            await Task.Delay(5000).ConfigureAwait(false);
        }

        logger.Debug($"Telemetria: pominięto {events.Count} rozliczeń uruchomienia agenta rozliczeń {runId} — zapis zdarzeń niepotwierdzony.");
      }
      catch (Exception ex)
      {
        logger.Debug($"Telemetria: nie udało się zgłosić rozliczeń uruchomienia agenta rozliczeń {runId}.", ex);
      }
    }

    private static TelemetryEvent BuildRunEvent(
      SettlementProposalRunResult run,
      bool wasPreviewed,
      HashSet<(int RecordId, int PaymentId)> selectedPairs,
      ExecuteProposalsResult executionResult)
    {
      var counters = new List<KeyValuePair<string, int>>();
      var records = run.RecordsWithSettlementProposals;
      var allProposals = records
        .SelectMany(record => record.SettlementPaymentProposals.Select(proposal => (Record: record.Record, Proposal: proposal)))
        .ToList();
      var aiProposals = allProposals.Where(item => item.Proposal.MatchMethod == MatchMethod.AI).ToList();

      counters.Add(new KeyValuePair<string, int>("settlement.records_requested", run.RequestedRecordIds?.Count ?? 0));
      counters.Add(new KeyValuePair<string, int>("settlement.records", records.Count));
      counters.Add(new KeyValuePair<string, int>("settlement.records_without_proposal", records.Count(record => record.SettlementPaymentProposals.Count == 0)));
      // Stage one is every proposal whose MatchMethod is not AI, so stage-one and stage-two counts
      // add up to all proposals.
      counters.Add(new KeyValuePair<string, int>("settlement.proposals_stage1", allProposals.Count - aiProposals.Count));
      counters.Add(new KeyValuePair<string, int>("settlement.proposals_stage2", aiProposals.Count));
      counters.Add(new KeyValuePair<string, int>("settlement.selected_stage1", allProposals.Count(item => item.Proposal.MatchMethod != MatchMethod.AI && selectedPairs.Contains((item.Record.Id, item.Proposal.Payment.Id)))));
      counters.Add(new KeyValuePair<string, int>("settlement.selected_stage2", aiProposals.Count(item => selectedPairs.Contains((item.Record.Id, item.Proposal.Payment.Id)))));
      // Counts only a true result; proposals with a missing entity (null) are not counted.
      counters.Add(new KeyValuePair<string, int>("settlement.other_entity_stage2", aiProposals.Count(item => EntitiesDiffer(item.Record.Entity, item.Proposal.Payment.Entity) == true)));
      counters.Add(new KeyValuePair<string, int>("settlement.ai_batches", run.AppliedAiBatchCount));
      counters.Add(new KeyValuePair<string, int>("settlement.ai_batch_limit", run.AiBatchLimits?.MaxItems ?? 0));

      // One counter per distinct reason value, such as "settlement.no_proposal." + value. Records
      // without a reason are skipped.
      foreach (var group in records.Where(record => record.NoProposalReason != null).GroupBy(record => AiSettlementAgentEvents.NoProposalReasonValue(record.NoProposalReason.Code)))
        counters.Add(new KeyValuePair<string, int>("settlement.no_proposal." + group.Key, group.Count()));

      counters.AddRange(AiSettlementAgentEvents.AiRejectionCounters(run.AiRejectionStatistics));

      if (executionResult?.ExecutedSettlementResults != null)
      {
        foreach (var group in executionResult.ExecutedSettlementResults.GroupBy(result => AiSettlementAgentEvents.ExecutionStatusValue(result.Status)))
          counters.Add(new KeyValuePair<string, int>("settlement.executed." + group.Key, group.Count()));
      }

      // Measured with local time against StartedAt and floored at zero. For example, 12:00:00.000
      // to 12:00:02.500 gives 2500.
      var durationMs = Math.Max(0L, (long)(DateTime.Now - run.StartedAt).TotalMilliseconds);

      return AiSettlementAgentEvents.Run(
        runId: run.RunId,
        result: AiSettlementAgentEvents.RunResultValue(run.ResultType),
        previewConfirmed: wasPreviewed,
        durationMs: durationMs,
        counters: counters,
        stopped: run.IsAiStageStopped);
    }

    /// <summary>
    /// Three-valued: null when either side is missing, true when Id or Type differs, false when
    /// both match.
    /// </summary>
    private static bool? EntitiesDiffer(SettlementEntity recordEntity, SettlementEntity proposedEntity)
    {
      if (recordEntity == null || proposedEntity == null)
        return null;

      return recordEntity.Id != proposedEntity.Id || recordEntity.Type != proposedEntity.Type;
    }

    /// <summary>GUID bazy firmowej i jego postać znormalizowana.</summary>
    private static CompanyKey ResolveCompanyKey()
    {
      // Read from the global login context, so the key reflects the company logged in when the
      // call is made.
      var firmGuid = OptimaContext.Instance.LoginData.Login.Firm.GUID;

      if (string.IsNullOrWhiteSpace(firmGuid))
      {
        logger.Debug("Telemetria: pominięto zdarzenia agenta rozliczeń — nie udało się odczytać GUID-u bazy firmowej.");

        return null;
      }

      return new CompanyKey(firmGuid, TelemetryHelper.GetNormalizedFirmGuid());
    }

    private bool TryClaimCompanySweep(string companyKey)
    {
      // Compare-and-swap loop that retries when another thread changes the field between the read
      // and the swap. Only the last company is remembered: logging into A, then B, then A again
      // claims A a second time.
      while (true)
      {
        var current = Volatile.Read(ref _lastCleanupCompany);

        // Ta sama firma była już sprzątana w tym procesie.
        if (string.Equals(current, companyKey, StringComparison.OrdinalIgnoreCase))
          return false;

        if (Interlocked.CompareExchange(ref _lastCleanupCompany, companyKey, current) == current)
          return true;
      }
    }

    private sealed class CompanyKey
    {
      /// <summary>
      /// The raw GUID feeds SettlementKey.Compute and the sweep claim; the normalized form is
      /// passed to the durable emit.
      /// </summary>
      public CompanyKey(string firmGuid, string firmGuidNormalized)
      {
        FirmGuid = firmGuid;
        FirmGuidNormalized = firmGuidNormalized;
      }

      public string FirmGuid { get; }

      public string FirmGuidNormalized { get; }
    }

    /// <summary>
    /// Properties are named after the SQL column aliases so Dapper can map each row.
    /// </summary>
    private sealed class LinkRow
    {
      public int SettlementId { get; set; }

      public byte Stage { get; set; }

      public byte Confidence { get; set; }
    }

    /// <summary>
    /// Id is the table key used to delete the row once its event is confirmed; CreatedAt and
    /// DeletedAt give the reported lifetime.
    /// </summary>
    private sealed class DeletedLinkRow
    {
      public int Id { get; set; }

      public int SettlementId { get; set; }

      public Guid RunId { get; set; }

      public byte Stage { get; set; }

      public byte Confidence { get; set; }

      public DateTime CreatedAt { get; set; }

      public DateTime DeletedAt { get; set; }
    }
  }
}
