/*
 * Enums for an agent's switch state and the reasons it is unavailable.
 */
namespace Optima.Common.Logic.AiAgent
{
  public enum AiAgentSwitchState
  {
    Off,
    On,
    NotDeployed,
  }

  public enum AiAgentUnavailabilityReason
  {
    PromotionalPeriodEnded,
    TermsNotAccepted,
    TokensExhausted,
  }
}
