/*
 * Declares the AI agent operations. Invoices are booked by id with progress reported through
 * IProgressEvents, and termination data, contractor verification, KSeF categorization and KSeF
 * qualification each return their own response DTO. TryClaimPurge and ReleasePurgeClaim form a
 * separate claim pair.
 */
using Optima.Common.Logic.AiAgent.Operations.BookInvoice;
using Optima.Common.Logic.AiAgent.Operations.CategorizeKsefDocument;
using Optima.Common.Logic.AiAgent.Operations.QualifyKsefInvoice;
using Optima.Common.Logic.AiAgent.Operations.RecommendTerminationData;
using Optima.Common.Logic.AiAgent.Operations.VerifyContractor;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.Log;
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Common.Logic.AiAgent
{
    public interface IAiAgentService
    {
        /// <summary>
        /// The Task carries no value, so progressEvents is the channel through which the caller
        /// follows the booking.
        /// </summary>
        Task BookInvoiceAsync(int[] invoiceIds, IProgressEvents progressEvents);
        Task<RecommendTerminationDataResponseDto> RecommendTerminationDataAsync(int employeeId, string terminationReason, CancellationToken cancellationToken = default);
        /// <summary>
        /// A caller passing only the id gets gusData null and language PL.
        /// </summary>
        Task<VerifyContractorResponseDto> VerifyContractorAsync(int ksefDocumentId, ContractorGusDataDto gusData = null, ContractorVerificationLanguage language = ContractorVerificationLanguage.PL, CancellationToken cancellationToken = default);
        Task<CategorizeKsefDocumentResponseDto> CategorizeKsefDocumentAsync(int ksefDocumentId, CancellationToken cancellationToken = default);
        Task<QualifyKsefInvoiceResponseDto> QualifyKsefInvoiceAsync(int ksefDocumentId, CancellationToken cancellationToken = default);
        bool TryClaimPurge();
        void ReleasePurgeClaim();
    }
}
