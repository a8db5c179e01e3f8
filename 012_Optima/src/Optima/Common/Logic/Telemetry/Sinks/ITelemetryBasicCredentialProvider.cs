/*
 * Asynchronously supplies a basic credential string for telemetry, with an Invalidate method.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Common.Logic.Telemetry.Sinks
{
  public interface ITelemetryBasicCredentialProvider
  {
    Task<string> GetCredentialAsync(CancellationToken cancellationToken);
    void Invalidate();
  }
}
