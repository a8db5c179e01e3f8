/*
 * Diagnostics sink that drops every record and reports that successful runs are not recorded.
 */
namespace Optima.Common.Logic.AiAgent.ClientProfile.Diagnostics
{
    /// <summary>Discards every bundle; diagnostics off.</summary>
    public sealed class NullAgentDiagnostics : IAgentDiagnostics
    {
        public bool RecordSuccessfulRuns => false;
        public void Record(AgentDiagnosticRecord record)
        {
        }
    }
}
