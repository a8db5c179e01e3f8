/*
 * Rate-limited status update error with retry-after text and observed and target status ids.
 */
namespace TorvoVel.Exception;

public interface IShopStatusUpdateRateLimitedException
{
    bool IsRateLimited { get; }

    string RetryAfter { get; }

    string ObservedStatusId { get; }

    string TargetStatusId { get; }
}
