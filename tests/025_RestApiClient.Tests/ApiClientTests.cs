/*
 * Exercises ApiClient against an HttpStandIn server on loopback whose answer function plays the
 * agent's REST API. Each test sets up answers, calls the client, then checks both the parsed
 * result and the calls the server recorded (method, path, query, headers, body). Apart from the
 * login test, the client is given a token with SetToken before use. Error tests check how a status
 * with an error body maps to a typed exception. The installer tests run a tiny program through
 * Installer.InstallCYMEVELLocally, and the last test writes one entry through
 * SimpleFileLogAdapter.
 */
using System;
using System.IO;
using Common.Logging;
using RestApiClient;
using RestApiClient.Communication.Requests;
using RestApiClient.Communication.Response;
using RestApiClient.Diagnostics;
using RestApiClient.Exceptions;
using RestApiClient.Exceptions.Installer;
using StandIns;
using Xunit;

namespace RestApiClient.Tests
{
    /// <summary>
    /// ApiClient against a stand-in of the backup agent's REST API on 127.0.0.1.
    /// </summary>
    public class ApiClientTests
    {
        /// <summary>
        /// No trailing slash, and the recorded paths come out as "/api/v1/...", so the client adds
        /// the slash before each resource.
        /// </summary>
        private static string ApiAddress(HttpStandIn agent) => agent.Url + "api/v1";

        [Fact]
        public void Token_from_login_is_sent_with_the_backup_status_request()
        {
            // The token path always succeeds. Any other call whose Authorization header is not
            // exactly "T-1" gets 401 with code 107, so the status call only succeeds if the client
            // sends the bare token with no scheme prefix.
            using (var agent = new HttpStandIn(call =>
            {
                if (call.Path == "/api/v1/token")
                    return new HttpStandIn.Answer("{\"access_token\":\"T-1\",\"token_type\":\"bearer\"}");
                if (call.Headers["Authorization"] != "T-1")
                    return new HttpStandIn.Answer("{\"Code\":107,\"Message\":\"no token\"}", 401);
                return new HttpStandIn.Answer("{\"BackupId\":7,\"Status\":\"Active\",\"Outcome\":\"Success\",\"DetailedStatus\":\"Transfering\",\"ScheduleTag\":\"daily\"}");
            }))
            {
                var client = new ApiClient(ApiAddress(agent));

                Token token = client.GenerateToken(new TokenRequest { Username = "admin", Password = "secret", Device = "optima" });
                // No SetToken is called, so the client must keep the token from GenerateToken by
                // itself.
                BackupStatus status = client.GetDatabaseBackupStatus(7);

                Assert.Equal("T-1", token.AccessToken);
                // Calls[0] is the login and Calls[1] the status request, in the order the server
                // received them.
                Assert.Equal("POST", agent.Calls[0].Method);
                Assert.Contains("\"Username\":\"admin\"", agent.Calls[0].Body);
                Assert.Equal("/api/v1/backups/database-tasks/7/status", agent.Calls[1].Path);
                Assert.Equal(7, status.BackupId);
                // The string values in the JSON come back as the matching enum members.
                Assert.Equal(Status.Active, status.Status);
                Assert.Equal(Outcome.Success, status.Outcome);
                Assert.Equal(DetailedStatus.Transfering, status.DetailedStatus);
            }
        }

        [Fact]
        public void Connection_test_reads_the_agents_answer()
        {
            // Every path gets the same answer, so the path is checked separately below.
            using (var agent = new HttpStandIn(call => new HttpStandIn.Answer("{\"IsAlive\":true}")))
            {
                Assert.True(new ApiClient(ApiAddress(agent)).TestConnection());
                Assert.Equal("/api/v1/connection-test", agent.Calls[0].Path);
            }
        }

        [Fact]
        public void Schedules_are_listed_with_the_predefined_filter()
        {
            using (var agent = new HttpStandIn(call => new HttpStandIn.Answer(
                "[{\"Name\":\"Daily\",\"ScheduleTag\":\"daily\",\"Description\":[\"every day\"]}]")))
            {
                var client = new ApiClient(ApiAddress(agent));
                // The token is set directly with no login call, so Calls[0] is the schedules
                // request itself.
                client.SetToken(new Token { AccessToken = "T-2" });

                var schedules = client.GetSchedules(true);

                Assert.Equal("daily", Assert.Single(schedules).ScheduleTag);
                Assert.Equal("/api/v1/backups/schedules", agent.Calls[0].Path);
                // The boolean argument reaches the query string as "True", the text of
                // bool.ToString.
                Assert.Equal("True", agent.Calls[0].Query["onlyPredefined"]);
            }
        }

        [Fact]
        public void Backup_task_is_added_and_its_id_returned()
        {
            using (var agent = new HttpStandIn(call => new HttpStandIn.Answer("{\"BackupId\":42}")))
            {
                var client = new ApiClient(ApiAddress(agent));
                client.SetToken(new Token { AccessToken = "T-3" });

                long id = client.AddDatabaseBackupTask(new DatabaseBackupTask
                {
                    ServerName = "SRV\\SQL", DatabaseName = "CDN_Firma", ScheduleTag = "daily",
                    AuthenticationType = AuthenticationType.WindowsNT, MaxBackupsOnServer = 5
                });

                // The BackupId from the answer body is returned as the task id.
                Assert.Equal(42, id);
                var call = agent.Calls[0];
                Assert.Equal("POST", call.Method);
                Assert.Equal("/api/v1/backups/database-tasks", call.Path);
                Assert.Equal("T-3", call.Headers["Authorization"]);
                Assert.Contains("\"DatabaseName\":\"CDN_Firma\"", call.Body);
            }
        }

        [Fact]
        public void Error_answer_becomes_the_exception_of_its_code()
        {
            // A 404 carrying code 110 is expected to become DatabaseBackupNotFoundException with
            // the body's Message as its message.
            using (var agent = new HttpStandIn(call => new HttpStandIn.Answer("{\"Code\":110,\"Message\":\"no such task\"}", 404)))
            {
                var client = new ApiClient(ApiAddress(agent));
                client.SetToken(new Token { AccessToken = "T-4" });

                // The overload taking server and database names uses a different path and passes
                // the names as query parameters.
                var ex = Assert.Throws<DatabaseBackupNotFoundException>(() => client.GetDatabaseBackupStatus("SRV", "CDN_Firma"));

                Assert.Equal("no such task", ex.Message);
                Assert.Equal("/api/v1/backups/database-tasks/status", agent.Calls[0].Path);
                Assert.Equal("CDN_Firma", agent.Calls[0].Query["database"]);
            }
        }

        [Fact]
        public void Error_answer_that_is_not_an_error_body_is_unexpected()
        {
            // A 500 with an empty body has no error code to map, so the client raises
            // UnexpectedErrorException.
            using (var agent = new HttpStandIn(call => new HttpStandIn.Answer("", 500)))
            {
                Assert.Throws<UnexpectedErrorException>(() => new ApiClient(ApiAddress(agent)).TestConnection());
            }
        }

        [Fact]
        public void Local_install_returns_the_agent_address_of_the_setting()
        {
            using (var agent = new HttpStandIn(call => new HttpStandIn.Answer("{\"IsAlive\":true}")))
            {
                // A process-wide variable holding the address expected back from the install; the
                // finally clears it so later tests do not see it.
                Environment.SetEnvironmentVariable("CYMEVELLocalApiAddress", ApiAddress(agent));
                try
                {
                    // /bin/true stands in for the agent's installer: it ends with exit code 0.
                    string address = Installer.InstallCYMEVELLocally("/bin/true");

                    Assert.Equal(ApiAddress(agent), address);
                    // The returned address leads to the same server, so a connection test through
                    // it succeeds.
                    Assert.True(new ApiClient(address).TestConnection());
                }
                finally
                {
                    Environment.SetEnvironmentVariable("CYMEVELLocalApiAddress", null);
                }
            }
        }

        [Fact]
        public void Installer_exit_code_without_a_meaning_fails_the_install()
        {
            // /bin/false ends with exit code 1, which has no meaning of its own, so the install
            // fails and the exception carries that code.
            var ex = Assert.Throws<InstallationFailedException>(() => Installer.InstallCYMEVELLocally("/bin/false"));
            Assert.Equal(1, ex.ExceptionCode);
        }

        [Fact]
        public void File_log_writes_the_entries_to_the_configured_file()
        {
            // GetTempFileName creates an empty file; the finally deletes it.
            string file = Path.GetTempFileName();
            try
            {
                // Level "All" lets the Error entry through to FileName.
                var adapter = new SimpleFileLogAdapter(new Common.Logging.Configuration.NameValueCollection { { "FileName", file }, { "level", "All" } });

                adapter.GetLogger("agent").Error("backup failed");

                // FileShare.ReadWrite lets the file be opened while the logger may still hold it
                // open for writing.
                using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    Assert.Contains("backup failed", reader.ReadToEnd());
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
