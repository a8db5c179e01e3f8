/*
 * Builds the telemetry events for the payment settlement agent: a summary per run, one per
 * proposal, and one when a settlement is linked or later unsettled. All four share one dataset,
 * service and scope. The enum helpers turn domain enums into fixed snake_case strings, and
 * AiRejectionCounters turns rejection statistics into key/count pairs; their outputs fit the
 * string and counter parameters of the factories. Every factory starts from NewEvent, so each
 * event carries the same agent name and source tag. Each event also records the run id in the same
 * GUID format.
 */
using System;
using System.Collections.Generic;
using Optima.Core.CashAndBank.Settlements.AiAssistedRecordSettlement.Model;
using Optima.Core.CashAndBank.Settlements.AiAssistedRecordSettlement.Model.Enums;

namespace Optima.Common.Logic.Telemetry.Events
{
    public static class AiSettlementAgentEvents
    {
        /// <summary>
        /// NewEvent passes these three values to every TelemetryEvent constructor, so changing them
        /// moves all settlement events to another dataset, service or scope.
        /// </summary>
        public const string Dataset = "optima_agent_decisions";
        public const string ServiceName = "accounting";
        public const string ScopeName = "accounting-agents";

        public const string RunEventName = "settlement.agent.run";
        public const string ProposalEventName = "settlement.agent.proposal";
        public const string LinkedEventName = "settlement.agent.linked";
        public const string UnsettledEventName = "settlement.agent.unsettled";

        public const string AgentName = "paymentsettlementagent";

        public const string RunIdKey = "settlement.run_id";
        public const string SettlementIdKey = "settlement.identifier";
        public const string StageKey = "settlement.stage";
        public const string ConfidenceKey = "settlement.confidence";
        public const string ResultKey = "settlement.run_result";
        public const string RecordsRequestedKey = "settlement.records_requested";
        public const string RecordsKey = "settlement.records";
        public const string RecordsWithoutProposalKey = "settlement.records_without_proposal";
        public const string ProposalsStage1Key = "settlement.proposals_stage1";
        public const string ProposalsStage2Key = "settlement.proposals_stage2";
        public const string ApprovedKey = "settlement.approved";
        public const string SelectedStage1Key = "settlement.selected_stage1";
        public const string SelectedStage2Key = "settlement.selected_stage2";
        public const string OtherEntityStage2Key = "settlement.other_entity_stage2";
        public const string AiBatchesKey = "settlement.ai_batches";
        public const string AiBatchLimitKey = "settlement.ai_batch_limit";
        public const string AiStageStoppedKey = "settlement.ai_stage_stopped";
        public const string DurationKey = "settlement.run_duration_ms";
        public const string NoProposalKeyPrefix = "settlement.no_proposal.";
        /// <summary>
        /// AiRejectionCounters writes its keys out in full instead of joining them to this prefix,
        /// so a change here does not change the keys it yields.
        /// </summary>
        public const string AiRejectedKeyPrefix = "settlement.ai_rejected.";
        public const string ExecutedKeyPrefix = "settlement.executed.";
        public const string SelectedKey = "settlement.selected";
        public const string OtherEntityKey = "settlement.other_entity";
        public const string ExecutionStatusKey = "settlement.execution_status";
        public const string LifetimeKey = "settlement.lifetime_s";

        /// <summary>
        /// All three enum-to-string helpers return this for any value they have no case for, so a
        /// new enum member is reported as "unknown" instead of throwing.
        /// </summary>
        public const string UnknownValue = "unknown";

        /// <summary>
        /// Maps the run result to a fixed lowercase string suited to Run's runResult parameter,
        /// e.g. CompletedWithoutAi becomes "completed_without_ai"; the literals keep the reported
        /// value stable if an enum member is renamed.
        /// </summary>
        public static string RunResultValue(SettlementProposalRunResultType resultType)
        {
            switch (resultType)
            {
                case SettlementProposalRunResultType.AbortedRequestTooLarge: return "aborted_request_too_large";
                case SettlementProposalRunResultType.NothingToProcess: return "nothing_to_process";
                case SettlementProposalRunResultType.CompletedWithoutAi: return "completed_without_ai";
                case SettlementProposalRunResultType.CompletedAiInterrupted: return "completed_ai_interrupted";
                case SettlementProposalRunResultType.Completed: return "completed";
                default: return UnknownValue;
            }
        }

        /// <summary>
        /// Uses the same pattern for why a record got no proposal: each of the twelve named codes
        /// maps to its own snake_case string, e.g. AiRateLimited becomes "ai_rate_limited".
        /// </summary>
        public static string NoProposalReasonValue(NoProposalReasonCode code)
        {
            switch (code)
            {
                case NoProposalReasonCode.LockedByOtherSession: return "locked_by_other_session";
                case NoProposalReasonCode.OperatorForbiddenRegister: return "operator_forbidden_register";
                case NoProposalReasonCode.ExpImpIdSumMismatch: return "exp_imp_id_sum_mismatch";
                case NoProposalReasonCode.TheOnlyMatchIsInBuffer: return "the_only_match_is_in_buffer";
                case NoProposalReasonCode.EmptyPaymentPool: return "empty_payment_pool";
                case NoProposalReasonCode.AiNoMatch: return "ai_no_match";
                case NoProposalReasonCode.AiResponseRejected: return "ai_response_rejected";
                case NoProposalReasonCode.ConflictLostToOtherRecord: return "conflict_lost_to_other_record";
                case NoProposalReasonCode.AiUnavailable: return "ai_unavailable";
                case NoProposalReasonCode.AiTokensExhausted: return "ai_tokens_exhausted";
                case NoProposalReasonCode.AiRateLimited: return "ai_rate_limited";
                case NoProposalReasonCode.AiConsentMissing: return "ai_consent_missing";
                default: return UnknownValue;
            }
        }

        /// <summary>
        /// Maps the outcome of executing a settlement, e.g. SkippedStateChanged becomes
        /// "skipped_state_changed"; the result fits the executionStatus argument of Proposal.
        /// </summary>
        public static string ExecutionStatusValue(ExecutedSettlementStatus status)
        {
            switch (status)
            {
                case ExecutedSettlementStatus.Settled: return "settled";
                case ExecutedSettlementStatus.SkippedStateChanged: return "skipped_state_changed";
                case ExecutedSettlementStatus.Failed: return "failed";
                case ExecutedSettlementStatus.Cancelled: return "cancelled";
                default: return UnknownValue;
            }
        }

        /// <summary>
        /// Yields eight key/count pairs, one per rejection kind, in a fixed order. Because this is
        /// an iterator, neither the null check nor the property reads run until the sequence is
        /// enumerated, so the counts reflect the statistics at that moment.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, int>> AiRejectionCounters(SettlementAiRejectionStatistics statistics)
        {
            // A null statistics object yields an empty sequence, which Run treats as no extra
            // counters.
            if (statistics == null)
            {
                yield break;
            }

            // Zero counts are still yielded here; Run is the one that drops them.
            yield return Counter("settlement.ai_rejected.unknown_record", statistics.UnknownRecord);
            yield return Counter("settlement.ai_rejected.unknown_payment", statistics.UnknownPayment);
            yield return Counter("settlement.ai_rejected.invalid_confidence", statistics.InvalidConfidence);
            yield return Counter("settlement.ai_rejected.confidence_clamped", statistics.ConfidenceClamped);
            yield return Counter("settlement.ai_rejected.duplicate_record", statistics.DuplicateRecord);
            yield return Counter("settlement.ai_rejected.direction_or_currency_mismatch", statistics.DirectionOrCurrencyMismatch);
            yield return Counter("settlement.ai_rejected.payment_already_proposed", statistics.PaymentAlreadyProposed);
            yield return Counter("settlement.ai_rejected.conflict_lost", statistics.ConflictLost);
        }

        private static KeyValuePair<string, int> Counter(string key, int value)
        {
            return new KeyValuePair<string, int>(key, value);
        }

        /// <summary>
        /// Writes the fixed fields first, then the caller's counters; counters must not be null,
        /// since foreach over null throws, while an empty sequence adds nothing.
        /// </summary>
        public static TelemetryEvent Run(
            Guid runId,
            string runResult,
            bool approved,
            long durationMs,
            IEnumerable<KeyValuePair<string, int>> counters,
            bool aiStageStopped)
        {
            // Format "D" writes the GUID as hyphen-separated groups of hex digits, the same form
            // Proposal, Linked and Unsettled use, so run ids match across events.
            var ev = NewEvent(RunEventName)
                .With(RunIdKey, runId.ToString("D"))
                .With(ResultKey, runResult)
                .With(ApprovedKey, approved)
                .With(AiStageStoppedKey, aiStageStopped)
                .With(DurationKey, durationMs);

            foreach (var counter in counters)
            {
                // Only counters with a nonzero value are passed to With: from the pairs
                // (duplicate_record, 0) and (conflict_lost, 3), only conflict_lost with 3 is
                // passed.
                if (counter.Value != 0)
                {
                    ev.With(counter.Key, counter.Value);
                }
            }

            return ev;
        }

        /// <summary>
        /// Stage is always written as 2 whatever the input, and the nullable otherEntity is passed
        /// through as given.
        /// </summary>
        public static TelemetryEvent Proposal(
            Guid runId,
            byte confidence,
            bool selected,
            bool? otherEntity,
            string executionStatus)
        {
            // The byte confidence (0 to 255) is widened to int, so it is written with the same
            // type as the int confidence in Linked and Unsettled.
            return NewEvent(ProposalEventName)
                .With(RunIdKey, runId.ToString("D"))
                .With(StageKey, 2)
                .With(ConfidenceKey, (int)confidence)
                .With(SelectedKey, selected)
                .With(OtherEntityKey, otherEntity)
                .With(ExecutionStatusKey, executionStatus);
        }

        /// <summary>
        /// Unlike Proposal, the caller supplies stage and confidence here, and settlementKey is
        /// written as given under SettlementIdKey.
        /// </summary>
        public static TelemetryEvent Linked(Guid runId, string settlementKey, int stage, int confidence)
        {
            return NewEvent(LinkedEventName)
                .With(RunIdKey, runId.ToString("D"))
                .With(SettlementIdKey, settlementKey)
                .With(StageKey, stage)
                .With(ConfidenceKey, confidence);
        }

        /// <summary>
        /// Adds lifetimeSeconds under LifetimeKey to the fields Linked writes; this value is in
        /// seconds, while Run's duration is in milliseconds.
        /// </summary>
        public static TelemetryEvent Unsettled(Guid runId, string settlementKey, int stage, int confidence, long lifetimeSeconds)
        {
            return NewEvent(UnsettledEventName)
                .With(RunIdKey, runId.ToString("D"))
                .With(SettlementIdKey, settlementKey)
                .With(StageKey, stage)
                .With(ConfidenceKey, confidence)
                .With(LifetimeKey, lifetimeSeconds);
        }

        /// <summary>
        /// Shared start for all four factories: it sets the common dataset, service and scope and
        /// adds AgentName and the fixed source "desktop" before the caller adds its own fields.
        /// </summary>
        private static TelemetryEvent NewEvent(string name)
        {
            return new TelemetryEvent(name, Dataset, ServiceName, ScopeName)
                .With("agent.name", AgentName)
                .With("optima.source", "desktop");
        }
    }
}
