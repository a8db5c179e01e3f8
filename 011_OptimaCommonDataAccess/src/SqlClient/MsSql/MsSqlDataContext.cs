/*
 * Serves as the SQL Server entry point for data access. It stores company and config connection
 * info, opens connections from that info, and hands out query, filter and value-converter helpers.
 * Each connection factory builds an OpMsSqlConnection, copies the credential only when one is
 * present, applies CommandTimeout and opens it, so callers always receive an open connection. One
 * query-string helper is shared by every instance through the static constructor. The converter,
 * SqlUtils and assembly helpers are built per instance and hold a reference back to this context.
 * DatabasesInfo is parsed from resource SQL on first read and then reused.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Security;
using Optima.Common.DataAccess.Assemblies;
using Optima.Common.DataAccess.DataBase;
using Optima.Common.DataAccess.Properties;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Enums;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.SqlClient.MsSql
{
    [System.ComponentModel.Localizable(false)]
    public class MsSqlDataContext : IDataContext
    {
        public MsSqlDataContext(IOptimaAccess access, OpDbSecureConnectionInfo configConnectionInfo)
        {
            _fieldValueConverter = new MsSqlFieldValueConverter();
            ConfigConnectionInfo = configConnectionInfo;
            _sqlUtils = new SqlUtils(this, access);
            _dbAssembliesManager = new DbAssembliesManager(this);
            _infoAssemblyLoader = new Libs.InfoAssemblyLoader(this);
        }

        public DbServerType ServerType => DbServerType.MsSql;


        private DatabasesInfo _databasesInfo;
        /// <summary>
        /// The ?? assignment stores the parsed result, so GetDatabase runs only on the first read
        /// within an instance.
        /// </summary>
        public DatabasesInfo DatabasesInfo => _databasesInfo ?? (_databasesInfo = GetDatabase());

        /// <summary>
        /// Replaces the credentials of both infos and keeps their connection strings. An info that
        /// is null stays null, and a blank newUser keeps the user ID already stored.
        /// </summary>
        public void ChangeDBPassword(string newPassword, string newUser = null)
        {
            CompanyConnectionInfo = ChangeConnection(CompanyConnectionInfo, newPassword, newUser);
            ConfigConnectionInfo = ChangeConnection(ConfigConnectionInfo, newPassword, newUser);
        }

        /// <summary>
        /// Stays 0 until it is set, and is copied into each connection opened afterwards.
        /// </summary>
        private int _commandTimeout = 0;

        /// <summary>
        /// Gets or sets the command timeout length [seconds] for further connections.
        /// </summary>
        /// <remarks>
        /// It does not affect already open connections.
        /// </remarks>
        public int CommandTimeout
        {
            get { return _commandTimeout; }
            set { _commandTimeout = value; }
        }

        /// <summary>
        /// Gets or sets the connection info the read-only company.
        /// </summary>
        public OpDbSecureConnectionInfo CompanyConnectionInfo { private get; set; }

        /// <summary>
        /// Gets or sets the connection info to the Optima database (read-only).
        /// </summary>
        public OpDbSecureConnectionInfo ConfigConnectionInfo { private get; set; }


        /// <summary>
        /// Rebuilds the config connection string in ADO form with PersistSecurityInfo forced off
        /// and reuses the same credential. It is evaluated anew on each read and throws when
        /// ConfigConnectionInfo is null.
        /// </summary>
        private OpDbSecureConnectionInfo ConfigAdoConnectionInfo => new OpDbSecureConnectionInfo(new OpMsSqlConnectionStringBuilder {ConnectionString = ConfigConnectionInfo.ConnectionString, PersistSecurityInfo = false}.AdoConnectionString, ConfigConnectionInfo.Credential);

        /// <summary>
        /// Passes only the infos that are set to the consumer, so an unset info is skipped rather
        /// than passed as null.
        /// </summary>
        public void InitDataConsumer(IDataConsumer dataConsumer)
        {
            if (CompanyConnectionInfo != null)
                dataConsumer.SetCompanyConnectionInfo(CompanyConnectionInfo);
            if (ConfigConnectionInfo != null)
                dataConsumer.SetConfigConnectionInfo(ConfigConnectionInfo);
            // Read only when ConfigConnectionInfo is set, since reading it throws when
            // ConfigConnectionInfo is null.
            if (ConfigConnectionInfo != null)
                dataConsumer.SetAdoConfigConnectionInfo(ConfigAdoConnectionInfo);
        }

        /// <summary>
        /// CompanyConnectionInfo must be set, otherwise reading its ConnectionString throws. The
        /// connection comes back already open, so the caller owns it and must dispose it.
        /// </summary>
        public OpDbConnection CreateCompanyConnection()
        {
            var conn = new OpMsSqlConnection();
            conn.ConnectionString = CompanyConnectionInfo.ConnectionString;
            if (CompanyConnectionInfo.Credential != null)
            {
                conn.Credential = CompanyConnectionInfo.Credential;
            }
            conn.DefaultCommandTimeout = CommandTimeout;
            conn.Open();
            return conn;
        }

        public OpDbConnection CreateConfigConnection()
        {
            var conn = new OpMsSqlConnection();
            conn.ConnectionString = ConfigConnectionInfo.ConnectionString;
            if (ConfigConnectionInfo.Credential != null)
            {
                conn.Credential = ConfigConnectionInfo.Credential;
            }
            conn.DefaultCommandTimeout = CommandTimeout;
            conn.Open();
            return conn;
        }

        /// <summary>
        /// Opens a config connection with a login supplied by the caller in place of the stored
        /// credential. The builder switches IntegratedSecurity on the stored string, and userId and
        /// password are attached only when integrated security is off. A null commandTimeout falls
        /// back to CommandTimeout, while a value such as 30 overrides it for this connection only.
        /// </summary>
        public OpDbConnection CreateConfigConnection(string userId, SecureString password, bool integratedSecurity, int? commandTimeout = default)
        {
            var builder = new OpMsSqlConnectionStringBuilder
                              {
                                  ConnectionString = ConfigConnectionInfo.ConnectionString,
                                  IntegratedSecurity = integratedSecurity
                              };
            var conn = new OpMsSqlConnection();
            conn.ConnectionString = builder.ConnectionString;
            if (!integratedSecurity)
            {
                conn.Credential = new OpDbCredential(userId, password);
            }
            conn.DefaultCommandTimeout = commandTimeout ?? CommandTimeout;
            conn.Open();
            return conn;
        }

        /// <summary>
        /// Takes the same steps as the other factories but for any info passed in; a null info is
        /// rejected before any connection is created.
        /// </summary>
        public OpDbConnection CreateConnection(OpDbSecureConnectionInfo connectionInfo)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException(nameof(connectionInfo));
            }
            var conn = new OpMsSqlConnection();
            conn.ConnectionString = connectionInfo.ConnectionString;
            if (connectionInfo.Credential != null)
            {
                conn.Credential = connectionInfo.Credential;
            }
            conn.DefaultCommandTimeout = CommandTimeout;
            conn.Open();
            return conn;
        }

        public OpDbDataAdapter CreateDataAdapter()
        {
            return new OpMsSqlDataAdapter();
        }

        public OpDbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new OpMsSqlConnectionStringBuilder();
        }

        /// <summary>
        /// Clears the SqlClient pools and also the cached SqlCredential objects kept by
        /// OpMsSqlConnection.
        /// </summary>
        public void ClearAllConnectionPools()
        {
            OpMsSqlConnection.ClearAllPools();
        }

        public IQueryBuilder Query => new MsSqlQueryBuilder();

        public IFromBuilder From(string entityName)
        {
            return new MsSqlFromBuilder(entityName);
        }

        public IFromBuilder From(string entityName, string entityAlias)
        {
            return new MsSqlFromBuilder(entityName ,entityAlias);
        }

        /// <summary>
        /// Each read returns a new filter that formats its values with this context's converter.
        /// </summary>
        public IFilterCondition Where => new MsSqlFilterCondition(new MsSqlFilterBuilder(FieldValueConverter));

        public IFieldValueConverter FieldValueConverter => _fieldValueConverter;

        public IQueryStringHelper QueryStringHelper => _queryStringHelper;

        public SqlUtils SqlUtils => _sqlUtils;

        public DbAssembliesManager DbAssembliesManager => _dbAssembliesManager;

        public IDbAssemblyLoader InfoAssemblyLoader => _infoAssemblyLoader;

        /// <summary>
        /// Static and shared by all contexts; it is assigned once in the static constructor.
        /// </summary>
        private static readonly IQueryStringHelper _queryStringHelper;
        private readonly IFieldValueConverter _fieldValueConverter;
        private readonly SqlUtils _sqlUtils;
        private readonly DbAssembliesManager _dbAssembliesManager;
        private readonly IDbAssemblyLoader _infoAssemblyLoader;
        
        static MsSqlDataContext()
        {
            _queryStringHelper = new MsSqlQueryStringHelper();
        }





        /// <summary>
        /// Returns a new info with the same connection string and a fresh credential. The user ID
        /// comes from newUser, or from the old credential when newUser is null or whitespace, or
        /// else is empty. For example, newUser "  " with old user "sa" keeps "sa".
        /// </summary>
        private OpDbSecureConnectionInfo ChangeConnection(OpDbSecureConnectionInfo conn, string newPassword, string newUser)
        {
            if (conn == null)
            {
                return null;
            }
            var userId = newUser;
            if (string.IsNullOrWhiteSpace(userId))
            {
                userId = conn.Credential?.UserId ?? string.Empty;
            }
            var credential = new OpDbCredential(userId, newPassword.ToSecureString());
            return new OpDbSecureConnectionInfo(conn.ConnectionString, credential);
        }

        /// <summary>
        /// Maps each database type to its table SQL from resources and deserializes the map into a
        /// DatabasesInfo; it is reached only through the DatabasesInfo property.
        /// </summary>
        private DatabasesInfo GetDatabase()
        {
            var tablesSqls = new Dictionary<DatabaseType, string>
                                 {
                                     {DatabaseType.Company, Resources.CompanyTables},
                                     {DatabaseType.Config, Resources.ConfigTables},
                                 };
            var parser = new Internal.Configuration.DatabasesInfoSerializer(tablesSqls);
            return parser.Deserialize();
        }
    }
}
