using System.ComponentModel;
using ConnectionStrings;
using Optima.Common.DataAccess.SqlClient.PgSql;

namespace PgSqlProvider
{

    /// <summary>
    /// Connection string provider that marks strings with the "NETPGSQL:" prefix (the PostgreSQL
    /// form of the configuration and company connection strings).
    /// </summary>
    [Localizable(false)]
    public class PgSqlConnectionStringProvider : ConnectionStringProviderBase<OpPgSqlConnectionStringBuilder>
    {
        private static PgSqlConnectionStringProvider instance;

        private PgSqlConnectionStringProvider()
        {

        }

        public static PgSqlConnectionStringProvider Instance()
        {
            return PgSqlConnectionStringProvider.instance ?? (PgSqlConnectionStringProvider.instance = new PgSqlConnectionStringProvider());
        }

        protected override string GetPrefix()
        {
            return "NETPGSQL:";
        }
    }
}
