/*
 * Adapts SqlConnectionStringBuilder to the shared connection-string builder type. Each overridden
 * property reads and writes the inner builder directly, so after ConnectionString is set,
 * DataSource and UserID are parsed from that same string. AdoConnectionString turns the current
 * settings into an OLE DB string for the SQLOLEDB provider by copying selected fields into an ADO
 * builder.
 */
using System.Data.SqlClient;

namespace Optima.Common.DataAccess.SqlClient.MsSql
{
    /// <summary>
    /// wraps up <see cref="SqlConnectionStringBuilder"/>.
    /// </summary>
    /// <remarks>
    /// Supports TCP, named pipes and shared memory MS SQL Server protocols.
    /// Please see http://msdn2.microsoft.com/en-us/library/system.data.sqlclient.sqlconnection.connectionstring.aspx
    /// for detail connection string documentation
    /// </remarks>
    public class OpMsSqlConnectionStringBuilder : OpDbConnectionStringBuilder
    {
        public OpMsSqlConnectionStringBuilder() : base(new SqlConnectionStringBuilder())
        {
        }

        /// <summary>
        /// The cast holds because the constructor always passes a SqlConnectionStringBuilder to the
        /// base.
        /// </summary>
        protected internal new SqlConnectionStringBuilder InnerConnectionStringBuilder => (SqlConnectionStringBuilder)base.InnerConnectionStringBuilder;

        #region Overrides of OpDbConnectionStringBuilder

        /// <summary>
        /// Copies the timeout, server, database, security mode, login, the PersistSecurityInfo flag
        /// and the workstation ID; Encrypt and ApplicationName are not copied. Each read builds a
        /// new string, so later changes to this builder appear on the next read.
        /// </summary>
        public override string AdoConnectionString
        {
            get
            {
                var builder = new ADO.ADODBConnectionStringBuilder();
                builder.SetProvider(@"SQLOLEDB");
                builder.ConnectTimeout = ConnectTimeout;
                builder.DataSource = DataSource;
                builder.InitialCatalog = InitialCatalog;
                builder.IntegratedSecurity = IntegratedSecurity;
                builder.Password = Password;
                builder.PersistSecurityInfo = PersistSecurityInfo;
                builder.UserID = UserID;
                // Copied through the string indexers by its keyword name.
                builder["Workstation ID"] = this["Workstation ID"];

                return builder.ConnectionString;
            }
        }

        public override string ApplicationName
        {
            get { return InnerConnectionStringBuilder.ApplicationName; }
            set { InnerConnectionStringBuilder.ApplicationName = value; }
        }

        public override string ConnectionString
        {
            get { return InnerConnectionStringBuilder.ConnectionString; }
            set { InnerConnectionStringBuilder.ConnectionString = value; }
        }

        public override int ConnectTimeout
        {
            get { return InnerConnectionStringBuilder.ConnectTimeout; }
            set { InnerConnectionStringBuilder.ConnectTimeout = value; }
        }

        public override string DataSource
        {
            get { return InnerConnectionStringBuilder.DataSource; }
            set { InnerConnectionStringBuilder.DataSource = value; }
        }

        public override bool Encrypt
        {
            get { return InnerConnectionStringBuilder.Encrypt; }
            set { InnerConnectionStringBuilder.Encrypt = value; }
        }

        public override string InitialCatalog
        {
            get { return InnerConnectionStringBuilder.InitialCatalog; }
            set { InnerConnectionStringBuilder.InitialCatalog = value; }
        }

        public override bool IntegratedSecurity
        {
            get { return InnerConnectionStringBuilder.IntegratedSecurity; }
            set { InnerConnectionStringBuilder.IntegratedSecurity = value; }
        }

        public override string Password
        {
            get { return InnerConnectionStringBuilder.Password; }
            set { InnerConnectionStringBuilder.Password = value; }
        }

        public override bool PersistSecurityInfo
        {
            get { return InnerConnectionStringBuilder.PersistSecurityInfo; }
            set { InnerConnectionStringBuilder.PersistSecurityInfo = value; }
        }

        public override string UserID
        {
            get { return InnerConnectionStringBuilder.UserID; }
            set { InnerConnectionStringBuilder.UserID = value; }
        }

        #endregion
    }
}
