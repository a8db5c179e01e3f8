/*
 * Token package and per-agent token status enums, the shop URL constant, and a usage service with
 * a cached read and an asynchronous live refresh.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Common.Logic.AiAgent.Operations.TokenDashboard
{
  public enum TokenPackageKind
  {
    Unknown,
    Subscription,
    OneTime,
  }

  public enum AgentTokenStatus
  {
    Disabled,
    Unused,
    UsingFree,
    UsingPaid,
    OutOfTokens,
  }

  public static class AiTokenPackageShop
  {
    public const string Url = "https://shop.example/ai-agents";
  }

  public interface IAiTokenUsageService
  {
    AiTokenUsageDashboardModel GetCached();

    Task<AiTokenUsageDashboardModel> RefreshLiveAsync(CancellationToken cancellationToken = default);
  }
}
