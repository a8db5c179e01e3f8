/*
 * Adapts an OLE DB connection string builder to the shared builder's property set. Each property
 * reads and writes a named keyword on the wrapped builder. ConnectionString passes straight
 * through to that builder, and AdoConnectionString returns the same text. String properties cast
 * the indexer's value. Boolean properties use TryGetValue, so an absent keyword reads as false
 * instead of throwing.
 */
using System.Data.SqlClient;
using System.Data.OleDb;

#pragma warning disable CS0649
#pragma warning disable CS0169
#pragma warning disable CS1591
namespace Optima.Common.DataAccess.SqlClient
{
    internal class DesktopOleDbConnectionStringBuilder : Optima.Common.DataAccess.SqlClient.OpDbConnectionStringBuilder
    {
        public DesktopOleDbConnectionStringBuilder() : base(new OleDbConnectionStringBuilder())
        {
        }

        /// <summary>
        /// Every property goes through this cast, which depends on the OleDb builder handed to the
        /// base constructor.
        /// </summary>
        protected internal OleDbConnectionStringBuilder GetInnerBuilder()
            =>
                (OleDbConnectionStringBuilder)InnerConnectionStringBuilder;

        public override string AdoConnectionString => ConnectionString;

        /// <summary>
        /// Reads return null and writes are discarded, so an application name never reaches the
        /// connection string.
        /// </summary>
        public override string ApplicationName { get => null; set { } }

        public override string ConnectionString { get => GetInnerBuilder().ConnectionString; set => GetInnerBuilder().ConnectionString = value; }

        public override int ConnectTimeout
        {
            // The indexer throws for a keyword that was never set; a parsed value is text, so it is
            // converted rather than cast.
            get => System.Convert.ToInt32(GetInnerBuilder()["Connect Timeout"]);
            set => GetInnerBuilder()["Connect Timeout"] = value;
        }

        public override string DataSource
        {
            get => (string)GetInnerBuilder()["Server"];
            set => GetInnerBuilder()["Server"] = value;
        }

        public override bool Encrypt
        {
            // For example, a parsed value of "True" converts to true.
            get => GetInnerBuilder().TryGetValue("Use Encryption for Data", out object encrypt) && System.Convert.ToBoolean(encrypt);
            set => GetInnerBuilder()["Use Encryption for Data"] = value;
        }

        public override string InitialCatalog
        {
            get => (string)GetInnerBuilder()["Database"];
            set => GetInnerBuilder()["Database"] = value;
        }

        public override bool IntegratedSecurity
        {
            // Only the exact lowercase text "yes" reads as true, so a string carrying "Yes" or
            // "true" reads as false.
            get => GetInnerBuilder().TryGetValue("Trusted_Connection", out object trusted) && System.Convert.ToString(trusted) == "yes";
            set => GetInnerBuilder()["Trusted_Connection"] = value ? "yes" : "no";
        }

        public override string Password { get => (string)GetInnerBuilder()["Password"]; set => GetInnerBuilder()["Password"] = value; }

        public override bool PersistSecurityInfo
        {
            get => GetInnerBuilder().PersistSecurityInfo;
            set => GetInnerBuilder().PersistSecurityInfo = value;
        }

        public override string UserID { get => (string)GetInnerBuilder()["User ID"]; set => GetInnerBuilder()["User ID"] = value; }
        /// <summary>
        /// Goes through the OleDb builder's own Provider property rather than a keyword lookup.
        /// </summary>
        public string GetProvider() =>
                    GetInnerBuilder().Provider;
        public void SetProvider(string value) =>
                    GetInnerBuilder().Provider = value;
    }
}
