/*
 * Defines the JSON contract for the reply to a voice payment submission: identifiers, a status
 * string, the tokens charged, a per-contractor list and optional quota data.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Optima.Common.Logic.AiAgent.Operations.PaymentVoice
{
    public sealed class PaymentVoiceSubmitResponseDto
    {
        public PaymentVoiceSubmitResponseDto()
        {
        }

        [JsonProperty("request_id")]
        public string RequestId { get; set; }

        [JsonProperty("wave_request_id")]
        public string WaveRequestId { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("charged_tokens")]
        public int ChargedTokens { get; set; }

        /// <summary>
        /// Each entry pairs an index with a correlation_id. The list is null, not empty, when the
        /// key is absent, because the constructor sets nothing.
        /// </summary>
        [JsonProperty("contractors")]
        public List<PaymentVoiceSubmitContractorDto> Contractors { get; set; }

        /// <summary>
        /// Quota is read as an open dictionary, so its keys and value types are not fixed here, and
        /// it stays null when the reply has no quota.
        /// </summary>
        [JsonProperty("quota", NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, object> Quota { get; set; }
    }

    public sealed class PaymentVoiceSubmitContractorDto
    {
        public PaymentVoiceSubmitContractorDto()
        {
        }

        [JsonProperty("index")]
        public int Index { get; set; }

        [JsonProperty("correlation_id")]
        public string CorrelationId { get; set; }
    }
}
