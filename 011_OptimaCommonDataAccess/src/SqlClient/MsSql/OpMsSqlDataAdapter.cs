/*
 * Wraps a new SqlDataAdapter in the shared adapter type and exposes it typed as SqlDataAdapter to
 * derived and same-assembly code.
 */
using System.Data.SqlClient;

namespace Optima.Common.DataAccess.SqlClient.MsSql
{
    [System.ComponentModel.ToolboxItem(false)]
    public class OpMsSqlDataAdapter : OpDbDataAdapter
    {
        public OpMsSqlDataAdapter() : base(new SqlDataAdapter())
        {
        }

        protected internal new SqlDataAdapter InnerDataAdapter => (SqlDataAdapter)base.InnerDataAdapter;
    }
}
