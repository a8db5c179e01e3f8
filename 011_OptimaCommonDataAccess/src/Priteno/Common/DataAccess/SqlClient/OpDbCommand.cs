/*
 * Wraps a provider DbCommand behind IDbCommand so that each execute and cancel call runs through
 * Try, which logs a DbException at warning level with the call name and SQL text and then rethrows
 * it. The other members forward straight to the inner command. Derived classes such as
 * OpPgSqlCommand supply the provider command, and OpDbConnection.CreateCommand creates them.
 * Connections and commands handed in from outside are unwrapped with
 * OpDbConnection.GetInnerConnection and GetInnerCommand, so the provider objects are linked to
 * each other rather than to the wrappers.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using log4net;

namespace Optima.Common.DataAccess.SqlClient
{
    [Localizable(false)]
    public abstract class OpDbCommand : IComponent, IDisposable, IDbCommand
    {
        /// <summary>
        /// One logger shared by all instances; Try uses it for every logged failure.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(OpDbCommand));

        /// <summary>
        /// The wrapped provider command; set once in the constructor and never replaced.
        /// </summary>
        private readonly DbCommand innerCommand;

        /// <summary>
        /// Rejects null at construction, so every forwarding member can use InnerCommand without a
        /// null check.
        /// </summary>
        protected OpDbCommand(DbCommand dbCommand)
        {
            if (dbCommand == null)
            {
                throw new ArgumentNullException("dbCommand");
            }

            innerCommand = dbCommand;
        }

        #region IComponent Members

        public ISite Site
        {
            get { return InnerCommand.Site; }
            set { InnerCommand.Site = value; }
        }

        #endregion

        #region IDisposable Members

        public event EventHandler Disposed
        {
            add { InnerCommand.Disposed += value; }
            remove { InnerCommand.Disposed -= value; }
        }

        public void Dispose()
        {
            InnerCommand.Dispose();
        }

        #endregion

        #region IDbCommand Members

        public void Prepare()
        {
            InnerCommand.Prepare();
        }

        public IDbTransaction Transaction
        {
            // The cast reaches the IDbTransaction-typed interface property, because DbCommand's
            // public Transaction is typed DbTransaction.
            get { return ((IDbCommand)InnerCommand).Transaction; }
            set { ((IDbCommand)InnerCommand).Transaction = value; }
        }

        public string CommandText
        {
            get { return InnerCommand.CommandText; }
            set { InnerCommand.CommandText = value; }
        }

        public int CommandTimeout
        {
            get { return InnerCommand.CommandTimeout; }
            set { InnerCommand.CommandTimeout = value; }
        }

        public CommandType CommandType
        {
            get { return InnerCommand.CommandType; }
            set { InnerCommand.CommandType = value; }
        }

        /// <summary>
        /// Returns the inner command's collection; OpPgSqlCommand re-implements this interface
        /// property, so calls through IDbCommand on that type use its own collection instead.
        /// </summary>
        IDataParameterCollection IDbCommand.Parameters
        {
            get { return InnerCommand.Parameters; }
        }

        public UpdateRowSource UpdatedRowSource
        {
            get { return InnerCommand.UpdatedRowSource; }
            set { InnerCommand.UpdatedRowSource = value; }
        }

        public void Cancel()
        {
            // Cancel goes through the void overload of Try, so a failed cancel is logged with the
            // command text like an execute.
            Try(InnerCommand.Cancel, "Cancel", CommandText);
        }

        public IDbDataParameter CreateParameter()
        {
            return InnerCommand.CreateParameter();
        }

        public int ExecuteNonQuery()
        {
            // The returned count comes from the provider unchanged; only a DbException thrown by
            // the call itself is logged.
            return Try(InnerCommand.ExecuteNonQuery, "ExecuteNonQuery", CommandText);
        }

        public IDataReader ExecuteReader()
        {
            // Only the ExecuteReader call runs inside Try; a DbException raised later while
            // reading rows from the returned reader is not logged here.
            return Try(() => InnerCommand.ExecuteReader(), "ExecuteReader", CommandText);
        }

        public IDataReader ExecuteReader(CommandBehavior behavior)
        {
            return Try(() => InnerCommand.ExecuteReader(behavior), "ExecuteReader", CommandText);
        }

        public object ExecuteScalar()
        {
            return Try(InnerCommand.ExecuteScalar, "ExecuteScalar", CommandText);
        }

        public IDbConnection Connection
        {
            get { return ((IDbCommand)InnerCommand).Connection; }
            // A wrapper connection is swapped for its provider connection before it reaches the
            // inner command, so the getter returns that provider connection rather than the
            // wrapper that was assigned.
            set { ((IDbCommand)InnerCommand).Connection = OpDbConnection.GetInnerConnection(value); }
        }

        #endregion

        protected internal DbCommand InnerCommand
        {
            get { return innerCommand; }
        }

        /// <summary>
        /// Unwraps an OpDbCommand to its provider command; any other IDbCommand, or null, is
        /// returned unchanged.
        /// </summary>
        internal static IDbCommand GetInnerCommand(IDbCommand command)
        {
            var opDbCommand = command as OpDbCommand;
            return opDbCommand != null ? opDbCommand.InnerCommand : command;
        }

        /// <summary>
        /// Public, provider-typed view of the same inner collection that the explicit
        /// IDbCommand.Parameters returns.
        /// </summary>
        public DbParameterCollection Parameters
        {
            get { return InnerCommand.Parameters; }
        }

        /// <summary>
        /// Runs the call and returns its result; only DbException is caught, so other exception
        /// types pass through without being logged.
        /// </summary>
        public static T Try<T>(Func<T> action, string description, string commandText)
        {
            try
            {
                return action();
            }
            catch (DbException exception)
            {
                // The message is laid out as the exception text, a line break, " On " with the
                // call name, a line break, and the SQL; for a failing ExecuteNonQuery of "DELETE
                // FROM t" the last two lines read " On ExecuteNonQuery" and "DELETE FROM t".
                Logger.WarnFormat("{0}{3} On {1}{3}{2}", exception, description, commandText, Environment.NewLine);
                // The bare throw rethrows the same exception with its stack trace, so callers see
                // the provider's failure as if Try were not there.
                throw;
            }
        }

        /// <summary>
        /// Same logging and rethrow as the generic Try, for calls with no result such as Cancel.
        /// </summary>
        public static void Try(Action action, string description, string commandText)
        {
            try
            {
                action();
            }
            catch (DbException exception)
            {
                Logger.WarnFormat("{0}{3} On {1}{3}{2}", exception, description, commandText, Environment.NewLine);
                throw;
            }
        }
    }
}
