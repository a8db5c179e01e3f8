/*
 * Stores the SQL Server credentials used for backups in CDN.SerwerBackup, keeping one row per
 * server name that is updated if present and inserted otherwise. The password is encrypted and
 * sent as a VarBinary parameter. One constructor takes a server directly. The other takes an
 * existing backup task and derives the server from the task's ServerName. With a task, saving
 * credentials also removes and re-adds that task's firm backup task with the same database and
 * schedule tag. SaveCdnBackupNewPassword changes the CDNBackup login's password on the server,
 * then records the new password through SaveSqlLogin.
 */
using System.Data;
using System.Data.SqlClient;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.Helpers;
using Optima.Common.Logic.IBard24.Backup;
using Optima.Common.Logic.IBard24.Backup.Data;
using Optima.Common.Logic.IBard24.Backup.Helpers;
using Optima.Common.View.IBard24.Backup;

namespace Optima.Common.View.Presenters.IBard24.Backup
{
    public class OpIBardBackupSqlConfigPresenter : ComplexPresenter<IOpIBardBackupSqlConfigView>
    {
        #region Constants

        /// <summary>
        /// Login name used in the ALTER LOGIN statement and stored as the SQL user after a password
        /// change.
        /// </summary>
        public const string CdnBackupLogin = "CDNBackup";

        #endregion

        private readonly OpIBard24Connector iBard24Connector;
        private readonly OpIBard24FirmHelper firmHelper;

        private readonly OpIBardBackupSqlServerInfo sqlServer;
        /// <summary>
        /// Null when the server-only constructor was used. SaveSqlLogin checks this to decide
        /// whether a firm backup task must be re-created.
        /// </summary>
        private readonly OpIBard24BackupTaskInfo taskInfo;

        /// <summary>
        /// Tworzy prezentera widoku konfiguracji konta dla serwera SQL
        /// </summary>
        /// <param name="view"></param>
        /// <param name="sqlServer"></param>
        public OpIBardBackupSqlConfigPresenter(IOpIBardBackupSqlConfigView view, OpIBardBackupSqlServerInfo sqlServer) : base(view)
        {
            this.iBard24Connector = new OpIBard24Connector();
            this.firmHelper = new OpIBard24FirmHelper(Context);
            this.sqlServer = sqlServer;
        }

        /// <summary>
        /// Tworzy prezentera widoku konfiguracji konta dla istniejącego zadania
        /// </summary>
        /// <param name="view"></param>
        /// <param name="taskInfo"></param>
        public OpIBardBackupSqlConfigPresenter(IOpIBardBackupSqlConfigView view, OpIBard24BackupTaskInfo taskInfo) : base(view)
        {
            this.iBard24Connector = new OpIBard24Connector();
            this.firmHelper = new OpIBard24FirmHelper(Context);
            this.taskInfo = taskInfo;
            // A null task passes a null server name here, and taskInfo itself stays null.
            this.sqlServer = OpIBardBackupSqlServerInfo.FromSqlServerName(taskInfo?.ServerName);
        }

        /// <summary>
        /// Obsługiwany serwer
        /// </summary>
        public OpIBardBackupSqlServerInfo SqlServer
        {
            get { return sqlServer; }
        }

        /// <summary>
        /// Informacje o zadaniu z serwera (jeżeli dotyczy)
        /// </summary>
        public OpIBard24BackupTaskInfo TaskInfo
        {
            get { return taskInfo; }
        }

        /// <summary>
        /// Zapisuje informacje połączenia z SQL Server
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="nt"></param>
        public void SaveSqlLogin(string userName, string password, bool nt)
        {
            // The converted value is interpolated straight into the SQL text below, not bound as a
            // parameter, so it must be in SQL literal form.
            object preparedServerName = DataContext.FieldValueConverter.ConvertValue(SqlServer.Name, false);

            byte[] encryptedPassword;
            string sqlQuery;

            if (nt)
            {
                // Integrated-security mode stores an empty user name, an encrypted empty password
                // and SBc_NT = 1. No credentials are kept for that server.
                encryptedPassword = OpIBard24EncryptionHelper.Encrypt(string.Empty);

                sqlQuery =
                    $@"IF EXISTS (SELECT * FROM [CDN].[SerwerBackup] WHERE [SBc_Serwer] = {preparedServerName})
    UPDATE [CDN].[SerwerBackup] SET [SBc_Uzytkownik] = {"N''"}, [SBc_Haslo] = @password, [SBc_NT] = {1} WHERE [SBc_Serwer] = {preparedServerName}
ELSE
    INSERT INTO [CDN].[SerwerBackup] ([SBc_Serwer], [SBc_Uzytkownik], [SBc_Haslo], [SBc_NT]) VALUES ({preparedServerName}, {"N''"}, @password, {1})";
            }
            else
            {
                object preparedUserName = DataContext.FieldValueConverter.ConvertValue(userName, false);
                encryptedPassword = OpIBard24EncryptionHelper.Encrypt(password);

                // SQL-login mode stores the converted user name, the encrypted password and SBc_NT
                // = 0. The same IF EXISTS/UPDATE/ELSE INSERT shape keeps one row per SBc_Serwer.
                sqlQuery =
                    $@"IF EXISTS (SELECT * FROM [CDN].[SerwerBackup] WHERE [SBc_Serwer] = {preparedServerName})
    UPDATE [CDN].[SerwerBackup] SET [SBc_Uzytkownik] = {preparedUserName}, [SBc_Haslo] = @password, [SBc_NT] = {0} WHERE [SBc_Serwer] = {preparedServerName}
ELSE
    INSERT INTO [CDN].[SerwerBackup] ([SBc_Serwer], [SBc_Uzytkownik], [SBc_Haslo], [SBc_NT]) VALUES ({preparedServerName}, {preparedUserName}, @password, {0})";
            }

            // Only the password travels as a parameter, typed VarBinary because the encryption
            // helper returns bytes.
            var passwordParameter = new SqlParameter("@password", SqlDbType.VarBinary)
            {
                Value = encryptedPassword
            };

            DataContext.SqlUtils.ExecuteSqlQuery(sqlQuery, true, passwordParameter);

            // For a task-based presenter, the task is removed first and then added again with the
            // same server, database and ScheduleTag. This runs only after the credential row has
            // been written.
            if (TaskInfo == null) return;
            firmHelper.RemoveFirmBackupTask(iBard24Connector, TaskInfo.ServerName, TaskInfo.DatabaseName);
            firmHelper.AddFirmBackupTask(iBard24Connector, TaskInfo.ServerName, TaskInfo.DatabaseName, TaskInfo.ScheduleTag);
        }

        /// <summary>
        /// Zapisuje nową hasło CDNBackup
        /// </summary>
        /// <param name="newPassword"></param>
        /// <param name="adminUserName"></param>
        /// <param name="adminPassword"></param>
        /// <param name="nt"></param>
        public void SaveCdnBackupNewPassword(string newPassword, string adminUserName, string adminPassword, bool nt)
        {
            // Also embedded as a literal, this time into the ALTER LOGIN text.
            object preparedNewPassword = DataContext.FieldValueConverter.ConvertValue(newPassword, false);

            // The builder comes from the data context, but its DataSource is replaced, so the
            // statement runs against SqlServer.Name.
            var masterConnectionStringBuilder = DataContext.CreateConnectionStringBuilder();
            masterConnectionStringBuilder.DataSource = SqlServer.Name;

            OpDbCredential credential = null;
            if (nt)
            {
                // Windows authentication: no credential object is created and the admin name and
                // password are ignored.
                masterConnectionStringBuilder.IntegratedSecurity = true;
            }
            else
            {
                masterConnectionStringBuilder.IntegratedSecurity = false;
                // SQL authentication: the admin name and password travel as a separate credential
                // with a secure-string password, not inside the connection string.
                credential = new OpDbCredential(adminUserName, adminPassword.ToSecureString());
            }

            var connectionInfo = new OpDbSecureConnectionInfo(masterConnectionStringBuilder.ConnectionString, credential);

            using (var connection = DataContext.CreateConnection(connectionInfo))
            using (var dbCommand = connection.CreateCommand())
            {
                dbCommand.CommandText = $@"ALTER LOGIN [{CdnBackupLogin}] WITH PASSWORD = {preparedNewPassword}";
                dbCommand.ExecuteNonQuery();
            };

            // The new password is recorded only after ALTER LOGIN returns. If the statement
            // throws, the stored row is left unchanged. It is saved with nt false, so any task
            // refresh in SaveSqlLogin follows as well.
            SaveSqlLogin(CdnBackupLogin, newPassword, false);
        }
    }
}
