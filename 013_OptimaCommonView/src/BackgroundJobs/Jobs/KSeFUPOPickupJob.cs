using log4net;
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.Logic.Services;
using Optima.Common.View.Alerts;

namespace Optima.Common.View.BackgroundJobs.Jobs
{
    /// <summary>Parametry zadania w tle do pobierania pliku UPO z systemu KSeF.</summary>
    public class KSeFUPOPickupJobParameters : IRepeatingBackgroundJobParameters
    {
        public int StartInSeconds => 300; // start 5 minut po zalogowaniu

        public int IntervalInSeconds => 300; // cyklicznie co 5 minut czeka na UPO

        /// <summary>
        /// Value, Wait and WaitTime are only declared here, and this file gives no rule for their
        /// ranges.
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// Wait and WaitTime are carried with the job parameters between runs.
        /// </summary>
        public bool Wait { get; set; }

        public int WaitTime { get; set; }
    }

    /// <summary>Rezultat zadania w tle do pobierania pliku UPO z systemu KSeF.</summary>
    public class KSeFUPOPickupJobResult : BaseAlertableBackgroundJobResult
    {

    }
}
