using System.ComponentModel;
using Npgsql;

namespace Priteno.Common.DataAccess.SqlClient.PgSql
{
    [ToolboxItem(false)]
    public partial class OpPgSqlConnection : OpDbConnection
    {        
        protected internal new NpgsqlConnection InnerConnection
        {
            get { return (NpgsqlConnection)base.InnerConnection; }
        }

        protected override OpDbCommand CreateCommandCore()
        {
            // Commands are created by the Npgsql connection so they are bound to it, then wrapped
            // for logging.
            return new OpPgSqlCommand(InnerConnection.CreateCommand());
        }

        public override string ServerName
        {
            get { return InnerConnection.DataSource; }
        }

        /// <summary>
        /// Clears every Npgsql pool in the process, not just this connection's, so other open
        /// connections are affected as well.
        /// </summary>
        public static void ClearAllPools()
        { 
            NpgsqlConnection.ClearAllPools(); 
        }
    }
}
