/*
 * Holds the outcome of a submit attempt for callers, with no JSON mapping: a submit status, the
 * response identifiers, the charged tokens, the contractor correlation entries and an error
 * message.
 */
using System.Collections.Generic;

namespace Optima.Common.Logic.AiAgent.Operations.PaymentVoice
{
    public sealed class PaymentVoiceSubmitResult
    {
        public PaymentVoiceSubmitResult()
        {
        }

        public PaymentVoiceSubmitStatus Status { get; set; }

        public string RequestId { get; set; }

        public string WaveRequestId { get; set; }

        public int ChargedTokens { get; set; }

        public IReadOnlyList<PaymentVoiceSubmitContractorDto> Contractors { get; set; }

        public string ErrorMessage { get; set; }
    }
}
