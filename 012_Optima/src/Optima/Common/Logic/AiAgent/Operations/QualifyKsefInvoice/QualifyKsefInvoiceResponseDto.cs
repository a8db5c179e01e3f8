/*
 * Response shape for invoice qualification: Newtonsoft maps the snake_case keys onto the
 * qualification, its decision basis, the AI status and a free-text justification.
 */
using Newtonsoft.Json;

namespace Optima.Common.Logic.AiAgent.Operations.QualifyKsefInvoice
{
    public class QualifyKsefInvoiceResponseDto
    {
        [JsonProperty("qualification")]
        public InvoiceQualification Qualification { get; set; }

        [JsonProperty("decision_basis")]
        public QualificationDecisionBasis DecisionBasis { get; set; }

        [JsonProperty("ai_status")]
        public QualificationAiStatus AiStatus { get; set; }

        [JsonProperty("justification")]
        public string Justification { get; set; }
    }
}
