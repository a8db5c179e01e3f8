/*
 * Exposes the backup service API as blocking calls that each forward to one RestExecutor, which
 * builds the request, sends it and turns error replies into typed exceptions. Task and schedule
 * calls carry a token in an authorization header, so GenerateToken or SetToken must come first;
 * TestConnection and Login with Credentials need none. The constructor also hooks process-wide TLS
 * certificate validation: the API host is checked against an embedded root certificate while other
 * hosts keep the platform's default result.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Common.Logging;
using RestApiClient.Communication.Requests;
using RestApiClient.Communication.Response;
using DatabaseBackupTask = RestApiClient.Communication.Requests.DatabaseBackupTask;

namespace RestApiClient
{
    /// <summary>
    /// Entry point of REST client aimed for the backup service API
    /// </summary>
    public class ApiClient: IApiClient
    {
        /// <summary>
        /// Reference to RestApi executor for all operations
        /// </summary>
        private readonly RestExecutor _restExecutor;

        /// <summary>
        /// Private static readonly reference to ILog implementation
        /// </summary>
        private static readonly ILog ClientLog = LogManager.GetLogger(typeof(ApiClient));

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiClient"/> class.
        /// </summary>
        /// <param name="apiAddress">The apiAddress used to run the backup service API (f. eg: "http://localhost:12616/api/v1")</param>
        /// <example>
        /// ApiClient client = new ApiClient("http://localhost:12616/api/v1");  
        /// </example>
        public ApiClient(string apiAddress)
        {
            ClientLog.Info("IB and RD REST API Client  " + apiAddress);

            // The executor's RestClient parses the same string with new Uri, which throws for a
            // relative or malformed address.
            _restExecutor = new RestExecutor(apiAddress);

            Uri apiUri;
            // If TryCreate fails, apiUri stays null and the handler below applies only the default
            // policy.
            Uri.TryCreate(apiAddress, UriKind.Absolute, out apiUri);

            // This handler joins the process-wide ServicePointManager callback, so it sees the TLS
            // handshake of every HttpWebRequest in the process, and each new ApiClient adds one
            // more.
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) =>
            {
                var request = sender as HttpWebRequest;
                if (apiUri == null || request == null || Uri.Compare(request.RequestUri, apiUri, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    // Other hosts pass only when the platform reported no policy error.
                    return sslPolicyErrors == SslPolicyErrors.None;
                }

                // On the API host the result comes only from CertificateValidator's check against
                // the embedded root; sslPolicyErrors is not consulted on this path.
                return CertificateValidator.Validate(new X509Certificate2(certificate));
            };
        }

        /// <summary>
        /// Generates a new access token
        /// </summary>
        /// <exception cref="MissingArsRegulationsException">Thrown in case ARS regulations are missing</exception>
        /// <exception cref="SelectedAccountBlockedException">The account is blocked</exception>
        /// <exception cref="ServiceFoundException">No backup services were detected on current machine</exception>
        /// <exception cref="SsoAccountLockedException">Sso account was locked</exception>
        /// <param name="tokenRequest">The token request.</param>
        /// <returns>Response with an auth token used for all operations</returns>
        public Token GenerateToken(TokenRequest tokenRequest)
        {
            // Posts to the device login resource without network credentials; the executor stores
            // the returned token for later calls.
            return _restExecutor.Login(tokenRequest);
        }

        /// <summary>
        /// Generates a new access token
        /// </summary>
        /// <exception cref="MissingArsRegulationsException">Thrown in case ARS regulations are missing</exception>
        /// <exception cref="SelectedAccountBlockedException">The account is blocked</exception>
        /// <exception cref="ServiceFoundException">No backup services were detected on current machine</exception>
        /// <exception cref="SsoAccountLockedException">Sso account was locked</exception>
        /// <param name="tokenRequest">The token request.</param>
        /// <param name="networkCredential">The network credential.</param>
        /// <returns>Response with an auth token used for all operations</returns>
        public Token GenerateToken(TokenRequest tokenRequest, NetworkCredential networkCredential)
        {
           // Posts to the access token resource with the NetworkCredential attached; a 401 with an
           // empty body raises UnauthorizedException, and the token is stored on success.
           return _restExecutor.Login(tokenRequest, networkCredential);
        }

        /// <summary>
        /// Posts Credentials to the plain login resource and only checks for success; no token is
        /// stored, so authorized calls still need GenerateToken or SetToken.
        /// </summary>
        public void Login(Credentials credentials, NetworkCredential networkCredential)
        {
            _restExecutor.Login(credentials, networkCredential);
        }

        /// <summary>
        /// Gets the scheduled tasks.
        /// </summary>
        /// <param name="onlyPreDefinedSchedules">If True then only predefined schedules are returned. If False all configured backup schedules are returned.</param>
        /// <returns>List of schedules</returns>
        public IList<Schedule> GetSchedules(bool onlyPreDefinedSchedules)
        {
            // Needs a stored token; the flag is sent as the query value True or False.
            return _restExecutor.GetSchedules(onlyPreDefinedSchedules);
        }

        /// <summary>
        /// Gets the database backup tasks.
        /// </summary>
        /// <returns>List of <see cref="DatabaseTask"/></returns>
        public IList<DatabaseTask> GetDatabaseBackupTasks()
        {
            // Needs a stored token; the body is parsed as a JSON array of DatabaseTask.
            return _restExecutor.GetDatabaseBackupTasks();
        }

        /// <summary>
        /// Adds the database task.
        /// </summary>
        /// <exception cref="InvalidCredentialsException">Thrown in case of invalid SQL credentials</exception>
        /// <exception cref="SqlInsufficientPermissionsException">Thrown in case of not enough permissions on sql server</exception>
        /// <exception cref="DatabaseBackupsNumberExceededException">Thrown in case if database backups number exceeded</exception>
        /// <exception cref="SessionLimitExceededException">Thrown in case if number of licences is exceeded </exception>
        /// <exception cref="ServerConnectionFailedException">Thrown in case if database server connection failed </exception>
        /// <exception cref="SQLServerBackupDisabledException">Thrown in case SQL Server backup is disabled</exception>
        /// <param name="task">Task configuration.</param>
        /// <returns>Added databaseTask Id</returns>
        public long AddDatabaseBackupTask(DatabaseBackupTask task)
        {
            // The returned value is the BackupId field of the service's reply.
            return _restExecutor.AddDatabaseBackupTask(task);
        }

        /// <summary>
        /// Removes the database task.
        /// </summary>
        /// <param name="taskId">The task identifier.</param>
        public void RemoveDatabaseBackupTask(long taskId)
        {
            _restExecutor.RemoveDatabaseBackupTask(taskId);
        }

        /// <summary>
        /// Gets the database backup status.
        /// </summary>
        /// <param name="taskId">The task identifier.</param>
        /// <returns>Current backup status</returns>
        public BackupStatus GetDatabaseBackupStatus(long taskId)
        {
           // The id goes into the URL path; the overload below finds the task by names in the
           // query string.
           return _restExecutor.GetDatabaseBackupStatus(taskId);
        }

        /// <summary>
        /// Gets the database backup status.
        /// </summary>
        /// <param name="serverName">The server name.</param>
        /// <param name="databaseName">The database name.</param>
        /// <exception cref="DatabaseBackupNotFoundException">Thrown in case task was not found</exception>
        /// <exception cref="ServerConnectionFailedException">Thrown in case if database server connection failed</exception>
        /// <returns>Current backup status</returns>
        public BackupStatus GetDatabaseBackupStatus(string serverName, string databaseName)
        {
            // Both names are sent as query parameters of the /status request.
            return _restExecutor.GetDatabaseBackupStatus(serverName, databaseName);
        }

        /// <summary>
        /// Changes the database backup task schedule.
        /// </summary>
        /// <param name="taskId">The task identifier.</param>
        /// <param name="scheduleTag">The schedule tag obtained from the backup application GUI.</param>
        public void ChangeDatabaseBackupTaskSchedule(long taskId, string scheduleTag)
        {
            // The id and tag travel in a JSON PUT body, not in the URL.
            _restExecutor.ChangeDatabaseBackupTaskSchedule(taskId, scheduleTag);
        }

        /// <summary>
        /// Sets the token. 
        /// </summary>
        /// <param name="token">The token.</param>
        public void SetToken(Token token)
        {
            // Every later authorized request reads this token; with null, building such a request
            // throws NullReferenceException.
            _restExecutor.SetToken(token);
        }

        /// <summary>
        /// Tests the connection.
        /// </summary>
        /// <returns>If the backup service is alive</returns> 
        public bool TestConnection()
        {
            // Sends no authorization header, so it works before any token exists.
            return _restExecutor.TestConnection();
        }
    }
}
