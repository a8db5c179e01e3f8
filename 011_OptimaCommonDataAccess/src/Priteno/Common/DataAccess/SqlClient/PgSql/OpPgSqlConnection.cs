/*
 * PostgreSQL connection built on Npgsql. It creates a new NpgsqlConnection as the inner
 * connection, wraps the commands it creates in OpPgSqlCommand, and keeps the user name and
 * password inside the connection string.
 */
using System.ComponentModel;
using Npgsql;

namespace Optima.Common.DataAccess.SqlClient.PgSql
{
    [ToolboxItem(false)]
    public partial class OpPgSqlConnection : OpDbConnection
    {
        public OpPgSqlConnection() : base(new NpgsqlConnection())
        {
        }

        protected internal new NpgsqlConnection InnerConnection
        {
            get { return (NpgsqlConnection)base.InnerConnection; }
        }

        protected override OpDbCommand CreateCommandCore()
        {
            // The Npgsql command is created from this connection, so it is already bound to it
            // when wrapped.
            return new OpPgSqlCommand(InnerConnection.CreateCommand());
        }

        /// <summary>
        /// Npgsql takes the user and password from the connection string: the setter writes them
        /// there, the getter reads them back (empty when not set).
        /// </summary>
        public override OpDbCredential Credential
        {
            get
            {
                // The credential is rebuilt from the current connection string on each read, so
                // each call returns a new OpDbCredential with a new SecureString that the caller
                // can dispose.
                var builder = new NpgsqlConnectionStringBuilder(InnerConnection.ConnectionString);
                var password = new System.Security.SecureString();
                foreach (var c in builder.Password ?? string.Empty)
                {
                    password.AppendChar(c);
                }
                return new OpDbCredential(builder.Username ?? string.Empty, password);
            }
            set
            {
                // The whole connection string is parsed and rebuilt, so the written string is the
                // builder's form of it, with only the user name and password replaced.
                var builder = new NpgsqlConnectionStringBuilder(InnerConnection.ConnectionString)
                {
                    Username = value.UserId ?? string.Empty,
                    Password = value.Password == null ? string.Empty : new System.Net.NetworkCredential(string.Empty, value.Password).Password
                };
                InnerConnection.ConnectionString = builder.ConnectionString;
            }
        }

        public override string ServerName
        {
            // Reports the DataSource value of the Npgsql connection.
            get { return InnerConnection.DataSource; }
        }

        public static void ClearAllPools()
        { 
            // Static, so it clears Npgsql's connection pools for every connection in the process,
            // not just this one.
            NpgsqlConnection.ClearAllPools(); 
        }
    }
}
