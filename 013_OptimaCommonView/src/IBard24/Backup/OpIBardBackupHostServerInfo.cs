/*
 * Describes the host machine behind a SQL Server name for backup screens. FromSqlServerName
 * resolves a possible SQL alias to the real server name, derives host names from both the real
 * name and the input, optionally looks up an IP, and packs the results into an immutable struct.
 * The display properties then combine the alias and the name.
 */
using System;
using Optima.Common.Helpers;
using Optima.Common.Logic.Helpers;

namespace Optima.Common.View.IBard24.Backup
{
    public struct OpIBardBackupHostServerInfo
    {
        private readonly string _name;
        private readonly string _alias;
        private readonly string _ip;

        public static OpIBardBackupHostServerInfo FromSqlServerName(string sqlServerName, bool checkIp = true)
        {
            string sqlservername = ServerNameHelper.GetSqlServerNameFromSqlAlias(sqlServerName);
            string name = ServerNameHelper.GetHostNameFromSqlServerName(sqlservername);
            // Alias is filled only when resolving the input changed it, meaning the input was an
            // alias. In that case it holds GetHostNameFromSqlServerName applied to the original
            // input.
            string alias = sqlservername == sqlServerName ? String.Empty : ServerNameHelper.GetHostNameFromSqlServerName(sqlServerName);
            // With checkIp false no DNS lookup is made, Ip stays empty and HasKnownIp is false.
            string ip = checkIp ? DnsHelper.GetIpAddressForHostName(name) : String.Empty;
            return new OpIBardBackupHostServerInfo(name, alias, ip);
        }

        public OpIBardBackupHostServerInfo(string name, string alias, string ip)
        {
            _name = name;
            _alias = alias;
            _ip = ip;
        }

        /// <summary>
        /// Default struct value with all three strings null; HasAlias and HasKnownIp treat null the
        /// same as empty.
        /// </summary>
        public static readonly OpIBardBackupHostServerInfo Empty;
        public readonly string Name { get { return _name; } }

        public readonly string Alias { get { return _alias; } }

        public readonly string Ip { get { return _ip; } }

        public bool HasAlias { get { return !String.IsNullOrEmpty(Alias); } }

        public bool HasKnownIp { get { return !String.IsNullOrEmpty(Ip); } }

        /// <summary>
        /// Example: alias ALIAS1 resolving to host HOST1 shows as "ALIAS1 (HOST1)"; without an
        /// alias it shows just "HOST1".
        /// </summary>
        public string VisibleName { get { return !HasAlias ? Name : Alias + " (" + Name + ")"; } }
    }
}
