/*
 * Holds the result of a status query for callers, with no JSON mapping: an outcome value, the
 * identifiers, the run date and the per-call result DTOs exposed as a read-only list.
 */
using System.Collections.Generic;

namespace Optima.Common.Logic.AiAgent.Operations.PaymentVoice
{
    public sealed class PaymentVoiceStatusResult
    {
        public PaymentVoiceStatusResult()
        {
        }

        public PaymentVoiceStatusOutcome Outcome { get; set; }

        public string RequestId { get; set; }

        public string WaveRequestId { get; set; }

        public string RunDate { get; set; }

        public IReadOnlyList<PaymentVoiceCallResultDto> Results { get; set; }
    }
}
