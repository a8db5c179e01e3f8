/*
 * Books a set of VAT purchase invoices by asking an AI agent to pick a posting schema for each
 * one, then posts them with that schema and logs each result to the progress events.
 * BookInvoicesAsync checks the config flag and loads invoice names and available schemas once. It
 * then splits the ids into segments that are handled one after another. For each segment,
 * ProcessBatchAsync runs fixed phases in order: build one InvoiceBookingWork per invoice, query
 * the agent concurrently, keep only schemas from the available set, report failures, then post the
 * rest. The InvoiceBookingWork objects carry all state between phases, and a non-null Error marks
 * a failed invoice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AiAgentOperations;
using App.Bundles;
using App.Matching;
using App.Registers;
using App.Schemas;
using InvoiceBooking;
using InvoiceModels;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAgent;
using Optima.Common.Logic.AiAgent.Operations.BookInvoice;
using Optima.Common.Logic.Log;
using ProgressLogging;
using SuggestedInvoices;

namespace VatPurchaseBooking
{
    /// <summary>
    /// Operacja masowego ksiegowania faktur kosztowych (VAT zakupu) za pomoca agenta AI.
    ///
    /// Dla kazdej faktury pobierane sa podobne, wczesniej zaksiegowane faktury, a nastepnie
    /// agent AI rekomenduje schemat ksiegowy. Faktury sa podzielone na segmenty ograniczone
    /// przez <see cref="AgentOptions.BookInvoiceBatchSize"/> (domyslnie 4); segmenty sa
    /// przetwarzane kolejno, a zapytania do modelu w obrebie segmentu — rownolegle.
    ///
    /// Wynik dzialania prezentowany jest w <c>IProgressEvents</c> — kazda fraza w osobnym wierszu.
    /// </summary>
    internal class VatPurchaseBookingAgent
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(VatPurchaseBookingAgent));

        /// <summary>
        /// The agent answers schema requests; the repository supplies invoices, history and
        /// schemas, and does the posting and status writes.
        /// </summary>
        private readonly IAiAgentClient _agent;
        private readonly InvoiceRepository _data;
        private readonly AgentOptions _options;

        public VatPurchaseBookingAgent(IAiAgentClient agent, InvoiceRepository data, AgentOptions options)
        {
            _agent = agent;
            _data = data;
            _options = options;
        }

        /// <summary>
        /// Uruchamia ksiegowanie wyselektowanych faktur (parametr <paramref name="invoiceIds"/>).
        /// Faktury sa podzielone na segmenty ograniczone przez
        /// <see cref="AgentOptions.BookInvoiceBatchSize"/> (domyslnie 4) i przetwarzane segment po segmencie.
        /// Wynik dzialania prezentowany jest w <c>IProgressEvents</c> — kazda fraza w osobnym wierszu.
        /// </summary>
        public async Task BookInvoicesAsync(int[] invoiceIds, IProgressEvents progressEvents)
        {
            // Null or empty input returns without any progress output, not even a log line.
            if (invoiceIds == null || invoiceIds.Length == 0)
                return;

            // The flag is read before any repository access; a failed read counts as disabled, see
            // IsAgentEnabled.
            if (!IsAgentEnabled())
            {
                ProgressLog.LogInfo(progressEvents, "Agent AI został wyłączony — operacja przerwana.");
                return;
            }

            // Names are fetched once for the whole operation; ids missing from this dictionary
            // fall back to the numeric id in PrepareWorks.
            Dictionary<int, string> invoiceNames = _data.GetInvoiceDocuments(invoiceIds);
            List<Conditions.ConditionEntry> availableSchemas = _data.GetPostingSchemas();
            // Without schemas no recommendation could pass AssignSchemas, so the operation stops
            // before any invoice is touched.
            if (availableSchemas.Count == 0)
            {
                ProgressLog.LogError(progressEvents, "Brak dostępnych schematów księgowych dla rejestru VAT zakupu.");
                return;
            }
            HashSet<int> availableSchemaIds = new HashSet<int>(availableSchemas.Select(s => s.Id));

            // The range equals the invoice count because ReportResult advances the progress once
            // for each reported invoice.
            ProgressLog.SetLargeProgressRange(progressEvents, invoiceIds.Length);

            // Copy of the full id list, passed with every segment to the history lookups, so they
            // receive all invoices of the operation and not just the current segment.
            int[] operationInvoiceIds = invoiceIds.ToArray();

            // A zero or negative option falls back to 4, which also keeps Chunk from looping
            // forever on a size of 0. Example: 10 ids with size 4 give segments of 4, 4 and 2.
            int batchSize = _options.BookInvoiceBatchSize > 0 ? _options.BookInvoiceBatchSize : 4;

            foreach (int[] slice in Chunk(invoiceIds, batchSize))
            {
                // Rechecked before each segment, so turning the flag off stops the run between
                // segments; a segment already started runs to its end.
                if (!IsAgentEnabled())
                {
                    ProgressLog.LogInfo(progressEvents, "Agent AI został wyłączony — przerywam dalsze księgowanie.");
                    break;
                }

                // Awaited one at a time, so at most batchSize agent requests are in flight.
                await ProcessBatchAsync(slice, operationInvoiceIds, invoiceNames, availableSchemas, availableSchemaIds, progressEvents);
            }
        }

        /// <summary>
        /// Przetwarza jeden segment faktur: przygotowanie zapytan, rekomendacja schematow przez AI,
        /// walidacja schematow, raportowanie braków i ksiegowanie.
        /// </summary>
        private async Task ProcessBatchAsync(int[] batchInvoiceIds, int[] operationInvoiceIds, Dictionary<int, string> invoiceNames, List<Conditions.ConditionEntry> availableSchemas, HashSet<int> availableSchemaIds, IProgressEvents progressEvents)
        {
            // Every id in the segment gets a work entry, even when its data cannot be loaded, so
            // each one is reported later.
            List<InvoiceBookingWork> works = PrepareWorks(batchInvoiceIds, operationInvoiceIds, invoiceNames, availableSchemas);

            string batchNames = string.Join(", ", works.Select(w => w.Name));
            ProgressLog.OpenLogLevel(
                progressEvents,
                "Agent AI: Rozpoczęto księgowanie dokumentów " + batchNames
            );

            try
            {
                // The order matters: schemas are assigned from recommendations, and both reporting
                // and booking split the works on whether a schema id was set.
                await RecommendAllAsync(works);
                AssignSchemas(works, availableSchemaIds);
                ReportMissingSchemas(works, progressEvents);
                BookRecommended(works, progressEvents);
            }
            finally
            {
                // Closed in finally so the log level opened above stays balanced even if a phase
                // throws.
                ProgressLog.CloseLogLevel(progressEvents);
            }
        }

        /// <summary>
        /// Faza 1 (synchroniczna): dla kazdej faktury z segmentu przygotowuje dane zapytania. Celowo
        /// nie rzuca wyjatkow — blad jednej faktury jest zapisywany w Error.
        /// </summary>
        private List<InvoiceBookingWork> PrepareWorks(int[] slice, int[] operationInvoiceIds, Dictionary<int, string> invoiceNames, List<Conditions.ConditionEntry> availableSchemas)
        {
            List<InvoiceBookingWork> works = new List<InvoiceBookingWork>();
            foreach (int id in slice)
            {
                string name = invoiceNames.ContainsKey(id) ? invoiceNames[id] : id.ToString();
                InvoiceBookingWork work = new InvoiceBookingWork
                {
                    InvoiceId = id,
                    Name = name
                };
                // Added before the try so that a failing lookup still leaves an entry carrying its
                // Error.
                works.Add(work);

                try
                {
                    InvoiceSummary invoice = _data.GetInvoice(id);
                    // A missing invoice leaves the work without a request, so the later phases
                    // skip it until it is reported as failed.
                    if (invoice == null)
                    {
                        work.Error = "Faktura " + name + ": nie znaleziono w CDN.VatNag.";
                        continue;
                    }

                    // History by counterparty is tried first; the category lookup runs only when
                    // that returns nothing, so at most one of the two lists is non-empty.
                    List<SuggestedInvoice> subregisterInvoices = _data.FindSuggestedInvoicesByCounterparty(id, operationInvoiceIds);
                    List<SuggestedInvoice> previousEntries020 = subregisterInvoices.Count == 0
                        ? _data.FindSuggestedInvoicesByCategory(id, operationInvoiceIds)
                        : new List<SuggestedInvoice>();
                    // Only works that reach this line get a request and are sent to the model.
                    work.SetSchemaRequest(BuildRequest(invoice, subregisterInvoices, previousEntries020, availableSchemas));
                }
                catch (Exception ex)
                {
                    // Any exception is stored on this invoice's work, so the rest of the segment
                    // continues.
                    work.Error = ex.Message;
                }
            }
            return works;
        }

        /// <summary>
        /// Faza 2 (asynchroniczna): pytanie modelu AI o faktury z segmentu, rownolegle przez <c>Task.WhenAll</c>.
        /// </summary>
        private async Task RecommendAllAsync(List<InvoiceBookingWork> works)
        {
            // Each call catches its own exception, so WhenAll does not fault on a failed agent
            // call, and every task writes only to its own work.
            await Task.WhenAll(works.Where(w => w.GetSchemaRequest() != null).Select(RecommendSchemaAsync));
        }

        private async Task RecommendSchemaAsync(InvoiceBookingWork work)
        {
            try
            {
                work.SetRecommendation(await _agent.AnalyzeDocument(work.GetSchemaRequest()));
            }
            catch (Exception ex)
            {
                // The recommendation stays null here, so the work is later reported as failed with
                // this message.
                work.Error = ex.Message;
            }
        }

        /// <summary>
        /// Przypisuje fakturze schemat rekomendowany przez model, o ile znajduje sie on na liscie
        /// dostepnych schematow. Bez przypisanego schematu ksiegowanie nie zostanie wykonane.
        /// </summary>
        private static void AssignSchemas(List<InvoiceBookingWork> works, HashSet<int> availableSchemaIds)
        {
            // Works that failed in either earlier phase are skipped and keep no schema id, so
            // ReportMissingSchemas reports them with their stored error.
            foreach (InvoiceBookingWork work in works.Where(w => w.Error == null && w.GetSchemaRequest() != null))
            {
                int schemaId;
                // A null result and a result without SchemaId both count as no recommendation.
                if (work.GetRecommendation() == null || !work.GetRecommendation().SchemaId.HasValue)
                {
                    work.Error = "Agent AI nie zwrócił rekomendacji schematu.";
                    continue;
                }
                schemaId = work.GetRecommendation().SchemaId.Value;
                // Example: with available ids {3, 7}, a recommendation of 9 is rejected here and
                // the invoice is not posted.
                if (!availableSchemaIds.Contains(schemaId))
                {
                    work.Error = $"Faktura {work.Name}: rekomendowany schemat {schemaId} nie znajduje się na liście dostępnych schematów.";
                    continue;
                }
                // A schema id is set only here, after a non-null recommendation, which
                // ReportResult relies on when it reads the confidence.
                work.SetSchemaId(schemaId);
            }
        }

        /// <summary>
        /// Raportuje jako niepowodzenie wszystkie faktury, ktorym nie przypisano schematu.
        /// </summary>
        private void ReportMissingSchemas(List<InvoiceBookingWork> works, IProgressEvents progressEvents)
        {
            // Covers failures from all earlier phases; each of these works is reported once, as a
            // failure.
            foreach (InvoiceBookingWork work in works.Where(w => !w.GetSchemaId().HasValue))
            {
                ReportResult(work, false, progressEvents);
            }
        }

        /// <summary>
        /// Ksieguje faktury z przypisanym schematem — pogrupowane wg schematu, po 4 faktury.
        /// </summary>
        private void BookRecommended(List<InvoiceBookingWork> works, IProgressEvents progressEvents)
        {
            // Each posting call takes one schema id, so works are grouped by their assigned
            // schema.
            foreach (IGrouping<int, InvoiceBookingWork> group in works.Where(w => w.GetSchemaId().HasValue).GroupBy(w => w.GetSchemaId().Value))
            {
                // Groups are posted in chunks of a fixed 4, independent of BookInvoiceBatchSize.
                // Example: six works with schema 7 give calls of 4 and 2 invoices.
                foreach (int[] chunk in Chunk(group.Select(w => w.InvoiceId).ToArray(), 4))
                {
                    // Maps ids back to their works by the first match on InvoiceId.
                    List<InvoiceBookingWork> chunkWorks = chunk.Select(id => works.First(w => w.InvoiceId == id)).ToList();
                    BookGroup(chunkWorks, group.Key, progressEvents);
                }
            }
        }

        private void BookGroup(List<InvoiceBookingWork> works, int schemaId, IProgressEvents progressEvents)
        {
            try
            {
                IReadOnlyDictionary<int, bool> confirmedFlags = _data.BookInvoices(works.Select(w => w.InvoiceId).ToArray(), schemaId, progressEvents);

                foreach (InvoiceBookingWork work in works)
                {
                    bool confirmed;
                    // An id absent from the returned flags is treated as not confirmed.
                    ReportResult(
                        work,
                        confirmedFlags.TryGetValue(work.InvoiceId, out confirmed) && confirmed,
                        progressEvents);
                }
            }
            catch (Exception ex)
            {
                // A throwing post fails the whole chunk: every invoice in it gets the exception
                // message and a failure report.
                foreach (InvoiceBookingWork work in works)
                {
                    work.Error = ex.Message;
                    ReportResult(work, false, progressEvents);
                }
            }
        }

        private void ReportResult(InvoiceBookingWork work, bool confirmed, IProgressEvents progressEvents)
        {
            if (confirmed)
            {
                // Only confirmed invoices get a status, derived from the recommendation's
                // confidence text.
                _data.SetAutomaticBookingStatus(work.InvoiceId, MapConfidence(work.GetRecommendation().Confidence));
                if (!string.IsNullOrEmpty(work.GetRecommendation().Explanation))
                    ProgressLog.LogInfo(progressEvents, work.Name + ": " + work.GetRecommendation().Explanation);
            }
            else
            {
                // Uses the stored error when there is one, otherwise a generic failure line naming
                // the invoice.
                string info = work.Error ?? "Faktura " + work.Name + ": księgowanie zakończone niepowodzeniem.";
                ProgressLog.LogError(progressEvents, info);
            }

            // Advanced for success and failure alike, matching the range set in BookInvoicesAsync.
            ProgressLog.AdvanceLargeProgress(progressEvents);
        }

        private static IEnumerable<int[]> Chunk(int[] source, int size)
        {
            // The last chunk may be shorter; size must be positive or start never advances.
            for (int start = 0; start < source.Length; start += size)
                yield return source.Skip(start).Take(size).ToArray();
        }

        private static bool IsAgentEnabled()
        {
            try
            {
                return OptimaContext.Instance.ConfigAccess.GetBoolValue("VatPurchaseInvoiceBookingAgentOn");
            }
            catch (Exception ex)
            {
                // Any read failure is logged as a warning and treated as disabled.
                Logger.Warn("Nie udało się odczytać flagi VatPurchaseInvoiceBookingAgentOn — zakładam, że agent jest wyłączony.", ex);
                return false;
            }
        }

        private static AutomaticBookingStatus MapConfidence(string confidenceText)
        {
            // Only the text "assigned", in any letter case, gives BookedByAi; null or any other
            // value gives BookedByAiNeedsVerification.
            return confidenceText != null && string.Equals(confidenceText, "assigned", StringComparison.OrdinalIgnoreCase)
                ? AutomaticBookingStatus.BookedByAi
                : AutomaticBookingStatus.BookedByAiNeedsVerification;
        }

        /// <summary>
        /// Buduje zapytanie do agenta AI na podstawie faktury, podobnych faktur historycznych
        /// i listy dostepnych schematow.
        /// </summary>
        private static InvoiceBundle BuildRequest(InvoiceSummary invoice, List<SuggestedInvoice> subregisterInvoices, List<SuggestedInvoice> previousEntries020, List<Conditions.ConditionEntry> availableSchemas)
        {
            // The header carries only the Registry, CategoryId, Category, Rodzaj, Waluta and
            // Export values of the invoice.
            RegisterEntry head = new RegisterEntry
            {
                Rejestr = invoice.Registry,
                KategoriaId = invoice.CategoryId,
                Kategoria = invoice.Category,
                Rodzaj = invoice.Rodzaj,
                Waluta = invoice.Waluta,
                RodzajTransakcji = invoice.Export
            };

            // Counterparty results go to HistoricalInvoices and category results to
            // SubregisterInvoices. Every available schema is sent, so the model chooses from the
            // same list AssignSchemas checks against.
            return new InvoiceBundle
            {
                Invoice = head,
                HistoricalInvoices = subregisterInvoices.Select(ToRegisterInvoice).ToList(),
                SubregisterInvoices = previousEntries020.Select(ToRegisterInvoice).ToList(),
                AvailableSchemas = availableSchemas.Select(s => new SchemaDefinition
                {
                    Id = s.Id,
                    Symbol = s.Symbol,
                    Nazwa = s.Nazwa,
                    Warunek = s.Warunek
                }).ToList()
            };
        }

        /// <summary>
        /// TemplateId is copied into SchemaId, so each historical entry carries the schema it was
        /// posted with.
        /// </summary>
        private static App.Invoices.RegisterInvoice ToRegisterInvoice(SuggestedInvoice invoice) => new App.Invoices.RegisterInvoice
        {
            Id = invoice.VaNId,
            Rejestr = invoice.Registry,
            KategoriaId = invoice.CategoryId,
            Kategoria = invoice.Category,
            Rodzaj = invoice.Rodzaj,
            Waluta = invoice.Waluta,
            RodzajTransakcji = invoice.Export,
            SchemaId = invoice.TemplateId
        };

        /// <summary>
        /// Stan ksiegowania jednej faktury: dane zapytania, rekomendacja agenta, przypisany schemat
        /// albo komunikat bledu.
        /// </summary>
        private class InvoiceBookingWork
        {
            /// <summary>
            /// Set only in PrepareWorks; null means the invoice is never sent to the agent.
            /// </summary>
            private InvoiceBundle _schemaRequest;
            private MatchResult _recommendation;
            /// <summary>
            /// Set only by AssignSchemas; a value routes the work to booking, no value routes it to
            /// failure reporting.
            /// </summary>
            private int? _schemaId;

            public int InvoiceId { get; set; }

            public string Name { get; set; }

            public InvoiceBundle GetSchemaRequest()
            {
                return _schemaRequest;
            }

            public void SetSchemaRequest(InvoiceBundle schemaRequest)
            {
                _schemaRequest = schemaRequest;
            }

            public MatchResult GetRecommendation()
            {
                return _recommendation;
            }

            public void SetRecommendation(MatchResult recommendation)
            {
                _recommendation = recommendation;
            }

            public int? GetSchemaId()
            {
                return _schemaId;
            }

            public void SetSchemaId(int? schemaId)
            {
                _schemaId = schemaId;
            }

            /// <summary>
            /// Non-null marks failure; BookGroup can overwrite it with a later posting error.
            /// </summary>
            public string Error { get; set; }
        }
    }
}
