/*
 * An immutable pair holding the real SQL Server name and, when the input was an alias, the alias
 * itself. It is built by resolving the input through ServerNameHelper, and VisibleName shows the
 * alias first with the real name in parentheses.
 */
using System;
using Optima.Common.Logic.Helpers;

namespace Optima.Common.View.IBard24.Backup
{

    public struct OpIBardBackupSqlServerInfo
    {
        private readonly string _name;
        private readonly string _alias;

        public static OpIBardBackupSqlServerInfo FromSqlServerName(string sqlServerName)
        {
            string sqlservername = ServerNameHelper.GetSqlServerNameFromSqlAlias(sqlServerName);
            // Unlike the host struct, this keeps the input string as the alias unchanged, not a
            // host name derived from it.
            string alias = sqlservername == sqlServerName ? String.Empty : sqlServerName;
            return new OpIBardBackupSqlServerInfo(sqlservername, alias);
        }

        public OpIBardBackupSqlServerInfo(string name, string alias)
        {
            _name = name;
            _alias = alias;
        }

        /// <summary>
        /// Default value with null Name and Alias; HasAlias is false and VisibleName returns the
        /// null Name.
        /// </summary>
        public static readonly OpIBardBackupSqlServerInfo Empty;
        public readonly string Name { get { return _name; } }

        public readonly string Alias { get { return _alias; } }

        public bool HasAlias { get { return !String.IsNullOrEmpty(Alias); } }

        public string VisibleName { get { return !HasAlias ? Name : Alias + " (" + Name + ")"; } }
    }
}
