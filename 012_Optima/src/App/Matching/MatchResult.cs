/*
 * Carries one matching outcome as JSON. The schema id and the matched invoice id are int?, so
 * either can be sent as null, and confidence and explanation are free-text strings.
 */
using Optima.Base.Abstractions;

namespace App.Matching
{
    class MatchResult
    {
        [Newtonsoft.Json.JsonPropertyAttribute("schemaId")]
        public int? SchemaId { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("matchedInvoiceId")]
        public int? MatchedInvoiceId { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("confidence")]
        public string Confidence { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("explanation")]
        public string Explanation { get; set; }
    }
}
