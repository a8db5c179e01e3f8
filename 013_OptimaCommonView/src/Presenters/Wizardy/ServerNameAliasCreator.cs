/*
 * Helps set up SQL Server connections: it checks and parses "ip[:port]" text, writes client
 * aliases to the registry, and queries a server through ADODB. GetServerDataFromIpAddress
 * validates with IsIpAddressValid and builds alias data that RegisterSqlServerAliasInRegistry
 * stores under both the 32-bit and 64-bit registry views. GetServerName and GetFullIpAddress each
 * open a connection through CreateConnection, read the first row of a query and close the
 * connection in finally.
 */
using ADODB;
using System;
using System.Linq;
using System.Security.Principal;

namespace Optima.Common.View.Presenters.Wizardy
{
    public class ServerNameAliasCreator
    {
        public string GetServerDataFromIpAddress(string input)
        {
            if (!IsIpAddressValid(input))
            {
                throw new ArgumentException("Input " + input + " is not a valid ip address.");
            }

            var DataParsed = input.Split(':');
            var ip = DataParsed[0];
            var port = DataParsed.Length == 2 ? DataParsed[1] : null;

            var portString = port != null ? "," + port : "";

            return "DBMSSOCN," + ip + portString;
        }

        public void RegisterSqlServerAliasInRegistry(string alias, string data)
        {
            string WoW64KeyPath = @"SOFTWARE\WOW6432Node\Microsoft\MSSQLServer\Client\ConnectTo";
            string keyPath = @"SOFTWARE\Microsoft\MSSQLServer\Client\ConnectTo";

            // The alias is written to the WOW6432Node path in the 32-bit view and to the plain
            // path in the 64-bit view.
            using (var hklm = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32))
            {
                using (var key = hklm.OpenSubKey(WoW64KeyPath, true))
                {
                    // If the ConnectTo key does not exist, OpenSubKey gives null and the value is
                    // silently not written.
                    key?.SetValue(alias, data, Microsoft.Win32.RegistryValueKind.String);
                }
            }

            using (var hklm = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64))
            {
                using (var key = hklm.OpenSubKey(keyPath, true))
                {
                    key?.SetValue(alias, data, Microsoft.Win32.RegistryValueKind.String);
                }
            }
        }

        public string GetServerName(string userWrittenServerName, bool trustedConnection, string username = "", string password = "")
        {
            Connection connection = null;
            try
            {
                connection = CreateConnection(userWrittenServerName, trustedConnection, username, password);
                object p;
                var result = connection.Execute($@"SELECT @@SERVERNAME", out p);
                // Only the first field of the first row is read, which holds the name the server
                // reports for itself.
                return result.Fields[0].Value.ToString();
            }
            finally
            {
                // If CreateConnection throws, connection is still null and the null-conditional
                // skips Close.
                connection?.Close();
            }
        }

        public string GetFullIpAddress(string userWrittenServerName, bool trustedConnection, string username = "", string password = "")
        {
            Connection connection = null;
            try
            {
                connection = CreateConnection(userWrittenServerName, trustedConnection, username, password);
                Recordset recordset;

                object p;
                // The filter keeps only rows with a TCP port and a dotted four-part address;
                // DISTINCT removes duplicates.
                recordset = connection.Execute(@"
SELECT DISTINCT local_net_address, local_tcp_port
FROM sys.dm_exec_connections 
WHERE local_tcp_port IS NOT NULL  and local_net_address like '%.%.%.%'", out p);
                return string.Format("{0}:{1}", recordset.Fields[0].Value, recordset.Fields[1].Value);
            }
            finally
            {
                connection?.Close();
            }
        }

        /// <summary>
        /// Determines if application is run with elevated privilages
        /// </summary>
        /// <returns></returns>
        public bool IsCurrentProcessElevated()
        {
            // The check is whether the current Windows identity holds the Administrators role.
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());

            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Checks if input is valid IP address, with port as optional parameter
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public bool IsIpAddressValid(string input)
        {
            var DataParsed = input.Split(':');

            if (DataParsed.Length == 0 || DataParsed.Length > 2)
            {
                return false;
            }

            var ip = DataParsed[0];
            var port = DataParsed.Length == 2 ? DataParsed[1] : null;


            var IpParts = ip.Split('.');

            if (IpParts.Length == 4)
            {
                if (IpParts.All(part => byte.TryParse(part, out _)))
                {
                    // A port only has to parse as uint, and without a colon the address alone is
                    // enough.
                    return port == null || uint.TryParse(port, out _);
                }
            }

            return false;
        }

        public bool IpAddressContainsPort(string input)
        {
            var DataParsed = input.Split(':');

            var containsPort = false;
            if (DataParsed.Length == 2)
            {
                containsPort = uint.TryParse(DataParsed[1], out var _);
            }

            return IsIpAddressValid(input) && containsPort;
        }

        /// <summary>
        /// Create connection in ADODB, return connected connection.
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="trustedConnection"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private Connection CreateConnection(string serverName, bool trustedConnection, string username = "", string password = "")
        {
            string trusCn = trustedConnection ? "Yes" : "No";

            // Credentials are left out of this string and passed to Open separately. With
            // Trusted_Connection=Yes the Windows identity is used.
            var connectionString = "Provider=SQLOLEDB;Server=" + serverName +
                ";Persist Security Info=False;Trusted_Connection=" + trusCn;

            // Client-side cursors are set before Open, so the recordsets returned by Execute use
            // them.
            Connection connection = new Connection {CursorLocation = CursorLocationEnum.adUseClient};

            try
            {
                connection.Open(connectionString, username, password);
                return connection;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
