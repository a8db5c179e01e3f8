/*
 * JSON body of the PUT that changes a task's schedule; RequestFactory fills BackupId with the task
 * id and ScheduleTag with the caller's tag.
 */
using JetBrains.Annotations;

namespace RestApiClient.Communication.Requests
{
    internal class ChangeBackupTaskScheduleRequest
    {
        /// <summary>
        /// Gets or sets the id corresponding to a backup task I.E. BackupId
        /// </summary>
        public long BackupId { get; set; }

        /// <summary>
        /// Gets or sets the schedule tag string name used to set schedules. Must be a valid schedule tag, otherwise an
        /// error is returned
        /// </summary>
        public string ScheduleTag { get; set; }
    }
}
