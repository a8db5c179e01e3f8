/*
 * Immutable database connection description passed to the editor and to package modifications.
 * Only the rule tying credentials to the connection type is checked; server, database name, port
 * and timeouts are stored unvalidated.
 */
using System;

namespace Dalnerix.BI.sPrint.Integration.Models
{
    public class DatabaseConnectionInfo
    {
        public DatabaseConnectionInfo(string server, int? port, int connectionTimeout, int commandTimeout, string serviceName,
            DatabaseConnectionType connectionType, DatabaseCredentials credentials, string databaseName)
        {
            // Null credentials are accepted only for MsSqlWindows. For example, Oracle or
            // PostgreSql with null credentials throws ArgumentException, while MsSqlWindows may
            // still be given credentials.
            if (credentials == null && connectionType != DatabaseConnectionType.MsSqlWindows)
            {
                throw new ArgumentException("Cannot have null credentials with database type that is not MsSqlWindows");
            }
            Server = server;
            Port = port;
            ConnectionTimeout = connectionTimeout;
            CommandTimeout = commandTimeout;
            ServiceName = serviceName;
            ConnectionType = connectionType;
            Credentials = credentials;
            DatabaseName = databaseName;
        }

        public string Server { get; }
        /// <summary>
        /// Null means no port is given; no range is checked here.
        /// </summary>
        public int? Port { get; }
        public int ConnectionTimeout { get; }
        public int CommandTimeout { get; }
        public string ServiceName { get; }
        public DatabaseConnectionType ConnectionType { get; }
        public DatabaseCredentials Credentials { get; }
        public string DatabaseName { get; }
    }

    public enum DatabaseConnectionType
    {
        MsSql,
        MsSqlWindows,
        PostgreSql,
        Oracle
    }

    /// <summary>
    /// Login and password are stored exactly as given, with no null or empty check.
    /// </summary>
    public class DatabaseCredentials
    {
        public DatabaseCredentials(string login, string password)
        {
            Login = login;
            Password = password;
        }

        public string Login { get; }
        public string Password { get; }
    }
}
