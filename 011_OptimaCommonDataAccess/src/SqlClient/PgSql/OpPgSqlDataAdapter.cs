/*
 * Wraps an NpgsqlDataAdapter in the common OpDbDataAdapter and exposes it through a typed
 * InnerDataAdapter property.
 */
using Npgsql;
using System.ComponentModel;

namespace Optima.Common.DataAccess.SqlClient.PgSql
{
    [ToolboxItem(false)]
    public class OpPgSqlDataAdapter : OpDbDataAdapter
    {
        public OpPgSqlDataAdapter() : base(new NpgsqlDataAdapter())
        {
        }

        protected internal NpgsqlDataAdapter InnerDataAdapter => (NpgsqlDataAdapter)base.InnerDataAdapter;
    }
}
