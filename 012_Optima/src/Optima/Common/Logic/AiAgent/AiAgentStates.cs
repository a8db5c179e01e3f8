/*
 * Enums that the AI-agent code uses for banner display, overall access, how terms acceptance is
 * checked and which agent is meant, plus one interface that reports AI hub consent asynchronously.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Common.Logic.AiAgent
{
  public enum AiAgentBannerState
  {
    Normal,
    TokensExhausted,
    PromotionEnded,
    TermsNotAccepted,
    Hidden,
    AgentDisabled,
    /// <summary>The agents are switched off on purpose and the banner says so (AiAgentBannerStateService, reportDisabled).</summary>
    ReportDisabled,
  }

  public enum AiAgentsAccessState
  {
    Available,
    PromotionEnded,
    TokensExhausted,
  }

  public enum AiAgentsTermsCheckPolicy
  {
    Cached,
    Fresh,
    Remembered,
  }

  public interface IAiHubConsentGate
  {
    Task<AiHubConsentState> GetConsentStateAsync(CancellationToken cancellationToken = default);
  }

  /// <summary>
  /// KnownAiAgent lists twelve agents with implicit values in declaration order, so VatBooking is 0
  /// and ClientProfile is 11.
  /// </summary>
  public enum KnownAiAgent
  {
    VatBooking,
    HrTermination,
    KsefAntiFraud,
    KsefCategorizer,
    KsefQualifier,
    HrContractAlerts,
    HrHealthAlerts,
    HrTaxAlerts,
    HrZusAlerts,
    PaymentVoice,
    PaymentSettlement,
    ClientProfile,
  }
}
