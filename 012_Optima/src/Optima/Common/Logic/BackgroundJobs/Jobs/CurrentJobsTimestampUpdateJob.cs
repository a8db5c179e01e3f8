using System.Threading;
using System.Threading.Tasks;

namespace Optima.Common.Logic.BackgroundJobs.Jobs
{
    /// <summary>
    /// A repeating background job parameters for updating job timestamps.
    /// Reduces the chances of unintentional job rescheduling and unintentional job persistent execution prevention
    /// due to a job's resource requirements and long runtime.
    /// </summary>
    public class CurrentJobsTimestampUpdateJobParameters : IRepeatingBackgroundJobParameters
    {
        /// <summary>
        /// First run 60 seconds after scheduling, then every 60 seconds.
        /// </summary>
        public int StartInSeconds => 60;
        public int IntervalInSeconds => 60;
    }

    /// <summary>
    /// Serves the role of result of <see cref="CurrentJobsTimestampUpdateJob"/>.
    /// </summary>
    public class CurrentJobsTimestampUpdateJobResult : BaseBackgroundJobResult
    {
    }

    /// <summary>
    /// A repeating background job for updating job timestamps.
    /// Reduces the chances of unintentional job rescheduling and unintentional job persistent execution prevention
    /// due to a job's resource requirements and long runtime.
    /// </summary>
    [BackgroundJobType(BackgroundJobType.CurrentJobsTimestampUpdate, BackgroundJobKind.System)]
    public class CurrentJobsTimestampUpdateJob : BaseBackgroundJob<CurrentJobsTimestampUpdateJobParameters, CurrentJobsTimestampUpdateJobResult, IBackgroundJobContext>
    {
        /// <summary>
        /// Refreshes timestamps of stored jobs so long-running ones are not taken as abandoned by
        /// other processes.
        /// </summary>
        protected override Task<CurrentJobsTimestampUpdateJobResult> ExecuteCore(CurrentJobsTimestampUpdateJobParameters parameters, IBackgroundJobContext context, CancellationToken cancellationToken)
        {
            // The result is always empty and Retry stays false, so this job never requests a
            // retry.
            context.Scheduler.UpdateStoredJobsTimestamps();
            return Task.FromResult(new CurrentJobsTimestampUpdateJobResult());
        }
    }
}
