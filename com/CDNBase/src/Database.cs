// The program's own COM library CDNBase, written from its .NET callers: the configuration and company databases.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace CDNBase
{
    /// <summary>A database on the server the configuration names; its ADO connection is opened on first use.</summary>
    public abstract class DatabaseBase : IDatabase
    {
        private static readonly string[] ServerKeys = { "Data Source", "Server", "Address", "Host" };
        private static readonly string[] DatabaseKeys = { "Initial Catalog", "Database" };
        private static readonly string[] UserKeys = { "User ID", "UID", "User", "Username" };
        private static readonly string[] PasswordKeys = { "Password", "PWD" };
        private static readonly string[] TrustedKeys = { "Integrated Security", "Trusted_Connection" };

        private readonly DbConnectionStringBuilder _template;
        private ADODB.Connection _connection;

        /// <summary>Takes the server kind and credentials from an ADO connection string.</summary>
        protected DatabaseBase(string connectionString)
        {
            _template = new DbConnectionStringBuilder { ConnectionString = connectionString ?? string.Empty };
            Server = Find(ServerKeys);
            Database = Find(DatabaseKeys);
            User = Find(UserKeys);
            Password = Find(PasswordKeys);
            string trusted = Find(TrustedKeys).ToLowerInvariant();
            Trusted_Connection = trusted == "sspi" || trusted == "true" || trusted == "yes" || User.Length == 0 ? 1 : 0;
        }

        private string Find(string[] keys)
        {
            foreach (string key in keys)
                if (_template.TryGetValue(key, out object value))
                    return System.Convert.ToString(value);
            return string.Empty;
        }

        private bool Odbc
        {
            get { return _template.ContainsKey("Driver") || _template.ContainsKey("DSN"); }
        }

        /// <summary>A connection string of Npgsql (Provider=Npgsql, or its Host keyword), which ADODB opens with Npgsql.</summary>
        private bool Npgsql
        {
            get { return Find(new[] { "Provider" }).StartsWith("Npgsql", StringComparison.OrdinalIgnoreCase) || (!Odbc && _template.ContainsKey("Host")); }
        }

        /// <summary>The connection string of this server and credentials, for another database of the same kind.</summary>
        internal string Template
        {
            get { return ConnectionString(Database); }
        }

        protected string ConnectionString(string catalog)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = _template.ConnectionString };
            foreach (string key in ServerKeys.Concat(DatabaseKeys).Concat(UserKeys).Concat(PasswordKeys).Concat(TrustedKeys))
                builder.Remove(key);
            if (Npgsql)
            {
                builder["Host"] = Server;
                builder["Database"] = catalog;
                // A trusted connection to PostgreSQL logs in as the system user (with the password file), so it names no user.
                if (Trusted_Connection == 0)
                {
                    builder["Username"] = User;
                    builder["Password"] = Password;
                }
                return builder.ConnectionString;
            }
            builder[Odbc ? "Server" : "Data Source"] = Server;
            builder[Odbc ? "Database" : "Initial Catalog"] = catalog;
            if (Trusted_Connection != 0)
                builder[Odbc ? "Trusted_Connection" : "Integrated Security"] = Odbc ? "yes" : "SSPI";
            else
            {
                builder[Odbc ? "Uid" : "User ID"] = User;
                builder[Odbc ? "Pwd" : "Password"] = Password;
            }
            return builder.ConnectionString;
        }

        public string Server { get; set; }
        public string Database { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public int Trusted_Connection { get; set; }

        public ADODB.Connection Connection
        {
            get
            {
                if (_connection == null || _connection.State == (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    var connection = new ADODB.Connection();
                    connection.Open(ConnectionString(Database));
                    _connection = connection;
                }
                return _connection;
            }
        }

        public void DestroyConnection()
        {
            _connection?.Close();
            _connection = null;
        }

        public int SQLType()
        {
            string kind = Find(new[] { "Provider" }) + Find(new[] { "Driver" });
            return Npgsql || kind.IndexOf("postgres", StringComparison.OrdinalIgnoreCase) >= 0 ? 1 : 0;
        }

        /// <summary>No conversion of database versions runs here, so a database counts as of the program's version.</summary>
        public double Version
        {
            get { return 0; }
        }

        public FirmStateEnum State
        {
            get { return FirmStateEnum.firmStateCorrect; }
        }

        /// <summary>The progress sink the caller advised for long operations.</summary>
        protected object Progress { get; private set; }

        public void AdviseProgress(object Progress)
        {
            this.Progress = Progress;
        }

        public void UnAdviseProgress()
        {
            Progress = null;
        }

        public void ResetCredentials()
        {
            DestroyConnection();
            User = string.Empty;
            Password = string.Empty;
            Trusted_Connection = 1;
        }

        /// <summary>Runs server-level SQL (backup, restore, create, drop) on the server's master database.</summary>
        protected void OnMaster(string sql, params object[] values)
        {
            if (SQLType() != 0)
                throw Db.Error("Operacja jest dostępna tylko dla serwera MS SQL.");
            var master = new ADODB.Connection();
            master.Open(ConnectionString("master"));
            try
            {
                master.CommandTimeout = 0;
                Db.Execute(master, sql, values);
            }
            finally
            {
                master.Close();
            }
        }

        /// <summary>Creates the database on its server.</summary>
        public void Create()
        {
            OnMaster("DECLARE @sql nvarchar(max) = N'CREATE DATABASE ' + QUOTENAME(?); EXEC (@sql)", Database);
        }

        /// <summary>Restores the database from a backup file (Replace 1 overwrites one that exists).</summary>
        public void Restore(string FileName, int Replace)
        {
            DestroyConnection();
            OnMaster("RESTORE DATABASE ? FROM DISK = ?" + (Replace != 0 ? " WITH REPLACE" : string.Empty), Database, FileName);
        }

        public void Backup(string FileName, int Verify, string Description)
        {
            BackupEx(FileName, Verify, Description, 0, 0);
        }

        public void BackupEx(string FileName, int Verify, string Description, int Compress, int CopyOnly)
        {
            string options = "DESCRIPTION = ?" + (Compress != 0 ? ", COMPRESSION" : string.Empty) + (CopyOnly != 0 ? ", COPY_ONLY" : string.Empty);
            OnMaster("BACKUP DATABASE ? TO DISK = ? WITH " + options, Database, FileName, Description ?? string.Empty);
            if (Verify != 0)
                OnMaster("RESTORE VERIFYONLY FROM DISK = ?", FileName);
        }

        /// <summary>The program's database conversion is not part of this library: a database of another version stays as it is.</summary>
        public void Convert()
        {
            throw Db.Error("Konwersja bazy danych " + Database + " nie jest dostępna.");
        }

        /// <summary>Checks that the server answers.</summary>
        public void CheckSqlVersion()
        {
            Db.Scalar(Connection, SQLType() == 0 ? "SELECT @@VERSION" : "SELECT version()");
        }
    }

    [System.Runtime.InteropServices.ProgId("CDNBase.Configuration")]
    public class ConfigurationClass : DatabaseBase, IConfiguration
    {
        public ConfigurationClass(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// Puts the standard printout definitions back from the set the installation ships; no such set is installed
        /// with this build, so there is nothing to put back.
        /// </summary>
        public void RestoreStdPrintouts()
        {
        }

        /// <summary>Puts the standard analyses back from the set the installation ships; none is installed with this build.</summary>
        public void RestoreStdAnalyses()
        {
        }

        /// <summary>The identifier the server gives the configuration database.</summary>
        public string GUID
        {
            get
            {
                if (SQLType() != 0)
                    return string.Empty;
                return System.Convert.ToString(Db.Scalar(Connection,
                    "SELECT CONVERT(nvarchar(36), database_guid) FROM sys.database_recovery_status WHERE database_id = DB_ID()")) ?? string.Empty;
            }
        }
    }

    /// <summary>A company database, as registered in CDN.Bazy of the configuration database.</summary>
    [System.Runtime.InteropServices.ProgId("CDNBase.Firm")]
    public class FirmClass : DatabaseBase, IFirm
    {
        private readonly IConfiguration _configuration;
        private int _active;
        private string _comment;

        /// <summary>A company on the configuration's server, with the configuration's credentials, from its CDN.Bazy row.</summary>
        public FirmClass(DatabaseBase configuration, IDictionary<string, object> row) : base(configuration.Template)
        {
            _configuration = (IConfiguration)configuration;
            ID = Db.Number(row, "Baz_BazID");
            Name = Db.Text(row, "Baz_Nazwa");
            GUID = Db.Text(row, "Baz_GUID");
            string server = Db.Text(row, "Baz_NazwaSerwera");
            if (server.Length > 0)
                Server = server;
            Database = Db.Text(row, "Baz_NazwaBazy");
            _active = Db.Number(row, "Baz_Nieaktywna") == 0 ? 1 : 0;
            _comment = Db.Text(row, "Baz_Opis");
        }

        public int ID { get; private set; }
        public string Name { get; private set; }
        public string GUID { get; private set; }

        public int Active
        {
            get { return _active; }
            set
            {
                Db.Execute(_configuration.Connection, "UPDATE CDN.Bazy SET Baz_Nieaktywna = ? WHERE Baz_BazID = ?", value != 0 ? 0 : 1, ID);
                _active = value;
            }
        }

        public string Comment
        {
            get { return _comment; }
            set
            {
                Db.Execute(_configuration.Connection, "UPDATE CDN.Bazy SET Baz_Opis = ? WHERE Baz_BazID = ?", value ?? string.Empty, ID);
                _comment = value;
            }
        }

        /// <summary>The file of the latest backup of this database the server recorded.</summary>
        public string LastBackupName
        {
            get
            {
                if (SQLType() != 0)
                    return string.Empty;
                return System.Convert.ToString(Db.Scalar(_configuration.Connection,
                    "SELECT TOP 1 f.physical_device_name FROM msdb.dbo.backupset s JOIN msdb.dbo.backupmediafamily f ON f.media_set_id = s.media_set_id " +
                    "WHERE s.database_name = ? ORDER BY s.backup_finish_date DESC", Database)) ?? string.Empty;
            }
        }

        /// <summary>Drops the database and takes it out of CDN.Bazy.</summary>
        public void Remove()
        {
            DestroyConnection();
            OnMaster("DECLARE @sql nvarchar(max) = N'DROP DATABASE ' + QUOTENAME(?); EXEC (@sql)", Database);
            Db.Execute(_configuration.Connection, "DELETE FROM CDN.Bazy WHERE Baz_BazID = ?", ID);
        }

        public void InstallUpdates()
        {
            Convert();
        }

        public void UpdateDatabase()
        {
            Convert();
        }

        /// <summary>Takes a company database out of the register of the configuration database named.</summary>
        public void DisconnectDatabase(string FirmDatabase, string ConfigServer, string ConfigDatabase)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = Template };
            builder[builder.ContainsKey("Driver") ? "Server" : "Data Source"] = ConfigServer;
            builder[builder.ContainsKey("Driver") ? "Database" : "Initial Catalog"] = ConfigDatabase;
            var connection = new ADODB.Connection();
            connection.Open(builder.ConnectionString);
            try
            {
                Db.Execute(connection, "DELETE FROM CDN.Bazy WHERE Baz_NazwaBazy = ?", FirmDatabase);
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
