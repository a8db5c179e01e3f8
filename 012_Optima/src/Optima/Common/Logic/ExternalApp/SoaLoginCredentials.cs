/*
 * Holds the connection parameters for the SOA service: server, configuration database,
 * Windows-authentication flag and licence key server, plus two mutable flags, DefaultValues and
 * UpdateSoaConfigFile. Equality, the hash code and ToString use only the four connection values
 * and ignore both flags. IsEmpty tests only server and database, and OptimaConnectString formats
 * them into the string stored in the SOA config files.
 */
using Optima.Common.Helpers;

namespace Optima.Common.Logic.ExternalApp
{
    /// <summary>
    /// Struktura do przechowywania parametrów połączenia SOA
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    public class SoaLoginCredentials : System.IEquatable<SoaLoginCredentials>
    {
        private readonly string serverName;
        private readonly string configDataBaseName;
        private readonly bool windowsAuthentication;
        private readonly string licenceKeyServerName;
        private bool defaultValues;
        private bool updateSoaConfigFile;

        /// <summary>
        /// UpdateSoaConfigFile always starts false. Callers set it after checking IsEmpty.
        /// </summary>
        public SoaLoginCredentials(string serverName, string configDataBaseName, bool windowsAuthentication, string licenceKeyServerName, bool defaultValues)
        {
            this.serverName = serverName;
            this.configDataBaseName = configDataBaseName;
            this.windowsAuthentication = windowsAuthentication;
            this.licenceKeyServerName = licenceKeyServerName;
            this.DefaultValues = defaultValues;
            this.UpdateSoaConfigFile = false;
        }

        /// <summary>
        /// Empty credentials: blank names with Windows authentication on, which makes IsEmpty true.
        /// </summary>
        public SoaLoginCredentials()
        {
            this.serverName = string.Empty;
            this.configDataBaseName = string.Empty;
            this.windowsAuthentication = true;
            this.licenceKeyServerName = string.Empty;
            this.DefaultValues = false;
            this.UpdateSoaConfigFile = false;
        }

        /// <summary>
        /// DefaultValues and UpdateSoaConfigFile are ignored, so two objects that differ only in
        /// these flags compare equal.
        /// </summary>
        public bool Equals(SoaLoginCredentials other)
        {
            if ((object)other == null)
                return false;
            if (object.ReferenceEquals(this, other))
                return true;
            return object.Equals((object)other.ServerName, (object)this.ServerName) && object.Equals((object)other.ConfigDataBaseName, (object)this.ConfigDataBaseName) && (other.WindowsAuthentication.Equals(this.WindowsAuthentication) && object.Equals((object)other.LicenceKeyServerName, (object)this.LicenceKeyServerName));
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as SoaLoginCredentials);
        }

        /// <summary>
        /// Combines the same four values as Equals, multiplying by 487 and XOR-ing each next hash,
        /// with 0 for null strings; this keeps equal objects on equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            int num1 = ((((this.ServerName != null ? this.ServerName.GetHashCode() : 0) * 487 ^ (this.ConfigDataBaseName != null ? this.ConfigDataBaseName.GetHashCode() : 0)) * 487 ^ this.WindowsAuthentication.GetHashCode()) * 487);
            string licenceKeyServerName = this.LicenceKeyServerName;
            int num2 = licenceKeyServerName != null ? licenceKeyServerName.GetHashCode() : 0;
            return num1 ^ num2;
        }

        /// <summary>
        /// object.Equals returns true when both sides are null and false when only one is, and
        /// otherwise calls the overridden Equals.
        /// </summary>
        public static bool operator ==(SoaLoginCredentials left, SoaLoginCredentials right)
        {
            return object.Equals((object)left, (object)right);
        }

        public static bool operator !=(SoaLoginCredentials left, SoaLoginCredentials right)
        {
            return !object.Equals((object)left, (object)right);
        }

        public override string ToString()
        {
            return string.Format("ServerName: {0}, ConfigDataBaseName: {1}, WindowsAuthentication: {2}, LicenceKeyServerName: {3}", (object)this.ServerName, (object)this.ConfigDataBaseName, (object)this.WindowsAuthentication, (object)this.LicenceKeyServerName);
        }

        /// <summary>
        /// The licence key server is not checked, so credentials that have only a licence server
        /// still count as empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return (string.IsNullOrEmpty(this.ServerName) || string.IsNullOrEmpty(this.ConfigDataBaseName));
            }
        }

        /// <summary>
        /// The format is the database, then the server, then "NT=" with the flag converted by
        /// ToInt. For example, database "KNF" on server "SRV1" gives "NET:KNF,SRV1,NT=" followed by
        /// that number.
        /// </summary>
        public string OptimaConnectString
        {
            get
            {
                return string.Format("NET:{0},{1},NT={2}", (object)this.ConfigDataBaseName, (object)this.ServerName, (object)this.WindowsAuthentication.ToInt());
            }
        }

        public string ServerName
        {
            get { return this.serverName; }
        }

        public string ConfigDataBaseName
        {
            get { return this.configDataBaseName; }
        }

        public bool WindowsAuthentication
        {
            get { return this.windowsAuthentication; }
        }

        public string LicenceKeyServerName
        {
            get { return this.licenceKeyServerName; }
        }

        public bool DefaultValues
        {
            get
            {
                return this.defaultValues;
            }
            set
            {
                this.defaultValues = value;
            }
        }

        /// <summary>
        /// UpdateSoaConfig checks this flag first; when it is false the SOA config file is not
        /// touched.
        /// </summary>
        public bool UpdateSoaConfigFile
        {
            get
            {
                return this.updateSoaConfigFile;
            }
            set
            {
                this.updateSoaConfigFile = value;
            }
        }
    }
}
