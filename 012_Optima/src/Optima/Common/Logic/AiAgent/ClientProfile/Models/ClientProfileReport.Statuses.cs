/*
 * Status of a generated client-profile report, and the state of its card.
 */
namespace Optima.Common.Logic.AiAgent.ClientProfile.Models
{
  public enum ClientProfileReportStatus
  {
    Ok,
    TokensExhausted,
    ConsentRequired,
    AgentUnavailable,
    InvalidAgentResponse,
    CompanyChanged,
  }

  public enum ClientProfileCardState
  {
    Created,
    Creating,
    TokensExhausted,
    Failed,
  }
}
