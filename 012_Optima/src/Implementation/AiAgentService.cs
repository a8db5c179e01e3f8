/*
 * Exposes the AI agent operations behind a single interface by giving each call a fresh
 * dependency-injection scope. That scope resolves the matching worker, awaits it and is disposed
 * once the awaited task completes. The purge claim is held in an ExclusiveGate that the
 * registration code adds as a singleton, so every transient instance of this service sees the same
 * claim state. Apart from the scope factory and that gate, the class keeps no state between calls.
 */
using Microsoft.Extensions.DependencyInjection;
using Optima.Common.Logic.AiAgent;
using Optima.Common.Logic.Log;
using System;
using System.Threading;
using System.Threading.Tasks;
using VatPurchaseBooking;
using KsefInvoiceQualification;
using VerifyContractorJobs;
using Concurrency;
using TerminationRecommendation;
using KsefInvoices.Categorization;

namespace Implementation
{
    internal class AiAgentService : IAiAgentService
    {
        private readonly IServiceScopeFactory scopeFactory;
        /// <summary>
        /// Shared singleton gate; claims made through one instance of this service are visible to
        /// all others.
        /// </summary>
        private readonly ExclusiveGate purgeGate;

        public AiAgentService(IServiceScopeFactory scopeFactory, ExclusiveGate purgeGate)
        {
            this.scopeFactory = scopeFactory;
            this.purgeGate = purgeGate;
        }

        /// <summary>
        /// Returns the gate's answer unchanged; no scope is created for purge claims.
        /// </summary>
        public bool TryClaimPurge() => purgeGate.TryAcquire();

        public void ReleasePurgeClaim() => purgeGate.Release();

        public async Task BookInvoiceAsync(int[] invoiceIds, IProgressEvents progressEvents)
        {
            // A null or empty id array returns a completed task without creating a scope or
            // resolving the booking agent, so either is accepted without error.
            if (HasItems(invoiceIds))
            {
                // The using declaration keeps the scope alive until the awaited call finishes;
                // disposing it before the await would end the lifetime of services resolved from
                // it while the worker still runs.
                using var scope = scopeFactory.CreateScope();
                await scope.ServiceProvider.GetRequiredService<VatPurchaseBookingAgent>()
                    .BookInvoicesAsync(invoiceIds, progressEvents);
            }
        }

        /// <summary>
        /// Unlike booking, no input check is made here; the employee id, reason and token go
        /// straight to the recommender.
        /// </summary>
        public async Task<Optima.Common.Logic.AiAgent.Operations.RecommendTerminationData.RecommendTerminationDataResponseDto> RecommendTerminationDataAsync(int employeeId, string terminationReason, CancellationToken cancellationToken = default)
        {
            using var scope = scopeFactory.CreateScope();
            return await scope.ServiceProvider.GetRequiredService<TerminationRecommender>()
                .RecommendTerminationAsync(employeeId, terminationReason, cancellationToken);
        }

        /// <summary>
        /// gusData defaults to null and language to PL; both are forwarded to the runner unchanged.
        /// </summary>
        public async Task<Optima.Common.Logic.AiAgent.Operations.VerifyContractor.VerifyContractorResponseDto> VerifyContractorAsync(
            int ksefDocumentId,
            Optima.Common.Logic.AiAgent.Operations.VerifyContractor.ContractorGusDataDto gusData = null,
            Optima.Common.Logic.AiAgent.Operations.VerifyContractor.ContractorVerificationLanguage language = Optima.Common.Logic.AiAgent.Operations.VerifyContractor.ContractorVerificationLanguage.PL,
            CancellationToken cancellationToken = default)
        {
            using var scope = scopeFactory.CreateScope();
            return await scope.ServiceProvider.GetRequiredService<VerifyContractorRunner>()
                .VerifyAsync(ksefDocumentId, gusData, language, cancellationToken);
        }

        public async Task<Optima.Common.Logic.AiAgent.Operations.CategorizeKsefDocument.CategorizeKsefDocumentResponseDto> CategorizeKsefDocumentAsync(
            int ksefDocumentId,
            CancellationToken cancellationToken = default)
        {
            using var scope = scopeFactory.CreateScope();
            return await scope.ServiceProvider.GetRequiredService<KsefDocumentCategorizer>()
                .CategorizeAsync(ksefDocumentId, cancellationToken);
        }

        public async Task<Optima.Common.Logic.AiAgent.Operations.QualifyKsefInvoice.QualifyKsefInvoiceResponseDto> QualifyKsefInvoiceAsync(
            int ksefDocumentId,
            CancellationToken cancellationToken = default)
        {
            using var scope = scopeFactory.CreateScope();
            return await scope.ServiceProvider.GetRequiredService<KsefInvoiceQualifier>()
                .QualifyAsync(ksefDocumentId, cancellationToken);
        }

        /// <summary>
        /// Treats null and zero-length arrays alike, e.g. null gives false, new int[0] gives false,
        /// { 5 } gives true.
        /// </summary>
        private static bool HasItems(int[] ids)
        {
            return ids != null && ids.Length != 0;
        }
    }
}
