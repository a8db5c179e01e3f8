using System.Data.SqlClient;
using System.Security;
using lGNx8FXusS5eTnDGnp6;

namespace SqlDataAccess
{
    /// <summary>
    /// Access to a company database on an SQL server (server, database, trusted connection). The SQL login it reads is
    /// the one the core keeps encrypted for that database: 010's PasswordCrypto reads it (GetUserName, GetPassword).
    /// Only the members the build's callers use are here.
    /// </summary>
    public class SqlDataAccessor : Optima.Common.PasswordCrypto
    {
        public SqlDataAccessor(string server, string database, bool trustedConnection)
            : base(server, database, false)
        {
            Server = server;
            Database = database;
            TrustedConnection = trustedConnection;
        }

        public string Server { get; }

        public string Database { get; }

        public bool TrustedConnection { get; }

        /// <summary>
        /// A connection string to the server (and database, where one is named) with the given connect timeout
        /// (seconds), and the credential of the target's SQL login. The logins of both targets are the ones the core
        /// keeps hidden; they are read as PasswordCrypto reads a login, so where it refuses, this refuses too.
        /// </summary>
        public (string connectionString, SqlCredential credential) BuildCredentialConnection(ConnectionTarget target, int connectTimeout)
        {
            var builder = new SqlConnectionStringBuilder { DataSource = Server, ConnectTimeout = connectTimeout };
            if (!string.IsNullOrEmpty(Database))
                builder.InitialCatalog = Database;

            string userName = GetUserName();
            SecureString password = GetPassword();
            password.MakeReadOnly();
            return (builder.ConnectionString, new SqlCredential(userName, password));
        }
    }
}
