namespace Optima.Common.Logic.AiAgent.Operations.PaymentVoice
{
    /// <summary>
    /// Konfiguracja operacji agenta Platnosci Glosowych.
    /// Domyslny identyfikator agenta to <c>optima-payment-voice-agent</c>.
    /// </summary>
    public sealed class PaymentVoiceAgentOptions
    {
        public string AgentId { get; set; } = "optima-payment-voice-agent";

        /// <summary>
        /// Default of 60 seconds for one call.
        /// </summary>
        public int CallTimeoutSeconds { get; set; } = 60;
    }
}
