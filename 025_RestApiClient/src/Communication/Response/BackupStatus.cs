using System;

namespace RestApiClient.Communication.Response
{
    /// <summary>
    /// This class contains backup status information
    /// </summary>
    public class BackupStatus
    {
        /// <summary>
        /// Gets the task unique BackupId
        /// </summary>
        /// <value>
        /// Id of the task
        /// </value>
        public long BackupId { get; set; }

        /// <summary>
        /// Gets the status of last backup run.
        /// </summary>
        public Status Status { get; set; }

        /// <summary>
        /// Gets the outcome status of last backup run
        /// </summary>
        public Outcome Outcome { get; set; }

        /// <summary>
        /// If applicable, gets the error responsible for the failed outcome of the last backup run
        /// </summary>
        public string OutcomeErrorDescription { get; set; }

        /// <summary>
        /// Gets the detailed status of last backup run.
        /// </summary>
        public DetailedStatus DetailedStatus { get; set; }

        /// <summary>
        /// Gets the start time of the last backup run or null if backup has never run before
        /// </summary>
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// Gets the end time of the last backup run or null if backup ended or has never run before
        /// </summary>
        public DateTime? EndTime { get; set; }

        /// <summary>
        /// Gets the start time of next backup according to schedule.<p>
        /// Gets DateTime.MaxValue if no start time is avaliable in scheduler.
        /// </summary>
        public DateTime? NextRunTime { get; set; }
        
        /// <summary>
        /// Gets the tag of the assigned schedule.
        /// </summary>
        public string ScheduleTag { get; set; }        
    }
}
