/*
 * Holds database server details supplied by the caller and derives a short display name from the
 * version text. All values are fixed at construction. The server type is not exposed; it only
 * decides how SimpleVersionName cuts the version text.
 */
using System;
using System.ComponentModel;
using Optima.Common.Enums;

namespace Optima.Common.DataAccess.Querying
{

    [Localizable(false)]
    public class ServerInfo
    {
        #region private fields
        private readonly DbServerType _serverType;
        private readonly string _edition;
        private readonly string _version;
        private readonly string _productLevel;
        private readonly string _versionName;

        #endregion private fields

        /// <summary>
        /// The arguments come in the order type, version name, product level, version, edition,
        /// which callers must follow.
        /// </summary>
        public ServerInfo(
            DbServerType serverType,
            string versionName,
            string productLevel,
            string version,
            string edition
            )
        {
            _serverType = serverType;
            _versionName = versionName;
            _productLevel = productLevel;
            _version = version;
            _edition = edition;
        }

        #region public methods

        public string Edition
        {
            get { return _edition; }
        }

        public string Version
        {
            get { return _version; }
        }

        public string ProductLevel
        {
            get { return _productLevel; }
        }

        public string VersionName
        {
            get { return _versionName; }
        }

        /// <summary>
        /// Takes the text before the first "-" (or before "," for PostgreSQL) of the version
        /// string. If that separator is missing, the whole version string is used.
        /// </summary>
        public String SimpleVersionName
        {
            get
            {
                // A null or empty version name gives an empty string before any separator search.
                if (string.IsNullOrEmpty(VersionName)) return String.Empty;
                if (_serverType == DbServerType.PostgreSql)
                {
                    int commaIndex = VersionName.IndexOf(",", StringComparison.InvariantCulture);
                    return commaIndex < 0 ? VersionName : VersionName.Substring(0, commaIndex);
                }
                int dashIndex = VersionName.IndexOf("-", StringComparison.InvariantCulture);
                string result1 = dashIndex < 0 ? VersionName : VersionName.Substring(0, dashIndex);
                // For a SQL Server 2005 name the product level is appended in parentheses. The cut
                // text keeps the space before the dash, so "Microsoft SQL Server 2005 - ..." with
                // level "SP2" gives "Microsoft SQL Server 2005 (SP2)".
                if (result1.Contains("Microsoft SQL Server 2005"))

                    return result1 + "(" + ProductLevel + ")";//hardcoded
                return result1;
            }
        }
        #endregion public methods
    }
}
