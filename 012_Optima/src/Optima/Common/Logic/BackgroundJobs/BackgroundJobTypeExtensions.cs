using System;

namespace Optima.Common.Logic.BackgroundJobs
{
    /// <summary>
    /// Extensions that map a BackgroundJobType to its CLR types through
    /// BackgroundJobRegistry.Instance.
    /// </summary>
    public static class BackgroundJobTypeExtensions
    {
        /// <summary>
        /// Get the type of the IJob implementation for the background job type.
        /// </summary>
        public static Type GetBackgroundJobClassType(this BackgroundJobType backgroundJobType)
        {
            return BackgroundJobRegistry.Instance.GetBackgroundJobClassType(backgroundJobType);
        }

        /// <summary>
        /// Get the type of the parameters class for the background job type.
        /// This is used for the deserialization step.
        /// It assumes that the background job class being executed is derived from <see cref="BaseBackgroundJob{T, U, W}"/>,
        /// and T is the job parameters argument.
        /// </summary>
        public static Type GetJobParametersClassType(this BackgroundJobType backgroundJobType)
        {
            var jobClassType = backgroundJobType.GetBackgroundJobClassType();
            var parent = jobClassType.BaseType;
            // Walks up the base types, so the job class may derive from BaseBackgroundJob through
            // intermediate classes; reaching object without a match throws.
            while (true)
            {
                if (parent == null)
                    throw new ArgumentException($"Type {jobClassType} does not inherit from {typeof(BaseBackgroundJob<,,>).Name}");

                if (parent.IsGenericType && parent.GetGenericTypeDefinition() == typeof(BaseBackgroundJob<,,>))
                    break;
                parent = parent.BaseType;
            }

            // Index 0 is T, the parameters type; a type closed as BaseBackgroundJob<P, R, C>
            // yields P.
            return parent.GetGenericArguments()[0];
        }
    }
}
