/*
 * Turns a Hub error response body into an exception when its error code is consent_required,
 * keeping the Hub message and the consent terms sent with it. TryCreate reads the body into the
 * private envelope types below and returns null for any other body, so callers throw only on a
 * non-null result.
 */
using Newtonsoft.Json;

namespace Optima.Common.Logic.AiAgent
{
    /// <summary>Hub odmówił wywołania, bo wymaga zgody na warunki korzystania z agentów AI.</summary>
    public sealed partial class AiHubConsentRequiredException : System.Exception
    {
        /// <summary>Kod błędu Huba oznaczający wymaganą zgodę.</summary>
        public const System.String ErrorCode = "consent_required";

        private readonly AiAgentsTerms consent;
        private readonly System.String hubMessage;

        internal AiAgentsTerms Consent => consent;

        /// <summary>Wiadomość <c>error.message</c> z odpowiedzi Huba.</summary>
        public System.String HubMessage { get => hubMessage; }

        /// <summary>
        /// Only TryCreate builds instances; passing hubMessage to the base makes Message equal
        /// HubMessage.
        /// </summary>
        private AiHubConsentRequiredException(AiAgentsTerms consent, System.String hubMessage)
            : base(hubMessage)
        {
            this.consent = consent;
            this.hubMessage = hubMessage;
        }

        /// <summary>
        /// Tworzy wyjątek z treści odpowiedzi Huba, gdy zawiera błąd <see cref="ErrorCode"/>.
        /// <c>null</c> → odpowiedź nie jest tym błędem.
        /// </summary>
        public static AiHubConsentRequiredException TryCreate(System.String responseBody)
        {
            if (System.String.IsNullOrWhiteSpace(responseBody)) return null;
            ErrorEnvelope envelope;
            // Malformed JSON gives null instead of an exception, so the caller treats the body as
            // some other error.
            try { envelope = JsonConvert.DeserializeObject<ErrorEnvelope>(responseBody); } catch (JsonException) { return null; }
            HubError error = envelope?.Error;
            // The code must match exactly (ordinal, case-sensitive): "Consent_Required" or a body
            // without an "error" object gives null.
            return error == null || !System.String.Equals(error.Code, ErrorCode, System.StringComparison.Ordinal)
                ? null
                : new AiHubConsentRequiredException(error.Consent, error.Message);
        }

        #pragma warning disable CA1812 // tworzone przy deserializacji JSON
        private sealed class ErrorEnvelope { [JsonProperty("error")] public HubError Error { get; set; } }
        private sealed class HubError
        {
            [JsonProperty("message")] public System.String Message { get; set; }
            [JsonProperty("type")] public System.String Type { get; set; }
            [JsonProperty("code")] public System.String Code { get; set; }
            /// <summary>
            /// Stays null when the response omits the "consent" field.
            /// </summary>
            [JsonProperty("consent")] public AiAgentsTerms Consent { get; set; }
        }
        #pragma warning restore CA1812
    }
}
