using RestApiClient.Constants;

namespace RestApiClient.Communication
{
    /// <summary>
    /// Names and routes of the backup agent's REST API. Stands in for the generated resource class,
    /// which is not in the repo; the routes are the ones <see cref="Paths"/> lists.
    /// </summary>
    internal static class Resources
    {
        public const string AuthorizationHeaderName = "Authorization";

        public const string TokenType = "bearer";

        /// <summary>
        /// RestSharp takes the name of a request-body parameter as its content type.
        /// </summary>
        public const string JsonBodyText = "application/json";

        public const string LoginDeviceResource = Paths.Token;

        public const string ApiAccessTokenResource = Paths.WindowsToken;

        public const string LoginResource = Paths.Login;

        public const string ScheduleResource = Paths.GetSchedules;

        public const string OnlyPredefineSchedulesQueryParam = "onlyPredefined";

        public const string DatabaseResource = Paths.DatabaseBackupTasks;

        public const string Id = "id";

        public const string StatusText = "/status";

        public const string ServerQueryParam = "server";

        public const string DatabaseQueryParam = "database";

        public const string HeartbeatResource = Paths.TestConnection;

        public const string UnauthorizedErrorMessage = "The backup service refused the credentials.";
    }
}
