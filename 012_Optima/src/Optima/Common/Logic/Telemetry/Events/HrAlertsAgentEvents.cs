/*
 * Builds telemetry events for the HR alert agents: one when an agent is invoked for an employee,
 * one when a decision is made on an alert, one when an alert is closed, and a summary per run. The
 * caller supplies the agent name, which AgentNameOf can produce from a KnownAiAgent, and the value
 * strings, for which constants are defined below. Each factory throws ArgumentNullException for a
 * null or empty required string before building anything. All four events share one dataset,
 * service and scope and carry source "desktop". Only Run lacks an agent name and an employee
 * identifier.
 */
using System;
using Optima.Common.Logic.AiAgent;

namespace Optima.Common.Logic.Telemetry.Events
{
    public static class HrAlertsAgentEvents
    {
        /// <summary>
        /// The dataset value matches AiSettlementAgentEvents and KsefAgentEvents, so all these
        /// agent events land in one dataset, while ServiceName and ScopeName keep them apart.
        /// </summary>
        public const string Dataset = "optima_agent_decisions";
        public const string ServiceName = "hr";
        public const string ScopeName = "hr-agents";

        public const string InvokedEventName = "hr.alert.invoked";
        public const string DecisionEventName = "hr.alert.decision";
        public const string RunEventName = "hr.alert.run";
        public const string ClosedEventName = "hr.alert.closed";

        /// <summary>
        /// AgentNameOf returns these four names; they are hyphenated, unlike the single-word names
        /// in the settlement and Ksef events.
        /// </summary>
        public const string ContractAlertsAgentName = "hr-contract-alerts";
        public const string HealthAlertsAgentName = "hr-health-alerts";
        public const string TaxAlertsAgentName = "hr-tax-alerts";
        public const string ZusAlertsAgentName = "hr-zus-alerts";

        public const string AlertTypeKey = "hr.alert_type";
        public const string AlertLevelAiKey = "hr.alert_level_ai";
        public const string AlertVisibleAiKey = "hr.alert_visible_ai";
        public const string AlertCycleKey = "hr.alert_cycle";
        public const string AlertDaysToTermKey = "hr.alert_days_to_term";
        public const string AlertLevelKey = "hr.alert_level";
        public const string AlertAgeDaysKey = "hr.alert_age_days";
        public const string DecisionKey = "hr.decision";
        public const string RunOutcomeKey = "hr.run_outcome";
        public const string RunFactsKey = "hr.run_facts";
        public const string RunCandidatesKey = "hr.run_candidates";
        public const string RunDescribedKey = "hr.run_described";
        public const string RunDurationMsKey = "hr.run_duration_ms";
        public const string CloseCauseKey = "hr.close_cause";
        public const string HadDecisionKey = "hr.had_decision";
        public const string DaysToTermAtCloseKey = "hr.days_to_term_at_close";

        /// <summary>
        /// Value strings grouped by prefix, e.g. CloseGoneAfterTerm is "gone_after_term". The
        /// factories only check that a passed string is not null or empty, not that it is one of
        /// these.
        /// </summary>
        public const string CycleNew = "new";
        public const string CycleUpdate = "update";
        public const string OutcomeStale = "stale";
        public const string DecisionResolved = "resolved";
        public const string DecisionReopened = "reopened";
        public const string RunCompleted = "completed";
        public const string RunDisabled = "disabled";
        public const string RunConsentRequired = "consent_required";
        public const string RunTokensExhausted = "tokens_exhausted";
        public const string RunPromotionEnded = "promotion_ended";
        public const string RunError = "error";
        public const string CloseNewTerm = "new_term";
        public const string CloseGoneBeforeTerm = "gone_before_term";
        public const string CloseGoneAfterTerm = "gone_after_term";
        public const string CloseGone = "gone";
        public const string HadDecisionOperator = "operator";
        public const string HadDecisionAgent = "agent";
        public const string HadDecisionNone = "none";

        /// <summary>
        /// An agent without a case throws ArgumentOutOfRangeException instead of returning a
        /// fallback, unlike the enum helpers in AiSettlementAgentEvents, so passing any other
        /// KnownAiAgent member fails at once.
        /// </summary>
        public static string AgentNameOf(KnownAiAgent agent)
        {
            switch (agent)
            {
                case KnownAiAgent.HrContractAlerts: return ContractAlertsAgentName;
                case KnownAiAgent.HrHealthAlerts: return HealthAlertsAgentName;
                case KnownAiAgent.HrTaxAlerts: return TaxAlertsAgentName;
                case KnownAiAgent.HrZusAlerts: return ZusAlertsAgentName;
                default: throw new ArgumentOutOfRangeException(nameof(agent));
            }
        }

        public static TelemetryEvent Invoked(string agentName, string employeeKey, string aiHubRunId, int alertType, int? levelAi, bool? visibleAi, string cycle, int? daysToTerm, string outcome)
        {
            // An empty outcome is rejected the same way as null; agentName, employeeKey and cycle
            // are not checked.
            if (string.IsNullOrEmpty(outcome))
            {
                throw new ArgumentNullException(nameof(outcome));
            }

            // aiHubRunId is written under the key aihub.request_id; levelAi, visibleAi and
            // daysToTerm are handed to With as nullable values, and TelemetryEvent decides how a
            // missing value is handled.
            return new TelemetryEvent(InvokedEventName, Dataset, ServiceName, ScopeName)
                .With("agent.name", agentName)
                .With("optima.source", "desktop")
                .With("aihub.request_id", aiHubRunId)
                .With("hr.employee_identifier", employeeKey)
                .With(AlertTypeKey, alertType)
                .With(AlertLevelAiKey, levelAi)
                .With(AlertVisibleAiKey, visibleAi)
                .With(AlertCycleKey, cycle)
                .With(AlertDaysToTermKey, daysToTerm)
                .With("outcome", outcome);
        }

        /// <summary>
        /// Records the decision together with the alert's level and age in days; decision must be
        /// non-empty, such as DecisionResolved or DecisionReopened.
        /// </summary>
        public static TelemetryEvent Decision(string agentName, string employeeKey, int alertType, int level, int ageDays, string decision)
        {
            if (string.IsNullOrEmpty(decision))
            {
                throw new ArgumentNullException(nameof(decision));
            }

            return new TelemetryEvent(DecisionEventName, Dataset, ServiceName, ScopeName)
                .With("agent.name", agentName)
                .With("optima.source", "desktop")
                .With("hr.employee_identifier", employeeKey)
                .With(AlertTypeKey, alertType)
                .With(AlertLevelKey, level)
                .With(AlertAgeDaysKey, ageDays)
                .With(DecisionKey, decision);
        }

        public static TelemetryEvent Closed(string agentName, string employeeKey, int alertType, int level, int ageDays, string cause, string hadDecision, int? daysToTermAtClose)
        {
            if (string.IsNullOrEmpty(cause))
            {
                throw new ArgumentNullException(nameof(cause));
            }
            // The two arguments are checked in order, so when both are empty the exception names
            // cause.
            if (string.IsNullOrEmpty(hadDecision))
            {
                throw new ArgumentNullException(nameof(hadDecision));
            }

            return new TelemetryEvent(ClosedEventName, Dataset, ServiceName, ScopeName)
                .With("agent.name", agentName)
                .With("optima.source", "desktop")
                .With("hr.employee_identifier", employeeKey)
                .With(AlertTypeKey, alertType)
                .With(AlertLevelKey, level)
                .With(AlertAgeDaysKey, ageDays)
                .With(CloseCauseKey, cause)
                .With(HadDecisionKey, hadDecision)
                .With(DaysToTermAtCloseKey, daysToTermAtClose);
        }

        /// <summary>
        /// Validates outcome, then records the facts, candidates and described counts and the
        /// duration in milliseconds.
        /// </summary>
        public static TelemetryEvent Run(string outcome, int facts, int candidates, int described, long durationMs)
        {
            if (string.IsNullOrEmpty(outcome))
            {
                throw new ArgumentNullException(nameof(outcome));
            }

            // No agent.name is added, so a run event's own fields cannot tie it to one of the four
            // agents.
            return new TelemetryEvent(RunEventName, Dataset, ServiceName, ScopeName)
                .With("optima.source", "desktop")
                .With(RunOutcomeKey, outcome)
                .With(RunFactsKey, facts)
                .With(RunCandidatesKey, candidates)
                .With(RunDescribedKey, described)
                .With(RunDurationMsKey, durationMs);
        }
    }
}
