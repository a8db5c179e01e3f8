using AiAgentOperations;
using KsefApiRequests;
using Optima.Common.Logic.AiAgent.Operations.QualifyKsefInvoice;
using System.Threading;
using System.Threading.Tasks;

namespace KsefInvoiceQualification
{
    /// <summary>
    /// Gives the invoice qualification agent the seller's tax id, the invoice XML and the seller's history, and
    /// returns the agent's qualification.
    /// </summary>
    internal class KsefInvoiceQualifier
    {
        private readonly IAiAgentClient agent;
        private readonly KsefDocumentPersistence.KsefDocumentRepository repository;

        public KsefInvoiceQualifier(IAiAgentClient agentClient, KsefDocumentPersistence.KsefDocumentRepository repository)
        {
            agent = agentClient;
            this.repository = repository;
        }

        /// <returns>Null when the KSeF document does not exist.</returns>
        public async Task<QualifyKsefInvoiceResponseDto> QualifyAsync(int ksefDocumentId, CancellationToken cancellationToken = default)
        {
            string nip = repository.GetNip(ksefDocumentId);
            if (nip == null)
            {
                return null;
            }

            var request = new KsefInvoiceRequest
            {
                Nip = nip,
                InvoiceXml = repository.GetInvoiceXml(ksefDocumentId),
                History = repository.GetHistory(ksefDocumentId, nip)
            };
            return await agent.QualifyKsefInvoiceAsync(request, cancellationToken).ConfigureAwait(false);
        }
    }
}
