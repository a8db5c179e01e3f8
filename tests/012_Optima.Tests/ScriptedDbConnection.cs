/*
 * Stands in for a company database connection. Answer registers pairs of an SQL fragment and a
 * DataTable. CreateDbCommand returns a Command that, on every execute, appends its text and
 * parameters to Commands and answers from Find. The copy constructor shares both lists by
 * reference, so several connections behave as one database with one shared log. Open and Close
 * only flip State, and starting a transaction throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

namespace Optima.Tests012
{
    /// <summary>
    /// A company database for Dapper (and ADO) callers whose T-SQL no server here runs: each query is answered by the
    /// first table whose key the SQL text contains; every command is recorded with its parameters.
    /// </summary>
    internal sealed class ScriptedDbConnection : DbConnection
    {
        /// <summary>
        /// Answers are kept in registration order and Find takes the first fragment contained in
        /// the SQL. Register narrower fragments first: with "FROM CDN.Sms" added before "FROM
        /// CDN.Sms WHERE", the second would never be reached.
        /// </summary>
        private readonly List<KeyValuePair<string, DataTable>> answers = new List<KeyValuePair<string, DataTable>>();

        /// <summary>
        /// Each entry holds the SQL text and the parameter values, keyed by name without the
        /// leading @.
        /// </summary>
        public List<(string Sql, Dictionary<string, object> Parameters)> Commands { get; } = new List<(string, Dictionary<string, object>)>();

        public ScriptedDbConnection()
        {
        }

        /// <summary>Another connection to the same database: the same answers, its commands recorded with the others.</summary>
        public ScriptedDbConnection(ScriptedDbConnection database)
        {
            // The same list instances are assigned, not copied, so answers or commands added
            // through either connection are seen by both.
            answers = database.answers;
            Commands = database.Commands;
        }

        public ScriptedDbConnection Answer(string sqlFragment, DataTable rows)
        {
            answers.Add(new KeyValuePair<string, DataTable>(sqlFragment, rows));
            // Returning this lets a test chain several Answer calls when it builds the database.
            return this;
        }

        internal DataTable Find(string sql) =>
            answers.Where(a => sql.Contains(a.Key)).Select(a => a.Value).FirstOrDefault() ?? new DataTable();

        private ConnectionState state = ConnectionState.Closed;
        public override string ConnectionString { get; set; } = "";
        public override string Database => "company";
        public override string DataSource => "scripted";
        public override string ServerVersion => "";
        public override ConnectionState State => state;
        /// <summary>
        /// Any caller that begins a transaction fails at once with NotSupportedException.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel il) => throw new NotSupportedException();
        public override void ChangeDatabase(string databaseName) { }
        public override void Close() => state = ConnectionState.Closed;
        public override void Open() => state = ConnectionState.Open;
        /// <summary>
        /// Close runs first, so State reads Closed after disposal.
        /// </summary>
        protected override void Dispose(bool disposing) { Close(); base.Dispose(disposing); }
        protected override DbCommand CreateDbCommand() => new Command(this);

        private sealed class Command : DbCommand
        {
            private readonly ScriptedDbConnection owner;
            /// <summary>
            /// This SqlCommand only holds the parameter collection and is never executed, so
            /// parameters added through DbCommand end up as SqlParameter objects.
            /// </summary>
            private readonly SqlCommand holder = new SqlCommand();

            public Command(ScriptedDbConnection owner) { this.owner = owner; }

            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            /// <summary>
            /// The setter ignores assignments, so the command always reports the connection that
            /// created it.
            /// </summary>
            protected override DbConnection DbConnection { get => owner; set { } }
            protected override DbParameterCollection DbParameterCollection => holder.Parameters;
            protected override DbTransaction DbTransaction { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            public override void Cancel() { }
            /// <summary>
            /// SqlParameter is created here to match the SqlParameterCollection from the holder,
            /// which accepts only that type.
            /// </summary>
            protected override DbParameter CreateDbParameter() => new SqlParameter();
            public override void Prepare() { }
            protected override void Dispose(bool disposing) { holder.Dispose(); base.Dispose(disposing); }

            private DataTable Run()
            {
                // The command is recorded before the lookup, so it appears in Commands even when
                // no answer matches. "@Id" is stored as "Id"; two parameters whose names match
                // after trimming make ToDictionary throw.
                owner.Commands.Add((CommandText, holder.Parameters.Cast<SqlParameter>().ToDictionary(p => p.ParameterName.TrimStart('@'), p => p.Value)));
                return owner.Find(CommandText);
            }

            /// <summary>
            /// Always reports one affected row, whatever the SQL says.
            /// </summary>
            public override int ExecuteNonQuery() { Run(); return 1; }
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Run().CreateDataReader();
            /// <summary>
            /// Returns the first column of the first row, or null when the matched table is empty.
            /// </summary>
            public override object ExecuteScalar() { var t = Run(); return t.Rows.Count > 0 ? t.Rows[0][0] : null; }
        }

        /// <summary>A table from column names and types, then rows of values in that order.</summary>
        public static DataTable Table(string[] columns, Type[] types, params object[][] rows)
        {
            // Columns and types are paired by index, and each row array lists its values in column
            // order. A types array shorter than columns throws IndexOutOfRangeException.
            var table = new DataTable();
            for (int i = 0; i < columns.Length; i++)
                table.Columns.Add(columns[i], types[i]);
            foreach (var row in rows)
                table.Rows.Add(row);
            return table;
        }
    }
}
