// The program's own COM library CDNKONFIGLib, written from its .NET callers: SQL with parameters over an ADO connection.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;

namespace CDNKONFIGLib
{
    /// <summary>
    /// Runs SQL with parameters on the .NET connection behind an ADODB.Connection. Every helper
    /// builds its command through Command and disposes it before returning.
    /// </summary>
    internal static class Sql
    {
        /// <summary>A command on the connection (in its transaction); each '?' in the text takes the next value.</summary>
        private static DbCommand Command(ADODB.Connection connection, string sql, object[] values)
        {
            // The command joins the connection's transaction and timeout. With SqlClient, a
            // command on a connection with an open transaction fails unless Transaction is set.
            DbCommand command = connection.DbConnection.CreateCommand();
            command.Transaction = connection.Transaction;
            command.CommandTimeout = connection.CommandTimeout;
            // ODBC and OLE DB take '?' placeholders by position; the other providers take named parameters.
            bool named = !(connection.DbConnection is System.Data.Odbc.OdbcConnection || connection.DbConnection is System.Data.OleDb.OleDbConnection);
            var text = new System.Text.StringBuilder();
            int index = 0;
            // Every '?' character is replaced in order, wherever it stands in the text. Example on
            // SQL Server: "a = ? AND b = ?" with values 1 and null becomes "a = @p0 AND b = @p1",
            // with @p1 set to DBNull; on ODBC the text keeps its '?'. Fewer values than '?' throw
            // IndexOutOfRangeException, and extra values are ignored.
            foreach (char c in sql)
            {
                if (c != '?')
                {
                    text.Append(c);
                    continue;
                }
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = named ? "@p" + index : "?";
                // A null Value would not be sent as SQL NULL, so null becomes DBNull.
                parameter.Value = values[index] ?? DBNull.Value;
                command.Parameters.Add(parameter);
                text.Append(parameter.ParameterName);
                index++;
            }
            command.CommandText = text.ToString();
            return command;
        }

        /// <summary>
        /// Reads all rows into memory, with DBNull turned into null; a query with no rows gives an
        /// empty list.
        /// </summary>
        internal static List<object[]> Rows(ADODB.Connection connection, string sql, params object[] values)
        {
            var rows = new List<object[]>();
            using (DbCommand command = Command(connection, sql, values))
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    for (int i = 0; i < row.Length; i++)
                        row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    rows.Add(row);
                }
            }
            return rows;
        }

        internal static object Scalar(ADODB.Connection connection, string sql, params object[] values)
        {
            using (DbCommand command = Command(connection, sql, values))
            {
                object value = command.ExecuteScalar();
                // ExecuteScalar gives null for no rows and DBNull for a NULL cell; both come back
                // as null.
                return value is DBNull ? null : value;
            }
        }

        internal static int Execute(ADODB.Connection connection, string sql, params object[] values)
        {
            using (DbCommand command = Command(connection, sql, values))
                return command.ExecuteNonQuery();
        }

        /// <summary>Inserts a row and returns the identity the database gave it.</summary>
        internal static int Insert(ADODB.Connection connection, string sql, params object[] values)
        {
            Execute(connection, sql, values);
            // The identity query runs as a second command on the same connection and transaction.
            // It is chosen by provider: @@IDENTITY for SQL Server, lastval() for Npgsql (matched
            // by type name), and last_insert_rowid() for any other.
            string identity = connection.DbConnection is SqlConnection ? "SELECT @@IDENTITY"
                : connection.DbConnection.GetType().FullName.StartsWith("Npgsql") ? "SELECT lastval()" : "SELECT last_insert_rowid()";
            // Convert.ToInt32 turns a null result into 0 and throws OverflowException for an
            // identity beyond the int range.
            return Convert.ToInt32(Scalar(connection, identity));
        }
    }
}
