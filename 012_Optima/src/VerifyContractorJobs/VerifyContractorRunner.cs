using AiAgentOperations;
using ContractorVerificationModels;
using Optima.Common.Logic.AiAgent.Operations.VerifyContractor;
using System.Threading;
using System.Threading.Tasks;

namespace VerifyContractorJobs
{
    /// <summary>
    /// Gives the contractor verification agent the invoice's subject, the GUS data and whether the contractor
    /// is in the dictionary, and returns the agent's answer.
    /// </summary>
    internal class VerifyContractorRunner
    {
        private readonly IAiAgentClient agent;
        private readonly KsefDataAccess.KsefDocumentRepository repository;

        public VerifyContractorRunner(IAiAgentClient agentClient, KsefDataAccess.KsefDocumentRepository repository)
        {
            agent = agentClient;
            this.repository = repository;
        }

        /// <returns>Null when the KSeF document does not exist.</returns>
        public async Task<VerifyContractorResponseDto> VerifyAsync(int ksefDocumentId, ContractorGusDataDto gusData,
            ContractorVerificationLanguage language, CancellationToken cancellationToken = default)
        {
            var subject = repository.GetInvoiceSubject(ksefDocumentId, out bool existsInDictionary);
            if (subject == null)
            {
                return null;
            }

            var request = new ContractorVerificationResponse
            {
                InvoiceSubject = subject,
                GusData = gusData,
                ExistsInDictionary = existsInDictionary,
                Language = language
            };
            return await agent.VerifyContractorAsync(request, cancellationToken).ConfigureAwait(false);
        }
    }
}
