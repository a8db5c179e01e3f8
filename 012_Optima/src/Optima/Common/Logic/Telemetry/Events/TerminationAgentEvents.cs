/*
 * Defines the telemetry contract of the termination agent, with dataset, service and scope names,
 * attribute keys and values, and two event builders. Invoked records one agent call with the four
 * proposed fields and an outcome. Suggestion records, for one field, the model's value, the value
 * the user kept and whether they match. TerminationAgentProposal and TerminationSuggestionValue
 * carry the inputs, and FieldNameOf turns the field enum into the name sent as suggestion.fields.
 */
using System;

namespace Optima.Common.Logic.Telemetry.Events
{
    // Kontrakt wydarzeń agenta ustalenia tytułu ustania stosunku pracy.

    public static class TerminationAgentEvents
    {
        /// <summary>
        /// Both events share one dataset, service and scope, so they are told apart by event name.
        /// </summary>
        public const string Dataset = "optima_agent_decisions";
        public const string ServiceName = "hr";
        public const string ScopeName = "hr-agents";

        public const string InvokedEventName = "hr.agent.invoked";
        public const string SuggestionEventName = "hr.agent.suggestion";

        public const string AgentName = "hr-termination-employment";

        public const string EmployeeIdKey = "hr.employee_identifier";
        public const string TerminationReasonKey = "hr.termination_reason";

        // Propozycja modelu – cztery pola.
        public const string TerminationModeAiKey = "hr.termination_mode_ai";
        public const string LegalBasisAiKey = "hr.legal_basis_ai";
        public const string InitiatingPartyAiKey = "hr.initiating_party_ai";
        public const string InsuranceDeregisterAiKey = "hr.insurance_deregister_ai";

        /// <summary>
        /// Suggestion events pair the model's value with the accepted one under these two keys.
        /// </summary>
        public const string SuggestionValueAiKey = "suggestion.value_ai";
        public const string SuggestionValueAcceptedKey = "suggestion.value_accepted";

        /// <summary>
        /// Wartość wysyłana, gdy przyjęta wartość pola jest pusta.
        /// </summary>
        public const string EmptyValue = "none";

        /// <summary>
        /// Outcome for a call that succeeded but proposed nothing; a failed call reports error and
        /// any other success reports ok.
        /// </summary>
        public const string OutcomeEmpty = "empty";

        public const string TerminationModeField = "termination_mode";
        public const string LegalBasisField = "legal_basis";
        public const string InitiatingPartyField = "initiating_party";
        public const string InsuranceDeregisterField = "insurance_deregister";

        /// <summary>
        /// Values outside the four listed fields throw ArgumentOutOfRangeException, so a field
        /// added to the enum needs a case here before Suggestion can send it.
        /// </summary>
        public static string FieldNameOf(TerminationSuggestionFields field)
        {
            switch (field)
            {
                case TerminationSuggestionFields.TerminationMode: return TerminationModeField;
                case TerminationSuggestionFields.LegalBasis: return LegalBasisField;
                case TerminationSuggestionFields.InitiatingParty: return InitiatingPartyField;
                case TerminationSuggestionFields.InsuranceDeregister: return InsuranceDeregisterField;
                default: throw new ArgumentOutOfRangeException(nameof(field));
            }
        }

        /// <summary>
        /// The reason name goes through TerminationReasonHash.Compute, so a blank reason is sent as
        /// null. Example: success with only LegalBasis set gives ok; a failed call gives error
        /// whatever the proposal holds.
        /// </summary>
        public static TelemetryEvent Invoked(
            string employeeKey,
            string aiHubRequestId,
            bool success,
            string terminationReason,
            TerminationAgentProposal proposal)
        {
            // A null proposal counts as empty: all four AI fields are sent as null and a
            // successful call reports empty.
            var p = proposal ?? new TerminationAgentProposal();
            return new TelemetryEvent(InvokedEventName, Dataset, ServiceName, ScopeName)
                .With("agent.name", AgentName)
                .With("optima.source", "desktop")
                .With("aihub.request_id", aiHubRequestId)
                .With(EmployeeIdKey, employeeKey)
                .With(TerminationReasonKey, TerminationReasonHash.Compute(terminationReason))
                .With(TerminationModeAiKey, p.TerminationMode)
                .With(LegalBasisAiKey, p.LegalBasis)
                .With(InitiatingPartyAiKey, p.InitiatingParty)
                .With(InsuranceDeregisterAiKey, p.InsuranceDeregister)
                .With("outcome", !success ? "error" : p.IsEmpty ? OutcomeEmpty : "ok");
        }

        public static TelemetryEvent Suggestion(string employeeKey, TerminationSuggestionValue suggestion)
        {
            // Null is rejected up front, since every attribute below reads from the suggestion.
            if (suggestion == null) throw new ArgumentNullException(nameof(suggestion));
            // An empty accepted value is sent as none, while an empty model value is sent as an
            // empty string; suggestion.accepted compares the raw strings, so an empty model value
            // with an empty acceptance counts as accepted.
            return new TelemetryEvent(SuggestionEventName, Dataset, ServiceName, ScopeName)
                .With("agent.name", AgentName)
                .With("optima.source", "desktop")
                .With(EmployeeIdKey, employeeKey)
                .With("suggestion.fields", FieldNameOf(suggestion.Field))
                .With(SuggestionValueAiKey, suggestion.ValueAi)
                .With(SuggestionValueAcceptedKey,
                    suggestion.ValueAccepted.Length == 0 ? EmptyValue : suggestion.ValueAccepted)
                .With("suggestion.accepted", suggestion.Accepted);
        }
    }

    // Propozycja modelu: cztery pola i sprawdzenie, czy wszystkie są puste.
    public sealed class TerminationAgentProposal
    {
        public string TerminationMode { get; set; }
        public string LegalBasis { get; set; }
        public string InitiatingParty { get; set; }
        public string InsuranceDeregister { get; set; }

        /// <summary>
        /// True only when all four fields are null or empty; whitespace counts as content.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return string.IsNullOrEmpty(TerminationMode)
                    && string.IsNullOrEmpty(LegalBasis)
                    && string.IsNullOrEmpty(InitiatingParty)
                    && string.IsNullOrEmpty(InsuranceDeregister);
            }
        }
    }

    // `Accepted` to porównanie tekstowe (porządkowe) wartości przyjętej z wartością modelu.
    public sealed class TerminationSuggestionValue
    {
        private readonly TerminationSuggestionFields _field;
        private readonly string _valueAi;
        private readonly string _valueAccepted;

        /// <summary>
        /// Null inputs become empty strings, so the Length check in Suggestion and the comparison
        /// in Accepted never see null.
        /// </summary>
        public TerminationSuggestionValue(TerminationSuggestionFields field, string valueAi, string valueAccepted)
        {
            _field = field;
            _valueAi = valueAi ?? string.Empty;
            _valueAccepted = valueAccepted ?? string.Empty;
        }

        public TerminationSuggestionFields Field { get { return _field; } }
        public string ValueAi { get { return _valueAi; } }
        public string ValueAccepted { get { return _valueAccepted; } }

        public bool Accepted
        {
            // Ordinal comparison, so any difference in case or spacing counts as not accepted:
            // "ABC" against "abc" gives false.
            get { return string.Equals(ValueAccepted, ValueAi, StringComparison.Ordinal); }
        }
    }
}
