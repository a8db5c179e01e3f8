/*
 * Checks whether a SQL Server can be reached with the given login details by building a connection
 * string and opening a connection asynchronously under a deadline. Both test methods return 1 or 0
 * and clear ErrorInfo first, so ErrorInfo only ever describes the latest call on the instance.
 * TestConnection succeeds only when the connection opens and keeps the exception message
 * otherwise. TestServer also counts a SqlException as success, so it answers whether a server
 * responded at all.
 */
using System;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;
namespace Optima.Common.View.Presenters
{
    public class AsyncDbConnection
    {
        private string _ErrorInfo;
        public string ErrorInfo
        {
            set { _ErrorInfo = value; }
            get { return _ErrorInfo; }
        }


        public AsyncDbConnection()
        {
            _ErrorInfo = "";
        }

        /// <summary>
        /// The same timeout in seconds goes into Connect Timeout here and into the cancellation
        /// deadline in the test methods, so a timeout of 15 limits both to 15 seconds.
        /// </summary>
        public string GetConnectionString(string server, string userName, string password, bool trustedConnection, int timeout)
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s["Server"] = server;
            s["Connect Timeout"] = timeout;
            s["Trusted_Connection"] = trustedConnection;
            s.UserID = userName;
            s.Password = password;
            return s.ConnectionString;
        }

        public async Task<int> TestConnection(string server, string userId, string password, bool trustedConnection, int timeout)
        {
            ErrorInfo = "";
            int ret = 0;
            ErrorInfo = "";
            string connString = GetConnectionString(server, userId, password, trustedConnection, timeout);
            using (SqlConnection conn = new SqlConnection(connString))
            {
                try
                {
                    CancellationTokenSource cts = new System.Threading.CancellationTokenSource();
                    CancellationToken ctask = cts.Token;
                    // When the deadline passes, OpenAsync is cancelled and the resulting exception
                    // is caught below like any other failure, giving 0.
                    cts.CancelAfter(TimeSpan.FromSeconds(timeout));
                    await conn.OpenAsync(ctask);
                    conn.Close();
                    ret = 1;
                }
                catch (Exception ex)
                {
                    // Only the message is kept; callers read it through ErrorInfo after a 0
                    // result.
                    ErrorInfo = ex.Message;
                    ret = 0;
                }
            }
            return ret;
        }

        /// <summary>
        /// A SqlException, such as a rejected login, still shows that a server answered and yields
        /// 1. Any other exception, including cancellation at the deadline, yields 0. ErrorInfo is
        /// cleared here but never filled.
        /// </summary>
        public async Task<int> TestServer(string server, string userId, string password, bool trustedConnection, int timeout)
        {
            ErrorInfo = "";
            int ret = 0;
            ErrorInfo = "";
            string connString = GetConnectionString(server, userId, password, trustedConnection, timeout);
            using (SqlConnection conn = new SqlConnection(connString))
            {
                try
                {
                    CancellationTokenSource cts = new System.Threading.CancellationTokenSource();
                    CancellationToken ctask = cts.Token;
                    cts.CancelAfter(TimeSpan.FromSeconds(timeout));
                    await conn.OpenAsync(ctask);
                    conn.Close();
                    ret = 1;
                }
                catch (SqlException)
                {
                    //spoko
                    ret = 1;
                }
                catch
                {
                    ret = 0;
                }
            }
            return ret;
        }
    }
}
