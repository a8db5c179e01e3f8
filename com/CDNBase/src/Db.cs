// The program's own COM library CDNBase, written from its .NET callers: SQL with parameters over an ADO connection.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Runtime.InteropServices;
using System.Text;

namespace CDNBase
{
    internal static class Db
    {
        internal const int E_FAIL = unchecked((int)0x80004005);
        internal const int E_ACCESSDENIED = unchecked((int)0x80070005);
        internal const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        internal static COMException Error(string message, int hresult = E_FAIL)
        {
            return new COMException(message, hresult);
        }

        /// <summary>
        /// A command on the connection (in its transaction); each '?' in the text takes the next value: as '?' itself for
        /// ODBC and OLE DB, which take parameters by position, as a named @pN for the others (SqlClient, Npgsql, ...).
        /// </summary>
        private static DbCommand Command(ADODB.Connection connection, string sql, object[] values)
        {
            DbCommand command = connection.DbConnection.CreateCommand();
            command.Transaction = connection.Transaction;
            command.CommandTimeout = connection.CommandTimeout;
            bool named = !(connection.DbConnection is OdbcConnection || connection.DbConnection is OleDbConnection);
            var text = new StringBuilder();
            int index = 0;
            foreach (char c in sql)
            {
                if (c != '?')
                {
                    text.Append(c);
                    continue;
                }
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = named ? "@p" + index : "?";
                parameter.Value = values[index] ?? DBNull.Value;
                command.Parameters.Add(parameter);
                text.Append(parameter.ParameterName);
                index++;
            }
            command.CommandText = text.ToString();
            return command;
        }

        internal static List<Dictionary<string, object>> Rows(ADODB.Connection connection, string sql, params object[] values)
        {
            var rows = new List<Dictionary<string, object>>();
            using (DbCommand command = Command(connection, sql, values))
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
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
                return value is DBNull ? null : value;
            }
        }

        internal static int Execute(ADODB.Connection connection, string sql, params object[] values)
        {
            using (DbCommand command = Command(connection, sql, values))
                return command.ExecuteNonQuery();
        }

        internal static string Text(IDictionary<string, object> row, string column)
        {
            object value;
            return row.TryGetValue(column, out value) && value != null ? Convert.ToString(value) : string.Empty;
        }

        internal static int Number(IDictionary<string, object> row, string column)
        {
            object value;
            return row.TryGetValue(column, out value) && value != null ? Convert.ToInt32(value) : 0;
        }

        /// <summary>A value a COM caller passed for an optional argument (null, Missing or DBNull pass nothing).</summary>
        internal static bool Given(object value)
        {
            return value != null && !(value is System.Reflection.Missing) && !(value is DBNull)
                && !(value is string text && text.Length == 0);
        }
    }
}
