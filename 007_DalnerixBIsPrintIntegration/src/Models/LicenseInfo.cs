namespace Dalnerix.BI.sPrint.Integration.Models
{
    /// <summary>
    /// The licence server the sPrint backend checks its licence against: the server's kind, its address and the HASP
    /// key number, with the login and password of a server that asks for them. Written from its callers (012
    /// LegacySPrint's GetLicenseInfo, LicenseConversion); the proxies hand it on to the backend in CustomData
    /// under <see cref="CustomDataKey"/>.
    /// </summary>
    public class LicenseInfo
    {
        public const string CustomDataKey = "LicenseInfo";

        /// <summary>A licence server reached with a SQL login and password.</summary>
        public LicenseInfo(string server, string key, string login, string password)
        {
            ServerType = LicenseServerType.SqlLogin;
            Server = server;
            Key = key;
            Login = login;
            Password = password;
        }

        /// <summary>A licence server that needs no credentials (Dalnerix) or takes the Windows user (SqlIntegratedSecurity).</summary>
        public LicenseInfo(LicenseServerType serverType, string server, string key)
        {
            ServerType = serverType;
            Server = server;
            Key = key;
        }

        public LicenseServerType ServerType { get; }
        public string Server { get; }
        public string Key { get; }
        public string Login { get; }
        public string Password { get; }
    }

    public enum LicenseServerType
    {
        Dalnerix,
        SqlIntegratedSecurity,
        SqlLogin
    }

    /// <summary>The file format of PrintToFile; the backend gets it in CustomData under "FileFormat".</summary>
    public enum FileFormat
    {
        Pdf,
        Docx,
        Xlsx
    }
}
