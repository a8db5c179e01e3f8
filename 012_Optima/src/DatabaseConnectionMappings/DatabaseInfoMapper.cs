/*
 * Turns a data-store database description into the connection and credential objects the document
 * printer takes. It picks the connection type from the integrated-login flag and uses one fixed
 * value for both timeouts.
 */
using Dalnerix.BI.sPrint.Integration.Models;
using Optima.Printing.Parameters;

namespace DatabaseConnectionMappings
{
    internal static class DatabaseInfoMapper
    {
        internal static DatabaseCredentials CreateDatabaseCredentials(this DataStoreDatabaseInfo databaseInfo)
        {
            return new DatabaseCredentials(databaseInfo.Login, databaseInfo.Password);
        }

        internal static DatabaseConnectionInfo CreateDatabaseConnectionInfo(this DataStoreDatabaseInfo databaseInfo)
        {
            // Passed as both the connection and the command timeout; port and service name are
            // left null.
            const int defaultQueryMS = 60000;

            // Login and password are passed even when UseIntegratedLogin selects MsSqlWindows
            // rather than MsSql.
            return new DatabaseConnectionInfo(
                databaseInfo.Server,
                port: null,
                connectionTimeout: defaultQueryMS,
                commandTimeout: defaultQueryMS,
                serviceName: null,
                connectionType: databaseInfo.UseIntegratedLogin ? DatabaseConnectionType.MsSqlWindows : DatabaseConnectionType.MsSql,
                credentials: databaseInfo.CreateDatabaseCredentials(),
                databaseName: databaseInfo.Database
            );
        }
    }
}
