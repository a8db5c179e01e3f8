/*
 * Records the run state of Quartz jobs through JobStatusService. Before a job runs, a ScheduledJob
 * is marked as executing with the current local time. After it runs, the job is marked as not
 * running by its Id, whatever the outcome. Jobs of other types, ScheduledJob instances with a null
 * Id, and vetoed runs are ignored.
 */
using Quartz;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BackgroundJobs
{
    internal class JobExecutionListener : IJobListener 
    {
        private readonly JobStatusService m_BackgroundJobService;

        public JobExecutionListener(JobStatusService backgroundJobService)
        {
            m_BackgroundJobService = backgroundJobService;
        }

        public string Name => "default-background-job-listener";

        public Task JobToBeExecuted(IJobExecutionContext context, CancellationToken cancellationToken = default)
        {
            var backgroundJob = (context.JobInstance as ScheduledJob);

            if (backgroundJob == null)
                return Task.CompletedTask;

            // Jobs without an Id are still run by Quartz, but no status row is touched before or
            // after them.
            if (backgroundJob.Id != null) 
                m_BackgroundJobService.MarkJobAsExecuting(DateTime.Now, new[] { backgroundJob });

            return Task.CompletedTask;
        }

        public Task JobExecutionVetoed(IJobExecutionContext context, CancellationToken cancellationToken = default)
        {
            return Task.CompletedTask;
        }

        public Task JobWasExecuted(IJobExecutionContext context, JobExecutionException jobException, CancellationToken cancellationToken = default)
        {
            var backgroundJob = (context.JobInstance as ScheduledJob);
            if (backgroundJob == null)
                return Task.CompletedTask;
            
            if (backgroundJob.Id != null) 
                m_BackgroundJobService.MarkJobAsNotRunning((long)backgroundJob.Id);

            return Task.CompletedTask;
        }
    }
}
