using System.Threading;
using System.Threading.Tasks;

namespace Optima.Common.Logic.Telemetry.Sinks
{
  /// <summary>
  /// A sink that keeps undelivered events and can send them again (TelemetryCollector.ExportAsync).
  /// </summary>
  public interface IReplayTelemetrySink : ITelemetrySink
  {
    /// <summary>
    /// Sends the events still waiting in the sink's buffer.
    /// </summary>
    Task ExportAsync(CancellationToken cancellationToken);
  }
}
