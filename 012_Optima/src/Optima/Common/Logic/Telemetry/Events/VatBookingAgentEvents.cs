/*
 * Defines the telemetry contract of the VAT booking agent and builds its two events. Booking
 * records one booking attempt for a document with the schema id and an ok or error outcome;
 * Unbooked records only the document key. Both use the same dataset as the termination agent
 * events and are told apart by service, scope and event name.
 */
namespace Optima.Common.Logic.Telemetry.Events
{
    // Kontrakt wydarzeń agenta księgowania VAT.

    public static class VatBookingAgentEvents
    {
        public const string Dataset = "optima_agent_decisions";
        public const string ServiceName = "accounting";
        public const string ScopeName = "accounting-agents";

        public const string BookingEventName = "vat.agent.booking";
        public const string UnbookedEventName = "vat.agent.unbooked";

        public const string AgentName = "vatbookingagent";

        public const string DocumentIdKey = "vat.document_identifier";
        public const string SchemaIdKey = "booking.schema_id";

        /// <summary>
        /// schemaId stays nullable, and the outcome depends only on success, not on whether a
        /// schema id is present.
        /// </summary>
        public static TelemetryEvent Booking(string documentKey, int? schemaId, bool success)
        {
            return new TelemetryEvent(BookingEventName, Dataset, ServiceName, ScopeName)
                .With("agent.name", AgentName)
                .With("optima.source", "desktop")
                .With(DocumentIdKey, documentKey)
                .With(SchemaIdKey, schemaId)
                .With("outcome", success ? "ok" : "error");
        }

        /// <summary>
        /// Carries no outcome or schema attribute, only agent, source and document key.
        /// </summary>
        public static TelemetryEvent Unbooked(string documentKey)
        {
            return new TelemetryEvent(UnbookedEventName, Dataset, ServiceName, ScopeName)
                .With("agent.name", AgentName)
                .With("optima.source", "desktop")
                .With(DocumentIdKey, documentKey);
        }
    }
}
