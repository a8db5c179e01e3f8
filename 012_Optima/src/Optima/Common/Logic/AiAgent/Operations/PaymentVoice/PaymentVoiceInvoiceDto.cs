/*
 * Defines the JSON contract for one overdue invoice inside a contractor entry, with the amount as
 * text and days_overdue as an integer.
 */
using Newtonsoft.Json;

namespace Optima.Common.Logic.AiAgent.Operations.PaymentVoice
{
    public sealed class PaymentVoiceInvoiceDto
    {
        /// <summary>
        /// Currency is sent as "PLN" unless a caller sets another value.
        /// </summary>
        public PaymentVoiceInvoiceDto()
        {
            Currency = "PLN";
        }

        [JsonProperty("invoice_number")]
        public string InvoiceNumber { get; set; }

        [JsonProperty("amount")]
        public string Amount { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }

        [JsonProperty("days_overdue")]
        public int DaysOverdue { get; set; }
    }
}
