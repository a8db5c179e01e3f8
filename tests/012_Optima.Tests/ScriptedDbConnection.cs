using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Optima.Tests012
{
    /// <summary>
    /// A company database for Dapper callers whose T-SQL no server here runs: each query is answered by the first
    /// table whose key the SQL text contains; every command is recorded with its parameters.
    /// </summary>
    internal sealed class ScriptedDbConnection : IDbConnection
    {
        private readonly List<KeyValuePair<string, DataTable>> answers = new List<KeyValuePair<string, DataTable>>();

        public List<(string Sql, Dictionary<string, object> Parameters)> Commands { get; } = new List<(string, Dictionary<string, object>)>();

        public ScriptedDbConnection Answer(string sqlFragment, DataTable rows)
        {
            answers.Add(new KeyValuePair<string, DataTable>(sqlFragment, rows));
            return this;
        }

        internal DataTable Find(string sql) =>
            answers.Where(a => sql.Contains(a.Key)).Select(a => a.Value).FirstOrDefault() ?? new DataTable();

        public string ConnectionString { get; set; } = "";
        public int ConnectionTimeout => 0;
        public string Database => "company";
        public ConnectionState State { get; private set; } = ConnectionState.Closed;
        public IDbTransaction BeginTransaction() => throw new NotSupportedException();
        public IDbTransaction BeginTransaction(IsolationLevel il) => throw new NotSupportedException();
        public void ChangeDatabase(string databaseName) { }
        public void Close() => State = ConnectionState.Closed;
        public void Open() => State = ConnectionState.Open;
        public void Dispose() => Close();
        public IDbCommand CreateCommand() => new Command(this);

        private sealed class Command : IDbCommand
        {
            private readonly ScriptedDbConnection owner;
            private readonly SqlCommand holder = new SqlCommand();

            public Command(ScriptedDbConnection owner) { this.owner = owner; }

            public string CommandText { get; set; }
            public int CommandTimeout { get; set; }
            public CommandType CommandType { get; set; }
            public IDbConnection Connection { get => owner; set { } }
            public IDataParameterCollection Parameters => holder.Parameters;
            public IDbTransaction Transaction { get; set; }
            public UpdateRowSource UpdatedRowSource { get; set; }
            public void Cancel() { }
            public IDbDataParameter CreateParameter() => new SqlParameter();
            public void Prepare() { }
            public void Dispose() => holder.Dispose();

            private DataTable Run()
            {
                owner.Commands.Add((CommandText, holder.Parameters.Cast<SqlParameter>().ToDictionary(p => p.ParameterName.TrimStart('@'), p => p.Value)));
                return owner.Find(CommandText);
            }

            public int ExecuteNonQuery() { Run(); return 1; }
            public IDataReader ExecuteReader() => Run().CreateDataReader();
            public IDataReader ExecuteReader(CommandBehavior behavior) => Run().CreateDataReader();
            public object ExecuteScalar() { var t = Run(); return t.Rows.Count > 0 ? t.Rows[0][0] : null; }
        }

        /// <summary>A table from column names and types, then rows of values in that order.</summary>
        public static DataTable Table(string[] columns, Type[] types, params object[][] rows)
        {
            var table = new DataTable();
            for (int i = 0; i < columns.Length; i++)
                table.Columns.Add(columns[i], types[i]);
            foreach (var row in rows)
                table.Rows.Add(row);
            return table;
        }
    }
}
