/*
 * Wraps a SqlCommand in the shared command type and exposes it typed as SqlCommand to derived and
 * same-assembly code.
 */
using System.Data.SqlClient;

namespace Optima.Common.DataAccess.SqlClient.MsSql
{
    [System.ComponentModel.ToolboxItem(false)]
    public class OpMsSqlCommand : OpDbCommand
    {
        public OpMsSqlCommand(SqlCommand sqlCommand)
            : base(sqlCommand)
        {
        }

        protected internal new SqlCommand InnerCommand => (SqlCommand)base.InnerCommand;
    }
}
