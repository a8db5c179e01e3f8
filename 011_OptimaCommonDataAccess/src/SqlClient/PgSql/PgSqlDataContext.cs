/*
 * Implements IDataContext for PostgreSQL. It holds the config and company connection info, opens
 * Npgsql-backed connections that share one command timeout, and hands out query-building pieces
 * and helpers. Connection info has to be assigned before the Create*Connection methods run, and
 * only CreateConnection checks its argument. ChangeDBPassword replaces the credentials on both
 * connection infos while keeping their strings. DatabasesInfo is deserialized from resource table
 * lists on first access and then cached. Query returns the PostgreSQL builder, while From and
 * Where return MsSql builders that are given this context's PostgreSQL field converter.
 */
using Npgsql;
using Optima.Common.DataAccess.Assemblies;
using Optima.Common.DataAccess.DataBase;
using Optima.Common.DataAccess.Properties;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Enums;
using System;
using System.ComponentModel;
using System.Security;
using System.Xml.Serialization;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.SqlClient.PgSql
{
    [Localizable(false)]
    public class PgSqlDataContext : IDataContext
    {
        /// <summary>
        /// A single instance is shared by every context; the static constructor creates it.
        /// </summary>
        private static readonly IQueryStringHelper _queryStringHelper;
        /// <summary>
        /// Stays null until DatabasesInfo is read for the first time.
        /// </summary>
        private DatabasesInfo _databaseInfo;
        /// <summary>
        /// Starts at 0 until it is set. Every connection opened here copies it into
        /// DefaultCommandTimeout at creation, so later changes affect only new connections.
        /// </summary>
        private int _commandTimeout;
        private OpDbSecureConnectionInfo _configConnectionInfo;
        private OpDbSecureConnectionInfo _companyConnectionInfo;
        private readonly IFieldValueConverter _fieldValueConverter;
        private readonly SqlUtils _sqlUtils;
        private readonly DbAssembliesManager _dbAssembliesManager;
        private readonly IDbAssemblyLoader _infoAssemblyLoader;

        public PgSqlDataContext(IOptimaAccess access, OpDbSecureConnectionInfo configConnectionInfo)
        {
            // Created first so that the Where filter builders always have a converter.
            _fieldValueConverter = new PgSqlFieldValueConverter();
            ConfigConnectionInfo = configConnectionInfo;
            // These helpers receive this context after ConfigConnectionInfo has already been
            // assigned.
            _sqlUtils = new SqlUtils(this, access);
            _dbAssembliesManager = new DbAssembliesManager(this);
            _infoAssemblyLoader = new Libs.InfoAssemblyLoader(this);
        }

        public DbServerType ServerType => DbServerType.PostgreSql;

        /// <summary>
        /// Lazy: the first read deserializes the info, and later reads return the cached object.
        /// </summary>
        public DatabasesInfo DatabasesInfo => _databaseInfo ?? (_databaseInfo = GetPgSqlDatabasesInfo());

        public void ChangeDBPassword(string newPassword, string newUser = null)
        {
            // A connection info that was never set stays null, because ChangePassword returns null
            // for it.
            CompanyConnectionInfo = ChangePassword(CompanyConnectionInfo, newPassword, newUser);
            ConfigConnectionInfo = ChangePassword(ConfigConnectionInfo, newPassword, newUser);
        }

        public int CommandTimeout
        {
            get
            {
                return _commandTimeout;
            }
            set
            {
                _commandTimeout = value;
            }
        }

        public OpDbSecureConnectionInfo ConfigConnectionInfo
        {
            // Callers can set the info but cannot read it back; it leaves the class only through
            // InitDataConsumer and the connection factories.
            private get
            {
                return _configConnectionInfo;
            }
            set
            {
                _configConnectionInfo = value;
            }
        }

        public OpDbSecureConnectionInfo CompanyConnectionInfo
        {
            private get
            {
                return _companyConnectionInfo;
            }
            set
            {
                _companyConnectionInfo = value;
            }
        }

        private OpDbSecureConnectionInfo ConfigConnectionInfoForAdo
        {
            get
            {
                // Round-trips the config string through the PostgreSQL builder to get its ODBC
                // form. The existing credential object is passed along unchanged.
                return new OpDbSecureConnectionInfo(new OpPgSqlConnectionStringBuilder
                {
                    ConnectionString = ConfigConnectionInfo.ConnectionString
                    ,PersistSecurityInfo = false
                }.AdoConnectionString, ConfigConnectionInfo.Credential);
            }
        }

        public void InitDataConsumer(IDataConsumer dataConsumer)
        {
            if (CompanyConnectionInfo != null)
            {
                dataConsumer.SetCompanyConnectionInfo(CompanyConnectionInfo);
            }
            if (ConfigConnectionInfo != null)
            {
                dataConsumer.SetConfigConnectionInfo(ConfigConnectionInfo);
            }
            // The ADO info is built from the config info, so it is only set when config info
            // exists.
            if (ConfigConnectionInfo != null)
            {
                dataConsumer.SetAdoConfigConnectionInfo(ConfigConnectionInfoForAdo);
            }
        }

        public OpDbConnection CreateCompanyConnection()
        {
            // CompanyConnectionInfo is dereferenced without a check, so it must be set before this
            // call.
            var connection = new OpPgSqlConnection
            {
                ConnectionString = CompanyConnectionInfo.ConnectionString
            };
            // The credential is applied only when present; otherwise authentication rests on the
            // connection string alone.
            if (CompanyConnectionInfo.Credential != null)
            {
                connection.Credential = CompanyConnectionInfo.Credential;
            }

            connection.DefaultCommandTimeout = CommandTimeout;
            // The connection is returned already open, and the caller is responsible for closing
            // it.
            connection.Open();
            return connection;
        }

        public OpDbConnection CreateConfigConnection()
        {
            var connection = new OpPgSqlConnection
            {
                ConnectionString = ConfigConnectionInfo.ConnectionString
            };
            if (ConfigConnectionInfo.Credential != null)
            {
                connection.Credential = ConfigConnectionInfo.Credential;
            }

            connection.DefaultCommandTimeout = CommandTimeout;
            connection.Open();
            return connection;
        }

        public OpDbConnection CreateConfigConnection(string userId, SecureString password, bool integratedSecurity, int? commandTimeout = null)
        {
            // Keeps host, database and the other settings from the config string and overrides
            // only IntegratedSecurity.
            var builder = new OpPgSqlConnectionStringBuilder
            {
                ConnectionString = ConfigConnectionInfo.ConnectionString,
                IntegratedSecurity = integratedSecurity
            };

            var connection = new OpPgSqlConnection
            {
                ConnectionString = builder.ConnectionString
            };

            // With integrated security no credential is attached, so userId and password are
            // ignored.
            if (!integratedSecurity)
            {
                connection.Credential = new OpDbCredential(userId, password);
            }

            // An explicit timeout wins over the default. For example, commandTimeout 120 gives
            // 120, while null with CommandTimeout 30 gives 30.
            connection.DefaultCommandTimeout = commandTimeout ?? CommandTimeout;
            connection.Open();
            return connection;
        }

        public OpDbConnection CreateConnection(OpDbSecureConnectionInfo connectionInfo)
        {
            // Unlike the company and config factories, this one rejects a null argument up front.
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            var connection = new OpPgSqlConnection
            {
                ConnectionString = connectionInfo.ConnectionString
            };
            if (connectionInfo.Credential != null)
            {
                connection.Credential = connectionInfo.Credential;
            }

            connection.DefaultCommandTimeout = CommandTimeout;
            connection.Open();
            return connection;
        }

        public OpDbDataAdapter CreateDataAdapter()
        {
            return new OpPgSqlDataAdapter();
        }

        public OpDbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new OpPgSqlConnectionStringBuilder();
        }

        public void ClearAllConnectionPools()
        {
            // This is a static call with no connection string, so it is not limited to this
            // context's connections.
            OpPgSqlConnection.ClearAllPools();
        }

        public IQueryBuilder Query
        {
            // A new builder is created on every read, so each query chain starts from empty state.
            get { return new PgSqlQueryBuilder(); }
        }

        public IFromBuilder From(string entityName)
        {
            // Entity names are passed through as given, to the MsSql FROM builder.
            return new MsSqlFromBuilder(entityName);
        }

        public IFromBuilder From(string entityName, string entityAlias)
        {
            return new MsSqlFromBuilder(entityName, entityAlias);
        }

        public IFilterCondition Where
        {
            // A new condition is created per access, and its filter builder formats values with
            // this context's PostgreSQL converter.
            get { return new MsSqlFilterCondition(new MsSqlFilterBuilder(FieldValueConverter)); }
        }

        public IFieldValueConverter FieldValueConverter
        {
            get { return _fieldValueConverter; }
        }

        public IQueryStringHelper QueryStringHelper
        {
            get { return _queryStringHelper; }
        }

        public SqlUtils SqlUtils
        {
            get
            {
                return _sqlUtils;
            }
        }

        public DbAssembliesManager DbAssembliesManager
        {
            get
            {
                return _dbAssembliesManager;
            }
        }

        public IDbAssemblyLoader InfoAssemblyLoader
        {
            get
            {
                return _infoAssemblyLoader;
            }
        }

        private OpDbSecureConnectionInfo ChangePassword(OpDbSecureConnectionInfo connectionInfo, string newPassword, string newUser)
        {
            if (connectionInfo == null)
            {
                return null;
            }

            var credentialUser = newUser;
            // A blank newUser keeps the existing user id, or falls back to an empty id when there
            // is no credential. For example, null with an existing user "sa" keeps "sa".
            if (String.IsNullOrWhiteSpace(credentialUser))
            {
                credentialUser = connectionInfo.Credential?.UserId ?? String.Empty;
            }
            var credential = new OpDbCredential(credentialUser, newPassword.ToSecureString());

            // Only the credential is replaced; the connection string is carried over unchanged.
            return new OpDbSecureConnectionInfo(connectionInfo.ConnectionString, credential);
        }
        private DatabasesInfo GetPgSqlDatabasesInfo()
        {
            // Maps each database type to its table-list resource, and the serializer builds one
            // DatabasesInfo from both.
            var dic = new System.Collections.Generic.Dictionary<DatabaseType, string>
                      {
                          { DatabaseType.Company, Resources.CompanyTables }, 
                          { DatabaseType.Config, Resources.ConfigTables }
                      };
            return new Internal.Configuration.DatabasesInfoSerializer(dic).Deserialize();
        }
        static PgSqlDataContext()
        {
            // Runs once per process, before the first instance or static access.
            _queryStringHelper = new PgSqlQueryStringHelper();
        }
    }
}
