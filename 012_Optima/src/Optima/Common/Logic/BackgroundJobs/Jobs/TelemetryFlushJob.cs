/*
 * Defines a recurring system job that flushes the telemetry collector's event buffer. It first
 * runs 60 seconds after scheduling and then every 60 seconds. Exceptions, including a failed cast
 * of the service container and cancellation, are caught and logged at Debug, so each run ends with
 * an empty result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Optima.Common.Logic.ApiIntegration;
using Optima.Common.Logic.Telemetry;

namespace Optima.Common.Logic.BackgroundJobs.Jobs;

/// <summary>
/// Parametry zadania cyklicznego opróżniania bufora zdarzeń telemetrii.
/// </summary>
public class TelemetryFlushJobParameters : IRepeatingBackgroundJobParameters, IBackgroundJobParameters
{
    public int StartInSeconds => 60;

    public int IntervalInSeconds => 60;
}

public class TelemetryFlushJobResult : BaseBackgroundJobResult
{
}

/// <summary>
/// Opróżnia bufor zdarzeń telemetrii; błąd jest tylko logowany.
/// </summary>
[BackgroundJobType(BackgroundJobType.TelemetryFlush, BackgroundJobKind.System)]
[Quartz.DisallowConcurrentExecution]
public class TelemetryFlushJob : BaseBackgroundJob<TelemetryFlushJobParameters, TelemetryFlushJobResult, IBackgroundJobContext>
{
    private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(TelemetryFlushJob));

    protected override async Task<TelemetryFlushJobResult> ExecuteCore(TelemetryFlushJobParameters parameters, IBackgroundJobContext context, CancellationToken cancellationToken)
    {
        try
        {
            // Quartz's DisallowConcurrentExecution on the class keeps a slow flush from
            // overlapping the next 60-second run.
            await ((IOptimaServiceAccessor)context.OptimaContext.Services).GetService<ITelemetryCollector>().FlushAsync(cancellationToken);
        }
        catch (Exception ex)
        {
            Log.Debug("Telemetria: nie udało się opróżnić bufora zdarzeń.", ex);
        }

        return new TelemetryFlushJobResult();
    }
}
