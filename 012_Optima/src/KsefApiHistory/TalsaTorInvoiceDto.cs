/*
 * Newtonsoft JSON shapes for a KSeF invoice request: the NIP, the invoice XML, a match flag and a
 * nested block of two history counts.
 */
using KsefApiHistory;
using Newtonsoft.Json;

namespace KsefApiHistory
{
    internal class KsefInvoiceHistory
    {
        [JsonProperty("fz_count")]
        public int FzCount { get; set; }

        [JsonProperty("rv_count")]
        public int RvCount { get; set; }
    }
}

namespace KsefApiRequests
{
    internal class KsefInvoiceRequest
    {
        [JsonProperty("nip")]
        public string Nip { get; set; }

        [JsonProperty("invoice_xml")]
        public string InvoiceXml { get; set; }

        /// <summary>
        /// Include writes "history": null explicitly, even when the serializer settings would
        /// otherwise skip null values.
        /// </summary>
        [JsonProperty("history", NullValueHandling = NullValueHandling.Include)]
        public KsefInvoiceHistory History { get; set; }

        [JsonProperty("cennik_match")]
        public bool CennikMatch { get; set; }
    }
}
