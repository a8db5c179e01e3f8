/*
 * Builds telemetry events for the Ksef document agents: one when an agent is invoked for a
 * document, and one recording an action taken on a suggestion and whether it was accepted.
 * Suggestion derives all agent details from the suggestion field: AgentOf picks the agent kind,
 * NameOf gives the reported name and FieldNameOf gives the field label. Both events identify the
 * document only through KsefDocumentKey, so the raw document id and number never enter an event.
 */
using System;
using System.Globalization;

namespace Optima.Common.Logic.Telemetry.Events
{
    public static class KsefAgentEvents
    {
        /// <summary>
        /// The two dataset constants hold the same value but are kept separate, so either event
        /// type can be pointed at another dataset on its own.
        /// </summary>
        public const string SuggestionDataset = "optima_agent_decisions";
        public const string InvokedDataset = "optima_agent_decisions";
        public const string ServiceName = "ksef";
        public const string ScopeName = "ksef-agents";

        public const string InvokedEventName = "ksef.agent.invoked";
        public const string SuggestionEventName = "ksef.agent.suggestion";
        public const string Source = "desktop";

        public const string CategorizerAgentName = "ksefdocumentcategorizer";
        public const string QualifierAgentName = "ksefinvoicequalifier";
        public const string AntiFraudAgentName = "ksefantifraudagent";

        public const string OutcomeOk = "ok";
        public const string OutcomeError = "error";

        public const string CategoryField = "category";
        public const string RegisterField = "register";
        public const string ContractorVerificationField = "contractor_verification";

        public const string AgentNameKey = "agent.name";
        public const string SourceKey = "optima.source";
        public const string AiHubRequestIdKey = "aihub.request_id";
        public const string DocumentIdKey = "ksef.document_identifier";
        public const string OutcomeKey = "outcome";

        public const string SuggestionFieldsKey = "suggestion.fields";
        public const string SuggestionAcceptedKey = "suggestion.accepted";
        public const string ActionKey = "ksef.action";

        public static class Actions
        {
            public const string TransferToVatRegister = "transfer_to_vat_register";
            public const string TransferToPurchaseInvoices = "transfer_to_purchase_invoices";
            public const string TransferToAdditionalRegister = "transfer_to_additional_register";
            public const string CategoryChanged = "category_changed";
            public const string AiActionsConfirmed = "ai_actions_confirmed";
        }

        /// <summary>
        /// Maps an ewidencja value to an action string. Values 1, 2 and 4 map to the three transfer
        /// actions, and any other value, including 0 and 3, returns null; passing that null
        /// unchanged to Suggestion makes it throw.
        /// </summary>
        public static string ActionForTransfer(int ewidencja)
        {
            switch (ewidencja)
            {
                case 1: return Actions.TransferToVatRegister;
                case 2: return Actions.TransferToPurchaseInvoices;
                case 4: return Actions.TransferToAdditionalRegister;
                default: return null;
            }
        }

        /// <summary>
        /// NameOf, FieldNameOf and AgentOf each throw ArgumentOutOfRangeException for any value
        /// without its own case, including a combination of members, instead of reporting an
        /// unknown value.
        /// </summary>
        public static string NameOf(KsefAgentKind agent)
        {
            switch (agent)
            {
                case KsefAgentKind.Categorizer: return CategorizerAgentName;
                case KsefAgentKind.Qualifier: return QualifierAgentName;
                case KsefAgentKind.AntiFraud: return AntiFraudAgentName;
                default: throw new ArgumentOutOfRangeException(nameof(agent));
            }
        }

        public static string FieldNameOf(KsefSuggestionFields field)
        {
            switch (field)
            {
                case KsefSuggestionFields.Category: return CategoryField;
                case KsefSuggestionFields.Register: return RegisterField;
                case KsefSuggestionFields.ContractorVerification: return ContractorVerificationField;
                default: throw new ArgumentOutOfRangeException(nameof(field));
            }
        }

        /// <summary>
        /// Ties each suggestion field to the agent it is reported under, e.g. Register goes to
        /// Qualifier, which NameOf reports as "ksefinvoicequalifier".
        /// </summary>
        public static KsefAgentKind AgentOf(KsefSuggestionFields field)
        {
            switch (field)
            {
                case KsefSuggestionFields.Category: return KsefAgentKind.Categorizer;
                case KsefSuggestionFields.Register: return KsefAgentKind.Qualifier;
                case KsefSuggestionFields.ContractorVerification: return KsefAgentKind.AntiFraud;
                default: throw new ArgumentOutOfRangeException(nameof(field));
            }
        }

        /// <summary>
        /// success becomes OutcomeOk or OutcomeError, and the request id is written as given.
        /// </summary>
        public static TelemetryEvent Invoked(KsefAgentKind agent, int ksefDocumentId, string ksefNumber, string aiHubRequestId, bool success)
        {
            return new TelemetryEvent(InvokedEventName, InvokedDataset, ServiceName, ScopeName)
                .With(AgentNameKey, NameOf(agent))
                .With(SourceKey, Source)
                .With(AiHubRequestIdKey, aiHubRequestId)
                .With(DocumentIdKey, KsefDocumentKey.Compute(ksefDocumentId, ksefNumber))
                .With(OutcomeKey, success ? OutcomeOk : OutcomeError);
        }

        /// <summary>
        /// action must be non-empty, and the nullable accepted is passed through as given.
        /// </summary>
        public static TelemetryEvent Suggestion(KsefSuggestionFields field, int ksefDocumentId, string ksefNumber, string action, bool? accepted)
        {
            if (string.IsNullOrEmpty(action))
            {
                throw new ArgumentNullException("action");
            }

            return new TelemetryEvent(SuggestionEventName, SuggestionDataset, ServiceName, ScopeName)
                .With(AgentNameKey, NameOf(AgentOf(field)))
                .With(SourceKey, Source)
                .With(DocumentIdKey, KsefDocumentKey.Compute(ksefDocumentId, ksefNumber))
                .With(ActionKey, action)
                .With(SuggestionFieldsKey, FieldNameOf(field))
                .With(SuggestionAcceptedKey, accepted);
        }
    }

    public static class KsefDocumentKey
    {
        public static string Compute(int ksefDocumentId, string ksefNumber)
        {
            // The id is formatted with the invariant culture so the text does not depend on the
            // machine's locale, then joined with ";" and passed to
            // Digest.ComputePairSignatureSha256. For example, id 42 and number "ABC" give
            // "42;ABC", and a null number gives "42;" because string concatenation treats null as
            // empty.
            return Digest.ComputePairSignatureSha256(ksefDocumentId.ToString(CultureInfo.InvariantCulture) + ";" + ksefNumber);
        }
    }
}
