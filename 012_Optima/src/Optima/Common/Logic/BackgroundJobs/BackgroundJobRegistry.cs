/*
 * Holds, in one process-wide instance, the mapping between BackgroundJobType values and the
 * classes that implement them. Alongside it, each type keeps its class's
 * BackgroundJobTypeAttribute and its required licenses. Register must run for a type before any
 * lookup: the getters keyed by job type index dictionaries and throw KeyNotFoundException for an
 * unregistered type. The lookups supply the job kind, the retry limit and the per-attempt retry
 * interval used by the storage and listener code.
 */
using Optima.Common.Helpers;
using Optima.Common.Licensing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Optima.Common.Logic.BackgroundJobs
{
    public class BackgroundJobRegistry
    {
        private readonly IDictionary<BackgroundJobType, Type> jobClassTypes;
        private readonly IDictionary<BackgroundJobType, BackgroundJobTypeAttribute> jobTypeAttributes;

        private readonly IDictionary<BackgroundJobType, License[]> licensesNeeded;

        /// <summary>
        /// Created eagerly by the static initializer. The constructor is private, so Instance is
        /// the only way to reach the registry.
        /// </summary>
        private static readonly BackgroundJobRegistry instance = new BackgroundJobRegistry();

        private BackgroundJobRegistry()
        {
            jobClassTypes = new Dictionary<BackgroundJobType, Type>();
            jobTypeAttributes = new Dictionary<BackgroundJobType, BackgroundJobTypeAttribute>();
            licensesNeeded = new Dictionary<BackgroundJobType, License[]>();
        }

        public static BackgroundJobRegistry Instance => instance;

        public void Register(BackgroundJobType jobType,Type jobClassType)
        {
            // A duplicate jobType makes Dictionary.Add throw ArgumentException before the
            // attribute is examined.
            jobClassTypes.Add(jobType, jobClassType);

            // The attribute must be declared on the class itself: inherit is false, so one on a
            // base class does not count.
            var backgroundJobTypeAttribute = (BackgroundJobTypeAttribute)jobClassType.GetCustomAttribute(typeof(BackgroundJobTypeAttribute), false);

            if (backgroundJobTypeAttribute == null)
            {
                throw new ArgumentException($"Type {jobClassType.Name} doesn't have a {nameof(BackgroundJobTypeAttribute)}");
            }

            // The attribute's own job type must equal the key, so a class cannot be registered
            // under a type other than the one it declares.
            if (backgroundJobTypeAttribute.BackgroundJobType != jobType)
            {
                throw new ArgumentException($"Type {jobClassType.Name} has {nameof(BackgroundJobTypeAttribute)} for {backgroundJobTypeAttribute.BackgroundJobType}, but is registered as {jobType}");
            }

            jobTypeAttributes.Add(jobType, backgroundJobTypeAttribute);

            licensesNeeded.Add(jobType, LicenseExtensions.GetLicensesFromLicensesNeededAttribute(jobClassType));
        }

        public Type GetBackgroundJobClassType(BackgroundJobType backgroundJobType) => jobClassTypes[backgroundJobType];

        /// <summary>
        /// Reverse lookup by exact class. Single throws if the class was never registered or is
        /// registered under more than one type.
        /// </summary>
        public BackgroundJobType GetBackgroundJobType(Type jobClassType) => jobClassTypes.Single(pair => pair.Value == jobClassType).Key;

        public BackgroundJobKind GetKind(BackgroundJobType backgroundJobType) => jobTypeAttributes[backgroundJobType].Kind;

        public int GetMaxRetries(BackgroundJobType backgroundJobType) => jobTypeAttributes[backgroundJobType].MaxRetries;

        /// <summary>
        /// Zwraca interwal w sekundach dla danej proby, wg konfiguracji typu zadania.
        /// Jesli <see cref="BackgroundJobTypeAttribute.RetryIntervalsInSeconds"/> jest ustawione,
        /// pobierane z niego okna cyklicznie (po wyczerpaniu listy - ostatnie okno). Inaczej -
        /// sztywne <see cref="BackgroundJobTypeAttribute.RetryIntervalInSeconds"/> dla kazdej proby.
        /// </summary>
        /// <param name="backgroundJobType">Typ zadania</param>
        /// <param name="attemptIndex">Indeks proby (0 = pierwsza</param>
        /// <returns>Liczba sekund do nastepnej proby</returns>
        public int GetRetryIntervalInSeconds(BackgroundJobType backgroundJobType,int attemptIndex)
        {
            var attribute = jobTypeAttributes[backgroundJobType];

            var intervals = attribute.RetryIntervalsInSeconds;

            if (intervals != null && intervals.Length > 0)
            {
                // Example: intervals {10, 60, 300} give 10 for index 0, 60 for index 1, and 300
                // for index 2 and every index after it. A null or empty list falls through to the
                // single RetryIntervalInSeconds.
                var i = Math.Min(attemptIndex,intervals.Length - 1); // przy wyczerpaniu listy -> ostatnie okno
                return intervals[i];
            }

            return attribute.RetryIntervalInSeconds;
        }

        public License[] GetLicensesNeeded(BackgroundJobType backgroundJobType) => licensesNeeded[backgroundJobType];
    }
}
