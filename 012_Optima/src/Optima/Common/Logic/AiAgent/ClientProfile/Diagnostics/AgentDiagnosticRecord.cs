/*
 * Holds one diagnostic entry for an agent run: its outcome, reason and request id, plus the raw
 * input, request and response as JSON tokens. The constructor stamps the current schema version
 * and blanks the agent, version and outcome strings.
 */
#nullable enable

using System;
using Newtonsoft.Json.Linq;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Diagnostics
{
    public sealed class AgentDiagnosticRecord
    {
        public const int CurrentSchemaVersion = 2;

        public int SchemaVersion { get; set; }

        public string Agent { get; set; }

        public DateTime CreatedAt { get; set; }

        public string LibraryVersion { get; set; }

        public string Outcome { get; set; }

        public string Reason { get; set; }

        public string RequestId { get; set; }

        public JToken Input { get; set; }

        public JToken Request { get; set; }

        public JToken Response { get; set; }

        public AgentDiagnosticRecord()
        {
            // Every new record is tagged with the current version, 2, so a reader can tell which
            // layout a stored record uses.
            SchemaVersion = CurrentSchemaVersion;
            Agent = string.Empty;
            LibraryVersion = string.Empty;
            Outcome = string.Empty;
        }
    }
}
