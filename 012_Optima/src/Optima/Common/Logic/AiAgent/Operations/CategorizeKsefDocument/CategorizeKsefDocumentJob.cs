using System.Threading;
using System.Threading.Tasks;
using Optima.Common.Logic.BackgroundJobs;

namespace Optima.Common.Logic.AiAgent.Operations.CategorizeKsefDocument
{
    public class CategorizeKsefDocumentJobResult : BaseBackgroundJobResult
    {
    }

    /// <summary>
    /// The categorization agent for one KSeF document (KSeFAiAgentsHelper.LaunchKSeFInvoiceCategorizer queues it; the
    /// agent operation writes the category it assigns); a call that does not succeed frees the document's InProgress
    /// status for a later launch.
    /// </summary>
    [BackgroundJobType(BackgroundJobType.CategorizeKsefDocument, BackgroundJobKind.FirmScopedStored)]
    public class CategorizeKsefDocumentJob : BaseBackgroundJob<CategorizeKsefDocumentJobParameters, CategorizeKsefDocumentJobResult, IBackgroundJobContext>
    {
        protected override async Task<CategorizeKsefDocumentJobResult> ExecuteCore(CategorizeKsefDocumentJobParameters parameters, IBackgroundJobContext context, CancellationToken cancellationToken)
        {
            using (var scope = context.OptimaContext.Services.CreateScope())
            {
                var call = await KSeFAiAgentsHelper.CallAgentWithInlineRetriesAsync(
                    () => scope.AiAgentService.CategorizeKsefDocumentAsync(parameters.KsefDocumentId, cancellationToken),
                    $"Kategoryzacja dokumentu KSeF {parameters.KsefDocumentId}", cancellationToken);
                if (call.Outcome != AgentCallOutcome.Success)
                    KSeFAiAgentsHelper.ResetInProgressKSeFInvoiceCategorizer(context.OptimaContext, parameters.KsefDocumentId);
            }
            return new CategorizeKsefDocumentJobResult();
        }
    }
}
