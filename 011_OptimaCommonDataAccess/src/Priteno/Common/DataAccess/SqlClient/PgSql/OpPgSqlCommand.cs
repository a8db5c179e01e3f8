using System.ComponentModel;
using System.Data;
using Npgsql;

namespace Optima.Common.DataAccess.SqlClient.PgSql
{
    /// <summary>
    /// Npgsql form of the command wrapper; logging and forwarding come from the base class.
    /// </summary>
    [ToolboxItem(false)]
    public class OpPgSqlCommand : OpDbCommand, IDbCommand
    {
        public OpPgSqlCommand(NpgsqlCommand sqlCommand) : base(sqlCommand)
        {
        }

        protected internal new NpgsqlCommand InnerCommand
        {
            // The cast cannot fail because the only constructor accepts an NpgsqlCommand.
            get { return (NpgsqlCommand)base.InnerCommand; }
        }

        /// <summary>The code adds SqlClient parameters to the commands of either database: this command takes them as Npgsql ones.</summary>
        IDataParameterCollection IDbCommand.Parameters
        {
            get { return new PgSqlParameterCollection(InnerCommand.Parameters); }
        }
    }
}
