using System.Threading;
using System.Threading.Tasks;

namespace Optima.Common.Logic.BackgroundJobs.Jobs
{
    /// <summary>
    /// A repeating background job parameters for discovering jobs stored in the database
    /// and adding them to the scheduler, or removing them.
    /// </summary>
    public class StoredJobsDiscoveryJobParameters : IRepeatingBackgroundJobParameters
    {
        /// <summary>
        /// First run 60 seconds after scheduling, then every 60 seconds, the same cadence as the
        /// timestamp update job.
        /// </summary>
        public int StartInSeconds => 60;
        public int IntervalInSeconds => 60;
    }

    /// <summary>
    /// Serves the role of result of <see cref="StoredJobsDiscoveryJob"/>.
    /// </summary>
    public class StoredJobsDiscoveryJobResult : BaseBackgroundJobResult
    {
    }

    /// <summary>
    /// A repeating background job for discovering jobs stored in the database
    /// and adding them to the scheduler, or removing them.
    /// </summary>
    [BackgroundJobType(BackgroundJobType.StoredJobsDiscovery, BackgroundJobKind.System)]
    public class StoredJobsDiscoveryJob : BaseBackgroundJob<StoredJobsDiscoveryJobParameters, StoredJobsDiscoveryJobResult, IBackgroundJobContext>
    {
        protected override Task<StoredJobsDiscoveryJobResult> ExecuteCore(StoredJobsDiscoveryJobParameters parameters, IBackgroundJobContext context, CancellationToken cancellationToken)
        {
            // Returns an empty result, so Retry stays false and a failed discovery waits for the
            // next interval.
            context.Scheduler.ScheduleStoredJobs();
            return Task.FromResult(new StoredJobsDiscoveryJobResult());
        }
    }
}
