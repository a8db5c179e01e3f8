/*
 * Defines a recurring system job that asks the telemetry collector to export the backlog held in
 * its durable buffer. Its parameters give a start offset of 0 seconds and a 600-second interval.
 * Any exception from the export is caught and logged at Debug level, so each run returns an empty
 * result and the scheduler never sees a failure.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Optima.Common.Logic.ApiIntegration;
using Optima.Common.Logic.Telemetry;

namespace Optima.Common.Logic.BackgroundJobs.Jobs;

/// <summary>
/// Parametry zadania cyklicznego wysyłania telemetrii z trwałego bufora.
/// </summary>
public class TelemetryExportJobParameters : IRepeatingBackgroundJobParameters, IBackgroundJobParameters
{
    public int StartInSeconds => 0;

    public int IntervalInSeconds => 600;
}

public class TelemetryExportJobResult : BaseBackgroundJobResult
{
}

/// <summary>
/// Wysyła zaległości z trwałego bufora telemetrii; błąd wysyłki jest tylko logowany.
/// </summary>
[BackgroundJobType(BackgroundJobType.TelemetryExport, BackgroundJobKind.System)]
[Quartz.DisallowConcurrentExecution]
public class TelemetryExportJob : BaseBackgroundJob<TelemetryExportJobParameters, TelemetryExportJobResult, IBackgroundJobContext>
{
    private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(TelemetryExportJob));

    /// <summary>
    /// Quartz's DisallowConcurrentExecution keeps a second run of this job from starting while an
    /// earlier export is still in progress.
    /// </summary>
    protected override async Task<TelemetryExportJobResult> ExecuteCore(TelemetryExportJobParameters parameters, IBackgroundJobContext context, CancellationToken cancellationToken)
    {
        try
        {
            // The cast to IOptimaServiceAccessor is inside the try, so an InvalidCastException is
            // swallowed and logged like an export failure. Cancellation through the token is
            // logged the same way.
            await ((IOptimaServiceAccessor)context.OptimaContext.Services).GetService<ITelemetryCollector>().ExportAsync(cancellationToken);
        }
        catch (Exception ex)
        {
            Log.Debug("Telemetria: nie udało się wysłać zaległości z trwałego bufora.", ex);
        }

        return new TelemetryExportJobResult();
    }
}
