/*
 * Reads and writes ePracownik settings in the company database and finds the version of a
 * cooperating XL database. Instance members build a new SqlDataAccessor from the stored
 * credentials on every call and use fixed numeric company-value ids. Static members ask the
 * configuration tables whether XL cooperation is on, then read the version either through a COM
 * import object or with a query against the XL server and database. The version is cached in a
 * static field that starts with the sentinel "#", is refreshed on each XlWersja read and is read
 * by WersjaXl.
 */
using System;
using System.Text;

using log4net;

using Microsoft.Win32;

using Optima.Common.Enums;
using Optima.Common.Helpers;

using Optima.Common.Logic.ExternalApp;

namespace Optima.Common.Logic.ePracownik
{
    public class ePracownikHelper
    {
        /// <summary>
        /// Whose domain the ePracownik service runs on (EPracownikDane.DomenaTyp): 0 is the maker's domain
        /// (EPracownikDane.Domena reads DomenaDalnerix for it), any other the company's own.
        /// </summary>
        public enum DomenaTypEnum
        {
            Dalnerix = 0,
            Wlasna = 1
        }

        /// <summary>
        /// "#" means not fetched yet. Any other value, including empty, is returned by WersjaXl
        /// without a new query.
        /// </summary>
        private static string wersjaXlCache;
        /// <summary>
        /// Configuration path read in PobierzVersjeXL to choose between the COM object and a direct
        /// SQL query.
        /// </summary>
        private static string connectionTypeXlKey;
        /// <summary>
        /// Supplies the server, database and NT-login flag for every SqlDataAccessor the instance
        /// members create.
        /// </summary>
        private readonly OptimaCredentials credentials;

        public ePracownikHelper(OptimaCredentials optimaCredentials)
        {
            credentials = optimaCredentials;
        }

        public static string XlWersja
        {
            get 
            {
                bool wspolpracaZXl = false;
                string wersja = string.Empty;
                try
                {
                    // PobierzVersjeXL checks the status again itself, so one read of XlWersja runs
                    // the status query twice.
                    wspolpracaZXl = PobierzTylkoStatus();
                    // The chained assignment refreshes the cache on every read, so the WersjaXl
                    // call below returns this value without another query.
                    wersja = wersjaXlCache = PobierzVersjeXL();
                }
                catch (Exception ex)
                {
                    Optima.Common.log4netExtensions.Log4NetExtensions.ErrorSpec(LogManager.GetLogger(typeof(ePracownikHelper)), "XlWersja", ex);
                }
                // Cooperation that is on but yields no version, for example a missing server name,
                // becomes an OptimaMessageException with XlWSQL. With cooperation off, the result
                // is just an empty string.
                if (wspolpracaZXl && StringExtensions.IsNullOrEmpty(wersja))
                {
                    LogManager.GetLogger(typeof(ePracownikHelper)).Info("XlWersja:  " + wspolpracaZXl + " | " + wersja);
                    throw new Optima.Common.Exceptions.OptimaMessageException(OptimaMessageId.XlWSQL);
                }
                return wspolpracaZXl ? WersjaXl : string.Empty;
            }
        }

        public static string WersjaXl
        {
            get
            {
                // Queries only while the sentinel is present; afterwards the cached value is
                // reused until XlWersja overwrites it.
                if (wersjaXlCache.Equals("#"))
                {
                    wersjaXlCache = PobierzVersjeXL();
                }
                return wersjaXlCache;
            }
        }

        public string ePracownikHash
        {
            get
            {
                SqlDataAccess.SqlDataAccessor dataAccessor = new SqlDataAccess.SqlDataAccessor(
                    credentials.NazwaSerweraSql, credentials.NazwaBazyDanych, credentials.LogowanieNT
                );
                // Reads the text stored under company id 2225 with a new accessor on every access,
                // without caching.
                return dataAccessor.GetCompanyValueText(2225);
            }
        }

        public bool PelnaSynchronizacja(OptimaJobType jobType)
        {
            int securityId = GetSecurityID(jobType);
            SqlDataAccess.SqlDataAccessor dataAccessor = new SqlDataAccess.SqlDataAccessor(
                credentials.NazwaSerweraSql, credentials.NazwaBazyDanych, credentials.LogowanieNT
            );

            // Any stored value other than 2, for example 1 or 0, counts as a full sync.
            return dataAccessor.GetCompanyIntValue(securityId) != 2;
        }

        public void PelnaSynchronizacjaSetValue(OptimaJobType jobType, bool value)
        {
            int securityId = GetSecurityID(jobType);
            SqlDataAccess.SqlDataAccessor dataAccessor = new SqlDataAccess.SqlDataAccessor(
                credentials.NazwaSerweraSql, credentials.NazwaBazyDanych, credentials.LogowanieNT
            );

            // Writes "1" for true and "2" for false, so a false written here makes
            // PelnaSynchronizacja return false.
            dataAccessor.SetCompanyValue(securityId, value ? 1.ToString() : 2.ToString());
        }

        public void WykonanoPelnaSynchronizacjeSetValue(OptimaJobType jobType)
        {
            // Uses ids 2229/2230, separate from the 2227/2228 flag ids, and always stores "1".
            int securityId = jobType == OptimaJobType.NwsPracKadr ? 2229 : 2230;

            SqlDataAccess.SqlDataAccessor dataAccessor = new SqlDataAccess.SqlDataAccessor
            (
                credentials.NazwaSerweraSql, credentials.NazwaBazyDanych, credentials.LogowanieNT
            );

            dataAccessor.SetCompanyValue(securityId, 1.ToString());
        }

        private int GetSecurityID(OptimaJobType a)
        {
            // Every job type other than NwsPracKadr maps to 2228.
            return (a == OptimaJobType.NwsPracKadr) ? 2227 : 2228;
        }

        private static string PobierzVersjeXL()
        {
            if (!PobierzTylkoStatus()) return string.Empty;

            string wersja;
            var defaultConection = OptimaContext.Instance.ConfigAccess.GetDefaultCurrentIntValue(connectionTypeXlKey);

            // The XLDLL connection type reads the version from the COM import object; any other
            // value queries the XL database directly.
            if (defaultConection == (int)EParametrType.XLDLL)
            {
                var importXl = OptimaContext.Instance.OptimaAccess.CreateSession().CreateObject<OP_DBIMPLib.IImportXL2>("DBImp.ImportXL2");
                wersja = importXl.WersjaXL;
            }
            else
            {
                string serwerXl = PobierzServerXL();

                string bazaXl = PobierzBazeXL();

                if (StringExtensions.IsNullOrEmpty(serwerXl) || StringExtensions.IsNullOrEmpty(bazaXl))
                    return string.Empty;


                // Each "]" is doubled so the names fit inside bracket-delimited identifiers; a
                // server named a]b becomes [a]]b]. The query reads the SystemCDN row with SYS_ID
                // 3.
                string zapytanie =
                    "SELECT TOP 1 SYS_Wartosc FROM [" + serwerXl.Replace("]", "]]") + "].[" + bazaXl.Replace("]", "]]") + "].[CDN].[SystemCDN] " +
                    "WHERE [SYS_ID] = 3";

                wersja = OptimaContext.Instance.Data.SqlUtils.GetSqlString(zapytanie, false);
            }

            return wersja;
        }

        private static bool PobierzTylkoStatus()
        {
            string zapytanie = "SELECT TOP 1 CFW_Wartosc FROM CDN.CfgWartosci \r\n" +
                               "             JOIN CDN.CfgKlucze ON CFK_CfkId = CFW_CfkId " +
                               "WHERE CFK_Nazwa LIKE  'Współpraca z XL'";

            string wartosc = OptimaContext.Instance.Data.SqlUtils.GetSqlString(zapytanie.ToString(), false);
            // Only the exact string "1" counts as on; null, empty, "0" or "true" all give false.
            return !string.IsNullOrEmpty(wartosc) && wartosc == "1";
        }

        private static string PobierzServerXL()
        {
            var zapytanie = new StringBuilder();
            // PobierzServerXL and PobierzBazeXL run the same join and differ only in the key name
            // they filter on.
            zapytanie.AppendLine("SELECT w.CFW_Wartosc FROM   [CDN].[CfgKlucze] k");
            zapytanie.AppendLine("join CDN.CfgWartosci w on w.CFW_CfkId=k.CFK_CfkId");
            zapytanie.AppendLine("WHERE  k.[CFK_Nazwa] = 'Serwer bazy XL'");

            return OptimaContext.Instance.Data.SqlUtils.GetSqlString(zapytanie.ToString(), false);
        }

        private static string PobierzBazeXL()
        {
            var zapytanie = new StringBuilder();
            zapytanie.AppendLine("SELECT w.CFW_Wartosc FROM   [CDN].[CfgKlucze] k");
            zapytanie.AppendLine("join CDN.CfgWartosci w on w.CFW_CfkId=k.CFK_CfkId");
            zapytanie.AppendLine("WHERE  k.[CFK_Nazwa] = 'Baza danych XL'");
            
            return OptimaContext.Instance.Data.SqlUtils.GetSqlString(zapytanie.ToString(), false);
        }

        static ePracownikHelper()
        {
            // The static constructor runs before any static member is used, so WersjaXl never
            // calls Equals on a null cache.
            wersjaXlCache = "#";
            connectionTypeXlKey = @"\firma\Płace\Parametry\Connection type XL";
        }
    }
}
