/*
 * Defines the JSON bodies sent to the payment voice agent: a submit request carrying a request id,
 * one company and its contractors, and a status request that asks about an earlier request by id.
 * Each request's action field starts with its own verb, so callers fill in only the id and data.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Optima.Common.Logic.AiAgent.Operations.PaymentVoice
{
    public sealed class PaymentVoiceSubmitRequestDto
    {
        [JsonProperty("action")]
        public string Action { get; set; } = "submit";

        [JsonProperty("request_id")]
        public string RequestId { get; set; }

        [JsonProperty("company")]
        public PaymentVoiceCompanyDto Company { get; set; }

        /// <summary>
        /// Starts as an empty list, so a request built without contractors still writes an empty
        /// array instead of null.
        /// </summary>
        [JsonProperty("contractors")]
        public List<PaymentVoiceContractorDto> Contractors { get; set; } = new List<PaymentVoiceContractorDto>();
    }

    public sealed class PaymentVoiceStatusRequestDto
    {
        [JsonProperty("action")]
        public string Action { get; set; } = "status";

        [JsonProperty("request_id")]
        public string RequestId { get; set; }
    }

    public sealed class PaymentVoiceCompanyDto
    {
        [JsonProperty("company_name")]
        public string CompanyName { get; set; }

        /// <summary>
        /// Null is ignored here, so the owner_name key is left out of the JSON, while the other
        /// company fields are written as null.
        /// </summary>
        [JsonProperty("owner_name", NullValueHandling = NullValueHandling.Ignore)]
        public string OwnerName { get; set; }

        [JsonProperty("company_nip")]
        public string CompanyNip { get; set; }

        [JsonProperty("company_phone")]
        public string CompanyPhone { get; set; }

        [JsonProperty("thresholds")]
        public List<int> Thresholds { get; set; } = new List<int>();
    }
}
