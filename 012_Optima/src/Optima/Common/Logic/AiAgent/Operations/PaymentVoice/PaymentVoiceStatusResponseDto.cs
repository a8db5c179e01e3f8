/*
 * Maps the JSON returned when the status of a voice payment request is queried. It holds the
 * request and wave identifiers, a status string and, when the service sends them, a run date and
 * per-call results. Optional keys use NullValueHandling.Ignore, so they are left out when null on
 * writing. On reading, a missing key leaves the property null because the constructors set
 * nothing.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Optima.Common.Logic.AiAgent.Operations.PaymentVoice
{
    public sealed class PaymentVoiceStatusResponseDto
    {
        public PaymentVoiceStatusResponseDto()
        {
        }

        [JsonProperty("request_id")]
        public string RequestId { get; set; }

        [JsonProperty("wave_request_id")]
        public string WaveRequestId { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("run_date", NullValueHandling = NullValueHandling.Ignore)]
        public string RunDate { get; set; }

        /// <summary>
        /// Results stays null, not empty, when the response has no results key, so readers must
        /// check for null before they iterate.
        /// </summary>
        [JsonProperty("results", NullValueHandling = NullValueHandling.Ignore)]
        public List<PaymentVoiceCallResultDto> Results { get; set; }
    }

    public sealed class PaymentVoiceCallResultDto
    {
        public PaymentVoiceCallResultDto()
        {
        }

        [JsonProperty("correlation_id")]
        public string CorrelationId { get; set; }

        [JsonProperty("contact_id", NullValueHandling = NullValueHandling.Ignore)]
        public string ContactId { get; set; }

        [JsonProperty("outcome")]
        public string Outcome { get; set; }

        [JsonProperty("started_at", NullValueHandling = NullValueHandling.Ignore)]
        public string StartedAt { get; set; }

        /// <summary>
        /// Nullable ints let a missing duration_seconds or retry_count be told apart from a real 0.
        /// </summary>
        [JsonProperty("duration_seconds", NullValueHandling = NullValueHandling.Ignore)]
        public int? DurationSeconds { get; set; }

        [JsonProperty("retry_count", NullValueHandling = NullValueHandling.Ignore)]
        public int? RetryCount { get; set; }

        [JsonProperty("dtmf_choice", NullValueHandling = NullValueHandling.Ignore)]
        public string DtmfChoice { get; set; }
    }
}
