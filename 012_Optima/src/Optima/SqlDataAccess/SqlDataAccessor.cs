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
            TrustedConnection = trustedConnection;
        }

        public bool TrustedConnection { get; }
    }
}
