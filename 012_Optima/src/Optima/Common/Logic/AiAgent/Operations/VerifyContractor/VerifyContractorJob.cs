/*
 * Runs contractor verification for a single KSeF document as a firm-scoped stored background job.
 * Inside one service scope it calls the AI agent service through
 * KSeFAiAgentsHelper.CallAgentWithInlineRetriesAsync, which reports an AgentCallOutcome. Any
 * outcome other than Success resets the document's in-progress anti-fraud status.
 */
using System.Threading;
using System.Threading.Tasks;
using Optima.Common.Logic.BackgroundJobs;

namespace Optima.Common.Logic.AiAgent.Operations.VerifyContractor
{
    public class VerifyContractorJobResult : BaseBackgroundJobResult
    {
    }

    /// <summary>
    /// The contractor verification agent for one KSeF document (KSeFAiAgentsHelper.LaunchKSeFAntiFraudAgent queues
    /// it); a call that does not succeed frees the document's InProgress status for a later launch.
    /// </summary>
    [BackgroundJobType(BackgroundJobType.VerifyContractor, BackgroundJobKind.FirmScopedStored)]
    public class VerifyContractorJob : BaseBackgroundJob<VerifyContractorJobParameters, VerifyContractorJobResult, IBackgroundJobContext>
    {
        protected override async Task<VerifyContractorJobResult> ExecuteCore(VerifyContractorJobParameters parameters, IBackgroundJobContext context, CancellationToken cancellationToken)
        {
            using (var scope = context.OptimaContext.Services.CreateScope())
            {
                var call = await KSeFAiAgentsHelper.CallAgentWithInlineRetriesAsync(
                    () => scope.AiAgentService.VerifyContractorAsync(parameters.KsefDocumentId, cancellationToken: cancellationToken),
                    $"Weryfikacja kontrahenta dokumentu KSeF {parameters.KsefDocumentId}", cancellationToken);
                if (call.Outcome != AgentCallOutcome.Success)
                    KSeFAiAgentsHelper.ResetInProgressKSeFAntiFraud(context.OptimaContext, parameters.KsefDocumentId);
            }
            // The result carries no data; the job's only effects are the verification call itself
            // and, on failure, the status reset.
            return new VerifyContractorJobResult();
        }
    }
}
