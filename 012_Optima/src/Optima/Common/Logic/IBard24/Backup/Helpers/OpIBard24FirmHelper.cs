/*
 * Reads company database lists and stored SQL Server logins through the Optima data context, and
 * uses them to add or remove a company database's backup task through an OpIBard24Connector. Each
 * task call first maps the server alias to a SQL Server name. It then gets connection data from
 * OpIBard24TokenHelper and throws OpIBard24NoLoginDataException when there is none. Adding a task
 * also reads that server's stored login. It turns a permissions failure into a version-too-low
 * error when the company database is older than 2019.5.
 */
namespace Optima.Common.Logic.IBard24.Backup.Helpers
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using Common;
    using Common.DataAccess;
    using Exceptions;
    using Common.Logic.Helpers;
    using ViewResources;

    [Localizable(false)]
    public class OpIBard24FirmHelper
    {
        private readonly IOptimaDataContext optimaCtx;
        private readonly OpIBard24TokenHelper tokenHelper;

        public OpIBard24FirmHelper(IOptimaDataContext context)
        {
            optimaCtx = context;
            tokenHelper = new OpIBard24TokenHelper(context);
        }

        /// <summary>
        /// Lists the active rows of [CDN].[Bazy], then appends one row with id 0 for the
        /// configuration database. That row's name, database and server come from the context's
        /// config connection, and each value passes through FieldValueConverter.ConvertValue before
        /// being formatted into the second SELECT of the UNION ALL. A missing OptimaAccess or
        /// ConfigDatabase passes null into ConvertValue.
        /// </summary>
        public DataTable GetFirmsDataTable()
        {
            object configDbName = optimaCtx.Data.FieldValueConverter.ConvertValue(OpIBard24BackupResources.ConfigDbName, convertType: false);
            object baseDbDatabase = optimaCtx.Data.FieldValueConverter.ConvertValue(((IOptimaContext)optimaCtx).OptimaAccess?.ConfigDatabase?.Database, convertType: false);
            object baseDbServer = optimaCtx.Data.FieldValueConverter.ConvertValue(((IOptimaContext)optimaCtx).OptimaAccess?.ConfigDatabase?.Server, convertType: false);

            System.Text.StringBuilder sqlBuilder = new System.Text.StringBuilder();
            sqlBuilder.Append("SELECT [Baz_BazId], [Baz_Nazwa], [Baz_NazwaBazy], [Baz_NazwaSerwera] FROM [CDN].[Bazy] WHERE [Baz_Nieaktywna] = 0");
            sqlBuilder.Append(" UNION ALL ");
            sqlBuilder.Append(string.Format("SELECT 0, {0}, {1}, {2}", configDbName, baseDbDatabase, baseDbServer));

            return optimaCtx.Data.SqlUtils.GetSqlDataTable(sqlBuilder.ToString(), true);
        }

        public void AddFirmBackupTask(OpIBard24Connector connector, string serverName, string dbName, string scheduleTag)
        {
            var sqlServer = ServerNameHelper.GetSqlServerNameFromSqlAlias(serverName);
            var vm_serverName = optimaCtx.Data.FieldValueConverter.ConvertValue(sqlServer, convertType: false);

            var execSql = string.Format("SELECT [SBc_Uzytkownik], [SBc_Haslo], [SBc_NT] FROM [CDN].[SerwerBackup] WHERE [SBc_Serwer] = {0}", vm_serverName);
            var serversTable = optimaCtx.Data.SqlUtils.GetSqlDataTable(execSql, true);
            // Exactly one [SerwerBackup] row must match the server; zero rows or several rows both
            // end in OpIBard24SqlConnectionException.
            var serverRow = serversTable.Rows.Count == 1 ? serversTable.Rows[0] : null;

            if (serverRow == null)
            {
                throw new OpIBard24SqlConnectionException(OpIBard24BackupExceptionResources.ServerConnectionNoData, null);
            }

            // Column 2 is the NT flag. With NT authentication, the user name and password go to
            // the connector as empty strings and the stored encrypted password is not decrypted.
            bool ntAuthentication = (int)serverRow[2] != 0;
            string iBardUsername = ntAuthentication ? string.Empty : (string)serverRow[0];
            string iBardPassword = ntAuthentication ? string.Empty : OpIBard24EncryptionHelper.Decrypt((byte[])serverRow[1]);

            var connectionData = tokenHelper.GetIBardConnectionDataForSqlServer(sqlServer, true);
            if (!connectionData.HasData)
            {
                throw new OpIBard24NoLoginDataException();
            }

            try
            {
                connector.AddBackupTask(connectionData, sqlServer, dbName, scheduleTag, ntAuthentication, iBardUsername, iBardPassword);
            }
            catch (OpIBard24SqlPermissionsException)
            {
                // The permissions error is replaced with the FirmDbVersionTooLow message only when
                // IsOldFirm confirms an old database; otherwise the original exception is rethrown
                // unchanged.
                if (IsOldFirm(sqlServer, dbName))
                {
                    throw new OpIBard24SqlPermissionsException(OpIBard24BackupExceptionResources.FirmDbVersionTooLow, null);
                }
                throw;
            }
        }

        /// <summary>
        /// Unlike adding, removal needs no stored SQL login; the connector finds the task by server
        /// and database name.
        /// </summary>
        public void RemoveFirmBackupTask(OpIBard24Connector connector, string serverName, string dbName)
        {
            var sqlServer = ServerNameHelper.GetSqlServerNameFromSqlAlias(serverName);

            var connectionData = tokenHelper.GetIBardConnectionDataForSqlServer(sqlServer, true);
            if (!connectionData.HasData)
            {
                throw new OpIBard24NoLoginDataException();
            }

            connector.RemoveBackupTask(connectionData, sqlServer, dbName);
        }

        /// <summary>
        /// Reads the version string from [SystemCDN] row 3 through a four-part name built from the
        /// server and database, with every ] doubled so the bracketed names stay intact. Any
        /// exception, an empty value or an unparsable value counts as not old.
        /// </summary>
        private bool IsOldFirm(string serverName, string databaseName)
        {
            try
            {
                // check if the version is before 2019.5
                string version = optimaCtx.Data.SqlUtils.GetSql($"SELECT [SYS_Wartosc] FROM [{serverName.Replace("]", "]]")}].[{databaseName.Replace("]", "]]")}].[CDN].[SystemCDN] WHERE [SYS_ID] = 3", true) as string;

                if (string.IsNullOrEmpty(version) || version.Length < 2)
                {
                    return false;
                }

                // Drops the last two characters and any trailing dot before parsing, e.g. "2019.5.1.12" becomes
                // "2019.5.1".
                version = version.Remove(version.Length - 2).TrimEnd('.');
                if (!System.Version.TryParse(version, out Version dbVersion))
                {
                    return false;
                }

                // For example, 2018.9 and 2019.4 return true, while 2019.5 and 2020.0 return
                // false.
                return  dbVersion.Major < 2019 ||
                        dbVersion.Major == 2019 && dbVersion.Minor < 5;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
