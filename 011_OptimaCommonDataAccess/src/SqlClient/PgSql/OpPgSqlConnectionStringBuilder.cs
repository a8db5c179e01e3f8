/*
 * Adapts an Npgsql connection string builder to the common OpDbConnectionStringBuilder contract.
 * The base class holds the inner builder that the constructor passes in, and every overridden
 * property reads or writes that builder directly. The generic names map onto Npgsql ones:
 * DataSource to Host, InitialCatalog to Database, UserID to Username, ConnectTimeout to Timeout,
 * and Encrypt to SslMode. AdoConnectionString reads those same settings back out to build an ODBC
 * string for ADO consumers.
 */
using System.ComponentModel;
using Npgsql;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.SqlClient.PgSql
{
    [Localizable(false)]
    public class OpPgSqlConnectionStringBuilder : OpDbConnectionStringBuilder
    {
        /// <summary>
        /// The cast holds because the constructor here always hands the base an
        /// NpgsqlConnectionStringBuilder.
        /// </summary>
        protected internal NpgsqlConnectionStringBuilder InnerConnectionStringBuilder => (NpgsqlConnectionStringBuilder)base.InnerConnectionStringBuilder;

        public OpPgSqlConnectionStringBuilder() : base(new NpgsqlConnectionStringBuilder())
        {
        }

        /// <summary>
        /// The same server and database for ADO consumers, through the PostgreSQL ODBC driver.
        /// </summary>
        public override string AdoConnectionString
        {
            get
            {
                // The ODBC string is built fresh on each read, so it reflects whatever
                // ConnectionString or properties were set last.
                var builder = new ADO.ADODBConnectionStringBuilder();
                builder.SetProvider(@"MSDASQL");
                builder["Driver"] = "{PostgreSQL Unicode}";
                builder["Server"] = DataSource;
                // Port is read from the inner builder because the common base class exposes no
                // port property.
                builder["Port"] = InnerConnectionStringBuilder.Port;
                builder["Database"] = InitialCatalog;
                // With integrated security no Uid or Pwd is written, so the ODBC string carries no
                // credentials at all.
                if (!IntegratedSecurity)
                {
                    builder["Uid"] = UserID;
                    builder["Pwd"] = Password;
                }
                return builder.ConnectionString;
            }
        }

        public override string ApplicationName
        {
            get
            {
                return InnerConnectionStringBuilder.ApplicationName;
            }
            set
            {
                InnerConnectionStringBuilder.ApplicationName = value;
            }
        }

        public override string ConnectionString
        {
            get
            {
                return InnerConnectionStringBuilder.ConnectionString;
            }
            set
            {
                // Assigning a whole connection string replaces every inner setting, and all the
                // getters in this class read from the result.
                InnerConnectionStringBuilder.ConnectionString = value;
            }
        }

        public override int ConnectTimeout
        {
            get
            {
                return InnerConnectionStringBuilder.Timeout;
            }
            set
            {
                InnerConnectionStringBuilder.Timeout = value;
            }
        }

        public override string DataSource
        {
            get
            {
                return InnerConnectionStringBuilder.Host;
            }
            set
            {
                InnerConnectionStringBuilder.Host = value;
            }
        }

        public override bool Encrypt
        {
            get
            {
                // Both Require and Prefer read as true, and any other SslMode reads as false.
                // Setting true always writes Require, so reading Prefer and writing the same value
                // back turns it into Require.
                return InnerConnectionStringBuilder.SslMode.In(SslMode.Require, SslMode.Prefer);
            }
            set
            {
                InnerConnectionStringBuilder.SslMode = value ? SslMode.Require : SslMode.Disable;
            }
        }

        public override string InitialCatalog
        {
            get
            {
                return InnerConnectionStringBuilder.Database;
            }
            set
            {
                InnerConnectionStringBuilder.Database = value;
            }
        }

        public override bool IntegratedSecurity
        {
            get
            {
                return InnerConnectionStringBuilder.IntegratedSecurity;
            }
            set
            {
                InnerConnectionStringBuilder.IntegratedSecurity = value;
            }
        }

        public override string Password
        {
            get
            {
                return InnerConnectionStringBuilder.Password;
            }
            set
            {
                InnerConnectionStringBuilder.Password = value;
            }
        }

        public override bool PersistSecurityInfo
        {
            get
            {
                // Always reports false, and the setter discards its value, so the inner Npgsql
                // string is never changed by this property.
                return false;
            }
            set
            {
            }
        }

        public override string UserID
        {
            get
            {
                return InnerConnectionStringBuilder.Username;
            }
            set
            {
                InnerConnectionStringBuilder.Username = value;
            }
        }
    }
}
