namespace RestApiClient.Communication.Response
{
    /// <summary>
    /// This class contains information about database backup task
    /// </summary>
    public class DatabaseTask
    {
        /// <summary>
        /// Gets the Database Id
        /// </summary>
        /// <value>
        /// Id of database
        /// </value>
        public long DatabaseId { get; set; }

        /// <summary>
        /// Gets the name associated with the database backup task
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the name of the server of the database in concern
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Gets the tag of the assigned schedule.
        /// </summary>
        /// <value>
        /// Shedule tag.
        /// </value>
        public string ScheduleTag { get; set; }
    }
}
