using System;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Optima.Common.Licensing;
using Quartz;
using JobControl;
using JobStateWriters;

namespace Optima.Common.Logic.BackgroundJobs
{
    /// <summary>
    /// A base class for implementing background jobs.
    /// </summary>
    /// <typeparam name="T"><see cref="IBackgroundJobParameters"/> determining the argument of the job.</typeparam>
    /// <typeparam name="U"><see cref="IBackgroundJobResult"/> determining the result argument of the job.</typeparam>
    /// <typeparam name="W"><see cref="IBackgroundJobContext"/> determining a custom additional argument of the job.</typeparam>
    public abstract class BaseBackgroundJob<T, U, W> : IJob, IRetryableJob, IJobStateWriter
        where T : IBackgroundJobParameters
        where U : IBackgroundJobResult
        where W : IBackgroundJobContext
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(BaseBackgroundJob<T, U, W>));

        /// <summary>
        /// Inputs of the latest execution, kept so OnRetriesExhausted can pass them back after the
        /// run has finished.
        /// </summary>
        private T lastParameters;
        private W lastContext;
        /// <summary>
        /// Stays false until Execute runs, so OnRetriesExhausted does nothing for an instance that
        /// never ran.
        /// </summary>
        private bool hasExecuted = false;

        /// <summary>
        /// Execution body.
        /// </summary>
        /// <param name="parameters">Execution parameters.</param>
        /// <param name="context">Execution context.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        protected abstract Task<U> ExecuteCore(T parameters, W context, CancellationToken cancellationToken);

        /// <summary>
        /// The ID of the corresponding EnvironmentJob.
        /// </summary>
        public int? JobId { get; private set; }

        /// <summary>
        /// Explicit interface setters let the listener write state while public setters stay
        /// private.
        /// </summary>
        int? IJobStateWriter.JobId
        {
            set => JobId = value;
        }

        /// <summary>
        /// Flag denoting that the job has failed.
        /// </summary>
        public bool ExecutionFailed { get; private set; }

        bool IJobStateWriter.ExecutionFailed
        {
            set => ExecutionFailed = value;
        }

        /// <summary>
        /// Flag denoting that the job has been cancelled.
        /// </summary>
        public bool Cancelled { get; private set; }

        bool IJobStateWriter.Cancelled
        {
            set => Cancelled = value;
        }

        /// <summary>
        /// Flag denoting that the job is to be retried.
        /// </summary>
        public bool RetryRequested { get; private set; }

        bool IJobStateWriter.RetryRequested
        {
            set => RetryRequested = value;
        }

        /// <summary>
        /// A job repeats when its parameters type implements IRepeatingBackgroundJobParameters.
        /// </summary>
        public bool IsRepeatingJob => typeof(IRepeatingBackgroundJobParameters).IsAssignableFrom(typeof(T));

        /// <summary>
        /// Flag denoting that execution messages should be collected into the job log.
        /// </summary>
        protected virtual bool ShowMessages => true;

        /// <summary>
        /// Main job execution wrapper logic. Calls back into the ExecuteCore<T, U>
        /// and handles various lifecycle events, logging and setting flags inside the job metadata.
        /// </summary>
        /// <param name="context">Job execution context.</param>
        public async Task Execute(IJobExecutionContext context)
        {
            // The casts throw if "parameters" or "background-job-context" are missing or of a
            // different type; that happens before the try block, so such a failure is not recorded
            // in ExecutionFailed.
            var parameters = (T)context.MergedJobDataMap["parameters"];
            var executionContext = (W)context.MergedJobDataMap["background-job-context"];
            // Stored before the licence check, so even a run cancelled for licences counts as
            // executed for OnRetriesExhausted.
            lastParameters = parameters;
            lastContext = executionContext;
            hasExecuted = true;
            var backgroundJobRegistry = BackgroundJobRegistry.Instance;
            var backgroundJobType = backgroundJobRegistry.GetBackgroundJobType(GetType());
            var jobName = backgroundJobType.ToString();
            using (BackgroundJobExecutionContext.EnterBackgroundJob(jobName, ShowMessages))
            {
                if (!HasRequiredLicenses(backgroundJobType, executionContext))
                {
                    Log.Warn($"BackgroundJob {jobName} cannot run: executing operator lacks required licenses.");
                    // A missing licence is reported as a cancellation, not a failure, and
                    // OnAfterExecute is skipped.
                    Cancelled = true;
                    return;
                }

                U result = default;
                try
                {
                    result = await ExecuteCore(parameters, executionContext, context.CancellationToken);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation returns before OnAfterExecute, so no retry is requested for a
                    // cancelled run.
                    Cancelled = true;
                    return;
                }
                catch (Exception e)
                {
                    Log.Error(e);
                    // A failed run continues with a default result, so OnAfterExecute may receive
                    // null and no retry is requested from a result.
                    ExecutionFailed = true;
                }

                if (Cancelled)// In case cancelled by someone externally
                    return;

                try
                {
                    // Exceptions from the callback are only logged; they do not mark the execution
                    // as failed.
                    OnAfterExecute(parameters, result, executionContext);
                }
                catch (Exception e)
                {
                    Log.Error(e);
                }

                // We don't know whether the job will be retried later, so we leave hasExecuted == true.
                if (result?.Retry == true)
                    RetryRequested = true;
            }
        }

        void IRetryableJob.OnRetriesExhausted()
        {
            if (!hasExecuted)
                return;

            OnRetriesExhausted(lastParameters, lastContext);
        }

        private static bool HasRequiredLicenses(BackgroundJobType backgroundJobType, W context)
        {
            var neededLicenses = BackgroundJobRegistry.Instance.GetLicensesNeeded(backgroundJobType);
            // An empty licence list skips the check, so OptimaContext is not read.
            if (neededLicenses.Length == 0)
                return true;

            return context.OptimaContext.LicenseManager.HasLicenses(neededLicenses);
        }

        /// <summary>
        /// Callback invoked after the job execution is finished, but prior to attempting to retry the job.
        /// </summary>
        /// <param name="parameters">Execution parameters.</param>
        /// <param name="result">Execution result.</param>
        /// <param name="context">Execution context.</param>
        protected virtual void OnAfterExecute(T parameters, U result, W context) {}

        /// <summary>
        /// Callback invoked after the maximum number of retries are exhausted on a failing execution.
        /// </summary>
        /// <param name="parameters">Execution parameters.</param>
        /// <param name="context">Execution context.</param>
        protected virtual void OnRetriesExhausted(T parameters, W context) {}
    }
}
