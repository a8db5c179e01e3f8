/*
 * Central data-access contract that creates connections, adapters and connection-string builders
 * for the company and configuration databases. It starts fluent queries through Query, From and
 * Where. It also exposes helpers for value conversion, query strings and SQL utilities. Connection
 * info can only be set through this interface, not read back. The context also hands out the
 * DbAssembliesManager and an IDbAssemblyLoader through InfoAssemblyLoader.
 */
using System.Security;
using Optima.Common.DataAccess.Assemblies;
using Optima.Common.DataAccess.DataBase;
using Optima.Common.DataAccess.Querying;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.Enums;

namespace Optima.Common.DataAccess
{
    public interface IDataContext
    {
        void InitDataConsumer(IDataConsumer dataConsumer);

        DbServerType ServerType { get; }
        OpDbSecureConnectionInfo CompanyConnectionInfo { set; }
        OpDbSecureConnectionInfo ConfigConnectionInfo { set; }

        OpDbConnection CreateCompanyConnection();
        OpDbConnection CreateConfigConnection();
		/// <summary>
		/// Overload that takes explicit credentials and an optional command timeout instead of the
		/// stored configuration connection info.
		/// </summary>
		OpDbConnection CreateConfigConnection(string userId, SecureString password, bool integratedSecurity, int? commandTimeout = null);

        OpDbConnection CreateConnection(OpDbSecureConnectionInfo connectionInfo);

        OpDbDataAdapter CreateDataAdapter();
        OpDbConnectionStringBuilder CreateConnectionStringBuilder();

        void ClearAllConnectionPools();

        IQueryBuilder Query { get; }

        IFromBuilder From(string entityName);
        IFromBuilder From(string entityName, string entityAlias);

        IFilterCondition Where { get; }

        IFieldValueConverter FieldValueConverter { get; }
        IQueryStringHelper QueryStringHelper { get; }
        SqlUtils SqlUtils { get; }

        DatabasesInfo DatabasesInfo { get; }

        /// <summary>
        /// Settable timeout for the commands of this context.
        /// </summary>
        int CommandTimeout { get; set; }

        DbAssembliesManager DbAssembliesManager { get; }
        IDbAssemblyLoader InfoAssemblyLoader { get; }

        /// <param name="newPassword">New password</param>
        /// <param name="newUser">New user name or null if login is a system user</param>
        void ChangeDBPassword(string newPassword, string newUser = null);
    }
}
