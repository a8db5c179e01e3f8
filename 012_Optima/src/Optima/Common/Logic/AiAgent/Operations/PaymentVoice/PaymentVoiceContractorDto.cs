/*
 * Defines the JSON contract for one contractor in a voice payment request: name, phone, an
 * optional NIP that is omitted when null, and that contractor's invoices.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Optima.Common.Logic.AiAgent.Operations.PaymentVoice
{
    public sealed class PaymentVoiceContractorDto
    {
        /// <summary>
        /// Invoices starts as an empty list, so a contractor with no invoices serializes as [] and
        /// callers can add to it without a null check.
        /// </summary>
        public PaymentVoiceContractorDto()
        {
            Invoices = new List<PaymentVoiceInvoiceDto>();
        }

        [JsonProperty("contractor_name")]
        public string ContractorName { get; set; }

        [JsonProperty("contractor_phone")]
        public string ContractorPhone { get; set; }

        [JsonProperty("contractor_nip", NullValueHandling = NullValueHandling.Ignore)]
        public string ContractorNip { get; set; }

        [JsonProperty("invoices")]
        public List<PaymentVoiceInvoiceDto> Invoices { get; set; }
    }
}
