/*
 * Declares the client contract for AI agent operations. One call analyses an invoice bundle into a
 * match result. Four asynchronous calls each send a domain input and return that operation's
 * response DTO, with an optional cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using Optima.Common.Logic.AiAgent.Operations.CategorizeKsefDocument;
using Optima.Common.Logic.AiAgent.Operations.QualifyKsefInvoice;
using Optima.Common.Logic.AiAgent.Operations.RecommendTerminationData;
using Optima.Common.Logic.AiAgent.Operations.VerifyContractor;

namespace AiAgentOperations
{
    internal interface IAiAgentClient
    {
        /// <summary>
        /// This is the only call here without a cancellation token, so callers cannot cancel it
        /// through this interface.
        /// </summary>
        Task<App.Matching.MatchResult> AnalyzeDocument(App.Bundles.InvoiceBundle bundle);

        Task<RecommendTerminationDataResponseDto> RecommendTerminationDataAsync(EmploymentTermination.EmploymentTerminationData input, CancellationToken cancellationToken = default);

        Task<VerifyContractorResponseDto> VerifyContractorAsync(ContractorVerificationModels.ContractorVerificationResponse input, CancellationToken cancellationToken = default);

        Task<CategorizeKsefDocumentResponseDto> CategorizeKsefDocumentAsync(CategorizationModels.CategorizationRequest inputParameters, CancellationToken cancellationToken = default);

        Task<QualifyKsefInvoiceResponseDto> QualifyKsefInvoiceAsync(KsefApiRequests.KsefInvoiceRequest input, CancellationToken cancellationToken = default);
    }
}
