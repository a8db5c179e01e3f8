using System.Collections.Generic;

namespace Optima.Common.Logic.Telemetry.Sinks
{
  /// <summary>
  /// A sink with a durable buffer: a batch appended here survives until it is sent.
  /// </summary>
  public interface IDurableTelemetrySink : ITelemetrySink
  {
    /// <summary>
    /// False when the batch could not be written to the buffer.
    /// </summary>
    bool TryAppend(IReadOnlyList<TelemetryEvent> events);
  }
}
