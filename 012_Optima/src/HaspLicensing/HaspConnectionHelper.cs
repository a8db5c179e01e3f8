using System;
using System.Runtime.InteropServices;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using log4net;

namespace HaspLicensing
{
    /// <summary>
    /// Klasa pomocnicza do pobierania informacji o liconcji.
    /// </summary>
    internal class HaspConnectionHelper
    {
        private readonly OptimaContext mContext;

        private static readonly ILog Log = LogManager.GetLogger(typeof(HaspConnectionHelper));

        public HaspConnectionHelper(OptimaContext aOptimaContext)
        {
            mContext = aOptimaContext;
        }

        /// <summary>
        /// Pobiera aktualne połączenie HASP (ADODB.Connection), serwer hasp i parametr QualifiedName.
        /// </summary>
        /// <returns>Połączenie, skrócona nazwa serwera (np. '::ServerName') i parametr QualifiedName</returns>
        public (ADODB.Connection, string, string) GetHaspConnectionData()
        {
            // A null connection gives three nulls, so callers must check Item1.
            ADODB.Connection lHaspConnection = mContext.OptimaAccess.Application.HASPConnection;
            if (lHaspConnection == null)
                return (null, null, null);

            string lHaspServerQualifiedName = mContext.OptimaAccess.Application.HASPKeyServer;
            // Everything before "::" is dropped, so "HOST::Inst" becomes "::Inst". A name that
            // starts with "::" or has no "::" is kept whole.
            int lServerIndex = lHaspServerQualifiedName.IndexOf("::");
            if (lServerIndex > 0)
                lHaspServerQualifiedName = lHaspServerQualifiedName.Substring(lServerIndex);

            string xpLicenseParameters = BuildQualifiedNameArg(lHaspServerQualifiedName);
            return (lHaspConnection, lHaspServerQualifiedName, xpLicenseParameters);
        }

        /// <summary>
        /// Sprawdza, czy jest podana licencja i czy moduł ma ustawioną podaną opcję.
        /// </summary>
        /// <param name="aLicense">Sprawdzana licencja.</param>
        /// <param name="aModuleType">Typ modułu.</param>
        /// <param name="aModuleValue">Wartość opcji modułu.</param>
        /// <returns></returns>
        public bool HasLicenseWithOption(License aLicense, PrimaModul aModuleType, int aModuleValue)
        {
            return mContext.LicenseManager.HasLicense(aLicense)
                   && HasModuleOption(aModuleType, aModuleValue);
        }

        /// <summary>
        /// Sprawdzany jest numer modułu oraz wartość licencji przypisana do modułu.
        /// </summary>
        /// <param name="lModuleType">Licencyjny typ modułu</param>
        /// <param name="lModuleValue">Wartość licencji, sprawdzanej dla tego modułu</param>
        /// <returns></returns>
        public bool HasModuleOption(PrimaModul lModuleType, int lModuleValue)
        {
            int lHaspOptions = mContext.OptimaAccess.Application.HASPGetLicenceOptionInfo(((int)lModuleType));

            // Every bit of the requested value must be set. Options 6 with value 2 is true, value
            // 9 is false, and value 0 is always true.
            return (lHaspOptions & lModuleValue) == lModuleValue;
        }

        /// <summary>
        /// Sprawdza, czy na podanym serwerze HASP jest licencja dla danego modułu.
        /// </summary>
        /// <param name="aHaspServer"></param>
        /// <param name="lValue"></param>
        /// <returns></returns>
        public bool HasModuleOnServer(string aHaspServer, PrimaModul lValue)
        {
            Log.InfoFormat("{0}", aHaspServer);

            var lDane = GetHaspConnectionDataForServer(aHaspServer);
            var lHaspConnection = lDane.Item1;
            var lHaspServer = lDane.Item2;
            var lHaspServerQualifiedName = lDane.Item3;

            if (lHaspConnection == null)
                return false;

            if (!string.IsNullOrEmpty(lHaspServer))
                Log.InfoFormat("{0} {1}", aHaspServer, lHaspServer);

            ADODB.Recordset lRs = lHaspConnection.Execute("master..xp_HASPLicenceStateInfo" + lHaspServerQualifiedName, out _);
            if (lRs.State == (int)ADODB.ObjectStateEnum.adStateOpen && lRs.EOF == false)
            {
                while (lRs.EOF == false)
                {
                    if ((int)lRs.Fields["FAS"].Value == (int)lValue)
                        return true;

                    lRs.MoveNext();
                }
            }
            return false;
        }

        /// <summary>
        /// Zwrócenie parametrów do xpLicenseParameters z przekazanego qualifiedname
        /// </summary>
        /// <param name="aServerQualifiedName"></param>
        /// <returns></returns>
        public string BuildQualifiedNameArg(string aServerQualifiedName)
        {
            if (string.IsNullOrEmpty(aServerQualifiedName))
            {
                return string.Empty;
            }
            // Single quotes are removed, not escaped. "::Inst" gives " @QualifiedName=
            // 'qualifiedname::Inst'", and a null or empty name gives no argument at all.
            return " @QualifiedName= 'qualifiedname" + aServerQualifiedName.Replace("'", "") + "'";
        }

        /// <summary>
        /// Sprawdza, czy moduł o podanym numerze FAS ma oryginalną liczbę licencji większą od 0
        /// </summary>
        /// <param name="lModul"></param>
        /// <returns></returns>
        public bool HasOriginalCount(int lModul)
        {
            var lDane = GetHaspConnectionData(); // (HaspConnection, HaspServer, HaspServerQualifiedName)
            var lHaspConnection = lDane.Item1;
            var lHaspServerQualifiedName = lDane.Item3;

            ADODB.Recordset lRs = lHaspConnection.Execute("master..xp_HASPLicenceStateInfo" + lHaspServerQualifiedName, out _);
            if (lRs.State == (int)ADODB.ObjectStateEnum.adStateOpen && lRs.EOF == false)
            {
                while (lRs.EOF == false)
                {
                    if ((int)lRs.Fields["FAS"].Value == lModul)
                    {
                        // Only the first row with this FAS is checked. Convert accepts field types
                        // other than int.
                        return Convert.ToInt32(lRs.Fields["Original Count"].Value) > 0;
                    }

                    lRs.MoveNext();
                }
            }
            return false;
        }

        /// <summary>
        /// Pobiera aktualne połączenie HASP (ADODB.Connection), skróconą nazwę serwera oraz parametr QualifiedName dla podanego serwera
        /// </summary>
        /// <param name="aHaspServerStr">Nazwa serwera HASP, np. KOMPUTER::Instancja</param>
        /// <returns></returns>
        private (ADODB.Connection, string, string) GetHaspConnectionDataForServer(string aHaspServerStr)
        {
            ADODB.Connection lHaspConnection = mContext.OptimaAccess.Application.HASPConnection;
            // Unlike GetHaspConnectionData, a connection that is not open also counts as missing.
            if (lHaspConnection == null || lHaspConnection.State != (int)ADODB.ObjectStateEnum.adStateOpen)
                return (null, null, null);

            string lHaspServerQualifiedName = GetShortServerName(aHaspServerStr);
            string lXPLicenseParameters = BuildQualifiedNameArg(lHaspServerQualifiedName);
            return (lHaspConnection, lHaspServerQualifiedName, lXPLicenseParameters);
        }

        /// <summary>
        /// Zwraca skróconą nazwę servera.
        /// </summary>
        /// <param name="aHaspServerStr">np. KOMPUTER::Instancja</param>
        /// <returns></returns>
        private string GetShortServerName(string aHaspServerStr)
        {
            string lHaspServer = string.Empty;
            string lHsp = aHaspServerStr;

            // An empty server name falls back to the "Serwer" value under the key server registry
            // key.
            if (string.IsNullOrEmpty(lHsp))
            {
                RegistryHelper lRegistryHelper = new RegistryHelper();
                var lServerRegistryKey = lRegistryHelper.KeyServerRegistryKey;
                if (lServerRegistryKey != null)
                {
                    lHsp = lServerRegistryKey.GetValue("Serwer", String.Empty).ToString();
                }
            }

            if (!string.IsNullOrEmpty(lHsp))
            {
                int lServerIndex = lHsp.IndexOf("::");
                // Unlike GetHaspConnectionData, a name without "::" after position 0 gives an
                // empty result, and the procedure is then called without a qualified name.
                if (lServerIndex > 0)
                {
                    lHaspServer = lHsp.Substring(lServerIndex);
                }
            }
            return lHaspServer;
        }
    }
}
