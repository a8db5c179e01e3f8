/*
 * Builds a categorization request for one stored KSeF document, sends it to the AI agent client
 * and writes any header category the agent picks back through the same repository. The repository
 * supplies four things: the document header, its lines (looked up by VaNId and TrNId), a category
 * summary keyed by entry.GetName() and the document type, and the categories available for that
 * type. The agent's reply goes back to the caller unchanged, whether or not anything was written.
 */
using AiAgentOperations;
using CategorizationModels;
using KsefData;
using KsefDocuments2;
using Optima.Common.Logic.AiAgent.Operations.CategorizeKsefDocument;
using System.Threading;
using System.Threading.Tasks;

namespace KsefInvoices.Categorization
{
    /// <summary>
    /// Gives the categorization agent the KSeF document with its lines, the contractor's category history and the
    /// categories to choose from; a header category the agent assigns is written to the document.
    /// </summary>
    internal class KsefDocumentCategorizer
    {
        private readonly IAiAgentClient agent;
        private readonly KsefDataRepository repository;

        public KsefDocumentCategorizer(IAiAgentClient agentClient, KsefDataRepository repository)
        {
            agent = agentClient;
            this.repository = repository;
        }

        /// <returns>Null when the KSeF document does not exist.</returns>
        public async Task<CategorizeKsefDocumentResponseDto> CategorizeAsync(int ksefDocumentId, CancellationToken cancellationToken = default)
        {
            var entry = repository.GetDocument(ksefDocumentId);
            if (entry == null)
            {
                return null;
            }

            var request = new CategorizationRequest
            {
                Document = new KsefDocument
                {
                    Id = entry.Id,
                    Typ = entry.Typ,
                    ExistingCategoryId = entry.KatId != 0 ? entry.KatId : (int?)null,
                    Waluta = entry.Waluta,
                    KodKontrahenta = entry.GetNote(),
                    NipKontrahenta = entry.GetName(),
                    PelnaNazwaKontrahenta = entry.GetSeries(),
                    NumerDokumentu = entry.ResolveNumber(),
                    Opis = entry.Opis,
                    Pozycje = repository.GetLines(entry.VaNId, entry.TrNId)
                },
                HeaderCategorySummary = repository.GetCategorySummaries(entry.GetName(), entry.Typ),
                AvailableCategories = repository.GetCategories(entry.Typ)
            };

            var response = await agent.CategorizeKsefDocumentAsync(request, cancellationToken).ConfigureAwait(false);
            // The category is written only when three things hold: the agent answered, it did not
            // skip the document, and it named a header category. Otherwise the stored document is
            // left as it was.
            if (response != null && !response.Skipped && response.HeaderCategoryId.HasValue)
            {
                repository.UpdateDocumentCategory(ksefDocumentId, response.HeaderCategoryId.Value, response.HeaderCategoryDescription);
            }
            return response;
        }
    }
}
