/*
 * Wraps a provider DbConnection behind IDbConnection and forwards opening, closing, transactions
 * and connection-string access to it. What it adds is command creation: CreateCommand asks the
 * derived class for a wrapped command through CreateCommandCore and stamps it with
 * DefaultCommandTimeout, so one setting per connection governs the timeout of every command it
 * creates. Derived classes such as OpPgSqlConnection also supply the credential handling and
 * server name.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;

namespace Optima.Common.DataAccess.SqlClient
{
    public abstract class OpDbConnection : IComponent, IDisposable, IDbConnection
    {
        private readonly DbConnection innerConnection;

        protected OpDbConnection(DbConnection dbConnection)
        {
            innerConnection = dbConnection;
        }

        #region IComponent Members

        public ISite Site
        {
            get { return InnerConnection.Site; }
            set { InnerConnection.Site = value; }
        }

        #endregion

        #region IDisposable Members

        public event EventHandler Disposed
        {
            add { InnerConnection.Disposed += value; }
            remove { InnerConnection.Disposed -= value; }
        }

        public void Dispose()
        {
            InnerConnection.Dispose();
        }

        #endregion

        #region IDbConnection Members

        public IDbTransaction BeginTransaction(IsolationLevel il)
        {
            // The transaction is the provider's own object, not wrapped, and it can be assigned to
            // OpDbCommand.Transaction as is.
            return InnerConnection.BeginTransaction(il);
        }

        public IDbTransaction BeginTransaction()
        {
            return InnerConnection.BeginTransaction();
        }

        public void ChangeDatabase(string databaseName)
        {
            InnerConnection.ChangeDatabase(databaseName);
        }

        public void Close()
        {
            InnerConnection.Close();
        }

        public string ConnectionString
        {
            get { return InnerConnection.ConnectionString; }
            set { InnerConnection.ConnectionString = value; }
        }

        public int ConnectionTimeout
        {
            get { return InnerConnection.ConnectionTimeout; }
        }

        IDbCommand IDbConnection.CreateCommand()
        {
            // Routes interface callers to the public CreateCommand, so they also get a wrapped
            // command with the default timeout applied.
            return CreateCommand();
        }

        public string Database
        {
            get { return InnerConnection.Database; }
        }

        /// <summary>
        /// Virtual so a derived connection can add steps around opening; the base just opens the
        /// inner connection.
        /// </summary>
        public virtual void Open()
        {
            InnerConnection.Open();
        }

        public ConnectionState State
        {
            get { return InnerConnection.State; }
        }

        #endregion

        protected internal DbConnection InnerConnection
        {
            get { return innerConnection; }
        }

        /// <summary>
        /// Unwraps an OpDbConnection to its provider connection; any other IDbConnection, or null,
        /// is returned unchanged. OpDbCommand.Connection relies on this.
        /// </summary>
        internal static IDbConnection GetInnerConnection(IDbConnection connection)
        {
            var opConnection = connection as OpDbConnection;
            return opConnection != null ? opConnection.InnerConnection : connection;
        }

        public OpDbCommand CreateCommand()
        {
            var command = CreateCommandCore();
            // Overwrites whatever timeout the provider command was created with, including when
            // DefaultCommandTimeout is still 0.
            command.CommandTimeout = DefaultCommandTimeout;
            return command;
        }

        protected abstract OpDbCommand CreateCommandCore();

        /// <summary>
        /// Backing field for DefaultCommandTimeout; it stays 0 until a value is set, and only
        /// commands created afterwards pick up a change.
        /// </summary>
        private int commandTimeout;

        public int DefaultCommandTimeout
        {
            get { return commandTimeout; }
            set { commandTimeout = value; }
        }

        /// <summary>
        /// Derived classes decide where the credential is stored; OpPgSqlConnection keeps it in the
        /// connection string.
        /// </summary>
        public abstract OpDbCredential Credential { get; set; }

        public abstract string ServerName { get; }
    }
}
