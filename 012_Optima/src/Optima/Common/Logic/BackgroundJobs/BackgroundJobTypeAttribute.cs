using System;

namespace Optima.Common.Logic.BackgroundJobs
{
    /// <summary>
    /// Attribute denoting a possibility to execute a background job with a given background job type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class BackgroundJobTypeAttribute : Attribute
    {
        /// <summary>
        /// Create a BackgroundJobTypeAttribute instance.
        /// </summary>
        /// <param name="backgroundJobType">The background job type.</param>
        /// <param name="kind">Persistence kind.</param>
        public BackgroundJobTypeAttribute(BackgroundJobType backgroundJobType, BackgroundJobKind kind)
        {
            // Inherited = false, so a derived job class needs its own attribute to get a type and
            // kind.
            BackgroundJobType = backgroundJobType;
            Kind = kind;
        }

        /// <summary>
        /// The BackgroundJobType.
        /// </summary>
        public BackgroundJobType BackgroundJobType { get; }

        /// <summary>
        /// Persistence kind.
        /// </summary>
        public BackgroundJobKind Kind { get; }

        /// <summary>
        /// The max number of retries.
        /// </summary>
        public int MaxRetries { get; set; }

        /// <summary>
        /// Time interval between retries.
        /// </summary>
        public int RetryIntervalInSeconds { get; set; }

        /// <summary>
        /// Exponential backoff: Time interval between retries.
        /// </summary>
        public int[] RetryIntervalsInSeconds { get; set; }
    }
}
