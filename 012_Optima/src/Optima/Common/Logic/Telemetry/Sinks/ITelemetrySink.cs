/*
 * Sends a read-only batch of telemetry events asynchronously and takes a cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Common.Logic.Telemetry.Sinks
{
  public interface ITelemetrySink
  {
    Task SendAsync(IReadOnlyList<TelemetryEvent> events, CancellationToken cancellationToken);
  }
}
