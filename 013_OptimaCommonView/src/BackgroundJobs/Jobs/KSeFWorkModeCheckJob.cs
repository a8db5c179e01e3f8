/*
 * Supplies scheduling for a repeating background job: it first runs 15 seconds after start, then
 * at an interval taken from an override, or 300 seconds without one; the result type adds nothing
 * to its alertable base.
 */
namespace Optima.Common.View.BackgroundJobs.Jobs
{
    using System;
    using Optima.Common.Logic;
    using Optima.Common.Logic.BackgroundJobs;

    public class KSeFWorkModeCheckJobParameters : IRepeatingBackgroundJobParameters
    {
        public int StartInSeconds => 15;

        public int IntervalInSeconds
        {
            get
            {
                TimeSpan interval = default(TimeSpan);
                // The int cast truncates fractional seconds of an override interval, so 90.7
                // seconds gives 90.
                return Optima.Common.Logic.KSeF.KSeFAvailabilityTestOverride.TryGetCheckInterval(out interval)
                    ? (int)interval.TotalSeconds
                    : 300;
            }
        }
        
        public int Value { get => _value; set => _value = value; }
        private int _value;
    }

    public class KSeFWorkModeCheckJobResult : BaseAlertableBackgroundJobResult
    {
    }
}
