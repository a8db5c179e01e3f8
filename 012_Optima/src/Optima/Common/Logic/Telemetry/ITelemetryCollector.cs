/*
 * Disposable telemetry collector: Emit takes single events, EmitDurablyAsync sends a batch with a
 * license string and reports success as a bool, and flushing and exporting are separate steps.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Optima.Common.Logic.Telemetry.Sinks;

namespace Optima.Common.Logic.Telemetry
{
  public interface ITelemetryCollector : IDisposable
  {
    void Emit(TelemetryEvent telemetryEvent);
    Task<bool> EmitDurablyAsync(IReadOnlyList<TelemetryEvent> events, string license, CancellationToken cancellationToken);
    bool CanEmitDurably { get; }
    Task FlushAsync(CancellationToken cancellationToken);
    Task ExportAsync(CancellationToken cancellationToken);
  }
}
