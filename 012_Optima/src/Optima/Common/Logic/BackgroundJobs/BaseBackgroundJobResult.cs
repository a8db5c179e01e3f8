namespace Optima.Common.Logic.BackgroundJobs
{
    /// <summary>
    /// Base result for job results. Implements retryability.
    /// </summary>
    public abstract class BaseBackgroundJobResult : IBackgroundJobResult
    {
        /// <summary>
        /// When true after a run, BaseBackgroundJob sets RetryRequested on the job.
        /// </summary>
        public bool Retry { get; set; }
    }
}
