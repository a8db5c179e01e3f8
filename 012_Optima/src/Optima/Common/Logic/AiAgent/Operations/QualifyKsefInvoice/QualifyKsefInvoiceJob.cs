/*
 * Qualifies one KSeF document in a background job: it calls the agent through KSeFAiAgentsHelper's
 * retry wrapper inside a service scope and resets the document when the call does not succeed.
 */
using System.Threading;
using System.Threading.Tasks;
using Optima.Common.Logic.BackgroundJobs;

namespace Optima.Common.Logic.AiAgent.Operations.QualifyKsefInvoice
{
    public class QualifyKsefInvoiceJobResult : BaseBackgroundJobResult
    {
    }

    /// <summary>
    /// The invoice qualification agent for one KSeF purchase document (KSeFAiAgentsHelper.LaunchKSeFInvoiceQualifier
    /// queues it); a call that does not succeed frees the document's InProgress status for a later launch.
    /// </summary>
    [BackgroundJobType(BackgroundJobType.QualifyKsefInvoice, BackgroundJobKind.FirmScopedStored)]
    public class QualifyKsefInvoiceJob : BaseBackgroundJob<QualifyKsefInvoiceJobParameters, QualifyKsefInvoiceJobResult, IBackgroundJobContext>
    {
        protected override async Task<QualifyKsefInvoiceJobResult> ExecuteCore(QualifyKsefInvoiceJobParameters parameters, IBackgroundJobContext context, CancellationToken cancellationToken)
        {
            using (var scope = context.OptimaContext.Services.CreateScope())
            {
                // The helper receives a lambda rather than a started task, so the helper decides
                // when, and how often, the agent call starts.
                var call = await KSeFAiAgentsHelper.CallAgentWithInlineRetriesAsync(
                    () => scope.AiAgentService.QualifyKsefInvoiceAsync(parameters.KsefDocumentId, cancellationToken),
                    $"Kwalifikacja dokumentu KSeF {parameters.KsefDocumentId}", cancellationToken);
                // Any outcome other than Success triggers the reset, not only outright failures.
                if (call.Outcome != AgentCallOutcome.Success)
                    KSeFAiAgentsHelper.ResetInProgressKSeFInvoiceQualifier(context.OptimaContext, parameters.KsefDocumentId);
            }
            // The same empty result is returned whatever the outcome.
            return new QualifyKsefInvoiceJobResult();
        }
    }
}
