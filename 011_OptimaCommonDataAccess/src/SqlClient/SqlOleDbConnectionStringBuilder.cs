using System;
using System.Data.OleDb;
using Npgsql;

namespace Optima.Common.DataAccess.SqlClient
{
    /// <summary>
    /// Klasa <see cref="SqlOleDbConnectionStringBuilder"/> dostarcza funkcjonalności do zarządzania wewnętrzną, zewnętrzną reprezentacją ciągu połączenia.
    /// Bazuje na <see cref="OleDbConnectionStringBuilder"/> obwiniętą we własny obiekt.
    /// </summary>
    internal class SqlOleDbConnectionStringBuilder : OpDbConnectionStringBuilder
    {
        /// <summary>
        /// Hides the base property with the OLE DB type so the keyword accessors below can index it
        /// directly; the cast assumes the base always holds an OleDbConnectionStringBuilder.
        /// </summary>
        public SqlOleDbConnectionStringBuilder() : base(new OleDbConnectionStringBuilder())
        {
        }

        protected internal OleDbConnectionStringBuilder InnerConnectionStringBuilder => (OleDbConnectionStringBuilder)base.InnerConnectionStringBuilder;

        /// <summary>
        /// ADO connection string builder is not available.
        /// </summary>
        public override string AdoConnectionString => ConnectionString;

        /// <summary>
        /// Not supported by MS SQL.
        /// </summary>
        public override string ApplicationName { get => null; set { } }

        /// <summary>
        /// Toż sam łańcuch połączeniowy.
        /// </summary>
        public override string ConnectionString { get => InnerConnectionStringBuilder.ConnectionString; set => InnerConnectionStringBuilder.ConnectionString = value; }

        /// <summary>
        /// Limit czasu połączenia z MS SQL'em w sekundach.
        /// </summary>
        public override int ConnectTimeout { get => Convert.ToInt32(InnerConnectionStringBuilder["Connect Timeout"]); set => InnerConnectionStringBuilder["Connect Timeout"] = value; }

        /// <summary>
        /// Lokalizacja MS SQL'a.
        /// </summary>
        public override string DataSource { get => (string)InnerConnectionStringBuilder["Server"]; set => InnerConnectionStringBuilder["Server"] = value; }

        /// <summary>
        /// Nie wykorzystywane.
        /// </summary>
        public override bool Encrypt { get => InnerConnectionStringBuilder.TryGetValue("Use Encryption for Data", out object encrypt) && Convert.ToBoolean(encrypt); set => InnerConnectionStringBuilder["Use Encryption for Data"] = value; }

        /// <summary>
        /// Nazwa bazy docelowej.
        /// </summary>
        public override string InitialCatalog { get => (string)InnerConnectionStringBuilder["Database"]; set => InnerConnectionStringBuilder["Database"] = value; }

        /// <summary>
        /// Czy połączenie będzie używać uprawnień przypisanych do konta uruchamiającego proces.
        /// </summary>
        public override bool IntegratedSecurity { get => InnerConnectionStringBuilder.TryGetValue("Trusted_Connection", out object trusted) && Convert.ToString(trusted) == "yes"; set => InnerConnectionStringBuilder["Trusted_Connection"] = value ? "yes" : "no"; }

        /// <summary>
        /// Hasło do użytego konta MS SQL'a.
        /// </summary>
        public override string Password { get => (string)InnerConnectionStringBuilder["Password"]; set => InnerConnectionStringBuilder["Password"] = value; }

        /// <summary>
        /// Czy zachować login i hasło w obiekcie połączenia.
        /// </summary>
        public override bool PersistSecurityInfo { get => InnerConnectionStringBuilder.PersistSecurityInfo; set => InnerConnectionStringBuilder.PersistSecurityInfo = value; }

        /// <summary>
        /// Nazwa konta MS SQL'a użytego do połączenia.
        /// </summary>
        public override string UserID { get => (string)InnerConnectionStringBuilder["User ID"]; set => InnerConnectionStringBuilder["User ID"] = value; }

        /// <summary>
        /// Provider strimga połączenia.
        /// </summary>
        public string Provider { get => InnerConnectionStringBuilder.Provider; set => InnerConnectionStringBuilder.Provider = value; }
    }
}
