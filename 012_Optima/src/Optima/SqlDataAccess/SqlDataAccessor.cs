using System;
using System.Data.SqlClient;
using System.Security;

namespace SqlDataAccess
{
    /// <summary>
    /// Access to a company database on an SQL server (server, database, trusted connection). The SQL login it reads is
    /// the one the core keeps encrypted for that database: 010's PasswordCrypto reads it (GetUserName, GetPassword), so
    /// without a trusted connection every query refuses as PasswordCrypto does. Only the members the build's callers use
    /// are here.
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

        /// <summary>The server of a company's access string (CDN.Bazy.Baz_Dostep: NET:&lt;database&gt;,&lt;server&gt;,NT=0|1).</summary>
        public static string GetServer(string access)
        {
            return new Optima.Common.DataAccess.CalrebexConnectionString(access).DbConnectionStringBuilder.DataSource;
        }

        /// <summary>The database of a company's access string.</summary>
        public static string GetDatabase(string access)
        {
            return new Optima.Common.DataAccess.CalrebexConnectionString(access).DbConnectionStringBuilder.InitialCatalog;
        }

        /// <summary>Whether a company's access string signs in with the Windows account (NT=1).</summary>
        public static bool GetIntegratedSecurity(string access)
        {
            return new Optima.Common.DataAccess.CalrebexConnectionString(access).DbConnectionStringBuilder.IntegratedSecurity;
        }

        /// <summary>
        /// A connection string to the server (and database, where one is named) with the given connect timeout
        /// (seconds), and the credential of the target's SQL login. The logins of both targets are the ones the core
        /// keeps hidden; they are read as PasswordCrypto reads a login, so where it refuses, this refuses too.
        /// </summary>
        public (string connectionString, SqlCredential credential) BuildCredentialConnection(ConnectionTarget target, int connectTimeout)
        {
            string userName = GetUserName();
            SecureString password = GetPassword();
            password.MakeReadOnly();
            return (Builder(connectTimeout).ConnectionString, new SqlCredential(userName, password));
        }

        private SqlConnectionStringBuilder Builder(int connectTimeout)
        {
            var builder = new SqlConnectionStringBuilder { DataSource = Server, ConnectTimeout = connectTimeout };
            if (!string.IsNullOrEmpty(Database))
                builder.InitialCatalog = Database;
            return builder;
        }

        /// <summary>An open connection: the Windows account for a trusted connection, else the program's own login.</summary>
        private SqlConnection Open(int connectTimeout)
        {
            SqlConnection connection;
            if (TrustedConnection)
            {
                var builder = Builder(connectTimeout);
                builder.IntegratedSecurity = true;
                connection = new SqlConnection(builder.ConnectionString);
            }
            else
            {
                var (connectionString, credential) = BuildCredentialConnection(ConnectionTarget.OptimaLogin, connectTimeout);
                connection = new SqlConnection(connectionString, credential);
            }
            connection.Open();
            return connection;
        }

        private object Scalar(string sql, int timeout, params SqlParameter[] parameters)
        {
            using (var connection = Open(timeout))
            using (var command = new SqlCommand(sql, connection) { CommandTimeout = timeout })
            {
                command.Parameters.AddRange(parameters);
                return command.ExecuteScalar();
            }
        }

        public bool DatabaseExists(string name, int timeout)
        {
            return Convert.ToInt32(Scalar("SELECT CASE WHEN DB_ID(@name) IS NULL THEN 0 ELSE 1 END", timeout, new SqlParameter("@name", name))) == 1;
        }

        public object QueryScalarWithTimeout(string sql, int timeout, params SqlParameter[] parameters)
        {
            return Scalar(sql, timeout, parameters);
        }

        public int ExecuteNonQuery(string sql, params SqlParameter[] parameters)
        {
            using (var connection = Open(15))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>The company setting of that number (CDN.Firma.Fir_Wartosc by Fir_Numer); empty when it is not set.</summary>
        public string GetCompanyValue(long number)
        {
            object value = Scalar("SELECT Fir_Wartosc FROM CDN.Firma WHERE Fir_Numer = @number", 15, new SqlParameter("@number", number));
            return value == null || value == DBNull.Value ? string.Empty : value.ToString();
        }

        public string GetCompanyValueText(int number)
        {
            return GetCompanyValue(number);
        }

        /// <summary>The company setting as a number; 0 when it is not set or not a number.</summary>
        public int GetCompanyIntValue(int number)
        {
            int result;
            return int.TryParse(GetCompanyValue(number), out result) ? result : 0;
        }

        /// <summary>Writes the company setting of that number, adding its row when there is none.</summary>
        public void SetCompanyValue(int number, string value)
        {
            ExecuteNonQuery(@"IF EXISTS (SELECT 1 FROM CDN.Firma WHERE Fir_Numer = @number)
                    UPDATE CDN.Firma SET Fir_Wartosc = @value WHERE Fir_Numer = @number
                ELSE
                    INSERT INTO CDN.Firma (Fir_Numer, Fir_Wartosc, Fir_Opis) VALUES (@number, @value, N'')",
                new SqlParameter("@number", number), new SqlParameter("@value", value));
        }
    }
}
