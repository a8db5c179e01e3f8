/*
 * Describes a database backup task to create; RequestFactory serializes the whole object with
 * Newtonsoft.Json as the JSON body of a POST to the database resource, so each property name
 * becomes a field the service reads. Nothing is checked on the client: empty names, a null
 * ScheduleTag or zero for either uint limit are sent as given and left for the service to accept
 * or reject through the exceptions ResponseValidator raises. ScheduleTag takes the same tag values
 * that GetSchedules lists.
 */
using RestApiClient.Communication.Requests;

namespace RestApiClient.Communication.Requests
{
    /// <summary>
    /// Entity that represents the request for creating new database backup task
    /// </summary>
    public class DatabaseBackupTask
    {
        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>
        /// <value>
        /// The name of the database.
        /// </value>
        public string DatabaseName { get; set; }

        /// <summary>
        /// Gets or sets the name of the server.
        /// </summary>
        /// <value>
        /// The name of the server.
        /// </value>
        public string ServerName { get; set; }

        /// <summary>
        /// Gets or sets the login.
        /// </summary>
        /// <value>
        /// The login.
        /// </value>
        public string Login { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the tag of the assigned schedule.
        /// </summary>
        /// <value>
        /// Schedule tag.
        /// </value>
        public string ScheduleTag { get; set; }

        /// <summary>
        /// Gets a value indicating whether [encryption].
        /// </summary>
        /// <value>
        /// Encryption <c>true</c> if [encryption]; otherwise, <c>false</c>.
        /// </value>
        public bool Encryption { get; set; }

        /// <summary>
        /// Serialized as a plain boolean next to Encryption; the client never reads it.
        /// </summary>
        public bool Compression { get; set; }
     
        /// <summary>
        /// Gets or sets the maximum incremental backups.
        /// </summary>
        /// <value>
        /// The maximum incremental backups.
        /// </value>
        public uint MaxIncrementalBackups { get; set; }

        /// <summary>
        /// Gets or sets the maximum backups on server.
        /// </summary>
        /// <value>
        /// The maximum backups on server.
        /// </value>
        public uint MaxBackupsOnServer { get; set; }

        /// <summary>
        /// Gets the authentication mode.
        /// </summary>
        /// <value>
        /// The authorization mode.
        /// </value>
        public AuthenticationType AuthenticationType { get; set; }
    }
}
