/*
 * Before each firing, Quartz calls TriggerFired, which copies the integer "job-id" from the merged
 * job data map onto the job instance, and then VetoJobExecution, which reads that ID. Jobs whose
 * registered kind is not stored run freely. Stored jobs are vetoed when they have no ID or are no
 * longer in the repository. If the repository lock cannot be taken, the current trigger is removed
 * and the job is scheduled again 180 seconds later.
 */
using Optima.Common.Logic.BackgroundJobs;
using log4net;
using Quartz;
using JobStateWriters;
using System;
using System.Threading;
using System.Threading.Tasks;
using JobStorage;
using JobControl;

namespace BackgroundJobListeners
{
    /// <summary>
    /// Listener called when:
    /// * Job is going to be executed.
    /// * Job is not scheduled to run anymore.
    /// * Job is complete.
    /// Used for limiting execution of persistent jobs to a single process.
    /// </summary>
    internal class DefaultBackgroundJobTriggerListener : ITriggerListener
    {
        /// <summary>
        /// Answers whether a stored job still exists and takes its lock; a refused lock postpones
        /// the firing.
        /// </summary>
        private readonly JobRepository jobRepository;
        private readonly BackgroundJobRegistry backgroundJobRegistry;
        
        private static readonly ILog Log = LogManager.GetLogger(typeof(DefaultBackgroundJobTriggerListener));

        public DefaultBackgroundJobTriggerListener(JobRepository storedBackgroundJobsManager)
        {
            backgroundJobRegistry = BackgroundJobRegistry.Instance;
            jobRepository = storedBackgroundJobsManager;
        }

        public string Name { get { return "default-background-job-trigger-listener"; } }

        /// <summary>
        /// If a persistent job cannot be locked for this process, cancel this execution and schedule it again later.
        /// </summary>
        public async Task<bool> VetoJobExecution(ITrigger trigger, IJobExecutionContext context, CancellationToken cancellationToken = default)
        {
            // The cast throws InvalidCastException for any job that does not implement
            // IRetryableJob.
            var job = (IRetryableJob)context.JobInstance;
            var type = backgroundJobRegistry.GetBackgroundJobType(job.GetType());
            if (!backgroundJobRegistry.GetKind(type).IsStored())
                return false;

            if (job.JobId == null)
            {
                Log.Warn(
                    $"BackgroundJob {job.GetType().Name} is Kind.IsStored() but doesn't have an ID. Cancelling execution.");
                return true;
            }
            // A job removed from storage is vetoed without being rescheduled, so it stops running.
            if (!jobRepository.JobExists(job.JobId.Value))
                return true;
            if (jobRepository.TryLockJob(job.JobId.Value))
                return false;

            // When the lock is refused, this firing is cancelled and retried later instead of
            // being dropped.
            await RescheduleJob(context, cancellationToken);
            return true;
        }

        private void UpdateJobId(IJobExecutionContext context)
        {
            var job = (IJobStateWriter)context.JobInstance;
            // A missing or non-integer entry clears the ID, so the instance never keeps an ID from
            // an earlier firing.
            if (context.MergedJobDataMap.TryGetIntValue("job-id", out var id))
                job.JobId = id;
            else
                job.JobId = null;
        }

        private async Task RescheduleJob(IJobExecutionContext context, CancellationToken cancellationToken = default)
        {
            await context.Scheduler.UnscheduleJob(context.Trigger.Key, cancellationToken);
            // No schedule is set, so the replacement trigger fires once, 180 seconds from now.
            var newTrigger = TriggerBuilder.Create().StartAt(DateTime.Now.AddSeconds(180)).Build();
            await context.Scheduler.ScheduleJob(context.JobDetail, newTrigger, cancellationToken);
        }

        public Task TriggerFired(ITrigger trigger, IJobExecutionContext context, CancellationToken cancellationToken = default)
        {
            // Runs before VetoJobExecution, which relies on the ID set here.
            UpdateJobId(context);
            return Task.CompletedTask;
        }

        public Task TriggerMisfired(ITrigger trigger, CancellationToken cancellationToken = default)
        {
            return Task.CompletedTask;
        }

        public Task TriggerComplete(ITrigger trigger, IJobExecutionContext context, SchedulerInstruction triggerInstructionCode,
            CancellationToken cancellationToken = default)
        {
            return Task.CompletedTask;
        }
    }
}
