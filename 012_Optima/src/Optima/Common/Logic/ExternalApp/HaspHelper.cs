/*
 * Checks whether a HASP key server reports a licence for a given module by running
 * master..xp_HASPLicenceStateInfo over an open ADODB connection and scanning its FAS column. When
 * the server name contains "::", the part from that separator onward is passed as the qualified
 * name. The name comes from the argument or, when that is empty, from the Serwer registry value.
 */
using System;
using System.Data;
using ADODB;
using log4net;
using Optima.Common.Helpers;
using Microsoft.Win32;

namespace Optima.Common.Logic.ExternalApp
{
	[System.ComponentModel.Localizable(false)]
    public class HaspHelper
    {
        private static readonly RegistryHelper registryHelper = new RegistryHelper();

        #region ===== Public methods

        /// <summary>
        /// Returns false unless the connection exists and its State is 1 (open). Returns true at
        /// the first row whose FAS equals the module number, and false when no row matches or the
        /// recordset is closed or empty.
        /// </summary>
        public bool CheckLicence(ADODB.Connection rHaspConnection, string haspServerName, Common.Licensing.PrimaModul modul)
        {
            ILog logger = LogManager.GetLogger(typeof(HaspHelper));
            logger.InfoFormat("{0}", haspServerName);
            if (rHaspConnection == null)
                return false;
            if (rHaspConnection.State != 1)
                return false;
            string spname = GetQualifiedString(haspServerName);

            if (spname.Length > 0)
            {
                logger.InfoFormat("{0} {1}", haspServerName, spname);
                // Example: server host::abc gives spname ::abc and the parameter
                // 'qualifiedname::abc'. Single quotes are removed from spname before it goes into
                // the quoted literal.
                Recordset rsLicence = rHaspConnection.Execute(
                                      "master..xp_HASPLicenceStateInfo @QualifiedName= 'qualifiedname"
                                       + spname.Replace("'", "") + "'", out object _, -1);
                if ((rsLicence.State == 1) && (!rsLicence.EOF))
                {
                    do
                    {
                        if ((int)rsLicence.Fields["FAS"].Value == (int)modul) return true;
                        rsLicence.MoveNext();
                    }
                    while (!rsLicence.EOF);
                }
            }
            else
            {
                Recordset rsLicence = rHaspConnection.Execute("master..xp_HASPLicenceStateInfo", out object _, -1);
                if ((rsLicence.State == 1) && (!rsLicence.EOF))
                {
                    do
                    {
                        if ((int)rsLicence.Fields["FAS"].Value == (int)modul)
                            return true;
                        rsLicence.MoveNext();
                    }
                    while (!rsLicence.EOF);
                }
            }
            return false;

         }

        /// <summary>
        /// The result keeps the separator itself. A name that starts with :: (index 0) or lacks it
        /// gives an empty string, and CheckLicence then calls the procedure unqualified.
        /// </summary>
        private string GetQualifiedString(string haspServer)
        {
            string result = string.Empty;
            string keyServerName = haspServer;

            if (string.IsNullOrEmpty(keyServerName))
            {
                
                var kreg = new RegistryHelper().KeyServerRegistryKey;
                if (kreg != null)
                {
                    keyServerName = kreg.GetValue("Serwer", "").ToString();
                }
            }
            if (!string.IsNullOrEmpty(keyServerName))
            {
                int p = keyServerName.IndexOf("::");
 
                if (p > 0)
                {
                    result = keyServerName.Substring(p);
                }

            }
            return result;
        }

        #endregion ===== Public methods
        #region ===== Public properties

        /// <summary>
        /// Reads the Serwer value through the shared RegistryHelper and returns an empty string
        /// when the key or value is missing.
        /// </summary>
        public string SerwerName
        {
            get
            {
                string result = string.Empty;
                RegistryKey kluczSerwera = registryHelper.KeyServerRegistryKey;
                if (kluczSerwera  != null)
                {
                    result = kluczSerwera.GetValue("Serwer", "").ToString();
                }
                return result.IsNullOrEmpty() ? string.Empty : result;
            }
        }

        #endregion   ===== Public properties
    }
}
