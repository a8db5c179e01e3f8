/*
 * Replays a recorded diagnostic bundle offline. The masked input is rebuilt into ClientProfileData
 * and run through the report orchestrator to rebuild the request, which is compared with the
 * recorded one. If the recorded agent result completed, AgentResultValidator checks it against the
 * rebuilt request. When it is valid, a fresh snapshot is rendered to HTML. Every stage writes into
 * one ClientProfileReplayResult, whose Outcome shows how far the replay got.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Optima.Common.Logic.AiAgent.ClientProfile.Agent;
using Optima.Common.Logic.AiAgent.ClientProfile.Models;
using Optima.Common.Logic.AiAgent.ClientProfile.Report;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Diagnostics
{
    /// <summary>
    /// Offline re-run of one profile-report run — the payload goes back
    /// through the report orchestration and, when the agent had answered,
    /// its response through contract validation, unchanged.
    /// </summary>
    public static class ClientProfileReplay
    {
        /// <summary>
        /// Compared with the recorded request's "version" property; a bundle whose request lacks it
        /// or carries another number is rejected.
        /// </summary>
        private const int RequestVersion = 3;

        /// <param name="record">A bundle produced by <see cref="FileAgentDiagnostics"/>.</param>
        public static ClientProfileReplayResult Run(AgentDiagnosticRecord record, System.DateTime renderedAt)
        {
            if (record == null)
                throw new System.ArgumentNullException(nameof(record));
            if (record.Input == null)
                throw new System.InvalidOperationException("Diagnostic bundle has no input data (outcome " + record.Outcome + ").");

            ClientProfileData data = record.Input.ToObject<ClientProfileData>();
            // Bundles with no recorded request skip this check and also count as matching below.
            if (record.Request != null && !HasCurrentRequestVersion(record.Request))
                throw new System.InvalidOperationException(
                    "Diagnostic bundle was recorded with an older agent contract (request without \"version\": " +
                    RequestVersion + "); replay it with the build that recorded it.");

            // The same deterministic orchestration that produced the bundle
            // must produce the same request; a difference is reported as a mismatch.
            ClientProfileReportOrchestrator orchestrator = ClientProfileReportOrchestratorFactory.Build(data);
            ClientProfileAgentRequest request = orchestrator.BuildRequest();
            JToken requestToken = JToken.FromObject(request);
            ClientProfileAgentResult agentResult = record.Response?.ToObject<ClientProfileAgentResult>();

            var result = new ClientProfileReplayResult
            {
                Data = data,
                Request = request,
                RecordedRequestMatches = record.Request == null || JToken.DeepEquals(record.Request, requestToken),
                RecordedRequest = record.Request?.ToString(Formatting.Indented),
                AgentResult = agentResult,
            };

            // A missing response maps to AgentUnavailable. Any other non-completed status goes
            // through the same status mapper, with the agent's error as the reason.
            if (agentResult == null || agentResult.Status != ClientProfileAgentStatus.Completed)
            {
                result.Outcome = agentResult == null
                    ? ClientProfileReportStatus.AgentUnavailable
                    : ClientProfileReportStatusMapper.MapToReportStatus(agentResult.Status);
                result.Reason = agentResult?.Error;
                return result;
            }

            AgentResultValidator.Validation validation = AgentResultValidator.Validate(agentResult, request);
            // Expected alerts are filled before the validity check, so they are present for
            // invalid responses too.
            result.ExpectedAlerts = AlertCatalogue.Normalize(request);
            if (!validation.IsValid)
            {
                result.Outcome = ClientProfileReportStatus.InvalidAgentResponse;
                result.Reason = validation.Reason;
                return result;
            }

            result.Outcome = ClientProfileReportStatus.Ok;
            ClientProfileSnapshot snapshot = orchestrator.BuildSnapshot();
            // The snapshot gets the caller's renderedAt rather than the recorded CreatedAt, and
            // rendering uses a default view state.
            snapshot.GeneratedAt = renderedAt;
            snapshot.RequestId = agentResult.RequestId;
            snapshot.Summary = validation.GetSummary();
            snapshot.Alerts = validation.GetAlerts().Select(AlertFormatter.Format).ToList();
            result.Html = ClientProfileReportRenderer.Render(snapshot, new ClientProfileReportViewState());
            return result;
        }

        /// <summary>
        /// True only when "version" is a JSON integer equal to RequestVersion; the string "3" or a
        /// missing key gives false.
        /// </summary>
        private static bool HasCurrentRequestVersion(JToken request)
        {
            JToken version = request["version"];
            return version != null && version.Type == JTokenType.Integer
                && version.Value<int>() == RequestVersion;
        }
    }

    /// <summary>
    /// Html is set only for an Ok outcome, ExpectedAlerts stays empty unless the agent completed,
    /// and RecordedRequest is indented JSON, or null when the bundle had no request.
    /// </summary>
    public sealed class ClientProfileReplayResult
    {
        public ClientProfileReportStatus Outcome { get; set; }
        public string Reason { get; set; }
        public ClientProfileData Data { get; set; } = new ClientProfileData();
        public ClientProfileAgentRequest Request { get; set; } = new ClientProfileAgentRequest();
        public bool RecordedRequestMatches { get; set; }
        public string RecordedRequest { get; set; }
        public ClientProfileAgentResult AgentResult { get; set; }
        public IList<ClientProfileAlert> ExpectedAlerts { get; set; } = new List<ClientProfileAlert>();
        public string Html { get; set; }
    }
}
