/*
 * Wraps the RestApiClient ApiClient for token generation, schedules, backup tasks and backup
 * status, and logs the start and elapsed time of each request. Every request except TestConnection
 * goes through DoIBardConnectionFunc. On an UnexpectedErrorException it tests the API address; for
 * a local address it can start the local application, wait up to 30 seconds for it to answer, and
 * retry once. Other failures are turned into OpIBard24 exceptions wherever
 * OpIBard24ExceptionWrapper can map them. All calls except GenerateToken and TestConnection use a
 * client that carries the access token from the connection data.
 */
namespace Optima.Common.Logic.IBard24.Backup
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using log4net;
    using RestApiClient;
    using RestApiClient.Communication.Requests;
    using RestApiClient.Communication.Response;
    using RestApiClient.Exceptions;
    using Optima.Common.Logic.Helpers;
    using Data;
    using Exceptions;

    [Localizable(false)]
    public class OpIBard24Connector
    {
        #region Private fields

        private static readonly ILog log    = LogManager.GetLogger(typeof(OpIBard24Connector));
        /// <summary>
        /// Shared by all methods of this instance: each logged operation starts it before its
        /// request and stops it after, and the elapsed value is read for the log line.
        /// </summary>
        private readonly StopWatcher stopWatch;
        #endregion

        public const string LocalApiAddress = "https://127.0.0.1:8247";

        public string GetApiAddressForIp(string ipAddress)
        {
            return string.Format("https://{0}:8247", ipAddress);
        }
        public List<string> GetApiAddresses() => Utils.GetApiAddresses();

        /// <summary>
        /// Returns false instead of throwing when the client call throws, and logs the elapsed time
        /// in both cases; DoIBardConnectionFunc relies on this to probe the API without exceptions.
        /// </summary>
        public bool TestConnection(string apiAddress)
        {
            ApiClient client = new ApiClient(apiAddress);

            log.Info("IBARD - Start TestConnection");
            stopWatch.Start();

            bool result;

            try
            {
                result = client.TestConnection();
            }
            catch (Exception)
            {
                stopWatch.Stop();
                log.Info(string.Format("IBARD - Finished TestConnection - Result: Exception, Time: {0} ms", stopWatch.Elapsed.TotalMilliseconds));
                return false;
            }

            stopWatch.Stop();
            log.Info(string.Format("IBARD - Finished TestConnection - Result: {0}, Time: {1} ms", result, stopWatch.Elapsed.TotalMilliseconds));
            return result;

        }

        #region Connection action handler
        /// <summary>
        /// Adapts a void action to DoIBardConnectionFunc by returning null, so actions get the same
        /// retry and exception-wrapping rules as functions.
        /// </summary>
        private void DoIBardConnectionAction(OpIBard24ConnectionData connectionData, Action action)
        {
            DoIBardConnectionFunc(connectionData, () =>
            {
                action();
                return null;
            });
        }
        /// <summary>
        /// secondTry marks the single retry made after the local application was started. On that
        /// pass, a call that still fails is wrapped and thrown instead of starting the application
        /// again.
        /// </summary>
        private object DoIBardConnectionFunc(OpIBard24ConnectionData connectionData, Func<object> func, bool secondTry = false)
        {
            try
            {
                return func();
            }
            catch (UnexpectedErrorException e)
            {
                // Test connection to the API address
                bool connectionResult = TestConnection(connectionData.ApiAddress);
                // API responds, so the failure happened while executing the call
                if (connectionResult)
                {
                    // The API answers, so the error came from the request itself and is passed on
                    // as the wrapped OpIBard24Exception.
                    OpIBard24ExceptionWrapper.Wrap(e, out OpIBard24Exception exception);
                    throw exception;
                }

                // Only a local API can be started from here; for a remote address the failure is
                // reported as that server not responding.
                if (!connectionData.IsLocal)
                {
                    throw new OpIBard24RemoteApiNotRespondingException(connectionData.ServerName);
                }

                // Without a local installation there is nothing to start, so the error says it is
                // not installed.
                if (!Utils.CheckIfCYMEVELIsLocallyInstalled())
                {
                    throw new OpIBard24NotInstalledLocallyException();
                }

                if (secondTry)
                {
                    OpIBard24ExceptionWrapper.Wrap(e, out OpIBard24Exception exception);
                    throw exception;
                }

                // Test connection failed and server is local, try executing api, testing connection - try for 30s. If success, repeat function
                Utils.RunApplication();

                // Polls TestConnection back to back with no delay until it succeeds or 30000 ms
                // pass; each poll is logged by TestConnection itself.
                Stopwatch watch = new Stopwatch();
                watch.Start();
                do
                {
                    connectionResult = TestConnection(connectionData.ApiAddress);
                } while (!connectionResult && watch.ElapsedMilliseconds < 30000); //30s timeout

                if (!connectionResult)
                {
                    throw new OpIBard24LocalApiNotRespondingException();
                }

                // Runs func again with secondTry set, so a second UnexpectedErrorException cannot
                // start another launch-and-wait cycle.
                return DoIBardConnectionFunc(connectionData, func, true);
            }
            catch (Exception ex)
            {
                // Exceptions thrown inside the UnexpectedErrorException handler don't reach this
                // clause. It sees only other exceptions from func, throws the wrapped exception
                // when the wrapper produces one, and otherwise rethrows the original.
                if (OpIBard24ExceptionWrapper.Wrap(ex, out OpIBard24Exception exception))
                {
                    throw exception;
                }
                throw;
            }
        }
        /// <summary>
        /// A new client is built for each call from the stored address and access token; no token
        /// is requested here.
        /// </summary>
        private static ApiClient CreateApiClient(OpIBard24ConnectionData connectionData)
        {
            ApiClient apiClient = new ApiClient(connectionData.ApiAddress);
            apiClient.SetToken(new Token { AccessToken = connectionData.Token });
            return apiClient;
        }
        #endregion

        #region Connection API

        public string GenerateToken(
            OpIBard24ConnectionData connectionData, string iBardUserName, string iBardPassword,
            string networkUserName, string networkPassword)
        {
            ApiClient apiClient = new ApiClient(connectionData.ApiAddress);
            var requestData = new TokenRequest
            {
                Username = iBardUserName,
                Password = iBardPassword,
                GrantType = "password",
                Device = "Optima"
            };
            // With no network user name the process's default network credentials are used;
            // otherwise the given user and password are used.
            var credentials = string.IsNullOrEmpty(networkUserName) ? System.Net.CredentialCache.DefaultNetworkCredentials : new System.Net.NetworkCredential(networkUserName, networkPassword);

            log.Info("IBARD - Start GenerateToken");
            stopWatch.Start();

            var result = (Token)DoIBardConnectionFunc(connectionData, () => apiClient.GenerateToken(requestData, credentials));

            stopWatch.Stop();
            log.Info(string.Format("IBARD - Finished GenerateToken - Time: {0} ms", stopWatch.Elapsed.TotalMilliseconds));
            return result.AccessToken;
        }
        #endregion

        #region Schedules API
        public Data.OpIBard24Schedule[] GetSchedules(
            OpIBard24ConnectionData connectionData, bool onlyPredefined)
        {
            var apiClient = CreateApiClient(connectionData);

            log.Info("IBARD - Start GetSchedules");
            stopWatch.Start();

            var result = (IList<Schedule>)DoIBardConnectionFunc(connectionData, () => apiClient.GetSchedules(onlyPredefined));

            stopWatch.Stop();
            log.Info(string.Format("IBARD - Finished GetSchedules - Time: {0} ms", stopWatch.Elapsed.TotalMilliseconds));

            // The client schedules are converted to OpIBard24Schedule and sorted by Name before
            // being returned as an array.
            return result
                        .Select(Data.OpIBard24Schedule.FromClientSchedule)
                        .OrderBy(s => s.Name)
                        .ToArray();
        }
        #endregion

        #region Tasks API
        public void AddBackupTask(
            OpIBard24ConnectionData connectionData, string serverName, string databaseName, string scheduleTag, bool ntAuthentication, string login, string password)
        { 
            var apiClient = CreateApiClient(connectionData);

            // The server alias is resolved to a SQL Server name and the database name is
            // lower-cased, the same form GetDatabaseBackupStatus uses for its lookup.
            var request =
                new DatabaseBackupTask()
                {
                    ServerName = ServerNameHelper.GetSqlServerNameFromSqlAlias(serverName),
                    DatabaseName = databaseName.ToLowerInvariant(),
                    ScheduleTag = scheduleTag
                };

            // Login and password are set on the request only for user/password authentication;
            // with Windows NT they stay unset.
            if (ntAuthentication)
            {
                request.AuthenticationType = AuthenticationType.WindowsNT;
            }
            else
            {
                request.AuthenticationType = AuthenticationType.UserPassword;
                request.Login = login;
                request.Password = password;
            }

            log.Info(string.Format("IBARD - Start AddDatabaseBackupTask - Server: {0}, Database: {1}, Schedule: {2}, NT: {3}",
                request.ServerName, request.DatabaseName, request.ScheduleTag, ntAuthentication));
            stopWatch.Start();

            DoIBardConnectionFunc(connectionData, () => apiClient.AddDatabaseBackupTask(request));

            stopWatch.Stop();
            log.Info(string.Format("IBARD - Finished AddDatabaseBackupTask - Time: {0} ms", stopWatch.Elapsed.TotalMilliseconds));
        }


        public void RemoveBackupTask(OpIBard24ConnectionData connectionData, string serverName, string databaseName)
        {
            var apiClient = CreateApiClient(connectionData);

            log.Info("IBARD - Start GetDatabaseBackupTasks");
            stopWatch.Start();

            var tasks = (IList<DatabaseTask>)DoIBardConnectionFunc(connectionData, () => apiClient.GetDatabaseBackupTasks());

            stopWatch.Stop();
            log.Info(string.Format("IBARD - Finished GetDatabaseBackupTasks - Time: {0} ms", stopWatch.Elapsed.TotalMilliseconds));

            var vm_serverName = ServerNameHelper.GetSqlServerNameFromSqlAlias(serverName);

            // Removes only the first task whose Name and Server both match case-insensitively; if
            // none matches, nothing is removed and no error is raised.
            foreach (var task in tasks)
            {
                if (string.Equals(task.Name, databaseName, StringComparison.InvariantCultureIgnoreCase) && string.Equals(task.Server, vm_serverName, StringComparison.InvariantCultureIgnoreCase))
                {
                    log.Info("IBARD - Start RemoveDatabaseBackupTask");
                    stopWatch.Start();

                    DoIBardConnectionAction(connectionData, () => apiClient.RemoveDatabaseBackupTask(task.DatabaseId));

                    stopWatch.Stop();
                    log.Info(string.Format("IBARD - Finished RemoveDatabaseBackupTask - Time: {0} ms", stopWatch.Elapsed.TotalMilliseconds));
                    break;
                }
            }
        }

        public Data.OpIBard24BackupTaskInfo[] GetTasks(OpIBard24ConnectionData connectionData)
        {
            var apiClient = CreateApiClient(connectionData);

            log.Info("IBARD - Start GetDatabaseBackupTasks");
            stopWatch.Start();

            var tasks = (IList<DatabaseTask>)DoIBardConnectionFunc(connectionData, () => apiClient.GetDatabaseBackupTasks());

            stopWatch.Stop();
            log.Info(string.Format("IBARD - Finished GetDatabaseBackupTasks - Time: {0} ms", stopWatch.Elapsed.TotalMilliseconds));

            return tasks.Select(Data.OpIBard24BackupTaskInfo.FromDatabaseTask).ToArray();
        }
        #endregion

        #region Statuses API
        public Data.OpIBard24BackupStatus GetDatabaseBackupStatus(OpIBard24ConnectionData connectionData, string serverName, string databaseName, string uiName)
        {
            var apiClient = CreateApiClient(connectionData);

            var vm_serverName = ServerNameHelper.GetSqlServerNameFromSqlAlias(serverName);
            var vm_databaseName = databaseName.ToLowerInvariant();

            log.Info("IBARD - Start GetDatabaseBackupStatus - Server: " + vm_serverName + ", Database: " + vm_databaseName);
            stopWatch.Start();

            BackupStatus status;
            try
            {
                // The API query uses the resolved server name and the lower-cased database name,
                // while the returned status objects get the caller's databaseName as passed.
                status = (BackupStatus)DoIBardConnectionFunc(connectionData, () => apiClient.GetDatabaseBackupStatus(vm_serverName, vm_databaseName));
            }
            catch (OpIBard24DatabaseBackupNotFoundException)
            {
                // A backup that is not found is not treated as an error; it yields an inactive
                // status for these names.
                return Data.OpIBard24BackupStatus.CreateInactiveStatus(vm_serverName, databaseName, uiName);
            }

            stopWatch.Stop();
            log.Info(string.Format("IBARD - Finished GetDatabaseBackupStatus - Time: {0} ms", stopWatch.Elapsed.TotalMilliseconds));

            return Data.OpIBard24BackupStatus.FromClientStatus(status, vm_serverName, databaseName, uiName);
        }
        #endregion

        #region Schedules API
        public void ChangeDatabaseBackupSchedule(
            OpIBard24ConnectionData connectionData, long taskId, string scheduleTag)
        {
            var apiClient = CreateApiClient(connectionData);

            log.Info("IBARD - Start ChangeDatabaseBackupTaskSchedule");
            stopWatch.Start();

            // The task is identified by its numeric id, unlike removal, which first looks the task
            // up by server and database name.
            DoIBardConnectionAction(connectionData, () => apiClient.ChangeDatabaseBackupTaskSchedule(taskId, scheduleTag));

            stopWatch.Stop();
            log.Info(string.Format("IBARD - Finished ChangeDatabaseBackupTaskSchedule - Time: {0} ms", stopWatch.Elapsed.TotalMilliseconds));
        }
        #endregion

        public OpIBard24Connector()
        {
            stopWatch = new StopWatcher();
        }
    }
}
