/*
 * Internal contracts: a filter that accepts or rejects a whole batch of telemetry events, an
 * asynchronous exporter, and a lookup by string key.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Common.Logic.Telemetry
{
  internal interface ITelemetryBatchFilter
  {
    bool Accepts(IReadOnlyList<TelemetryEvent> events);
  }

  internal interface ITelemetryExporter
  {
    Task ExportAsync(CancellationToken cancellationToken);
  }
}

namespace Optima.Common.Logic.Internal
{
  internal interface IKeyedLookup
  {
    LookupEntry Find(string key);
  }
}
