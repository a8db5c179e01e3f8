/*
 * Serves configuration, licence and dictionary data to the rest of the program. The data comes
 * from the config store through ConfigAccess, from database collections through GetCollection, and
 * from direct SQL through context.Data.SqlUtils. Most properties share one lazy pattern: a private
 * field is filled on first use and rebuilt on every access while context.ConfigurationOpened is
 * true, and many of them hand back a copy so callers cannot change the cache.
 * ClearCacheOnConfigurationRefreshed nulls or empties these fields, and ClearCacheOnLogin clears
 * the login-level fields too before calling it. Accounting-period data sits in three dictionaries
 * keyed by period id that GetOkresOdKonfiguracji always fills together. The cdn.Teryt lookups
 * resolve voivodeship, county and commune codes in that order, and each step needs the code from
 * the step before.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using CDNBase;
using CDNHeal2;
using Optima.Common.DataAccess.Handel.Enums;
using Optima.Common.DataAccess.Logistyka.Resources;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Resources;
using Optima.Common.Licensing;
using Optima.Common.Logic.ApiIntegration;
using Optima.Common.Logic.ViewResources;
using Optima.Common.ViewResources;
using Optima.ERP;
using ValueConversions;

namespace Optima.Common.Logic.Services
{
    /// <summary>
    /// Besides serving configuration, the class implements IWspolpracaZXLCache and
    /// IWspolpracaZAltumCache. Their explicit Clear methods, near the end, reset only the
    /// cooperation flags, so those flags can be recomputed without a full configuration refresh.
    /// The context field and GetCollection used throughout come from BaseModuleService.
    /// </summary>
    public class ConfigService : BaseModuleService, IWspolpracaZXLCache, IWspolpracaZAltumCache
    {
        /// <summary>
        /// The three period dictionaries are created here once and are readonly. The cache-clearing
        /// code therefore empties them rather than replacing them, and they are never null. The
        /// config access is captured now, and OptimaConfigAccess fetches it again later if it is
        /// still null.
        /// </summary>
        public ConfigService(OptimaContext context)
            : base(context)
        {
            _configurationDictionary = new Dictionary<int, string>();
            _configurationGotOkresDateTime = new Dictionary<int, DateTime>();
            _configurationEndOkresDateTime = new Dictionary<int, DateTime>();

            _configAccess = context.ConfigAccess;
        }

        /// <summary>
        /// Określa czy jest możliwość cofania wbranych dekretów w KH.
        /// </summary>
        public bool PrawoCofaniaDekretowKH
        {
            get
            {
                // Computed once per login. A configuration refresh does not reset
                // _prawoCofaniaDekretowKH; only ClearCacheOnLogin does, so licence changes made
                // later in a session are not seen until the next login.
                if(!_prawoCofaniaDekretowKH.HasValue)
                {
                    var license = OptimaContext.Instance.LicenseManager;
                    bool _hasLic;
                    bool _hasKPLic;
                    // Each check pairs a licence from the license manager with a matching flag
                    // from the scope's LicenseStateInfo. The results are copied to locals so the
                    // scope can be disposed before the combined value is stored.
                    using(var scope = OptimaContext.Instance.Services.CreateScope())
                    {
                        _hasLic = license.HasLicense(
                            License.KsiegaHandlowa) && scope.LicenseStateInfo.HasBiuroKHLicense();
                        _hasKPLic = license.HasLicense(License.BiuroKsiegoweKP) && scope.LicenseStateInfo.HasBiuroKHPLicense();
                    }
                    // True when either pair holds. For example, KsiegaHandlowa with
                    // HasBiuroKHLicense false, but BiuroKsiegoweKP with HasBiuroKHPLicense true,
                    // still gives true.
                    _prawoCofaniaDekretowKH = _hasLic || _hasKPLic;
                }
                return _prawoCofaniaDekretowKH.Value;
            }
        }

        /// <summary>
        /// Pobiera wartości stawek ryczałtu
        /// </summary>
        public IDictionary<int, string> KolumnyRyczaltu
        {
            // Most rates are read as of the program's current date from GlobalVariables.Today. For
            // keys 9, 10 and 11 the date is raised to a fixed cutoff when today is earlier, so
            // those rates are never read before their cutoff. For key 4 the date is capped at a
            // fixed cutoff when today is later, so it keeps the value it had on that day.
            get
            {
                // Rebuilt on every read: _kolumnyRyczaltu is overwritten here without being
                // checked first, so each access reads every rate from the config store again. Each
                // label is the Stawka resource, a space, the rate for the key formatted with two
                // decimals in the current culture, and a percent sign. Key 0 is the plain
                // no-posting label.
                _kolumnyRyczaltu = new Dictionary<int, string>()
                {
                    { 5, ConfigServiceResources.ConfigService_KolumnyRyczaltu_Stawka + " " + GetValueFormattedFromString(@"\Program\Księgowość\Stawki podatkowe\Ryczałt 5", context.OptimaAccess.GlobalVariables.Today) + "%" },
                    { 9, ConfigServiceResources.ConfigService_KolumnyRyczaltu_Stawka + " " + GetValueFormattedFromString(@"\Program\Księgowość\Stawki podatkowe\Ryczałt 9", context.OptimaAccess.GlobalVariables.Today < new DateTime(2021, 1, 1) ? new DateTime(2021, 1, 1) : context.OptimaAccess.GlobalVariables.Today) + "%" },
                    { 11, ConfigServiceResources.ConfigService_KolumnyRyczaltu_Stawka + " " + GetValueFormattedFromString(@"\Program\Księgowość\Stawki podatkowe\Ryczałt 11", context.OptimaAccess.GlobalVariables.Today < new DateTime(2022, 1, 1) ? new DateTime(2022, 1, 1) : context.OptimaAccess.GlobalVariables.Today) + "%" },
                    { 8, ConfigServiceResources.ConfigService_KolumnyRyczaltu_Stawka + " " + GetValueFormattedFromString(@"\Program\Księgowość\Stawki podatkowe\Ryczałt 8", context.OptimaAccess.GlobalVariables.Today) + "%" },
                    { 10, ConfigServiceResources.ConfigService_KolumnyRyczaltu_Stawka + " " + GetValueFormattedFromString(@"\Program\Księgowość\Stawki podatkowe\Ryczałt 10", context.OptimaAccess.GlobalVariables.Today < new DateTime(2022, 1, 1) ? new DateTime(2022, 1, 1) : context.OptimaAccess.GlobalVariables.Today) + "%" },
                    { 6, ConfigServiceResources.ConfigService_KolumnyRyczaltu_Stawka + " " + GetValueFormattedFromString(@"\Program\Księgowość\Stawki podatkowe\Ryczałt 6", context.OptimaAccess.GlobalVariables.Today) + "%" },
                    { 1, ConfigServiceResources.ConfigService_KolumnyRyczaltu_Stawka + " " + GetValueFormattedFromString(@"\Program\Księgowość\Stawki podatkowe\Ryczałt 1", context.OptimaAccess.GlobalVariables.Today) + "%" },
                    { 2, ConfigServiceResources.ConfigService_KolumnyRyczaltu_Stawka + " " + GetValueFormattedFromString(@"\Program\Księgowość\Stawki podatkowe\Ryczałt 2", context.OptimaAccess.GlobalVariables.Today) + "%" },
                    { 3, ConfigServiceResources.ConfigService_KolumnyRyczaltu_Stawka + " " + GetValueFormattedFromString(@"\Program\Księgowość\Stawki podatkowe\Ryczałt 3", context.OptimaAccess.GlobalVariables.Today) + "%" },
                    { 7, ConfigServiceResources.ConfigService_KolumnyRyczaltu_Stawka + " " + GetValueFormattedFromString(@"\Program\Księgowość\Stawki podatkowe\Ryczałt 7", context.OptimaAccess.GlobalVariables.Today) + "%" },
                    { 4, ConfigServiceResources.ConfigService_KolumnyRyczaltu_Stawka + " " + GetValueFormattedFromString(@"\Program\Księgowość\Stawki podatkowe\Ryczałt 4", context.OptimaAccess.GlobalVariables.Today > new DateTime(2020, 12, 31) ? new DateTime(2020, 12, 31) : context.OptimaAccess.GlobalVariables.Today) + "%" },
                    {0, ConfigServiceResources.e_mk_KolumnaKP_NieKsiegowacName}
                };

                // A fresh copy is returned, so a caller that edits the dictionary does not touch
                // the stored one.
                return new Dictionary<int, string>(_kolumnyRyczaltu);
            }
        }

        /// <summary>
        /// Pobiera dictionary załadowany kolejkami cen z kodami i nazwami.
        /// </summary>
        public IDictionary<int, string> CenyDict
        {
            get
            {
                // Reads keys from DfC_Lp and names from DfC_Nazwa in the CDN.CfgCeny collection
                // once, then reuses them. While the configuration window is open the dictionary is
                // rebuilt on each access, so edits show at once.
                if (_ceny == null || context.ConfigurationOpened)
                {
                    _ceny = CollectionHelper.CreateDictionary<int, string>(GetCollection(DB_DEFINICJE_CEN), "DfC_Lp", "DfC_Nazwa");
                }
                // Returns a copy, so callers may add or remove entries freely.
                return new Dictionary<int, string>(_ceny);
            }
        }


        /// <summary>
        /// List aktywnych cen
        /// </summary>
        public IDictionary<int, string> AktywneCenyDict
        {
            get
            {
                // Unlike CenyDict, this list comes from a direct SQL query against CDN.DefCeny,
                // not from the CDN.CfgCeny collection.
                if (_aktywneceny == null || context.ConfigurationOpened)
                {
                    _aktywneceny = new Dictionary<int, string>();
                    // IsNull maps a missing DfC_Nieaktywna to 0, so rows with no flag count as
                    // active and only rows with a non-zero flag are left out.
                    var sql = String.Format(@"SELECT DfC_Lp, DfC_Nazwa FROM {0} WHERE IsNull(DfC_Nieaktywna, 0) = 0", "CDN.DefCeny");

                    var result = context.Data.SqlUtils.GetSqlDataTable(sql, false).Rows;
                    foreach (DataRow row in result)
                    {
                        // Add throws ArgumentException if two rows share a DfC_Lp, so the key must
                        // be unique in the query result.
                        _aktywneceny.Add(Convert.ToInt32(row["DfC_Lp"]), Convert.ToString(row["DfC_Nazwa"]));
                    }
                }
                // The cached dictionary itself is returned, not a copy. A caller that changes it
                // changes what later callers get until the cache is cleared.
                return _aktywneceny;
            }
        }

        public DataTable CenyZTypem
        {
            get
            {
                // Built from the same collection as CenyDict, but keeps three columns and drops
                // the row with DfC_Lp 1. That is the entry CenaZakupu and CenaZakupuLp treat as
                // the purchase price.
                if (_ceny_z_typem == null || context.ConfigurationOpened)
                {
                    _ceny_z_typem = CollectionHelper.CreateFilteredTable(GetCollection(DB_DEFINICJE_CEN), "DfC_Lp <> 1",
                                                                    "DfC_Lp", "DfC_Nazwa", "DfC_Typ");
                }
                // Returned without Copy, unlike Operatorzy, so edits made to the table reach the
                // cache.
                return _ceny_z_typem;
            }
        }
        /// <summary>
        /// Nazwa ceny zakupu
        /// </summary>
        public string CenaZakupu
        {
            get
            {
                if (_cenaZakupu == null || context.ConfigurationOpened)
                {
                    // Goes through CenyDict, which itself rebuilds while the configuration is
                    // open. If there is no entry with Lp 1, the indexer throws
                    // KeyNotFoundException.
                    _cenaZakupu = CenyDict[1];
                }
                return _cenaZakupu;
            }
        }


        /// <summary>
        /// id i kody aktywnych operatorów
        /// </summary>
        public IDictionary<int, string> OperatorzyAktywniIdKod
        {
            get
            {
                if (_operatorzyAktywniIdKod == null || context.ConfigurationOpened)
                {
                    // The filter Ope_Nieaktywny = 0 keeps only active operators. DB_OPERATOROZY is
                    // the collection key shared by every operator lookup here except Operatorzy.
                    _operatorzyAktywniIdKod = CollectionHelper.CreateDictionary<int, string>(GetCollection(DB_OPERATOROZY), "Ope_OpeID", "Ope_Kod", "Ope_Nieaktywny = 0");
                }
                // A copy is returned so the cached map stays unchanged.
                return new Dictionary<int, string>(_operatorzyAktywniIdKod);
            }
        }

        /// <summary>
        /// id i kody operatorów
        /// </summary>
        public IDictionary<int, string> OperatorzyIdKod
        {
            get
            {
                if (_operatorzyIdKod == null || context.ConfigurationOpened)
                {
                    // Same source as OperatorzyAktywniIdKod but with no filter, so inactive
                    // operators are included.
                    _operatorzyIdKod = CollectionHelper.CreateDictionary<int, string>(GetCollection(DB_OPERATOROZY), "Ope_OpeID", "Ope_Kod");
                }
                return new Dictionary<int, string>(_operatorzyIdKod);
            }
        }

        /// <summary>
        /// Pobiera operatorów ID, Kod oraz flagę Nieaktywny
        /// </summary>
        /// <returns></returns>
        public IDictionary<int, IComplexValue> GetOperators()
        {
            // Not cached: each call reads the operator collection again. It passes the
            // Ope_Nieaktywny column and a short zero to the helper, keyed by Ope_OpeID with
            // Ope_Kod.
            return CollectionHelper.CreateDictionary(GetCollection(DB_OPERATOROZY).Recordset, "Ope_OpeID", "Ope_Kod", "Ope_Nieaktywny", (short)0);
        }

        /// <summary>
        /// tabela z operatorami
        /// </summary>
        public DataTable Operatorzy
        {
            get
            {
                if (_operatorzy == null || context.ConfigurationOpened)
                {
                    // Loaded by the collection name CDN.Operatorzy rather than DB_OPERATOROZY. It
                    // keeps only active operators, sorts them by Ope_Kod ascending and keeps four
                    // columns.
                    _operatorzy = CollectionHelper.CreateTable("Ope_Nieaktywny = 0", "Ope_Kod ASC", GetCollection("CDN.Operatorzy").Recordset,
                                                                     "Ope_OpeID", "Ope_Kod",
                                                                     "Ope_Nazwisko", "Ope_Magazyn");

                    // Making Ope_OpeID the primary key lets callers use Rows.Find by operator id
                    // on the returned table.
                    _operatorzy.PrimaryKey = new[]{
                        _operatorzy.Columns[0]};
                }
                // DataTable.Copy copies structure, data and the primary key, so every caller gets
                // its own table to edit.
                return _operatorzy.Copy();
            }
        }

        public DataTable TypyKursowWalut
        {
            get
            {
                if( _typyKursowWalut == null || context.ConfigurationOpened )
                {
                    // Same pattern as Operatorzy: only active rate types, sorted by WKu_Nazwa,
                    // with WKu_WKuID as primary key and a copy returned on each read.
                    _typyKursowWalut = CollectionHelper.CreateTable("WKu_Nieaktywny = 0", "WKu_Nazwa", GetCollection("CDN.TypyKursowWalut").Recordset,
                                                   "WKu_WKuID", "WKu_Nazwa", "WKu_Symbol");
                    _typyKursowWalut.PrimaryKey = new[] { _typyKursowWalut.Columns[0] };
                }
                return _typyKursowWalut.Copy();
            }
        }

        /// <summary>
        /// Pobiera słownik wszystkich walut (symbol waluty)
        /// </summary>
        public IDictionary<int, string> Waluty
        {
            get
            {
                // Two routes fill this cache. Outside the configuration window,
                // ReadNotRefreshedConfigurationWaluty builds the currency dictionary and both
                // symbol arrays in one pass. Inside it, only this dictionary is rebuilt, with
                // SortByValue, on every access.
                if(_waluty == null || context.ConfigurationOpened)
                {
                    if(!context.ConfigurationOpened)
                    {
                        ReadNotRefreshedConfigurationWaluty();
                    }
                    else
                    {
                        // WNa_Nieaktualizowana=0 limits the map to currencies whose flag is zero;
                        // the others appear only in SymboleWalutNieaktywnych.
                        _waluty = CollectionHelper.CreateDictionary<int, string>(GetCollection("CDN.Waluty"),
                                                                          "Wna_WnaID", "Wna_Symbol",
                                                                          "WNa_Nieaktualizowana=0").SortByValue();
                    }
                }
                // A copy is returned. On the first read outside the configuration window, _waluty
                // was set as a side effect of ReadNotRefreshedConfigurationWaluty.
                return new Dictionary<int, string>(_waluty);
            }
        }

        /// <summary>
        /// Pobiera tablicę wszystkich walut (symbol waluty)
        /// </summary>
        public string[] SymboleWalut
        {
            get
            {
                // Shares the one-pass loader with Waluty, so reading any of the three currency
                // properties first also fills the other two caches.
                if(_symbole == null || context.ConfigurationOpened)
                {
                    if(!context.ConfigurationOpened)
                    {
                        ReadNotRefreshedConfigurationWaluty();
                    }
                    else
                    {
                        // Inside the configuration window, the helper rebuilds the array with the
                        // same zero-flag filter, sorted by Wna_Symbol ascending.
                        _symbole = CollectionHelper.CreateArray<string>(GetCollection("CDN.Waluty"), "Wna_Symbol", "WNa_Nieaktualizowana=0", "Wna_Symbol ASC");
                    }
                }
                // ToArray hands out a new array, so callers cannot reorder or overwrite the cached
                // one.
                return _symbole.ToArray();
            }
        }

        /// <summary>
        /// Pobiera walut nieaktywnych (symbol waluty)
        /// </summary>
        public string[] SymboleWalutNieaktywnych
        {
            get
            {
                // Mirror of SymboleWalut for currencies whose WNa_Nieaktualizowana is non-zero.
                if(_symboleNieaktywne == null || context.ConfigurationOpened)
                {
                    if(!context.ConfigurationOpened)
                    {
                        ReadNotRefreshedConfigurationWaluty();
                    }
                    else
                    {
                        _symboleNieaktywne = CollectionHelper.CreateArray<string>(GetCollection("CDN.Waluty"), "Wna_Symbol", "WNa_Nieaktualizowana<>0", "Wna_Symbol ASC");
                    }
                }
                // Copied on return like SymboleWalut.
                return _symboleNieaktywne.ToArray();
            }
        }

        public bool WspolpracaZXL
        {
            get
            {
                // Once a value is stored, it is reused until a configuration refresh or
                // IWspolpracaZXLCache.Clear resets it.
                if(_wspolpracaZXL.HasValue)
                    return _wspolpracaZXL.Value;

                // When ErpInfo.IsXL reports true, the config store is not consulted and true is
                // cached at once.
                if(ErpInfo.IsXL)
                {
                    _wspolpracaZXL = true;
                    return _wspolpracaZXL.Value;
                }

                var configAccess = OptimaConfigAccess;
                // The setting can be read only when both the config access and a logged-in firm
                // are present. Until then the getter returns false without caching, so a later
                // call after login reads the real value.
                if(configAccess is not null)
                    if(context.LoginData?.Login?.Firm is not null)
                    {
                        // If GetDefaultCurrentBoolValue yields no value, control falls through to
                        // the final false and nothing is cached.
                        _wspolpracaZXL = configAccess.GetDefaultCurrentBoolValue(@"\Firma\Płace\Parametry\Współpraca z XL");
                        if(_wspolpracaZXL.HasValue)
                            return _wspolpracaZXL.Value;
                    }

                return false;
            }
        }

        public bool BlokadaImportowZXL
        {
            get
            {
                // Read fresh on every access: the stored field is only written here, never checked
                // first, so a change to BlokadaImportowZXL shows at once. Any non-zero integer
                // converts to true.
                var configAccess = OptimaConfigAccess;
                if(configAccess is not null)
                {
                    _blokadaImportowZXL = Convert.ToBoolean(configAccess.GetIntValue("BlokadaImportowZXL"));
                    return _blokadaImportowZXL.Value;
                }

                // Without a config access, the import block is reported as off.
                return false;
            }
        }

        public bool WspolpracaZAltum
        {
            get
            {
                // Cached answers stand until a configuration refresh or
                // IWspolpracaZAltumCache.Clear.
                if(_wspolpracaZAltum.HasValue)
                {
                    return _wspolpracaZAltum.Value;
                }
                
                // Either ErpInfo flag makes cooperation true without looking at the setting.
                if(ErpInfo.IsAltum || ErpInfo.IsEnterprise)
                {
                    _wspolpracaZAltum = true;
                    return _wspolpracaZAltum.Value;
                }

                ConfigAccess configAccess = OptimaConfigAccess;
                if(configAccess is not null)
                {
                    // WspolpracaZAltum is stored as an integer, and any non-zero value means true.
                    _wspolpracaZAltum = Convert.ToBoolean(configAccess.GetIntValue("WspolpracaZAltum"));
                    return _wspolpracaZAltum.Value;
                }

                // Returned uncached, so the setting is read as soon as a config access exists.
                return false;
            }
        }

        /// <summary>
        /// True for both results reported by ZainstalowanyEPracownikCore: 1 for the setting and 2
        /// for the found table.
        /// </summary>
        public bool ZainstalowanyEPracownik => ZainstalowanyEPracownikCore > 0;


        /// <summary>
        /// Dostępne dla trybu lokalnego EPracownik
        /// </summary>
        public bool ZainstalowanyEPracownikLokalny => ZainstalowanyEPracownikCore == 2;


        /// <summary>
        /// Returns 0, 1 or 2. The result is 1 when the ePracownikModelUslugowy setting is non-zero;
        /// otherwise it is 2 if an EP_System table exists in the database and 0 if not. The result
        /// is cached until the next configuration refresh.
        /// </summary>
        public int ZainstalowanyEPracownikCore
        {
            get
            {
                if (!_zainstalowanyEPracownik.HasValue)
                {
                    ConfigAccess configAccess = OptimaConfigAccess;
                    // The setting is checked first, so when it is on, the table check is skipped.
                    // A null config access also falls through to the table check.
                    if(configAccess is not null && Convert.ToBoolean(configAccess.GetIntValue("ePracownikModelUslugowy")))
                    {
                        _zainstalowanyEPracownik = 1;
                    }
                    else
                    {
                        // On MS SQL the check looks for a user table named EP_System in
                        // sysobjects. Other servers count rows in information_schema.tables whose
                        // name is ep_system in lower case.
                        if(context.OptimaAccess.DatabaseType == Optima.Common.Enums.DbServerType.MsSql)
                        {
                            _zainstalowanyEPracownik = context.Data.SqlUtils.GetSqlInt("if exists (select * from sysobjects where name = 'EP_System' and xtype = 'u') select 1 else select 0", false) ==
                                       1
                                           ? 2
                                           : 0;
                        }
                        else
                        {
                            _zainstalowanyEPracownik =
                                context.Data.SqlUtils.GetSqlInt(
                                    "SELECT count(*) FROM  information_schema.tables where table_name = 'ep_system'", false) >
                                0
                                    ? 2
                                    : 0;
                        }
                    }
                }
                return _zainstalowanyEPracownik.Value;
            }
        }


        /// <summary>
        /// Logi z SOA
        /// </summary>
        public bool SoaLogs
        {
            get
            {
                // Not cached: each read runs a COUNT over cdn.SoaLogs, so it costs a query every
                // time and is true as soon as one log row exists.
                string sSql = "SELECT count(*) FROM cdn.SoaLogs;";
                return context.Data.SqlUtils.GetSqlInt(sSql, true) > 0;
            }
        }
        public bool ZainstalowanyDataExtractor
        {
            get
            {
                if(!_zainstalowanyDataExtractor.HasValue)
                {
                    // Reads Baz_DostepnaWBIP from the logged-in firm's row in cdn.Bazy, matched by
                    // the firm id spliced into the query text.
                    string sSql = "SELECT Baz_DostepnaWBIP FROM cdn.Bazy WHERE Baz_BazID = " + context.OptimaAccess.LoginInfo.Firm.ID.ToString();
                    // The string result goes through ObjectExtensions2.ToInt, and any non-zero
                    // number means installed. The answer is cached until refresh.
                    _zainstalowanyDataExtractor = ObjectExtensions2.ToInt(context.Data.SqlUtils.GetSqlString(sSql, true)) != 0;
                }
                return _zainstalowanyDataExtractor.Value;
            }
        }

        public bool UseObligatoryFilter
        {
            get
            {
                // Rebuilt while the configuration window is open. This getter expects
                // OptimaConfigAccess to be present.
                if (!_useObligatoryFilter.HasValue || context.ConfigurationOpened)
                {
                    var configAccess = OptimaConfigAccess;
                    // Only the value 1 of StosujFiltryObowiazkowe turns the filter on, so 2 or any
                    // other number counts as off.
                    _useObligatoryFilter = configAccess.GetIntValue("StosujFiltryObowiazkowe") == 1;
                }
                return _useObligatoryFilter.Value;
            }
        }


        /// <summary>
        /// Pobiera Lp i wartości stawek VAT
        /// </summary>
        public IDictionary<int, string> StawkiVatLpSymbol_PL
        {
            get
            {
                if(_stawkiVatLpSymbol_PL == null || context.ConfigurationOpened)
                {
                    // Kon_Numer = 301 picks the VAT-rate rows of CDN.CfgStawki. The key is Kon_Lp
                    // and the value is the raw Kon_Wartosc text.
                    var data = CollectionHelper.CreateDictionary(GetCollection(DB_CFG_STAWKI), "Kon_Lp", "Kon_Wartosc", "Kon_Numer = 301");

                    var retval = new Dictionary<int, string>();
                    foreach(var d in data)
                    {
                        var kodKraju = @"PL";
                        // The country code is taken from characters 16 and 17 only when the raw,
                        // untrimmed value is exactly 18 characters long; any other length is
                        // treated as PL. For example, an 18-character value ending in DE is left
                        // out.
                        if(d.Value.Length == 18)
                        {
                            kodKraju = d.Value.Substring(16, 2);
                        }
                        if(kodKraju == @"PL")
                        {
                            // Formatted without culture changes, so the decimal point stays as
                            // stored. The value is trimmed first because FormatowanieStawekVAT
                            // reads fixed positions from its start.
                            retval[d.Key] = FormatowanieStawekVAT(d.Value.Trim(), false);
                        }
                    }
                    _stawkiVatLpSymbol_PL = retval;
                }
                // Copied on return like the other dictionaries.
                return new Dictionary<int, string>(_stawkiVatLpSymbol_PL);
            }
        }
 
        /// <summary>
        ///     Pobiera Lp i wartości stawek VAT. Tutaj w stosunku do StawkiVatLp*_PL wszystkie stawki są zwracane.
        /// </summary>
        public IDictionary<int, string> StawkiVatLpSymbol_All
        {
            get
            {
                if(_stawkiVatLpSymbol_All == null || context.ConfigurationOpened)
                {
                    // Same rows as StawkiVatLpSymbol_PL with no country filter, so rates of every
                    // country appear, keyed by Kon_Lp.
                    var data = CollectionHelper.CreateDictionary(GetCollection(DB_CFG_STAWKI), "Kon_Lp", "Kon_Wartosc", "Kon_Numer = 301");

                    var retval = new Dictionary<int, string>();
                    foreach(var d in data)
                    {
                        // The indexer would overwrite rather than throw, but the keys come from a
                        // dictionary, so each Kon_Lp appears once.
                        retval[d.Key] = FormatowanieStawekVAT(d.Value.Trim(), false);
                    }
                    _stawkiVatLpSymbol_All = retval;
                }
                return new Dictionary<int, string>(_stawkiVatLpSymbol_All);
            }
        }


        // dane z Stawek - Lp,Wartosc,Flaga
        public DataTable StawkiVat
        {
            get
            {
                if (_stawkiVat == null || context.ConfigurationOpened)
                {
                    // Builds a six-column table from every Kon_Numer 301 row. The stored text is
                    // split into space-separated tokens whose positions give the value, flag,
                    // reduced-rate marker and country.
                    var mojeStawki = CollectionHelper.CreateDictionary<int, string>(GetCollection(DB_CFG_STAWKI), "Kon_Lp", "Kon_Wartosc", "Kon_Numer = 301");

                    var dt = new DataTable();
                    var columnCollection = dt.Columns;
                    var rows = dt.Rows;

                    columnCollection.Add(new DataColumn("Lp", typeof(int)));
                    columnCollection.Add(new DataColumn("Wartosc", typeof(decimal)));
                    columnCollection.Add(new DataColumn("Flaga", typeof(int)));
                    columnCollection.Add(new DataColumn("Symbol", typeof(string)));
                    columnCollection.Add(new DataColumn("Obnizona", typeof(int)));
                    columnCollection.Add(new DataColumn("KodKraju", typeof(string)));

                    DataRow row;
                    // Invariant culture makes the value parse with a point as decimal separator,
                    // whatever the user's culture is.
                    NumberFormatInfo formatInfo = CultureInfo.InvariantCulture.NumberFormat;
                    foreach (var key in mojeStawki)
                    {
                        string stawka = key.Value.Trim();
                        // Split(' ') does not merge runs of spaces, so token positions depend on
                        // the exact spacing of the stored text.
                        var splittedValues = stawka.Split(' ');

                        // Token 0 is the rate and token 1 is the flag. A value with fewer than two
                        // tokens throws IndexOutOfRangeException here.
                        var wartosc = Convert.ToDecimal(splittedValues[0], formatInfo);
                        int flaga = Convert.ToInt32(splittedValues[1]);
                        int obnizona;
                        // The reduced-rate marker depends on the token count: more than five
                        // tokens use token 4, exactly five use token 3, and fewer give 0. With
                        // five tokens t0 to t4, Obnizona is t3 and KodKraju is t4.
                        if (splittedValues.Count() > 5)
                            obnizona = Convert.ToInt32(splittedValues[4]);
                        else if (splittedValues.Count() == 5)
                            obnizona = Convert.ToInt32(splittedValues[3]);
                        else
                            obnizona = 0;

                        row = dt.NewRow();
                        row["Lp"] = key.Key;
                        row["Wartosc"] = wartosc;
                        row["Flaga"] = flaga;
                        // Symbol uses the same culture-neutral formatting as the symbol lists, so
                        // it matches entries of SymboleStawekVatCultureInsensitive.
                        row["Symbol"] = FormatowanieStawekVAT(stawka, false);
                        row["Flaga"] = flaga;
                        row["Obnizona"] = obnizona;
                        // The country follows the same token rule: token 5 for more than five
                        // tokens, token 4 for exactly five, and PL otherwise.
                        if (splittedValues.Count() > 5)
                            row["KodKraju"] = splittedValues[5];
                        else if (splittedValues.Count() == 5)
                            row["KodKraju"] = splittedValues[4];
                        else
                            row["KodKraju"] = @"PL";
                        rows.Add(row);

                    }

                    _stawkiVat = dt;
                }
                // Copy returns a separate table, so callers can sort or edit it.
                return _stawkiVat.Copy();
            }
        }

        // dane z Stawek - Lp,Wartosc,Flaga
        public DataTable StawkiVat_PL
        {
            get
            {
                if (_stawkiVat_PL == null || context.ConfigurationOpened)
                {
                    // Same parsing as StawkiVat, but here the country comes from token position.
                    // StawkiVatLpSymbol_PL and Lista_stawek_vat_PL instead read fixed characters
                    // of an 18-character value, so both rules must hold for the stored format.
                    var mojeStawki = CollectionHelper.CreateDictionary<int, string>(GetCollection(DB_CFG_STAWKI), "Kon_Lp", "Kon_Wartosc", "Kon_Numer = 301");

                    var dt = new DataTable();
                    var columnCollection = dt.Columns;
                    var rows = dt.Rows;

                    columnCollection.Add(new DataColumn("Lp", typeof(int)));
                    columnCollection.Add(new DataColumn("Wartosc", typeof(decimal)));
                    columnCollection.Add(new DataColumn("Flaga", typeof(int)));
                    columnCollection.Add(new DataColumn("Symbol", typeof(string)));
                    columnCollection.Add(new DataColumn("Obnizona", typeof(int)));
                    columnCollection.Add(new DataColumn("KodKraju", typeof(string)));

                    DataRow row;
                    NumberFormatInfo formatInfo = CultureInfo.InvariantCulture.NumberFormat;
                    foreach (var key in mojeStawki)
                    {
                        string stawka = key.Value.Trim();
                        var splittedValues = stawka.Split(' ');

                        var wartosc = Convert.ToDecimal(splittedValues[0], formatInfo);
                        int flaga = Convert.ToInt32(splittedValues[1]);
                        int obnizona;
                        if (splittedValues.Count() > 5)
                            obnizona = Convert.ToInt32(splittedValues[4]);
                        else if (splittedValues.Count() == 5)
                            obnizona = Convert.ToInt32(splittedValues[3]);
                        else
                            obnizona = 0;

                        row = dt.NewRow();
                        row["Lp"] = key.Key;
                        row["Wartosc"] = wartosc;
                        row["Flaga"] = flaga;
                        row["Symbol"] = FormatowanieStawekVAT(stawka, false);
                        row["Flaga"] = flaga;
                        row["Obnizona"] = obnizona;
                        if (splittedValues.Count() > 5)
                            row["KodKraju"] = splittedValues[5];
                        else if (splittedValues.Count() == 5)
                            row["KodKraju"] = splittedValues[4];
                        else
                            row["KodKraju"] = @"PL";
                        // Rows for other countries are created by NewRow but never added, so they
                        // do not appear in the result.
                        if (Convert.ToString(row["KodKraju"]) == @"PL")
                            rows.Add(row);

                    }

                    _stawkiVat_PL = dt;
                }
                return _stawkiVat_PL.Copy();
            }
        }


        /// <summary>
        /// 0 - Pojedyncza waluta licencja
        /// 1 - Pojedyncza waluta parametry
        /// 2 - Wielowaluta
        /// </summary>
        public int ObslugaKontWalutowych
        {
            get
            {
                // Recomputed while the configuration is open, otherwise cached until refresh.
                if (!_obslugaKontWalutowych.HasValue || context.ConfigurationOpened)
                {
                    int rodzajKsiegowosci = OptimaConfigAccess.GetIntValue("ObslugaKontWal");
                    // A KHReadOnly setup with any non-zero ObslugaKontWal falls back to 0. With
                    // ObslugaKontWal 0 it goes on to the licence branch.
                    if (KHReadOnly && rodzajKsiegowosci != 0)
                    {
                        // Ograniczenie z tym, że jak nie ma licecnji KH to wracamy do jednowalutowości
                        _obslugaKontWalutowych = 0;
                    }
                    else
                    {
                        var hasLic = context.LicenseManager.HasLicense(License.BiuroKsiegoweKP);
                        // With the BiuroKsiegoweKP licence, an ObslugaKontWal of 0 gives 2 and any
                        // other value gives 0. Without the licence the result is 1 whatever the
                        // setting. So licence present and setting 3 gives 0, and licence absent
                        // and setting 0 gives 1.
                        _obslugaKontWalutowych = hasLic ? (rodzajKsiegowosci == 0 ? 2 : 0) : 1;
                    }
                }
                return _obslugaKontWalutowych.Value;
            }
        }

        /// <summary>
        /// Osobny parametr dla platnosci dla recznych ksiegowan (bo KH nie moze byc zgodny z KSH)
        /// </summary>
        public int PlatnosciDlaRecznychKsiegowan
        {
            get
            {
                if (!_platnosciDlaRecznychKsiegowan.HasValue || context.ConfigurationOpened)
                {
                    // Cached like the other parameters. The raw integer is kept, so callers can
                    // tell zero from other values.
                    _platnosciDlaRecznychKsiegowan = OptimaConfigAccess.GetIntValue("PlatnosciDlaRecznychKsiegowan");
                }
                return _platnosciDlaRecznychKsiegowan.Value;
            }
        }


        public int PlatnosciDlaSchematycznychKsiegowan
        {
            get
            {
                // Not cached: the field is overwritten on every read, so
                // PlatnoscPozycjiZapisuKsiegowego is always fetched fresh.
                _platnosciDlaSchematycznychKsiegowan = OptimaConfigAccess.GetIntValue("PlatnoscPozycjiZapisuKsiegowego");
                return _platnosciDlaSchematycznychKsiegowan.Value;
            }
        }


        /// <summary>
        /// Pobiera z opcji parametr zezwolenia na dodawanie platności do ksiegowań schematycznych lub ręcznych
        /// </summary>
        public bool PlatnosciDlaKsiegowan
        {
            get
            {
                // The schematic setting is read only when the manual one is zero, because || stops
                // at the first true.
                return (PlatnosciDlaRecznychKsiegowan != 0) || (PlatnosciDlaSchematycznychKsiegowan != 0);
            }
        }

        /// <summary>
        /// Pobiera z opcji Id parametru biezacy okres obrachunkowy 
        /// </summary>
        public int BiezacyOkresObrachunkowyID
        {
            get
            {
                // Not cached. Every call, including each id-0 lookup in the accounting-period
                // methods, reads BiezOkresObr again.
                return OptimaConfigAccess.GetIntValue("BiezOkresObr");
            }
        }

        public bool KHReadOnly
        {
            get
            {
                if (!_khReadOnly.HasValue || context.ConfigurationOpened)
                {
                    var license = context.LicenseManager;
                    // && short-circuits left to right, so RodzajKsiegowosci is read only when
                    // KasaPrzyjec is licensed and neither KsiegaHandlowa nor BiuroKsiegoweKP is.
                    // Only the value 3 then makes the result true.
                    _khReadOnly = license.HasLicense(License.KasaPrzyjec) && !license.HasLicense(License.KsiegaHandlowa) && !license.HasLicense(License.BiuroKsiegoweKP) && OptimaConfigAccess.GetIntValue("RodzajKsiegowosci") == 3;
                }
                return _khReadOnly.Value;
            }
        }

        public bool JPKSprawdzaniePlikow
        {
            get
            {
                // Read on every access; any non-zero value enables the check.
                return OptimaConfigAccess.GetIntValue("JPKSprawdzaniePlikow") != 0;
            }
        }

        /// <summary>
        /// zwraca symbole stawek vat z dowolnego miejsca (oraz dowolna lamaniem wersji definiujaca ja)
        /// "c" - culture sensitive
        /// </summary>
        public string[] SymboleStawekVatCultureSensitive
        {
            get
            {
                // Uses the current culture's decimal separator, so 23.00 % becomes 23,00 % where
                // the comma is the separator. Cached until refresh.
                if (_symboleStawekVatCultureSensitive == null || context.ConfigurationOpened)
                {
                    _symboleStawekVatCultureSensitive = Lista_stawek_VAT(true);
                }
                // Each read gets a new array, so callers cannot change the cached one.
                return _symboleStawekVatCultureSensitive.ToArray();
            }
        }

        /// <summary>
        /// zwraca symbole stawek polskiego vatu
        /// "c" - culture sensitive
        /// </summary>
        public string[] SymboleStawekVat_PLCultureSensitive
        {
            get
            {
                if (_symboleStawekVatCultureSensitive_PL == null || context.ConfigurationOpened)
                {
                    // A rate counts as PL unless its raw value is 18 characters long with another
                    // code in the last two characters.
                    _symboleStawekVatCultureSensitive_PL = Lista_stawek_vat_PL(true);
                }
                return _symboleStawekVatCultureSensitive_PL.ToArray();
            }
        }

        /// <summary>
        /// zwraca symbole stawek vat z dowolnego miejsca (oraz dowolna lamaniem wersji definiujaca ja)
        /// "in" - culture insensitive
        /// </summary>
        public string[] SymboleStawekVatCultureInsensitive
        {
            get
            {
                if (_symboleStawekVatCultureInsensitive == null || context.ConfigurationOpened)
                {
                    // Keeps the stored point as separator, so the strings match the Symbol values
                    // of StawkiVat.
                    _symboleStawekVatCultureInsensitive = Lista_stawek_VAT(false);
                }
                return _symboleStawekVatCultureInsensitive.ToArray();
            }
        }

        /// <summary>
        /// zwraca symbole stawek polskiego vatu
        /// "in" - culture insensitive
        /// </summary>
        public string[] SymboleStawekVat_PLCultureInsensitive
        {
            get
            {
                if (_symboleStawekVatCultureInsensitive_PL == null || context.ConfigurationOpened)
                {
                    // Culture-neutral counterpart of SymboleStawekVat_PLCultureSensitive, cached
                    // separately.
                    _symboleStawekVatCultureInsensitive_PL = Lista_stawek_vat_PL(false);
                }
                return _symboleStawekVatCultureInsensitive_PL.ToArray();
            }
        }

        /// <summary>
        /// Pobiera z opcji wartość parametru wymagana synchronizacja operatorów analiz biznesowych
        /// </summary>
        public bool WymaganaSynchronizacjaOperatorowBI
        {
            get
            {
                // Once cached, the value is reused until the setter or a configuration refresh
                // changes it.
                if (_wymaganaSynchronizacjaOperatorowBI.HasValue)
                {
                    return _wymaganaSynchronizacjaOperatorowBI.Value;
                }

                var configAccess = OptimaConfigAccess;
                if (configAccess != null)
                {
                    // The setting is stored as an integer, and any non-zero value means
                    // synchronization is required.
                    _wymaganaSynchronizacjaOperatorowBI = Convert.ToBoolean(configAccess.GetIntValue(@"WymaganaSynchronizacjaOperatorowBI"));
                    return _wymaganaSynchronizacjaOperatorowBI.Value;
                }
                // No config access gives false, and nothing is cached.
                return false;
            }
            set
            {
                var configAccess = OptimaConfigAccess;
                // The setter writes the setting first and updates the cache after it. If SetValue
                // throws, the cached value stays as it was. The setter expects a config access to
                // be present.
                configAccess.SetValue(@"WymaganaSynchronizacjaOperatorowBI", value);
                _wymaganaSynchronizacjaOperatorowBI = value;
            }
        }

        public IDictionary<string, string> RejestryTypu(int typ)
        {
            // The outer cache is created lazily because a configuration refresh sets it back to
            // null.
            if (_funkcjonalnosci == null)
                _funkcjonalnosci = new Dictionary<int, IDictionary<string, string>>();

            // Each group type is cached on its own, and while the configuration is open every call
            // queries again.
            if (!_funkcjonalnosci.ContainsKey(typ) || _funkcjonalnosci[typ] == null || context.ConfigurationOpened)
            {
                IDictionary<string, string> dict = new Dictionary<string, string>();

                // RejestryFilter with true keeps only groups whose Gru_Flaga is 0 or null and
                // hides groups listed in CDN.GrupaZakazy for the current operator. A typ of -1
                // drops the type condition.
                var dt = context.Data.SqlUtils.GetSqlDataTable("select Gru_Nazwa, Gru_Opis from CDN.Grupy WHERE " + RejestryFilter(typ, true) + " ORDER BY Gru_Nazwa", false);

                foreach (DataRow row in dt.Rows)
                    dict[row["Gru_Nazwa"].ToString()] = row["Gru_Opis"].ToString();

                _funkcjonalnosci[typ] = dict;
            }
            // The cached dictionary itself is returned, so changes a caller makes persist until
            // the next refresh.
            return _funkcjonalnosci[typ];

        }

        public string[] RejestryTypuNazwy(int typ)
        {
            if (_funkcjonalnosciNazwy == null)
                _funkcjonalnosciNazwy = new Dictionary<int, string[]>();

            if (!_funkcjonalnosciNazwy.ContainsKey(typ) || _funkcjonalnosciNazwy[typ] == null || context.ConfigurationOpened)
            {
                // Same filter and order as RejestryTypu, but keeps only the names. The cached
                // array is returned directly.
                _funkcjonalnosciNazwy[typ] = context.Data.SqlUtils.GetList("select Gru_Nazwa from CDN.Grupy WHERE " + RejestryFilter(typ, true) + " ORDER BY Gru_Nazwa").ToArray();
            }
            return _funkcjonalnosciNazwy[typ];
        }

        public IFilterBuilder RejestryWhereFilter(int _typRejestru, string _fieldName, string _rejestr)
        {
            // Passing false to RejestryFilter drops the Gru_Flaga condition, so flagged groups
            // count here. Groups forbidden to the operator are still left out.
            var functionalObjectsNamesList = context.Data.SqlUtils.GetList("select Gru_Nazwa from CDN.Grupy WHERE " + RejestryFilter(_typRejestru, false) + " ORDER BY Gru_Nazwa");
            if (!_rejestr.IsNullOrEmpty())
            {
                // A requested register must be one of the allowed names. The match uses
                // string.Equals, so the case must agree.
                if (functionalObjectsNamesList.Exists(e => e.Equals(_rejestr)))
                {
                    return context.Data.Where.Condition().And.Equals(_fieldName, _rejestr);
                }
                // A register that is not allowed gets a condition comparing 1 with 0, which no row
                // meets, so the caller's query returns nothing. With allowed names A and B and a
                // requested C, this branch is taken.
                return context.Data.Where.Condition().And.Equals("1", 0);
            }
            else
            {
                // With no register given and no allowed names, the same always-false condition is
                // used instead of an IN with no values.
                if (functionalObjectsNamesList.Count == 0)
                {
                    return context.Data.Where.Condition().And.Equals("1", 0);
                }
                // Otherwise the field must be one of the allowed names.
                return context.Data.Where.Condition().And.In(_fieldName, functionalObjectsNamesList.ToArray());
            }
        }

        public List<string> GrupyZakazane(int _typGrupy)
        {
            // GrupyZakazaneFilter is the reverse of RejestryFilter(typ, true): it selects
            // unflagged groups that do appear in CDN.GrupaZakazy for the current operator. The
            // result is not cached.
            var sql = "select Gru_Nazwa from CDN.Grupy WHERE " + GrupyZakazaneFilter(_typGrupy) + " ORDER BY Gru_Nazwa";
            return context.Data.SqlUtils.GetList(sql);
        }

        public bool GrupaZakaz(int _typGrupy, string _nazwa)
        {
            // Runs the query on every call and compares names with ==, which is ordinal and
            // case-sensitive.
            return GrupyZakazane(_typGrupy).Exists(e => e == _nazwa);
        }

        public bool OperatorMaZakazyDoGrupVAT(bool _throwException, bool _showErrorInfo = false)
        {
            // Group types 1 and 2 are checked, and the second query runs only when the first finds
            // nothing.
            if (GrupyZakazane(1).Count() > 0 || GrupyZakazane(2).Count() > 0)
            {
                // Throwing takes precedence over showing the message. With neither flag set, the
                // method just returns true.
                if (_throwException)
                    throw new OptimaMessageException(OptimaMessageId.BrakUprawnienDoGrupyVAT);
                else if (_showErrorInfo)
                    context.MessageShower.ShowMessage(OptimaMessageId.BrakUprawnienDoGrupyVAT);

                return true;
            }
            return false;
        }

        public string SymbolOkresuObrachunkowego(int id)
        {
            // An id of 0 means the current period, read from BiezOkresObr.
            id = id == 0 ? BiezacyOkresObrachunkowyID : id;
            // A miss loads the symbol and both dates at once, so the other two period methods then
            // find theirs cached.
            if (!_configurationDictionary.ContainsKey(id))
            {
                GetOkresOdKonfiguracji(id);
            }
            // Unknown ids are cached with an empty symbol, so repeated lookups of a missing period
            // do not query again.
            return _configurationDictionary[id];
        }

        public DateTime DataOtwarciaOkresuObrachunkowego(int id)
        {
            id = id == 0 ? BiezacyOkresObrachunkowyID : id;
            // Missing periods yield DateTime.MinValue as their opening date.
            if (!_configurationGotOkresDateTime.ContainsKey(id))
            {
                GetOkresOdKonfiguracji(id);
            }
            return _configurationGotOkresDateTime[id];
        }

        public DateTime DataKoncowaOkresuObrachunkowego(int id)
        {
            id = id == 0 ? BiezacyOkresObrachunkowyID : id;
            // Missing periods yield DateTime.MaxValue as their end date, so a range test against a
            // missing period accepts any date.
            if (!_configurationEndOkresDateTime.ContainsKey(id))
            {
                GetOkresOdKonfiguracji(id);
            }
            return _configurationEndOkresDateTime[id];
        }

        public (DateTime DataOtwarciaOkresu, DateTime DataKoncowaOkresu) ZakresDatOkresuObrachunkowego(int id = 0)
        {
            // The id is resolved once, so both dates come from the same period even if
            // BiezOkresObr changes between reads.
            id = id == 0 ? BiezacyOkresObrachunkowyID : id;
            return new(DataOtwarciaOkresuObrachunkowego(id), DataKoncowaOkresuObrachunkowego(id));
        }

        /// <summary>
        /// Metoda określa okres obrachunkowy do którego należy przekazana data ADate
        /// </summary>
        /// <param name="ADateBetween"></param>
        /// <param name="ADataOtwarcia"></param>
        /// <param name="ADataKoncowa"></param>
        /// <returns>True - jeżeli zostanie znaleziony okres obrachunkowy do którego należy przekazana data ADate, w 
        /// przeciwnym wypadku False</returns>
        public Boolean DatyOkresuObrachunkowego(DateTime ADateBetween, out DateTime ADataOtwarcia, out DateTime ADataKoncowa)
        {
            Boolean _wynik = false;
            // Both bounds are inclusive, so a date equal to the opening or end date belongs to the
            // period. ToSql renders the date for the current server type.
            String _sqlQuery = @"select OOb_DataOtw, OOb_DataKoncowa from cdn.okresyobrach where OOb_DataOtw <= " +
                                 ADateBetween.ToSql(context.Data.ServerType) + @" and OOb_DataKoncowa >= " + ADateBetween.ToSql(context.Data.ServerType);
            var _rs = context.Data.SqlUtils.GetSqlRecordset(_sqlQuery, false);

            // If several periods contain the date, the first returned row wins, because the query
            // has no ORDER BY.
            if (_rs != null && _rs.RecordCount > 0)
            {
                _wynik = true;
                ADataOtwarcia = (DateTime)_rs.Fields["OOb_DataOtw"].Value;
                ADataKoncowa = (DateTime)_rs.Fields["OOb_DataKoncowa"].Value;
            }
            else
            {
                // When no period matches, both outputs are set to the system date and the method
                // returns false. The Przed and Po variants fall back to the program date's year
                // instead.
                ADataOtwarcia = DateTime.Today;
                ADataKoncowa = DateTime.Today;
            }
            return _wynik;
        }

        /// <summary>
        /// Metoda określa okres obrachunkowy poprzedzający podaną datę
        /// Jeżeli nie wystąpi okres obrachunkowy przed podaną datę to metoda ustawi daty na bieżący rok.
        /// </summary>
        /// <param name="ADateBfore"></param>
        /// <param name="ADataOtwarcia"></param>
        /// <param name="ADataKoncowa"></param>
        /// <returns>True - jeżeli zostanie znaleziony okres obrachunkowy do którego należy przekazana data ADate, w 
        /// przeciwnym wypadku False</returns>
        public Boolean DatyOkresuObrachunkowegoPrzed(DateTime ADateBfore, out DateTime ADataOtwarcia, out DateTime ADataKoncowa)
        {
            Boolean _wynik = false;
            // Takes the latest period that ends strictly before the date, ordered by opening date
            // descending.
            String _sqlQuery = @"select top 1 OOb_DataOtw, OOb_DataKoncowa from cdn.okresyobrach where OOb_DataKoncowa < " +
                                 ADateBfore.ToSql(context.Data.ServerType) + @" order by OOb_DataOtw desc";
            var _rs = context.Data.SqlUtils.GetSqlRecordset(_sqlQuery, false);

            if (_rs != null && _rs.RecordCount > 0)
            {
                _wynik = true;
                ADataOtwarcia = (DateTime)_rs.Fields["OOb_DataOtw"].Value;
                ADataKoncowa = (DateTime)_rs.Fields["OOb_DataKoncowa"].Value;
            }
            else
            {
                // Jak się przejdzie na nowy rok a nie otworzy się nowego to daty nie będa pasowały
                var _year = context.OptimaAccess.GlobalVariables.Today;
                // The fallback is the whole calendar year of the program's current date, from 1
                // January to 31 December, and the result is false.
                ADataOtwarcia = new DateTime(_year.Year, 1, 1);
                ADataKoncowa = new DateTime(_year.Year, 12, 31);
            }
            return _wynik;
        }

        /// <summary>
        /// Metoda określa okres obrachunkowy po podanej dacie
        /// Jeżeli nie wystąpi okres obrachunkowy przed podaną datę to metoda ustawi daty na bieżący rok.
        /// </summary>
        /// <param name="ADateAfter"></param>
        /// <param name="ADataOtwarcia"></param>
        /// <param name="ADataKoncowa"></param>
        /// <returns>True - jeżeli zostanie znaleziony okres obrachunkowy do którego należy przekazana data ADate, w 
        /// przeciwnym wypadku False</returns>
        public Boolean DatyOkresuObrachunkowegoPo(DateTime ADateAfter, out DateTime ADataOtwarcia, out DateTime ADataKoncowa)
        {
            Boolean _wynik = false;
            // Takes the earliest period that opens strictly after the date. A period that merely
            // contains the date is not returned.
            String _sqlQuery = @"select top 1 OOb_DataOtw, OOb_DataKoncowa from cdn.okresyobrach where OOb_DataOtw > " +
                                 ADateAfter.ToSql(context.Data.ServerType) + @" order by OOb_DataOtw asc";
            var _rs = context.Data.SqlUtils.GetSqlRecordset(_sqlQuery, false);

            if (_rs != null && _rs.RecordCount > 0)
            {
                _wynik = true;
                ADataOtwarcia = (DateTime)_rs.Fields["OOb_DataOtw"].Value;
                ADataKoncowa = (DateTime)_rs.Fields["OOb_DataKoncowa"].Value;
            }
            else
            {
                // Jak się przejdzie na nowy rok a nie otworzy się nowego to daty nie będa pasowały
                var _year = context.OptimaAccess.GlobalVariables.Today;
                // Same fallback as DatyOkresuObrachunkowegoPrzed: the program date's calendar
                // year, with false returned.
                ADataOtwarcia = new DateTime(_year.Year, 1, 1);
                ADataKoncowa = new DateTime(_year.Year, 12, 31);
            }
            return _wynik;
        }

        /// <summary>
        /// Zwraca dictionary operatorów które spełniają podane kryterium
        /// </summary>
        /// <param name="filter">Kryterium wyboru operatorów</param>
        /// <returns>Dictionary z parami: Key - Id operatora, Value - kod operatora</returns>
        public IDictionary<int, string> OperatorzyDict(string filter)
        {
            // Not cached. The filter goes to the helper as a row filter over the operator
            // collection, for example Ope_Nieaktywny = 0, so its syntax must suit that helper.
            return CollectionHelper.CreateDictionary<int, string>(GetCollection(DB_OPERATOROZY), "Ope_OpeID", "Ope_Kod", filter);
        }

        /// <summary>
        /// Pobiera dictionary definicji dokumentów z Id i symbolami.
        /// </summary>
        public IDictionary<int, string> GetDefinicjeDokumentowDict(string filter)
        {
            // Not cached; same pattern for document definitions, keyed by DDf_DDfId with
            // DDf_Symbol as value.
            return CollectionHelper.CreateDictionary<int, string>(GetCollection(DB_CFG_DEFINICJE_DOKUMENTOW), "DDf_DDfId", "DDf_Symbol", filter);
        }

        public string[] JednostkiMiarNazwy
        {
            get
            {
                // Names of groups of type GrupTyp.JednMiary, sorted by Gru_Nazwa and read fresh on
                // each access. Unlike the contractor groups, there is no Gru_Flaga condition.
                return CollectionHelper.CreateArray<string>(GetCollection(DB_CFG_GRUPY), "Gru_Nazwa", "Gru_Typ = " + ((short)GrupTyp.JednMiary), "Gru_Nazwa");
            }
        }


        /// <summary>
        /// Pobiera z kolekcji i zwraca array z nazwami grup kontrahentów
        /// </summary>
        public string[] GrupyKontrahentow
        {
            get
            {
                // Read on every access using GrupyKontrahentowFilter for GrupTyp.GrupaKlienta. No
                // sort order is passed to the helper.
                return CollectionHelper.CreateArray<string>(GetCollection(DB_CFG_GRUPY), "Gru_Nazwa", GrupyKontrahentowFilter((int)GrupTyp.GrupaKlienta));
            }
        }


        /// <summary>
        /// Pobiera z kolekcji i zwraca dictionary z nazwami i opisami grup kontrahentów
        /// </summary>
        public IDictionary<string, string> GrupyKontrahentowNazwaOpis
        {
            get
            {
                // Same filter, with group names mapped to descriptions.
                return CollectionHelper.CreateDictionary<string, string>(GetCollection(DB_CFG_GRUPY), "Gru_Nazwa", "Gru_Opis", GrupyKontrahentowFilter((int)GrupTyp.GrupaKlienta));
            }
        }


        /// <summary>
        /// Pobiera z kolekcji i zwraca dictionary z Id i nazwami grup kontrahentów
        /// </summary>
        public IDictionary<int, string> GrupyKontrahentowIdNazwa
        {
            get
            {
                // Same filter, with group ids mapped to names.
                return CollectionHelper.CreateDictionary<int, string>(GetCollection(DB_CFG_GRUPY), "Gru_GruID", "Gru_Nazwa", GrupyKontrahentowFilter((int)GrupTyp.GrupaKlienta));
            }
        }


        /// <summary>
        /// Pobiera z kolekcji magazyny serwisowe - Id i Symbol
        /// </summary>
        public IDictionary<int, string> MagazynySerwisowe
        {
            get
            {
                // Only active warehouses of type MagazynTyp.Serwisowy; the numeric type is
                // formatted into the filter.
                return CollectionHelper.CreateDictionary<int, string>(GetCollection(DB_MAGAZYNY), "Mag_MagId", "Mag_Symbol", string.Format("Mag_Typ={0} AND Mag_Nieaktywny=0", (short)Optima.Common.Enums.MagazynTyp.Serwisowy));
            }
        }


        /// <summary>
        /// Pobiera z kolekcji priorytety zlecen serwisowych
        /// </summary>
        public IDictionary<int, string> Priorytety
        {
            get
            {
                // A fixed map, built anew on each read, from the numbers 1 to 4 to the priority
                // labels in that order.
                return new Dictionary<int, string>()
                       {
                    { 1, SerwisResources.PriorytetNajwyzszy },
                    { 2, SerwisResources.PriorytetWysoki },
                    { 3, SerwisResources.PriorytetNiski },
                    { 4, SerwisResources.PriorytetNajnizszy }
                };
            }
        }


        /// <summary>
        /// Podaje informację czy opis analityczny jest dostępny dla obecnie zalogowanych danych.
        /// </summary>
        public bool OpisAnalitycznyDostepny
        {
            get
            {
                // When OOddzialowa is set, the result is always false.
                if(!OptimaConfigAccess.OOddzialowa)
                {
                    // Otherwise the Transakcyjne licence or a HASP key in demo state is needed.
                    // Even then, only operators whose UproszczoneFakturowanie is 0 get true.
                    if(context.LicenseManager.HasLicense(License.Transakcyjne) || (HASPKeyState)context.OptimaAccess.Application.HASPKeyState == HASPKeyState.Demo)
                    {
                        return (context.OptimaAccess.LoginInfo.OperatorParam.UproszczoneFakturowanie == 0);
                    }
                }
                return false;
            }
        }

        
        public IDictionary<Optima.Common.ConfigurationSchema, string> GetSchematyKonfiguracji(out Optima.Common.ConfigurationSchema myModulesSchema)
        {
            // The out value starts as Ogolne and gathers module flags with |= as modules are
            // found.
            myModulesSchema = ConfigurationSchema.Ogolne;
            // OOddzialowa returns a single OdDep entry and leaves the out value at Ogolne,
            // skipping every licence check.
            if(OptimaConfigAccess.OOddzialowa)
            {
                return new Dictionary<ConfigurationSchema, string>()
                       {
                           { ConfigurationSchema.OdDep, ConfigServiceResources.e_op_SchematKonfiguracjiModulOOName }
                       };
            }
            // With cooperation on, only the PlXL schema is offered. Its name comes from
            // ErpResources and falls back to the local resource when empty.
            if(WspolpracaZXL)
            {
                var name = ErpResources.ConfigurationSchemaName;
                if(name.IsNullOrEmpty())
                {
                    name = ConfigServiceResources.e_op_SchematKonfiguracjiModulPLXLName;
                }
                return new Dictionary<ConfigurationSchema, string>()
                       {
                           { ConfigurationSchema.PlXL, name }
                       }; 
            }

            var schematyKonfiguracji = new Dictionary<ConfigurationSchema, string>(15);

            var logowanieSerwisowe = context.OptimaAccess.LogowanieSerwisowe;
            var licenseManager = context.LicenseManager;
            // The user's licences matter only in read-only mode, inside
            // ManageSchematConfiguration.
            var userLicenses = licenseManager.LicenseLoader.GetUserLicenses(context.LoginData.CurrentModules);

            // HM is tied to the Handel licence. Each following call adds its schema when allowed
            // and records its display name.
            myModulesSchema = ManageSchematConfiguration(licenseManager, logowanieSerwisowe, myModulesSchema, schematyKonfiguracji, ConfigurationSchema.HM, ConfigServiceResources.e_op_SchematKonfiguracjiModulKBName, License.Handel, userLicenses);
            // FA is added only when FakturyASOK is licensed and neither Magazynowe nor FakturyMS
            // is. Unlike the other schemas, it ignores service login and read-only mode.
            if(licenseManager.HasLicense(License.FakturyASOK) && !licenseManager.HasLicense(License.Magazynowe) && !licenseManager.HasLicense(License.FakturyMS))
            {
                myModulesSchema |= ConfigurationSchema.FA;
                schematyKonfiguracji[ConfigurationSchema.FA] = ConfigServiceResources.e_op_SchematKonfiguracjiModulFAName;
            }
            myModulesSchema = ManageSchematConfiguration(licenseManager, logowanieSerwisowe, myModulesSchema, schematyKonfiguracji, ConfigurationSchema.MA, ConfigServiceResources.e_op_SchematKonfiguracjiModulMAGName, License.Magazynowe, userLicenses);
            myModulesSchema = ManageSchematConfiguration(licenseManager, logowanieSerwisowe, myModulesSchema, schematyKonfiguracji, ConfigurationSchema.KP, ConfigServiceResources.e_op_SchematKonfiguracjiModulKPName, License.KasaPrzyjec, userLicenses);
            myModulesSchema = ManageSchematConfiguration(licenseManager, logowanieSerwisowe, myModulesSchema, schematyKonfiguracji, ConfigurationSchema.KH, ConfigServiceResources.e_op_SchematKonfiguracjiModulKHName, License.KsiegaHandlowa, userLicenses);
            myModulesSchema = ManageSchematConfiguration(licenseManager, logowanieSerwisowe, myModulesSchema, schematyKonfiguracji, ConfigurationSchema.ST, ConfigServiceResources.e_op_SchematKonfiguracjiModulSTName, License.KsiegaHandlowaKPR, userLicenses);
            myModulesSchema = ManageSchematConfiguration(licenseManager, logowanieSerwisowe, myModulesSchema, schematyKonfiguracji, ConfigurationSchema.PL, ConfigServiceResources.e_op_SchematKonfiguracjiModulPLName, License.POS, userLicenses);
            myModulesSchema = ManageSchematConfiguration(licenseManager, logowanieSerwisowe, myModulesSchema, schematyKonfiguracji, ConfigurationSchema.ANL, ConfigServiceResources.e_op_SchematKonfiguracjiModulANLName, License.Analityka, userLicenses);
            myModulesSchema = ManageSchematConfiguration(licenseManager, logowanieSerwisowe, myModulesSchema, schematyKonfiguracji, ConfigurationSchema.CRM, ConfigServiceResources.e_op_SchematKonfiguracjiModulCRMName, License.CRM, userLicenses);
            myModulesSchema = ManageSchematConfiguration(licenseManager, logowanieSerwisowe, myModulesSchema, schematyKonfiguracji, ConfigurationSchema.SRW, ConfigServiceResources.e_op_SchematKonfiguracjiModulSRWName, License.Serwis, userLicenses);
            myModulesSchema = ManageSchematConfiguration(licenseManager, logowanieSerwisowe, myModulesSchema, schematyKonfiguracji, ConfigurationSchema.OBD, ConfigServiceResources.e_op_SchematKonfiguracjiModulOBDName, License.PrzebiegiSrTransportowych, userLicenses);

            // MyModules and Ogolne are inserted first so they head the result, followed by the
            // module entries in the order they were checked.
            var retval = new Dictionary<ConfigurationSchema, string>(15);
            retval[ConfigurationSchema.MyModules] =  ConfigServiceResources.SchematKonfiguracjiMojeModulyName;
            retval[ConfigurationSchema.Ogolne] = ConfigServiceResources.e_op_SchematKonfiguracjiOgolneName;
            retval.AddRange(schematyKonfiguracji);
            return retval;
        }

        /// <summary>
        /// Określa jakie licencje opisują schematy w Zakazach operatorów
        /// </summary>
        public IDictionary<License, string> SchematyLicencjiZakazow
        {
            get
            {
                // Keys are License flag sets. A module key may combine several licences, while its
                // presence is tested on one licence only. For example, Magazynowe present adds the
                // key Magazynowe | FakturyMS.
                var retval = new Dictionary<License, string>(15);
                var schematyKonfiguracji = new Dictionary<License, string>();

                var myModulesSchema = License.Nic;
                var licenseManager = context.LicenseManager;
                myModulesSchema = ManageSchematConfiguration(licenseManager, myModulesSchema, schematyKonfiguracji, License.FakturyASOK, ConfigServiceResources.e_op_SchematKonfiguracjiModulFAName, License.FakturyASOK);
                myModulesSchema = ManageSchematConfiguration(licenseManager, myModulesSchema, schematyKonfiguracji, License.Magazynowe | License.FakturyMS, ConfigServiceResources.e_op_SchematKonfiguracjiModulMAGName, License.Magazynowe);
                myModulesSchema = ManageSchematConfiguration(licenseManager, myModulesSchema, schematyKonfiguracji, License.KasaPrzyjec, ConfigServiceResources.e_op_SchematKonfiguracjiModulKPName, License.KasaPrzyjec);
                myModulesSchema = ManageSchematConfiguration(licenseManager, myModulesSchema, schematyKonfiguracji, License.KsiegaHandlowa, ConfigServiceResources.e_op_SchematKonfiguracjiModulKHName, License.KsiegaHandlowa);
                myModulesSchema = ManageSchematConfiguration(licenseManager, myModulesSchema, schematyKonfiguracji, License.KsiegaHandlowaKPR, ConfigServiceResources.e_op_SchematKonfiguracjiModulSTName, License.KsiegaHandlowaKPR);
                myModulesSchema = ManageSchematConfiguration(licenseManager, myModulesSchema, schematyKonfiguracji, License.NemoSklepU1 | License.NemoSklepHU1 | License.POS | License.NieograniczonyPOSNemo, ConfigServiceResources.e_op_SchematKonfiguracjiModulPLName, License.POS);
                myModulesSchema = ManageSchematConfiguration(licenseManager, myModulesSchema, schematyKonfiguracji, License.Analityka, ConfigServiceResources.e_op_SchematKonfiguracjiModulANLName, License.Analityka);
                myModulesSchema = ManageSchematConfiguration(licenseManager, myModulesSchema, schematyKonfiguracji, License.CRM | License.CRMwsparcie, ConfigServiceResources.e_op_SchematKonfiguracjiModulCRMName, License.CRM);
                myModulesSchema = ManageSchematConfiguration(licenseManager, myModulesSchema, schematyKonfiguracji, License.Serwis, ConfigServiceResources.e_op_SchematKonfiguracjiModulSRWName, License.Serwis);
                myModulesSchema = ManageSchematConfiguration(licenseManager, myModulesSchema, schematyKonfiguracji, License.PrzebiegiSrTransportowych, ConfigServiceResources.e_op_SchematKonfiguracjiModulOBDName, License.PrzebiegiSrTransportowych);
                // The combined flags of every present module go through AddMyLicence before
                // becoming the key of the my-modules entry.
                myModulesSchema = myModulesSchema.AddMyLicence();

                // The first two entries are the all-licences key from GetAllLicense and the
                // combined key, so the full and my-modules schemas come before the single modules.
                retval.Add(LicenseExtensions.GetAllLicense(), ConfigServiceResources.e_op_SchematKonfiguracjiCala);
                retval.Add(myModulesSchema, ConfigServiceResources.SchematKonfiguracjiMojeModulyName);

                retval.AddRange(schematyKonfiguracji);

                return retval ;
            }
        }
        

        /// <summary>
        /// Uses the service's own stawki collection rather than a session.
        /// </summary>
        public IDictionary<ICfgStawka, string> StawkiSorted => GetStawkiSorted(null);

        public IDictionary<ICfgStawka, string> GetStawkiSorted(IAdoSession session)
        {
            IAdoCollection stawki;
            // With a session given, a collection object is created from that session, so the rates
            // are read within it.
            if(session == null)
            {
                stawki = GetCollection(DB_CFG_STAWKI);
            }
            else
            {
                stawki = session.CreateObject(DB_CFG_STAWKI, null) as IAdoCollection;
            }

            var sortedValues = new Dictionary<ICfgStawka, string>();
            // Kon_Numer = 301 narrows the recordset to VAT-rate rows before the list is built. The
            // filter is set on the recordset of whichever collection was chosen.
            stawki.Recordset.Filter = "Kon_Numer = 301";
            // CompareStawki orders by Status first and then by Wartosc, both ascending. Each rate
            // maps to its own Symbol.
            foreach(var t in CollectionHelper.CreateList<ICfgStawka>(stawki, CompareStawki))
            {
                sortedValues.Add(t, t.Symbol);
            }
            return sortedValues;
        }


        public IDictionary<ICfgStawka, string> GetStawkiPLSorted(IAdoSession session)
        {
            // Keeps rates whose KodKraju is empty or PL. This works on the rate objects, not on
            // the raw 18-character text that the other PL lists test.
            return GetStawkiSorted(session).Where(s => s.Key.KodKraju == "" || s.Key.KodKraju == "PL").ToDictionary(s => s.Key, s => s.Value);
        }

        #region listy wyliczeniowe

        #region Listy uzywane do tworzenia controli typu ComboBox

        /// <summary>
        /// A new dictionary on each read, with fixed Polish labels rather than resources.
        /// </summary>
        public IDictionary<int, string> YesNoDict => new Dictionary<int, string>()
                                                     {
                                                         {0, "nie"},
                                                         {1, "tak"}
                                                     };

        /// <summary>
        /// Built anew on each read. JezykiObceBezPolski holds the same entries without Polish, so
        /// both must change together when a language is added.
        /// </summary>
        public IDictionary<int, string> JezykiObce => new Dictionary<int, string>
                                                      {
                                                          {(int)LanguageCode.Polish, ConfigServiceResources.Polish},
                                                          {(int)LanguageCode.English, ConfigServiceResources.English},
                                                          {(int)LanguageCode.German, ConfigServiceResources.German},
                                                          {(int)LanguageCode.Ukrainian, ConfigServiceResources.Ukrainian},
                                                          {(int)LanguageCode.French, ConfigServiceResources.French},
                                                          {(int)LanguageCode.Czech, ConfigServiceResources.Czech},
                                                          {(int)LanguageCode.Slovak, ConfigServiceResources.Slovak},
                                                          {(int)LanguageCode.Russian, ConfigServiceResources.Russian},
                                                          {(int)LanguageCode.Bulgarian, ConfigServiceResources.Bulgarian},
                                                          {(int)LanguageCode.Danish, ConfigServiceResources.Danish},
                                                          {(int)LanguageCode.Greek, ConfigServiceResources.Greek},
                                                          {(int)LanguageCode.Spanish, ConfigServiceResources.Spanish},
                                                          {(int)LanguageCode.Finnish, ConfigServiceResources.Finnish},
                                                          {(int)LanguageCode.Italian, ConfigServiceResources.Italian},
                                                          {(int)LanguageCode.Norwegian, ConfigServiceResources.Norwegian},
                                                          {(int)LanguageCode.Dutch, ConfigServiceResources.Dutch},
                                                          {(int)LanguageCode.Portuguese, ConfigServiceResources.Portuguese},
                                                          {(int)LanguageCode.Romanian, ConfigServiceResources.Romanian},
                                                          {(int)LanguageCode.Croatian, ConfigServiceResources.Croatian},
                                                          {(int)LanguageCode.Estonian, ConfigServiceResources.Estonian},
                                                          {(int)LanguageCode.Belarussian, ConfigServiceResources.Belarussian},
                                                          {(int)LanguageCode.Icelandic, ConfigServiceResources.Icelandic},
                                                          {(int)LanguageCode.Swedish, ConfigServiceResources.Swedish},
                                                          {(int)LanguageCode.Lithuanian, ConfigServiceResources.Lithuanian},
                                                          {(int)LanguageCode.Latvian, ConfigServiceResources.Latvian},
                                                          {(int)LanguageCode.Hungarian, ConfigServiceResources.Hungarian},
                                                          {(int)LanguageCode.Serbian, ConfigServiceResources.Serbian},
                                                          {(int)LanguageCode.Slovenian, ConfigServiceResources.Slovenian},
                                                          {(int)LanguageCode.Macedonian, ConfigServiceResources.Macedonian},
                                                          {(int)LanguageCode.Turkish, ConfigServiceResources.Turkish},
                                                          {(int)LanguageCode.Japanese, ConfigServiceResources.Japanese},
                                                          {(int)LanguageCode.Albanian, ConfigServiceResources.Albanian},
                                                          {(int)LanguageCode.Georgian, ConfigServiceResources.Georgian},
                                                      };

        /// <summary>
        /// Same entries as JezykiObce minus Polish, also built anew on each read.
        /// </summary>
        public IDictionary<int, string> JezykiObceBezPolski => new Dictionary<int, string>
                                                               {
                                                                   {(int)LanguageCode.English, ConfigServiceResources.English},
                                                                   {(int)LanguageCode.German, ConfigServiceResources.German},
                                                                   {(int)LanguageCode.Ukrainian,  ConfigServiceResources.Ukrainian},
                                                                   {(int)LanguageCode.French, ConfigServiceResources.French},
                                                                   {(int)LanguageCode.Czech, ConfigServiceResources.Czech},
                                                                   {(int)LanguageCode.Slovak, ConfigServiceResources.Slovak},
                                                                   {(int)LanguageCode.Russian, ConfigServiceResources.Russian},
                                                                   {(int)LanguageCode.Bulgarian, ConfigServiceResources.Bulgarian},
                                                                   {(int)LanguageCode.Danish, ConfigServiceResources.Danish},
                                                                   {(int)LanguageCode.Greek, ConfigServiceResources.Greek},
                                                                   {(int)LanguageCode.Spanish, ConfigServiceResources.Spanish},
                                                                   {(int)LanguageCode.Finnish, ConfigServiceResources.Finnish},
                                                                   {(int)LanguageCode.Italian, ConfigServiceResources.Italian},
                                                                   {(int)LanguageCode.Norwegian, ConfigServiceResources.Norwegian},
                                                                   {(int)LanguageCode.Dutch, ConfigServiceResources.Dutch},
                                                                   {(int)LanguageCode.Portuguese, ConfigServiceResources.Portuguese},
                                                                   {(int)LanguageCode.Romanian, ConfigServiceResources.Romanian},
                                                                   {(int)LanguageCode.Croatian, ConfigServiceResources.Croatian},
                                                                   {(int)LanguageCode.Estonian, ConfigServiceResources.Estonian},
                                                                   {(int)LanguageCode.Belarussian, ConfigServiceResources.Belarussian},
                                                                   {(int)LanguageCode.Icelandic, ConfigServiceResources.Icelandic},
                                                                   {(int)LanguageCode.Swedish, ConfigServiceResources.Swedish},
                                                                   {(int)LanguageCode.Lithuanian, ConfigServiceResources.Lithuanian},
                                                                   {(int)LanguageCode.Latvian, ConfigServiceResources.Latvian},
                                                                   {(int)LanguageCode.Hungarian, ConfigServiceResources.Hungarian},
                                                                   {(int)LanguageCode.Serbian, ConfigServiceResources.Serbian},
                                                                   {(int)LanguageCode.Slovenian, ConfigServiceResources.Slovenian},
                                                                   {(int)LanguageCode.Macedonian, ConfigServiceResources.Macedonian},
                                                                   {(int)LanguageCode.Turkish, ConfigServiceResources.Turkish},
                                                                   {(int)LanguageCode.Japanese, ConfigServiceResources.Japanese},
                                                                   {(int)LanguageCode.Albanian, ConfigServiceResources.Albanian},
                                                                   {(int)LanguageCode.Georgian, ConfigServiceResources.Georgian},
                                                               };

        /// <summary>
        /// Built anew on each read; positions follow the listed order.
        /// </summary>
        public IList<string> RealizacjaZlecenia => new List<string>
                                                   {
                                                       SerwisResources.StanPrzyjete,
                                                       SerwisResources.StanZrealizowane,
                                                       SerwisResources.StanWrealizacji
                                                   };

        /// <summary>
        /// Key 8 appears in both the sale and purchase column maps, and 0 means no posting in each.
        /// </summary>
        public IDictionary<int, string> KolumnyKPSprzedaz => new Dictionary<int, string>
                                                             {
                                                                 {1, ConfigServiceResources.Sprzedaz},
                                                                 {2, ConfigServiceResources.Pozostale},
                                                                 {8, ConfigServiceResources.Zaszlosci},
                                                                 {0, ConfigServiceResources.NieKsiegowac}
                                                             };

        /// <summary>
        /// Purchase-side columns. Keys 9 to 12 hold the BiR variants of columns 3, 4, 6 and 7.
        /// </summary>
        public IDictionary<int, string> KolumnyKPZakup => new Dictionary<int, string>
                                                          {
                                                              {3, ConfigServiceResources.Towary},
                                                              {4, ConfigServiceResources.Uboczne},
                                                              {5, ConfigServiceResources.Reklama},
                                                              {6, ConfigServiceResources.Wynagrodzenia},
                                                              {7, ConfigServiceResources.Inne},
                                                              {8, ConfigServiceResources.Zaszlosci},
                                                              {9, ConfigServiceResources.Towary_Koszty_BiR},
                                                              {10, ConfigServiceResources.Uboczne_Koszty_BiR},
                                                              {11, ConfigServiceResources.Wynagrodzenia_Koszty_BiR},
                                                              {12, ConfigServiceResources.Inne_Koszty_BiR},
                                                              {0, ConfigServiceResources.NieKsiegowac},
                                                          };

        /// <summary>
        /// Key 2 is the conditional choice; the initializer order is 1, 0, 2.
        /// </summary>
        public IDictionary<int, string> OdliczeniaVAT => new Dictionary<int, string>
                                                         {
                                                             {1, ConfigServiceResources.Tak},
                                                             {0, ConfigServiceResources.Nie},
                                                             {2, ConfigServiceResources.Warunkowo},
                                                         };

        /// <summary>
        /// A fixed map built anew on each read; key 2 is the denominator-only choice.
        /// </summary>
        public IDictionary<int, string> StrukturaVAT => new Dictionary<int, string>
                                                        {
                                                            {0, ConfigServiceResources.NieUwzgledniaj},
                                                            {1, ConfigServiceResources.Uwzgledniaj},
                                                            {2, ConfigServiceResources.TylkoWMianowniku},
                                                        };

        public IDictionary<int, string> RodzajeTwr => new Dictionary<int, string>
                                                      {
                                                          {0, ConfigServiceResources.e_op_nTypUslugaName},
                                                          {1, ConfigServiceResources.e_op_nTypTowarName},
                                                      };

        public IDictionary<int, string> RodzajeProd => new Dictionary<int, string>
                                                       {
                                                           {0, ConfigServiceResources.Prosty},
                                                           {1, ConfigServiceResources.Zlozony},
                                                       };

        /// <summary>
        /// Keys are the PurchaseType values cast to int.
        /// </summary>
        public IDictionary<int, string> RodzajeZakupu => new Dictionary<int, string>
                                                         {
                                                             {(int)PurchaseType.Towary, ConfigServiceResources.e_mk_RodzajZakupow_TowaryName},
                                                             {(int)PurchaseType.Uslugi, ConfigServiceResources.e_mk_RodzajZakupow_UslugiName},
                                                             {(int)PurchaseType.Inny, ConfigServiceResources.e_mk_RodzajZakupow_InneName},
                                                             {(int)PurchaseType.TrwaleDokSalda, ConfigServiceResources.e_mk_RodzajZakupow_TrwaleName},
                                                             {(int)PurchaseType.SrodkiTransportu, ConfigServiceResources.e_mk_RodzajZakupow_NoweSrTranName},
                                                             {(int)PurchaseType.Nieruchomosci, ConfigServiceResources.e_mk_RodzajZakupow_NieruchomosciName},
                                                             {(int)PurchaseType.Paliwo, ConfigServiceResources.e_mk_RodzajZakupow_PaliwoName}
                                                         };

        public IDictionary<int, string> RodzajeZakupu0
        {
            get
            {
                var retval = new Dictionary<int, string>();
                // Key 0 with an empty label comes first as the blank choice. Add throws if any
                // PurchaseType value used in RodzajeZakupu is also 0.
                retval.Add(0, "");
                foreach(var item in RodzajeZakupu)
                {
                    retval.Add(item.Key, item.Value);
                }
                return retval;
            }
        }

        public IDictionary<int, string> RodzajeSprzedazy => new Dictionary<int, string>
                                                            {
                                                                {(int)SaleType.Towary, ConfigServiceResources.e_mk_RodzajSprzedazy_TowaryName},
                                                                {(int)SaleType.Uslugi, ConfigServiceResources.e_mk_RodzajSprzedazy_UslugiName},
                                                                {(int)SaleType.SrodkiTransportu, ConfigServiceResources.e_mk_RodzajSprzedazy_SrodkiTransportuName}
                                                            };

        public IDictionary<int, string> RodzajeSprzedazy0
        {
            get
            {
                var retval = new Dictionary<int, string>();
                // Same blank first entry for the sale types; Add throws if any SaleType value used
                // in RodzajeSprzedazy is 0.
                retval.Add(0, "");
                foreach(var item in RodzajeSprzedazy)
                {
                    retval.Add(item.Key, item.Value);
                }
                return retval;
            }
        }

        /// <summary>
        /// The labels here are fixed Polish strings, not resources.
        /// </summary>
        public IDictionary<int, string> TypyFormPlatnosci => new Dictionary<int, string>
                                                             {
                                                                 {1, "Gotówka"},
                                                                 {2, "Przelew"},
                                                                 {3, "Karta"},
                                                                 {4, "Kompensata"}
                                                             };

        /// <summary>
        /// 0 maps to an empty label, and 1 to 7 map to the KSeF payment-form resources.
        /// </summary>
        public IDictionary<int, string> FormPlatnosciKSeF => new Dictionary<int, string>
                                                             {
                                                                 {0, ""},
                                                                 {1, ConfigServiceResources.KSeF_gotowka},
                                                                 {2, ConfigServiceResources.KSeF_karta},
                                                                 {3, ConfigServiceResources.KSeF_bon},
                                                                 {4, ConfigServiceResources.KSeF_czek},
                                                                 {5, ConfigServiceResources.KSeF_kredyt},
                                                                 {6, ConfigServiceResources.KSeF_przelew},
                                                                 {7, ConfigServiceResources.KSeF_mobilna}
                                                             };

        /// <summary>
        /// Lp of the purchase price. CenaZakupu reads CenyDict[1] and CenyZTypem drops DfC_Lp 1, so
        /// the three must agree.
        /// </summary>
        public int CenaZakupuLp => 1;

        /// <summary>
        /// TypyCeny is keyed by int and CenaTypyNB by the MetodyLiczenia enum itself; both use the
        /// same labels.
        /// </summary>
        public IDictionary<int, string> TypyCeny => new Dictionary<int, string>()
                                                    {
                                                        {(int)MetodyLiczenia.Netto, SlownikiResource.TypNB_Netto},
                                                        {(int)MetodyLiczenia.Brutto, SlownikiResource.TypNB_Brutto}
                                                    };

        public IDictionary<MetodyLiczenia, string> CenaTypyNB => new Dictionary<MetodyLiczenia, string>()
                                                                    {
                                                                        {MetodyLiczenia.Netto, SlownikiResource.TypNB_Netto},
                                                                        {MetodyLiczenia.Brutto, SlownikiResource.TypNB_Brutto}
                                                                    };

        /// <summary>
        /// The first element is empty, followed by the voivodeship resource names in a fixed order.
        /// A new array is built on each read.
        /// </summary>
        public string[] Wojewodztwa => new []{
                                                 string.Empty,
                                                 ConfigServiceResources.WojDol,
                                                 ConfigServiceResources.WojKuj,
                                                 ConfigServiceResources.WojLube,
                                                 ConfigServiceResources.WojLubu,
                                                 ConfigServiceResources.WojLod,
                                                 ConfigServiceResources.WojMal,
                                                 ConfigServiceResources.WojMaz,
                                                 ConfigServiceResources.WojOpo,
                                                 ConfigServiceResources.WojPodk,
                                                 ConfigServiceResources.WojPodl,
                                                 ConfigServiceResources.WojPom,
                                                 ConfigServiceResources.WojSla,
                                                 ConfigServiceResources.WojSwi,
                                                 ConfigServiceResources.WojWar,
                                                 ConfigServiceResources.WojWie,
                                                 ConfigServiceResources.WojZac
                                             };

        /// <summary>
        /// Zwraca listę powiatów. Pierwszy element listy jest pustym ciągiem znaków.
        /// </summary>
        /// <param name="_voivodeshipName">Nazwa województwa.</param>
        /// <returns>Lista powiatów.</returns>
        public List<string> GetCounties(string _voivodeshipName)
        {
            // The list always starts with an empty entry, so callers get a blank choice even when
            // nothing is found.
            var retval = new List<string> {string.Empty};
            if(string.IsNullOrEmpty(_voivodeshipName)) return retval;
            int wojewodztwo = FetchVoivodeshipCode(_voivodeshipName);
            // An empty or unknown voivodeship returns just the blank entry, without querying
            // counties.
            if(wojewodztwo == 0) return retval;
            
            // County rows are those with a non-zero Trt_Powiat and a zero Trt_Gmina inside the
            // voivodeship code. DISTINCT drops repeated names, and the result is sorted by name.
            var sql = $@"SELECT DISTINCT Trt_Nazwa FROM cdn.Teryt " +
                      $@"WHERE Trt_Wojewodztwo = {wojewodztwo} AND Trt_Powiat <> 0 AND Trt_Gmina = 0 " +
                      $@"ORDER BY Trt_Nazwa";

            foreach(DataRow row in context.Data.SqlUtils.GetSqlDataTable(sql, true).Rows)
            {
                retval.Add(Convert.ToString(row["Trt_Nazwa"]));
            }
            return retval;
        }

        /// <summary>
        /// Zwraca listę gmin. Pierwszy element listy jest pustym ciągiem znaków.
        /// </summary>
        /// <param name="_voivodeshipName">Nazwa województwa.</param>
        /// <param name="_countyName">Nazwa powiatu.</param>
        /// <returns>Lista gmin.</returns>
        public List<string> GetCommune(string _voivodeshipName, string _countyName)
        {
            var retval = new List<string> {string.Empty};
            // Both names are needed, and each is turned into a code before commune rows are read.
            if(string.IsNullOrEmpty(_voivodeshipName) || string.IsNullOrEmpty(_countyName)) return retval;
            int wojewodztwo = FetchVoivodeshipCode(_voivodeshipName);
            if(wojewodztwo == 0) return retval;
            int powiat = FetchCountyCode(wojewodztwo, _countyName);
            if(powiat == 0) return retval;

            // Commune rows are those with a non-zero Trt_Gmina inside the county code.
            var sql = $@"SELECT DISTINCT Trt_Nazwa FROM cdn.Teryt " +
                      $@"WHERE Trt_Wojewodztwo = {wojewodztwo} AND Trt_Powiat = {powiat} AND Trt_Gmina <> 0 " +
                      $@"ORDER BY Trt_Nazwa";

            foreach(DataRow row in context.Data.SqlUtils.GetSqlDataTable(sql, true).Rows)
            {
                retval.Add(Convert.ToString(row["Trt_Nazwa"]));
            }
            return retval;
        }

        /// <summary>
        /// Zwraca listę nazw miast we wskazanej gminie powiatu województwa.
        /// Pierwszy element listy jest pustym napisem.
        /// </summary>
        /// <param name="_voivodeshipName">Nazwa województwa.</param>
        /// <param name="_countyName">Nazwa powiatu.</param>
        /// <param name="_comuneName">Nazwa gminy.</param>
        /// <returns>Lista miast we wskazanej gminie powiatu.</returns>
        public List<string> GetLocalitiesOfComune(string _voivodeshipName, string _countyName, string _comuneName)
        {
            var retval = new List<string> {string.Empty};
            String sql = String.Empty;
            DataTable dt;
            // An empty filter means either the global locality dictionary is off or one of the
            // three names did not resolve.
            string _Filter = LocalitiesFilter(_voivodeshipName, _countyName, _comuneName);
            if (!String.IsNullOrEmpty(_Filter))
            {
                sql = @"SELECT DISTINCT Mst_Nazwa FROM cdn.Miasta WHERE " + _Filter + " ORDER BY Mst_Nazwa";
                dt = context.Data.SqlUtils.GetSqlDataTable(sql, true);
            }
            else
            {
                // In that case every locality name in cdn.Miasta is returned, not an empty list.
                sql = @"SELECT DISTINCT Mst_Nazwa FROM cdn.Miasta ORDER BY Mst_Nazwa";
                dt = context.Data.SqlUtils.GetSqlDataTable(sql, true);
            }
            foreach(DataRow row in dt.Rows)
            {
                retval.Add(Convert.ToString(row["Mst_Nazwa"]));
            }
            return retval;
        }

        /// <summary>
        /// Zwraca Filter dla miejscowości wg Statych slowników lub wg TERYTu
        /// </summary>
        /// <param name="_voivodeshipName"></param>
        /// <param name="_countyName"></param>
        /// <param name="_comuneName"></param>
        /// <returns></returns>
        public string LocalitiesFilter(string _voivodeshipName, string _countyName, string _comuneName)
        {
            string retval = "";
            // Reads GlobalnySlownikMiejscowosci through context.ConfigAccess directly. A value of
            // 0 leaves the filter empty.
            if (Convert.ToInt32(context.ConfigAccess.GetValue("GlobalnySlownikMiejscowosci")) != 0)
            {
                int wojewodztwo = 0;
                int powiat = 0;
                int gmina = 0;
                wojewodztwo = FetchVoivodeshipCode(_voivodeshipName);
                // Each level is looked up only when the previous code is non-zero, so an unknown
                // voivodeship skips both later queries.
                if (wojewodztwo != 0)
                {
                    powiat = FetchCountyCode(wojewodztwo, _countyName);
                    if (powiat != 0)
                    {
                        gmina = FetchComuneCode(wojewodztwo, powiat, _comuneName);
                    }
                }
                // A filter is built only when all three codes resolved. For codes 2, 3 and 4 it
                // reads Mst_Wojewodztwo = 2 AND Mst_Powiat = 3 AND Mst_Gmina = 4.
                if (gmina != 0)
                    retval = String.Format("Mst_Wojewodztwo = {0} AND Mst_Powiat = {1} AND Mst_Gmina = {2}", wojewodztwo, powiat, gmina);
            }
            return retval;
        }

        /// <summary>
        /// Pobiera kod województwa. Jeżeli nazwa nie odpowiada żadnemu województwu lub parametr jest NULLem/pustym napisem to zwraca 0.
        /// </summary>
        /// <param name="_voivodeshipName">Nazwa województwa.</param>
        /// <returns>Kod województwa.</returns>
        private int FetchVoivodeshipCode(string _voivodeshipName)
        {
            if(string.IsNullOrEmpty(_voivodeshipName)) return 0;

            // UWAGA: Trzeba wszystkie apostrofy <'> w nazwie zmienić na dwa apostrofy <''>
            var name = _voivodeshipName.Replace("'", "''");

            // Voivodeship rows have both Trt_Powiat and Trt_Gmina at 0. Quotes in the name were
            // doubled just above, so a name like a'b is sent as a''b.
            var sql = $@"SELECT TOP 1 IsNull(Trt_Wojewodztwo, 0) FROM cdn.Teryt " +
                      $@"WHERE Trt_Powiat = 0 AND Trt_Gmina = 0 AND Trt_Nazwa = '{name}' " +
                      $@"ORDER BY Trt_Nazwa";

            // IsNull turns a null code in the matched row into 0.
            return context.Data.SqlUtils.GetSqlInt(sql, true);
        }

        /// <summary>
        /// Jeżeli nazwa województwa lub powiatu nie odpowiadają żadnemu województwu lub powiatowi to zwraca 0.
        /// </summary>
        /// <param name="_voivodeshipName">Nazwa województwa.</param>
        /// <param name="_countyName">Nazwa powiatu.</param>
        /// <returns>Kod powiatu.</returns>
        private int FetchCountyCode(string _voivodeshipName, string _countyName)
        {
            // Both names are required. The voivodeship is resolved first, and the code-based
            // overload does the rest.
            if(string.IsNullOrEmpty(_voivodeshipName) || string.IsNullOrEmpty(_countyName)) return 0;

            int wojCode = FetchVoivodeshipCode(_voivodeshipName);
            if(wojCode == 0) return 0;

            return FetchCountyCode(wojCode, _countyName);
        }

        /// <summary>
        /// Pobiera kod powiatu. Jeżeli kod województwa lub nazwa nie odpowiada żadnemu powiatowi to zwraca 0.
        /// </summary>
        /// <param name="_wojCode">Kod województwa.</param>
        /// <param name="_countyName">Nazwa powiatu.</param>
        /// <returns>Kod powiatu.</returns>
        private int FetchCountyCode(int _wojCode, string _countyName)
        {
            if(_wojCode == 0 || string.IsNullOrEmpty(_countyName)) return 0;
            // UWAGA: Trzeba wszystkie apostrofy <'> w nazwie zmienić na dwa apostrofy <''>
            var name = _countyName.Replace("'", "''");

            // County rows are matched inside the voivodeship with Trt_Gmina 0, by exact name.
            var sql = $@"SELECT TOP 1 IsNull(Trt_Powiat, 0) FROM cdn.Teryt " +
                      $@"WHERE Trt_Wojewodztwo = {_wojCode} AND Trt_Gmina = 0 AND Trt_Nazwa = '{name}' " +
                      $@"ORDER BY Trt_Nazwa";

            return context.Data.SqlUtils.GetSqlInt(sql, true);
        }

        /// <summary>
        /// Pobiera kod gminy.
        /// Jeżeli nazwa województwa, powiatu lub gminy nie odpowiadają żadnemu województwu, powiatowi lub gminie to zwraca 0.
        /// </summary>
        /// <param name="_voivodeshipName">Nazwa województwa.</param>
        /// <param name="_countyName">Nazwa powiatu.</param>
        /// <param name="_comuneName">Nazwa gminy.</param>
        /// <returns>Kod wojewudztwa.</returns>
        private int FetchComuneCode(string _voivodeshipName, string _countyName, string _comuneName)
        {
            if(string.IsNullOrEmpty(_voivodeshipName) || string.IsNullOrEmpty(_countyName) || string.IsNullOrEmpty(_comuneName)) return 0;

            // Resolves both parent codes before the commune query; any zero stops the chain.
            int wojCode = FetchVoivodeshipCode(_voivodeshipName);
            if(wojCode == 0) return 0;
            int powCode = FetchCountyCode(wojCode, _countyName);
            if(powCode == 0) return 0;

            return FetchComuneCode(wojCode, powCode, _comuneName);
        }

        /// <summary>
        /// Pobiera kod gminy.
        /// Jeżeli kod województwa, powiatu lub nazwa nie odpowiadają żadnej gminie to zwraca 0.
        /// </summary>
        /// <param name="_wojCode">Kod województwa.</param>
        /// <param name="_powCode">Kod powiataU.</param>
        /// <param name="_comuneName">Nazwa gminy.</param>
        /// <returns>Kod gminy.</returns>
        private int FetchComuneCode(int _wojCode, int _powCode, string _comuneName)
        {
            if(_wojCode == 0 || _powCode == 0 || string.IsNullOrEmpty(_comuneName)) return 0;

            // UWAGA: Trzeba wszystkie apostrofy <'> w nazwie zmienić na dwa apostrofy <''>
            var name = _comuneName.Replace("'", "''");

            // Matches by name within the county. Unlike GetCommune, there is no Trt_Gmina <> 0
            // condition here.
            var sql = $@"SELECT TOP 1 IsNull(Trt_Gmina, 0) FROM cdn.Teryt " +
                      $@"WHERE Trt_Wojewodztwo = {_wojCode} AND Trt_Powiat = {_powCode} AND Trt_Nazwa = '{name}' " +
                      $@"ORDER BY Trt_Nazwa";

            return context.Data.SqlUtils.GetSqlInt(sql, true);
        }

        /// <summary>
        /// Podaje nazwę gminy, która jest właścicielem miejscowością. Jeżeli w definicji nie ma podanej gminy
        /// i TERYT nie identyfikuje jednoznacznie gminy dla podanej miejscowości to zwracany jest pusty ciąg znaków.
        /// </summary>
        /// <param name="_voivodeshipName">Nazwa województwa.</param>
        /// <param name="_countyName">Nazwa powiatu.</param>
        /// <param name="_localityName">Nazwa miejscowości.</param>
        /// <returns>Nazwa gminy lub pusty ciąg znaków.</returns>
        public string GetLocalityComune(string _voivodeshipName, string _countyName, string _localityName)
        {
            // Codes are resolved without an empty-name pre-check, and an unknown name gives 0,
            // which stops the lookup.
            int wojCode = FetchVoivodeshipCode(_voivodeshipName);
            if(wojCode == 0) return string.Empty;

            int powCode = FetchCountyCode(wojCode, _countyName);
            if(powCode == 0) return string.Empty;

            var name = _localityName.Replace("'", "''");

            var sql = $@"SELECT Mst_Gmina = IsNull(Mst_Gmina, '') FROM cdn.Miasta " +
                      $@"WHERE Mst_Wojewodztwo = {wojCode} AND Mst_Powiat = {powCode} AND Mst_Nazwa = '{name}'";

            var data = context.Data.SqlUtils.GetSqlDataTable(sql, true);
            // The locality must be unique within the county: zero rows or several rows both give
            // an empty string.
            if(data.Rows.Count != 1) return string.Empty;

            int mstGmina = Convert.ToInt32(data.Rows[0]["Mst_Gmina"]);
            // A commune code of 0 means no commune is stored for the locality, so no name is
            // looked up.
            if(mstGmina == 0) return string.Empty;

            // The commune name is then read from cdn.Teryt using the voivodeship, county and
            // commune codes together.
            sql = $@"SELECT Gmina = IsNull(Trt_Nazwa, '') FROM cdn.Teryt " +
                  $@"WHERE Trt_Wojewodztwo = {wojCode} AND Trt_Powiat = {powCode} AND Trt_Gmina = '{mstGmina}'";
            return context.Data.SqlUtils.GetSqlString(sql, true);
        }

        /// <summary>
        /// Pobiera kod gminy na podstawie podanej nazwy województwa, powiatu i gminy.
        /// Jeżeli nazwa jest pusta lub gmina bądź powiat bądź wojewudztwo nie istnieją to zwracany jest pusty napis.
        /// </summary>
        /// <param name="_voivodeshipName">Nazwa województwa.</param>
        /// <param name="_countyName">Nazwa powiatu.</param>
        /// <param name="_comuneName">Nazwa gminy.</param>
        /// <returns>Kod gminy.</returns>
        public string GetComuneCode(string _voivodeshipName, string _countyName, string _comuneName)
        {
            // All three names are required, and any level that does not resolve returns an empty
            // string.
            if(string.IsNullOrEmpty(_voivodeshipName) || string.IsNullOrEmpty(_countyName) || string.IsNullOrEmpty(_comuneName)) return string.Empty;
            int wojCode = FetchVoivodeshipCode(_voivodeshipName);
            if(wojCode == 0) return string.Empty;
            int powCode = FetchCountyCode(wojCode, _countyName);
            if(powCode == 0) return string.Empty;
            int commCode = FetchComuneCode(wojCode, powCode, _comuneName);
            if(commCode == 0) return string.Empty;

            // Each code is padded to two digits and the three are joined, so codes 2, 6 and 11
            // give 020611. A code over 99 prints all its digits.
            return $@"{wojCode:00}{powCode:00}{commCode:00}";
        }

        /// <summary>
        /// Pobiera nazwę miejscowości z filtru. W razie niejednoznaczności bądź nieodnalezienia rekordu zwraca pusty napis.
        /// </summary>
        /// <param name="_mstFilter">Filtr definicji miejscowości.</param>
        /// <returns>Nazwa miejscowości.</returns>
        public string TheOnlyLocalityName(string _mstFilter)
        {
            string retval = string.Empty;
            // The filter is spliced into both queries as given, and a name is returned only when
            // exactly one locality matches.
            string sql = @"SELECT COUNT(Mst_MstID) FROM cdn.Miasta WHERE " + _mstFilter;
            // Uses OptimaContext.Instance rather than the service's context.
            if(OptimaContext.Instance.Data.SqlUtils.GetSqlInt(sql, true) == 1)
            {
                sql = @"SELECT TOP 1 Mst_Nazwa FROM cdn.Miasta WHERE " + _mstFilter;
                retval = OptimaContext.Instance.Data.SqlUtils.GetSqlString(sql, true);
            }
            return retval;
        }

        /// <summary>
        /// Pobiera nazwę gminy. W razie niejednoznaczności bądź nieodnalezienia rekordu zwraca pusty napis.
        /// </summary>
        /// <param name="_voivodeshipName">Nazwa województwa.</param>
        /// <param name="_countyName">Nazwa powiatu.</param>
        /// <returns>Nazwa gminy.</returns>
        public string TheOnlyComuneName(string _voivodeshipName, string _countyName)
        {
            string retval = string.Empty;
            // There is no early return here: an unresolved voivodeship or county yields code 0,
            // which goes into the filter as is.
            int wojCode = FetchVoivodeshipCode(_voivodeshipName);
            int powCode = FetchCountyCode(wojCode, _countyName);
            string filter = $@"Trt_Wojewodztwo = {wojCode} AND Trt_Powiat = {powCode} AND Trt_Gmina<> 0";
            string sql = @"SELECT COUNT(Trt_TrtID) FROM cdn.Teryt WHERE " + filter;
            // Only a county with exactly one commune row gives a name; more than one gives an
            // empty string.
            if(OptimaContext.Instance.Data.SqlUtils.GetSqlInt(sql, true) == 1)
            {
                sql = @"SELECT TOP 1 Trt_Nazwa FROM cdn.Teryt WHERE " + filter;
                retval = OptimaContext.Instance.Data.SqlUtils.GetSqlString(sql, true);
            }
            return retval;
        }

        /// <summary>
        /// Maps ISO codes to the same display names that Wojewodztwa lists.
        /// </summary>
        public IDictionary<string, string> WojewodztwaISO => new Dictionary<string, string>
                                                             {
                                                                 {ConfigServiceResources.WojDolnoslaskieIso, ConfigServiceResources.WojDol},
                                                                 {ConfigServiceResources.WojKujawskoPomorskieIso, ConfigServiceResources.WojKuj},
                                                                 {ConfigServiceResources.WojLubelskieIso, ConfigServiceResources.WojLube},
                                                                 {ConfigServiceResources.WojLubuskieIso, ConfigServiceResources.WojLubu},
                                                                 {ConfigServiceResources.WojLodzkieIso, ConfigServiceResources.WojLod},
                                                                 {ConfigServiceResources.WojMalopolskieIso, ConfigServiceResources.WojMal},
                                                                 {ConfigServiceResources.WojMazowieckieIso, ConfigServiceResources.WojMaz},
                                                                 {ConfigServiceResources.WojOpolskieIso, ConfigServiceResources.WojOpo},
                                                                 {ConfigServiceResources.WojPodkarpackieIso, ConfigServiceResources.WojPodk},
                                                                 {ConfigServiceResources.WojPodlaskieIso, ConfigServiceResources.WojPodl},
                                                                 {ConfigServiceResources.WojPomorskieIso, ConfigServiceResources.WojPom},
                                                                 {ConfigServiceResources.WojSlaskieIso, ConfigServiceResources.WojSla},
                                                                 {ConfigServiceResources.WojSwietokrzyskieIso, ConfigServiceResources.WojSwi},
                                                                 {ConfigServiceResources.WojWarmiskoMazurskieIso, ConfigServiceResources.WojWar},
                                                                 {ConfigServiceResources.WojWielkopolskieIso, ConfigServiceResources.WojWie},
                                                                 {ConfigServiceResources.WojZachodnioPomorskieIso, ConfigServiceResources.WojZac}
                                                             };

        /// <summary>
        /// A fixed two-entry map, rebuilt on each read, from rate type 0 and 1 to their labels.
        /// </summary>
        public IDictionary<int, string> TypyStawek => new Dictionary<int, string>
                                                      {
                                                          {0, ConfigServiceResources.e_mk_VATTypStawki_Podstawowa},
                                                          {1, ConfigServiceResources.e_mk_VATTypStawki_Obnizona}
                                                      };

        /// <summary>
        /// Fixed Polish labels, not resources, rebuilt on each read.
        /// </summary>
        public IDictionary<int, string> RodzajeKZD => new Dictionary<int, string>
                                                      {
                                                          {1, "Niezapłacone zobowiązania"},
                                                          {2, "Niezapłacone wierzytelności"},
                                                          {3, "Zapłacone zobowiązania"},
                                                          {4, "Zapłacone wierzytelności"}
                                                      };

        /// <summary>
        /// Fixed Polish labels, not resources, rebuilt on each read.
        /// </summary>
        public IDictionary<int, string> RodzajeUZK => new Dictionary<int, string>
                                                      {
                                                          {1, "Zobowiązania"},
                                                          {2, "Wierzytelności"}
                                                      };

        public int MiesiacZamkniety()
        {
            int rok, miesiac;
            // The previous month comes from the system clock. AddMonths(-1) also moves the year
            // back in January, so January gives December of the previous year.
            rok = DateTime.Now.AddMonths(-1).Year;
            miesiac = DateTime.Now.AddMonths(-1).Month;
            // Looks for a row with a null KZM_KntID and status 1, where a null status counts as 0,
            // for that year and month.
            var _filtr = context.Data.Where.Condition()
                               .And.Equals("KZM_KntID", null)
                               .And.Equals("isnull(KZM_Status, 0)", 1)
                               .And.Equals("KZM_Rok", rok)
                               .And.Equals("KZM_Mies", miesiac).ToString();

            // No matching row returns 0.
            if(context.Data.SqlUtils.GetSqlInt("select count(*) from cdn.KntZamknMies where " + _filtr, false) == 0) return 0;
            // Otherwise the year and month are packed as 100 * rok + miesiac, so rok 1234 with
            // miesiac 5 gives 123405.
            return 100 * rok + miesiac;
        }

        #endregion

        #region listy wyliczeniowe
        public String MonthAsString( int monthNumber )
        {
            // Numbers 1 to 12 map to the month resources.
            switch( monthNumber )
            {
                case 1:
                    return CommonResources.MonthJanuary;
                case 2:
                    return CommonResources.MonthFebruary;
                case 3:
                    return CommonResources.MonthMarch;
                case 4:
                    return CommonResources.MonthApril;
                case 5:
                    return CommonResources.MonthMay;
                case 6:
                    return CommonResources.MonthJune;
                case 7:
                    return CommonResources.MonthJuly;
                case 8:
                    return CommonResources.MonthAugust;
                case 9:
                    return CommonResources.MonthSeptember;
                case 10:
                    return CommonResources.MonthOctober;
                case 11:
                    return CommonResources.MonthNovember;
                case 12:
                    return CommonResources.MonthDecember;
                default:
                // Anything else, such as 0 or 13, comes back as its digits, so 13 gives 13.
                return monthNumber.ToString();
            }

        }
        #endregion
        #endregion
        public void ClearCacheOnLogin()
        {
            // These four caches and _prawoCofaniaDekretowKH are cleared only on login, not on a
            // configuration refresh.
            _cachedGroups = null;
            _itemPriceDefinitions = null;
            _itemActivePriceDefinitions = null;
            _operators = null;

            _prawoCofaniaDekretowKH = null;

            // Then everything that a refresh clears is cleared too.
            ClearCacheOnConfigurationRefreshed();
        }

        protected override void ClearCacheOnConfigurationRefreshed()
        {
            // The base class cache is cleared first, then the fields below; each nulled field is
            // rebuilt on the next read of its property.
            base.ClearCacheOnConfigurationRefreshed();
            _kolumnyRyczaltu = null;
            _ceny = null;
            _aktywneceny = null;
            _ceny_z_typem = null;
            _cenaZakupu = null;
            _operatorzyAktywniIdKod = null;
            _operatorzyIdKod = null;
            _operatorzy = null;
            _waluty = null;
            _symbole = null;
            _symboleNieaktywne = null;
            _stawkiVatLpSymbol_PL = null;
            _stawkiVatLpSymbol_All = null;
            _stawkiVat = null;
            _stawkiVat_PL = null;
            _obslugaKontWalutowych = null;
            _platnosciDlaRecznychKsiegowan = null;
            _khReadOnly = null;
            _wspolpracaZXL = null;
            _wspolpracaZAltum = null;
            _zainstalowanyEPracownik = null;
            _zainstalowanyDataExtractor = null;
            _symboleStawekVatCultureSensitive = null;
            _symboleStawekVatCultureInsensitive = null;
            _symboleStawekVatCultureSensitive_PL = null;
            _symboleStawekVatCultureInsensitive_PL = null;
            _funkcjonalnosci = null;
            _funkcjonalnosciNazwy = null;
            _useObligatoryFilter = null;
            // The readonly period dictionaries are emptied in place rather than set to null, so
            // the constructor's instances stay in use.
            _configurationDictionary.Clear();
            _configurationGotOkresDateTime.Clear();
            _configurationEndOkresDateTime.Clear();
            _typyKursowWalut = null;
            _wymaganaSynchronizacjaOperatorowBI = null;
        }

        /// <summary>
        /// Tests the single licence but records the entry under moduleLicense, which may hold
        /// several flags. Those flags are also ORed into the caller's combined key.
        /// </summary>
        private License ManageSchematConfiguration(LicenseManager licenseManager, License schema, Dictionary<License, string> schematy, License moduleLicense, string name, License license)
        {
            if(licenseManager.HasLicense(license))
            {
                schema |= moduleLicense;
                schematy[moduleLicense] = name;
            }
            return schema;
        }

        /// <summary>
        /// Lower Status sorts first, and equal Status compares Wartosc. So status 0 with rate 23
        /// comes before status 1 with rate 5.
        /// </summary>
        private int CompareStawki(ICfgStawka s1, ICfgStawka s2)
        {
            if(s1.Status == s2.Status)
            {
                return s1.Wartosc.CompareTo(s2.Wartosc);
            }
            if(s1.Status < s2.Status)
            {
                return -1;
            }
            return 1;
        }

        private ConfigurationSchema ManageSchematConfiguration(LicenseManager licenseManager, bool logowanieSerwisowe, ConfigurationSchema schema, IDictionary<ConfigurationSchema, string> schematy, ConfigurationSchema moduleSchema, string name, License license, LicenseCollection userLicenses)
        {
            // && binds tighter than ||, so the test is service login, or the licence, or read-only
            // mode together with the licence in the user's list.
            if(logowanieSerwisowe || licenseManager.HasLicense(license) || context.LoginData.ReadOnlyMode && userLicenses.Contains(license))
            {
                schema |= moduleSchema;
                // An empty name sets the flag without adding a dictionary entry.
                if(!string.IsNullOrEmpty(name))
                {
                    schematy[moduleSchema] = name;
                }
            }
            return schema;
        }

        private string GetValueFormattedFromString(string name)
        {
            // The stored value must box a decimal, because the cast throws otherwise. N2 uses the
            // current culture, so the separator follows the user's settings.
            return ((decimal)OptimaConfigAccess.GetDefaultCurrentValue(name)).ToString("N2");
        }

        private string GetValueFormattedFromString(string name, DateTime date)
        {
            // Same formatting for the value valid on the given date.
            return ((decimal)OptimaConfigAccess.GetDefaultValue(name, date)).ToString("N2");
        }

        private string FormatowanieStawekVAT(string stawka, bool cultureSensitive)
        {
            // The first five characters hold the rate, so the input must be at least five
            // characters long. The second space-separated token is the flag.
            string wartosc = stawka.Substring(0, 5).Trim();
            int flaga = Convert.ToInt32(stawka.Split(' ')[1]);
            string retval;
            // Flag 1 gives ZW and flag 4 gives NP, whatever the rate.
            if(flaga == 1)
            {
                retval = "ZW";
            }
            else if(flaga == 4)
            {
                retval = "NP";
            }
            else if(flaga == 3)
            {
                // Flag 3 keeps the rate and appends ~%.
                retval = wartosc + "~%";
            }
            else
            {
                // Other flags pad four-character rates with an extra space so the symbols line up:
                // 5.00 becomes '5.00  %' and 23.00 becomes '23.00 %'.
                retval = wartosc + (wartosc.Length == 4 ? "  %" : " %");
            }
            if(cultureSensitive)
            {
                // Replaces every point with the current culture's decimal separator.
                retval = retval.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            }
            return retval;
        }

        private string[] Lista_stawek_VAT(bool cultureSensitive)
        {
            // Reads only Kon_Wartosc of the VAT-rate rows, in the helper's order.
            var wartosci = CollectionHelper.CreateArray<string>(GetCollection(DB_CFG_STAWKI), "Kon_Wartosc", "Kon_Numer = 301");
            var retval = new List<string>(wartosci.Length);
            foreach(var wartosc in wartosci)
            {
                retval.Add(FormatowanieStawekVAT(wartosc.Trim(), cultureSensitive));
            }
            return retval.ToArray();
        }

        private string[] Lista_stawek_vat_PL(bool cultureSensitive)
        {
            var wartosci = CollectionHelper.CreateArray<string>(GetCollection(DB_CFG_STAWKI), "Kon_Wartosc", "Kon_Numer = 301");
            var retval = new List<string>(wartosci.Length);
            foreach(var wartosc in wartosci)
            {
                var kodKraju = @"PL";
                // The 18-character test uses the untrimmed value, the same rule as
                // StawkiVatLpSymbol_PL.
                if(wartosc.Length == 18)
                {
                    kodKraju = wartosc.Substring(16, 2);
                }
                if(kodKraju == @"PL")
                {
                    retval.Add(FormatowanieStawekVAT(wartosc.Trim(), cultureSensitive));
                }
            }
            return retval.ToArray();
        }

        /// <summary>
        /// Null until the first read of PrawoCofaniaDekretowKH, and reset only by
        /// ClearCacheOnLogin.
        /// </summary>
        private Boolean? _prawoCofaniaDekretowKH;

        /// <summary>
        /// Collection key used by the operator dictionaries; Operatorzy loads by the CDN.Operatorzy
        /// name instead.
        /// </summary>
        private const String DB_OPERATOROZY = "{8B397C4C-BB03-4671-8655-01BA80CEF7B1}";
        private const String DB_DEFINICJE_CEN = "CDN.CfgCeny";
        private const String DB_CFG_DEFINICJE_DOKUMENTOW = "CDN.DefinicjeDokumentow";
        private const String DB_CFG_STAWKI = "CDN.CfgStawki";
        private const String DB_CFG_GRUPY = "CDN.CfgGrupy";
        private const String DB_MAGAZYNY = "CDN.Magazyny";
        /// <summary>
        /// Used by ReadNotRefreshedConfigurationWaluty. The currency properties pass the same table
        /// name as a literal.
        /// </summary>
        private const String DB_CFG_WALUTY = "CDN.Waluty";

        /// <summary>
        /// Backing field for OptimaConfigAccess.
        /// </summary>
        private ConfigAccess _configAccess;
        public Boolean Administrator
        {
            get
            {
                // Read from the login data on every access.
                return context.LoginData.IsAdmin;
            }
        }
        public int OperatorId
        {
            get {
                // Read from the login data on every access; spliced into the group filters below.
                return context.LoginData.OperatorId;
            }
        }

        /// <summary>
        /// Shared by RejestryTypu, RejestryTypuNazwy and RejestryWhereFilter. onlyInactive true
        /// adds IsNull(Gru_Flaga,0) = 0, and a typGrupy of -1 drops the type test. The operator id
        /// is spliced into a NOT EXISTS subquery against CDN.GrupaZakazy.
        /// </summary>
        public string RejestryFilter(int typGrupy, bool onlyInactive)
        {
            return DataContext.Where.Condition()
                                    .And.Equals("IsNull(Gru_Flaga,0)", 0, AppendIf.IsTrue, onlyInactive)
                                    .And.Equals("Gru_typ", typGrupy, AppendIf.IsTrue, typGrupy != -1)
                                    .And.Condition(String.Format("not exists (select * from CDN.GrupaZakazy where Grz_GruId = Gru_GruId and Grz_OpeId = {0})", OperatorId)
                                    ).ToString();
        }

        private string GrupyZakazaneFilter(int typGrupy)
        {
            // Always keeps unflagged groups and uses EXISTS, so it selects exactly the groups that
            // RejestryFilter(typ, true) hides from the operator.
            return context.Data.Where.Condition()
                                    .And.Equals("IsNull(Gru_Flaga,0)", 0)
                                    .And.Equals("Gru_typ", typGrupy, AppendIf.IsTrue, typGrupy != -1)
                                    .And.Condition(String.Format("exists (select * from CDN.GrupaZakazy where Grz_GruId = Gru_GruId and Grz_OpeId = {0})", OperatorId)
                                    ).ToString();
        }

        /// <summary>
        /// Metoda generuje filtr dla trzech rodzajów grup kontrahentów (kontrahenci, odbiorcy, dostawcy).
        /// Problem pojawił się przy sortowaniu rodzajów grup.
        /// </summary>
        /// <returns>Filtr do pobierania grup kontrahenta z jednego rejestru</returns>
        private string GrupyKontrahentowFilter(int typGrupy)
        {
            // For type 5 this gives (Gru_Flaga = NULL AND Gru_Typ = 5) OR (Gru_Flaga = 0 AND
            // Gru_Typ = 5). It is a row-filter string for CollectionHelper, not a full query.
            return String.Format(@"(Gru_Flaga = NULL AND Gru_Typ = {0}) OR (Gru_Flaga = 0 AND Gru_Typ = {0})", typGrupy);
        }

        /// <summary>
        /// Keyed by period id and always filled together by GetOkresOdKonfiguracji, so a key
        /// present in one is present in all three.
        /// </summary>
        private readonly IDictionary<int, string> _configurationDictionary;
        private readonly IDictionary<int, DateTime> _configurationGotOkresDateTime;
        private readonly IDictionary<int, DateTime> _configurationEndOkresDateTime;

        private void GetOkresOdKonfiguracji(int id)
        {
            // Only the first returned row is used, and the id is spliced into the query as a
            // number.
            string sql = string.Format("SELECT OOb_Symbol, OOb_DataOtw, OOb_DataKoncowa FROM CDN.OkresyObrach WHERE OOb_OObID = {0}", id);
            DataRowCollection row = context.Data.SqlUtils.GetSqlDataTable(sql, false).Rows;
            // An unknown id is stored with an empty symbol, DateTime.MinValue and
            // DateTime.MaxValue, so later lookups of it do not query the database.
            if(row.Count == 0)
            {
                _configurationDictionary[id] = String.Empty;
                _configurationGotOkresDateTime[id] = DateTime.MinValue;
                _configurationEndOkresDateTime[id] = DateTime.MaxValue;
            }
            else
            {
                var group = row[0];
                var symbol = group["OOb_Symbol"];
                var gotOkresObr = group["OOb_DataOtw"];
                var endOkresObr = group["OOb_DataKoncowa"];
                _configurationDictionary[id] = symbol == null ? String.Empty : symbol.ToString();
                _configurationGotOkresDateTime[id] = gotOkresObr == null ? DateTime.MinValue : (DateTime)gotOkresObr;
                _configurationEndOkresDateTime[id] = endOkresObr == null ? DateTime.MaxValue : (DateTime)endOkresObr;
            }
        }

        private void ReadNotRefreshedConfigurationWaluty()
        {
            // Reads every currency once, active and inactive, with three columns.
            var dt = CollectionHelper.CreateTable(GetCollection(DB_CFG_WALUTY),
                                           "Wna_Symbol", "WNa_Nieaktualizowana", "Wna_WnaID");
            var symbole = new List<string>();
            var symboleNieaktywne = new List<string>();
            var waluty = new Dictionary<int, string>();

            foreach(DataRow row in dt.Rows)
            {
                string symbol = (string)row["Wna_Symbol"];
                // The casts need exact column types: a string symbol, a short flag and an int id.
                // A zero flag sends the symbol to the active list and the id map; any other value
                // sends it only to the inactive list.
                if((short)row["WNa_Nieaktualizowana"] == 0)
                {
                    symbole.Add(symbol);
                    waluty[(int)row["Wna_WnaID"]] = symbol;
                }
                else
                {
                    symboleNieaktywne.Add(symbol);
                }
            }
            // List.Sort uses the default string comparer, which follows the current culture.
            symbole.Sort();
            symboleNieaktywne.Sort();

            waluty.SortByValue();
            // All three caches are assigned at the end, so whichever currency property triggered
            // the load, the other two find their data ready.
            _symbole = symbole.ToArray();
            _symboleNieaktywne = symboleNieaktywne.ToArray();
            _waluty = waluty;
        }

        private ConfigAccess OptimaConfigAccess
        {
            get
            {
                // Fetched lazily from context while still null. With no context the result is
                // null, and the callers that test for null fall back to their default.
                if(_configAccess is null && context is not null)
                {
                    _configAccess = context.ConfigAccess;
                }
                return _configAccess;
            }
        }


        #region Cache handling

        /// <summary>
        /// These four fields are reset only by ClearCacheOnLogin.
        /// </summary>
        private string[] _cachedGroups;
        private IDictionary<int, string> _itemPriceDefinitions;
        private IDictionary<int, string> _itemActivePriceDefinitions;
        private string[] _operators;
        /// <summary>
        /// In the cache fields below, null or no value means the property rebuilds on its next
        /// read.
        /// </summary>
        private IDictionary<int, string> _kolumnyRyczaltu;
        private IDictionary<int, string> _ceny;
        private IDictionary<int, string> _aktywneceny;
        private DataTable _ceny_z_typem;
        private string _cenaZakupu;
        private IDictionary<int, string> _operatorzyAktywniIdKod;
        private IDictionary<int, string> _operatorzyIdKod;
        private DataTable _operatorzy;
        private DataTable _typyKursowWalut;
        private IDictionary<int, string> _waluty;
        private string[] _symbole;
        private string[] _symboleNieaktywne;
        private IDictionary<int, string> _stawkiVatLpSymbol_PL;
        private IDictionary<int, string> _stawkiVatLpSymbol_All;
        private DataTable _stawkiVat;
        private DataTable _stawkiVat_PL;
        private Int32? _obslugaKontWalutowych;
        private Int32? _platnosciDlaRecznychKsiegowan;
        /// <summary>
        /// Overwritten on each read of PlatnosciDlaSchematycznychKsiegowan, so it never serves as a
        /// cache.
        /// </summary>
        private Int32? _platnosciDlaSchematycznychKsiegowan;
        private Boolean? _khReadOnly;
        private Boolean? _wspolpracaZXL;
        private Boolean? _wspolpracaZAltum;
        private Int32? _zainstalowanyEPracownik;
        private Boolean? _zainstalowanyDataExtractor;
        private string[] _symboleStawekVatCultureSensitive;
        private string[] _symboleStawekVatCultureInsensitive;
        private string[] _symboleStawekVatCultureSensitive_PL;
        private string[] _symboleStawekVatCultureInsensitive_PL;
        private Boolean? _useObligatoryFilter;
        /// <summary>
        /// Written by BlokadaImportowZXL and reset by IWspolpracaZXLCache.Clear.
        /// </summary>
        private Boolean? _blokadaImportowZXL;
        /// <summary>
        /// Caches for RejestryTypu and RejestryTypuNazwy, one entry per group type.
        /// </summary>
        private Dictionary<int, IDictionary<string, string>> _funkcjonalnosci;
        private Dictionary<int, string[]> _funkcjonalnosciNazwy;
        private Boolean? _wymaganaSynchronizacjaOperatorowBI;

        #endregion

        #region Implementacje interfejsów
        void Common.IWspolpracaZXLCache.Clear()
        {
            // Clears only the XL flags, so the next read of WspolpracaZXL recomputes it without a
            // full configuration refresh.
            _wspolpracaZXL = null;
            _blokadaImportowZXL = null;
        }
        void Common.IWspolpracaZAltumCache.Clear()
        {
            // Clears only the Altum flag, so WspolpracaZAltum is recomputed on its next read.
            _wspolpracaZAltum = null;
        }
        #endregion

    }
}
