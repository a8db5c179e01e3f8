/*
 * Contract for recording agent diagnostics, with a flag about successful runs.
 */
namespace Optima.Common.Logic.AiAgent.ClientProfile.Diagnostics
{
  public interface IAgentDiagnostics
  {
    bool RecordSuccessfulRuns { get; }

    void Record(AgentDiagnosticRecord record);
  }
}
