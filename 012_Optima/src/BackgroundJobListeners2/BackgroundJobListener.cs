/*
 * Reacts to Quartz job lifecycle events for jobs backed by rows in CDN.ZadaniaWTle. When a job
 * that implements IRetryableJob and has a JobId starts, its row's last-update time is refreshed.
 * When it finishes, the job's own flags decide whether the row is released, deleted or
 * rescheduled. Failed one-time jobs get their retry limit and interval from the registry, update
 * the row through JobRepository, and then ask BackgroundJobScheduler to schedule the new attempt.
 * Every branch that ends a run calls ForgetScheduledJob for the id after the repository change.
 */
namespace BackgroundJobListeners2
{
    using BackgroundJobScheduling;
    using JobControl;
    using JobStorage;
    using Optima.Common.Logic.BackgroundJobs;
    using Quartz;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// A Quartz job listener responsible for:
    /// <ul>
    /// <li>
    /// Deleting a background job from the database after it completes or runs out of retries <i>(a one-time job has fulfilled its purpose)</i>
    /// </li>
    /// <li>
    /// Rescheduling a failed one-time background job for another attempt
    /// </li>
    /// <li>
    /// Updating background job's timestamp in the database when it starts executing
    /// </li>
    /// </ul>
    /// </summary>
    internal class BackgroundJobListener : Quartz.IJobListener
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(BackgroundJobListener));

        private readonly JobRepository repository;
        private readonly BackgroundJobScheduler scheduler;

        /// <summary>
        /// Process-wide singleton that supplies the job type, the retry limit and the retry
        /// intervals for the failure path.
        /// </summary>
        private readonly BackgroundJobRegistry registry;

        public BackgroundJobListener(JobRepository repository, BackgroundJobScheduler scheduler)
        {
            registry = BackgroundJobRegistry.Instance;

            this.repository = repository;
            this.scheduler = scheduler;
        }

        /// <inheritdoc />
        public string Name => "default-background-job-listener";

        /// <inheritdoc />
        public Task JobToBeExecuted(IJobExecutionContext context,CancellationToken cancellationToken = default(CancellationToken))
        {
            OnJobStarting(context);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task JobExecutionVetoed(IJobExecutionContext context,CancellationToken cancellationToken = default(CancellationToken))
        {
            // A vetoed run leaves the row untouched: nothing is touched, released or deleted.
            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task JobWasExecuted(IJobExecutionContext context,JobExecutionException jobException,CancellationToken cancellationToken = default(CancellationToken))
        {
            // The Quartz jobException argument is not consulted; success or failure is read from
            // the job's own flags in OnJobFinished.
            OnJobFinished(context);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        private void OnJobStarting(IJobExecutionContext context)
        {
            var job = context.JobInstance as IRetryableJob;
            // A job that is not an IRetryableJob, or has no JobId, has no stored row, so nothing
            // is touched.
            if (job != null && job.JobId.HasValue)
            {
                // Refreshes ZWT_DataOstatniaAktualizacja, the timestamp that TryLockJob and
                // TryDeleteJob compare against their 180-second timeout.
                repository.TouchJobs(DateTime.Now, new IRetryableJob[] { job });
            }
        }

        private void OnJobFinished(IJobExecutionContext context)
        {
            IRetryableJob job = context.JobInstance as IRetryableJob;
            if (job == null || !job.JobId.HasValue)
                return;

            int jobId = job.JobId.Value;

            // Cancellation is checked first, so a cancelled job that also failed is released
            // rather than retried. The row stays in the table with ZWT_Wykonywanie cleared.
            if (job.Cancelled)
            {
                repository.ReleaseJobs(jobId);
                scheduler.ForgetScheduledJob(jobId);
            }
            else if (job.ExecutionFailed || job.RetryRequested)
            {
                HandleFailure(context, job, jobId);
            }
            else
            {
                // Finished without failure. Let's delete it from the database
                repository.DeleteJob(jobId);
                scheduler.ForgetScheduledJob(jobId);
            }
        }

        private void HandleFailure(IJobExecutionContext context, IRetryableJob job, int jobId)
        {
            // Failures of repeating jobs never reach the retry limit check, and their
            // ZWT_RetryCount is not incremented.
            if (job.IsRepeatingJob)
            {
                // Repeating jobs: release, they'll be scheduled again in the future
                repository.ReleaseJobs(jobId);
                scheduler.ForgetScheduledJob(jobId);
                return;
            }

            BackgroundJobType jobType = registry.GetBackgroundJobType(job.GetType());
            int retryCount = repository.GetRetryCount(jobId);
            // Example: with MaxRetries 3, a row whose ZWT_RetryCount is 3 gives attempt 4, which
            // exceeds the limit. A count of 2 gives attempt 3, which is retried.
            int attempt = retryCount + 1;
            int maxRetries = registry.GetMaxRetries(jobType);

            if (attempt > maxRetries)
            {
                log.Info($"BackgroundJob {jobType} (id={jobId}) wyczerpal liczbe prob ({attempt} > {maxRetries}). Uruchamiam OnRetriesExhausted i usuwam wiersz.");
                // A throwing hook is logged and swallowed, so the row is still deleted and
                // forgotten.
                try
                {
                    job.OnRetriesExhausted();
                }
                catch (Exception ex)
                {
                    log.Warn($"OnRetriesExhausted hook dla {jobType} (id={jobId}) zglosil wyjatek. Wiersz zostanie usuniety mimo to.", ex);
                }
                repository.DeleteJob(jobId);
                scheduler.ForgetScheduledJob(jobId);
                return;
            }

            // The count before the increment is the interval index, so the first retry (count 0)
            // uses the first configured window.
            int retryInterval = registry.GetRetryIntervalInSeconds(jobType, retryCount);
            var parameters = (IBackgroundJobParameters)context.MergedJobDataMap["parameters"];
            // A single update increments the counter, sets the next start from the database clock,
            // clears the executing flag and stores the parameters.
            repository.RescheduleJob(jobId, retryInterval, parameters);
            scheduler.ForgetScheduledJob(jobId);

            try
            {
                // The start is read back from the row because RescheduleJob computed it with the
                // server's GETDATE, so the new trigger matches what is stored.
                DateTime nextStart = repository.GetScheduledStart(jobId);
                var retryJob = new ScheduledBackgroundJob(jobType, parameters, nextStart, jobId, attempt);
                scheduler.TryScheduleStoredJob(retryJob);
            }
            catch (Exception ex)
            {
                // By this point the row is already rescheduled and released. Its new count equals
                // attempt, which is within the limit, so GetDueJobs still returns it.
                log.Warn($"Nie udalo sie zaplanowac retry dla zadania (id={jobId}). Poller obsluzy to przy nastepnym ticku.", ex);
            }
        }
    }
}
