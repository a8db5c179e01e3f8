/*
 * Every public operation takes an agent id from AgentOptions and passes its input to PostAsync.
 * PostAsync gets a token from the session worker, serialises the input with Json.NET, sends it,
 * checks the status and deserialises the reply into the operation's response type. The HttpClient
 * is used here but never disposed, and its BaseAddress must be set because requests use a relative
 * URI.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Optima.Common.Logic.AiAgent;
using Optima.Common.Logic.AiAgent.Operations.CategorizeKsefDocument;
using Optima.Common.Logic.AiAgent.Operations.QualifyKsefInvoice;
using Optima.Common.Logic.AiAgent.Operations.RecommendTerminationData;
using Optima.Common.Logic.AiAgent.Operations.VerifyContractor;
using Workers;

namespace AiAgentOperations
{
    /// <summary>
    /// HTTP client of the AI agents host (AgentOptions.BaseUrl): each operation POSTs its request as JSON to
    /// "api/agents/{agentId}" with the AiHub session token and reads the agent's JSON answer. A failed call throws
    /// as HttpClient does (HttpRequestException on a non-success status).
    /// </summary>
    internal class AgentClient : IAiAgentClient
    {
        private readonly HttpClient httpClient;
        private readonly AgentOptions options;
        /// <summary>
        /// Source of the Bearer token, asked once per request just before sending.
        /// </summary>
        private readonly IAsyncStringWorker session;

        public AgentClient(HttpClient httpClient, AgentOptions options, IAsyncStringWorker session)
        {
            this.httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
            this.options = options ?? throw new ArgumentNullException(nameof(options));
            this.session = session ?? throw new ArgumentNullException(nameof(session));
        }

        /// <summary>
        /// Passes CancellationToken.None, so unlike the other operations this call cannot be
        /// cancelled by its caller.
        /// </summary>
        public Task<App.Matching.MatchResult> AnalyzeDocument(App.Bundles.InvoiceBundle bundle)
        {
            return PostAsync<App.Matching.MatchResult>(options.RecommendSchemaAgentId, bundle, CancellationToken.None);
        }

        public Task<RecommendTerminationDataResponseDto> RecommendTerminationDataAsync(EmploymentTermination.EmploymentTerminationData input, CancellationToken cancellationToken = default)
        {
            return PostAsync<RecommendTerminationDataResponseDto>(options.RecommendTerminationDataAgentId, input, cancellationToken);
        }

        public Task<VerifyContractorResponseDto> VerifyContractorAsync(ContractorVerificationModels.ContractorVerificationResponse input, CancellationToken cancellationToken = default)
        {
            return PostAsync<VerifyContractorResponseDto>(options.VerifyContractorAgentId, input, cancellationToken);
        }

        public Task<CategorizeKsefDocumentResponseDto> CategorizeKsefDocumentAsync(CategorizationModels.CategorizationRequest inputParameters, CancellationToken cancellationToken = default)
        {
            return PostAsync<CategorizeKsefDocumentResponseDto>(options.CategorizeKsefDocumentAgentId, inputParameters, cancellationToken);
        }

        public Task<QualifyKsefInvoiceResponseDto> QualifyKsefInvoiceAsync(KsefApiRequests.KsefInvoiceRequest input, CancellationToken cancellationToken = default)
        {
            return PostAsync<QualifyKsefInvoiceResponseDto>(options.QualifyKsefInvoiceAgentId, input, cancellationToken);
        }

        private async Task<T> PostAsync<T>(string agentId, object input, CancellationToken cancellationToken)
        {
            // Authorisation runs before the request is built, so a failure or cancellation at this
            // step means nothing is sent.
            string token = await session.Authorize(cancellationToken).ConfigureAwait(false);
            // A null agent id becomes an empty segment, so the post goes to api/agents/ itself.
            // EscapeDataString percent-encodes characters such as / and ?, so an id like a/b
            // becomes a%2Fb and stays one path segment.
            using (var request = new HttpRequestMessage(HttpMethod.Post, "api/agents/" + Uri.EscapeDataString(agentId ?? string.Empty)))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                request.Content = new StringContent(JsonConvert.SerializeObject(input), Encoding.UTF8, "application/json");
                using (var response = await httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false))
                {
                    // A non-success status throws here, before the body is read, so error bodies
                    // are never deserialised into T.
                    response.EnsureSuccessStatusCode();
                    string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    // The whole body is buffered as a string and mapped to T by property name;
                    // under Json.NET defaults, JSON properties with no matching member are
                    // ignored.
                    return JsonConvert.DeserializeObject<T>(body);
                }
            }
        }
    }
}
