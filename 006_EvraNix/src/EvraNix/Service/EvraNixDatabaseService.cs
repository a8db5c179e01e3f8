using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace EvraNix.Service
{
    /// <summary>
    /// Runs the engine's queries on its SQL Server database; ConnectionString is set by the host.
    /// </summary>
    public static class EvraNixDatabaseService
    {
        public static string ConnectionString { get; set; }

        public static DataTable GetDataTable(string query, List<SqlParameter> parameters)
        {
            using (var connection = new SqlConnection(ConnectionString))
            using (var command = new SqlCommand(query, connection))
            {
                if (parameters != null)
                    command.Parameters.AddRange(parameters.ToArray());

                var table = new DataTable();
                using (var adapter = new SqlDataAdapter(command))
                    adapter.Fill(table);
                return table;
            }
        }
    }
}
