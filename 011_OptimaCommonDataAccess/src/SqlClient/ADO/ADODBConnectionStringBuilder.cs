/*
 * Typed accessors over DbConnectionStringBuilder's keyword dictionary: each property reads or
 * writes one ADO keyword, and absent keywords read back as defaults instead of throwing.
 */
using System.Data.Common;

namespace Optima.Common.DataAccess.SqlClient.ADO
{
    /// <summary>
    /// Builds the OLE DB / ADO form of a connection string (Provider=...;Data Source=...), which the
    /// ADO consumers of the configuration database open.
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    public class ADODBConnectionStringBuilder : DbConnectionStringBuilder
    {
        public void SetProvider(string provider)
        {
            this["Provider"] = provider;
        }

        public int ConnectTimeout
        {
            // An absent keyword gives 0; a stored value that is not numeric makes Convert.ToInt32
            // throw FormatException.
            get { return TryGetValue("Connect Timeout", out var value) ? System.Convert.ToInt32(value) : 0; }
            set { this["Connect Timeout"] = value; }
        }

        public string DataSource
        {
            get { return GetString("Data Source"); }
            set { this["Data Source"] = value; }
        }

        public string InitialCatalog
        {
            get { return GetString("Initial Catalog"); }
            set { this["Initial Catalog"] = value; }
        }

        /// <summary>
        /// Integrated security is written as ADO expects it (Integrated Security=SSPI) and left out
        /// otherwise.
        /// </summary>
        public bool IntegratedSecurity
        {
            // Exact, case-sensitive match: a value of sspi or true reads back as false.
            get { return GetString("Integrated Security") == "SSPI"; }
            set
            {
                if (value)
                    this["Integrated Security"] = "SSPI";
                else
                    Remove("Integrated Security");
            }
        }

        public string Password
        {
            get { return GetString("Password"); }
            set { this["Password"] = value; }
        }

        public bool PersistSecurityInfo
        {
            // Absent gives false; a stored string other than True or False in any case makes
            // Convert.ToBoolean throw FormatException.
            get { return TryGetValue("Persist Security Info", out var value) && System.Convert.ToBoolean(value); }
            set { this["Persist Security Info"] = value; }
        }

        public string UserID
        {
            get { return GetString("User ID"); }
            set { this["User ID"] = value; }
        }

        private string GetString(string keyword)
        {
            // Returns string.Empty, never null, when the keyword is absent, so callers test for
            // empty rather than null.
            return TryGetValue(keyword, out var value) ? System.Convert.ToString(value) : string.Empty;
        }
    }
}
