using System.ComponentModel;
using Npgsql;

namespace Optima.Common.DataAccess.SqlClient.PgSql
{
    /// <summary>
    /// Npgsql form of the command wrapper; logging and forwarding come from the base class.
    /// </summary>
    [ToolboxItem(false)]
    public class OpPgSqlCommand : OpDbCommand
    {
        public OpPgSqlCommand(NpgsqlCommand sqlCommand) : base(sqlCommand)
        {
        }

        protected internal new NpgsqlCommand InnerCommand
        {
            // The cast cannot fail because the only constructor accepts an NpgsqlCommand.
            get { return (NpgsqlCommand)base.InnerCommand; }
        }
    }
}
