/*
 * Builds the id-to-label and object-to-label dictionaries that back pick lists for payment forms,
 * warehouses, credit card types, VAT rates, KP columns and fixed enumerations read from resources.
 * Most lists are rebuilt from an Optima collection, a config table or resource strings on every
 * call. Active payment forms are the exception: they are cached in a field that
 * ClearCacheOnConfigurationRefreshed and ClearCacheOnLogout reset, and that is reloaded on every
 * read while the configuration is open. The *Obj methods take a caller's object and put it in
 * place of the collection item with the same ID, so the caller's own instance is a key in the
 * result.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CDNBase;
using CDNHeal2;
using CDNHlmn;
using Optima.Common.DataAccess;
using OP_KASBOLib;
using Optima.Common.Helpers;
using Optima.Common.Logic.Resources;
using Optima.Common.Logic.ViewResources;

namespace Optima.Common.Logic.Services
{
    public class SlownikiService : BaseModuleService
    {
        /// <summary>
        /// Only ClearCacheOnLogout touches this field, setting it to null.
        /// </summary>
        private IDictionary<int, string> _cachedKolumnyKP;
        /// <summary>
        /// Reassigned on every read of KpColumns. It holds only the most recently built dictionary.
        /// </summary>
        private IDictionary<int, string> _KolumnyKP;
        private ConfigService _configService;

        /// <summary>
        /// Cache for FormyPlatnosci. A null value means the next read reloads it from the database.
        /// </summary>
        private IDictionary<int, string> _cachedFormyPlatnosci;

        public SlownikiService(OptimaContext context)
            : base(context)
        {
            // Created once per service. It supplies the sales and purchase KP column lists that
            // KpColumns merges.
            _configService = new ConfigService(context);
        }

        public IDictionary<int, string> KpColumns
        {
            get
            {
                // A new dictionary on each read, so a dictionary returned earlier is not changed
                // by later reads.
                _KolumnyKP = new Dictionary<int, string>();

                // Sales columns go in first and unfiltered. A key repeated within them would make
                // Add throw.
                foreach (var item in _configService.KolumnyKPSprzedaz)
                {
                    _KolumnyKP.Add(item);
                }

                // Purchase columns are added only for positive keys that sales did not already
                // supply, so the sales label wins. Example: sales {1:"A"} and purchase {0:"D",
                // 1:"B", 2:"C"} give {1:"A", 2:"C"}.
                foreach (var item in _configService.KolumnyKPZakup.Where(item => item.Key > 0 && !_KolumnyKP.ContainsKey(item.Key)))
                {
                    _KolumnyKP.Add(item);
                }

                return _KolumnyKP;
            }
        }

        public IDictionary<int, string> FormyPlatnosci
        {
            get
            {
                // The list is reloaded when nothing is cached, and on every read while
                // context.ConfigurationOpened is true, so edits made in the configuration show up.
                // Only rows with Fpl_Nieaktywny = 0 are kept.
                if (_cachedFormyPlatnosci == null || context.ConfigurationOpened)
                    _cachedFormyPlatnosci = CollectionHelper.CreateDictionary(GetCollection("{125ED7E5-3A82-4205-B826-8FD4EC452357}"), "FPl_FPlId", "FPl_Nazwa", "Fpl_Nieaktywny = 0");

                // Returns a copy, so callers cannot change the cached dictionary.
                return new Dictionary<int, string>(_cachedFormyPlatnosci);
            }
        }

        public IDictionary<int, IComplexValue> GetFormyPlatnosciDict(string filter)
        {
            // The caller's filter goes to CreateDictionary along with the FPl_NieAktywny column
            // and a value of 0. The result is ordered by its display value.
            return CollectionHelper.CreateDictionary(GetCollection("CDN.FormyPlatnosci").Recordset, "FPl_FPlId", "FPl_Nazwa", filter, "FPl_NieAktywny", (short) 0).SortByValue(new ComplexValueStringComparer());
        }

        public IDictionary<IFormaPlatnosci, IComplexValue> FormyPlatnosciObj(IFormaPlatnosci formaPlatnosci, IAdoSession session)
        {
            // Reads the collection in the caller's session. The IAdoSession is cast to ISession
            // for GetCollection.
            var formyPlatnosci = GetCollection("CDN.FormyPlatnosci", (ISession) session);
            return GetFormaPlatnosciObj(formyPlatnosci, formaPlatnosci).SortByValue(new ComplexValueStringComparer());
        }

        public IDictionary<IKartaKr, string> TypyKartKredytowychObj(IKartaKr kartaKr, IAdoSession session)
        {
            // With no card given, its id is taken as 0.
            var id = kartaKr == null ? 0 : kartaKr.ID;
            IDictionary<IKartaKr, string> ret = new Dictionary<IKartaKr, string>();
            foreach (IKartaKr kartaKarty in GetCollection("CDN.KartyKr", (ISession) session))
            {
                // The collection item whose ID matches is replaced by the caller's instance, which
                // supplies both the key and the label.
                if (kartaKarty.ID == id)
                    ret[kartaKr] = kartaKr.Nazwa;
                else
                    ret[kartaKarty] = kartaKarty.Nazwa;
            }

            return ret;
        }
        public IDictionary<int, string> Magazyny
        {
            get
            {
                // Lists every warehouse by id, without the active and type filter that
                // MagazynyLokalneObj applies.
                return CollectionHelper.CreateDictionary(GetCollection("CDN.Magazyny"), "Mag_MagId", "Mag_Symbol");
            }
        }

        public IDictionary<IMagazyn, string> MagazynyLokalneObj(IMagazyn magazyn, ISession session)
        {
            var id = magazyn == null ? 0 : magazyn.ID;
            IDictionary<IMagazyn, string> ret = new Dictionary<IMagazyn, string>();
            foreach (IMagazyn magAzyn in GetCollection("CDN.Magazyny", session))
            {
                // Keeps only active warehouses with Typ 1. A caller's warehouse that fails this
                // filter is not in the result, even though it is swapped in on an ID match.
                if (magAzyn.Nieaktywny == 0 && magAzyn.Typ == 1)
                {
                    if (magAzyn.ID == id)
                        ret[magazyn] = magazyn.Symbol;
                    else
                        ret[magAzyn] = magAzyn.Symbol;
                }
            }
            return ret;
        }

        /// <summary>
        /// Zwraca listę stawek Vat z tabeli Cfg
        /// </summary>
        public IDictionary<ICfgStawka, string> StawkiVat(IAdoSession _session)
        {
            IDictionary<ICfgStawka, string> ret = new Dictionary<ICfgStawka, string>();
            // Every rate in the table, keyed by its object and labelled with its Symbol.
            foreach (ICfgStawka stawkiVat in GetCollection("CDN.CfgStawki", (ISession) _session))
            {
                ret[stawkiVat] = stawkiVat.Symbol;
            }
            return ret;
        }

        /// <summary>
        /// Zwraca listę stawek VAT z tabeli Cfg dla Polski
        /// </summary>
        public IDictionary<ICfgStawka, string> StawkiVatPL(IAdoSession _session)
        {
            IDictionary<ICfgStawka, string> ret = new Dictionary<ICfgStawka, string>();
            foreach (ICfgStawka stawkiVat in GetCollection("CDN.CfgStawki", (ISession) _session))
            {
                // Keeps only rates whose KodKraju is exactly "PL", compared case-sensitively.
                if (stawkiVat.KodKraju == "PL")
                    ret[stawkiVat] = stawkiVat.Symbol;
            }
            return ret;
        }
        /// <summary>
        /// Returns the symbols of a foreign country's rates only in EPT10 export mode with a
        /// non-empty code other than "PL". Every other case returns the Polish list. Example:
        /// typEPT10 with "DE" gives the DE symbols in table order, while "PL", an empty code or
        /// another mode gives SymboleStawekVat_PLCultureInsensitive.
        /// </summary>
        public string[] StawkiVat(string kodKraju, int exportMode)
        {
            if (exportMode == (int) cdnHelSchHelpers.HelTyp.typEPT10 && !kodKraju.IsNullOrEmpty() && kodKraju != "PL")
            {
                var ret = new List<string>();
                foreach (DataRow row in context.ConfigService.StawkiVat.Rows)
                {
                    // Rows for other countries are skipped. If no row matches, the result is an
                    // empty array, not the Polish list.
                    if (row["KodKraju"].ToStringOrEmpty() != kodKraju)
                        continue;
                    string symbol = row["Symbol"].ToStringOrEmpty();
                    ret.Add(symbol);
                }
                return ret.ToArray();
            }
            return context.ConfigService.SymboleStawekVat_PLCultureInsensitive;
        }

        public IDictionary<int, string> TypyNb
        {
            get
            {
                return new Dictionary<int, string>
                           {
                               {1, SlownikiResource.TypNB_Netto},
                               {2, SlownikiResource.TypNB_Brutto}
                           };
            }
        }

        public IDictionary<int, string> StatusPlatnika
        {
            get
            {
                return new Dictionary<int, string>
                           {
                               {0, SlownikiServiceResources.PodmiotGospodarczy},
                               {1, SlownikiServiceResources.OsobaFizyczna}
            
                           };
            }
        }

        /// <summary>
        /// Labels of the contractor statuses by Knt_Export value (the transaction kinds 0..11 that VaN_Export also holds).
        /// </summary>
        public IDictionary<int, string> StatusyKontrahenta
        {
            get
            {
                var ret = new Dictionary<int, string>();
                // Keys 0 to 11 inclusive make 12 entries, with labels read from resources
                // StatusKontrahenta0 to StatusKontrahenta11. A missing resource yields a null
                // label.
                for (int i = 0; i <= 11; i++)
                    ret.Add(i, SlownikiServiceResources.ResourceManager.GetString("StatusKontrahenta" + i, SlownikiServiceResources.Culture));
                return ret;
            }
        }

        public IDictionary<int, string> TypyNbRodzajProcedurJPK_V7
        {
            get
            {
                return new Dictionary<int, string>
                           {
                               {1, Properties.Resources.Kod_towarowy},
                               {2, Properties.Resources.Procedura},
                               {3, Properties.Resources.Typ_dokumentu},
                               {4, Properties.Resources.Znacznik_techniczny},
                               {5, Properties.Resources.Oznaczenie_wystepowania_w_KSeF}
                           };
            }
        }

        public IDictionary<int, string> FormyPlatnosciKSeF
        {
            get
            {
                // Key 0 maps to an empty label, giving a blank choice ahead of the seven named
                // forms.
                return new Dictionary<int, string>
                           {
                               { 0, string.Empty},
                               { 1, Properties.Resources.KSeF_gotowka },
                               { 2, Properties.Resources.KSeF_karta },
                               { 3, Properties.Resources.KSeF_bon },
                               { 4, Properties.Resources.KSeF_czek },
                               { 5, Properties.Resources.KSeF_kredyt },
                               { 6, Properties.Resources.KSeF_przelew },
                               { 7, Properties.Resources.KSeF_mobilna }
                           };
            }
        }

        public void ClearCacheOnLogout()
        {
            // Logout also drops the KP field, then clears everything a configuration refresh
            // clears.
            _cachedKolumnyKP = null;
            ClearCacheOnConfigurationRefreshed();
        }

        protected override void ClearCacheOnConfigurationRefreshed()
        {
            // Clears the base caches first, then the payment-forms cache.
            base.ClearCacheOnConfigurationRefreshed();
            _cachedFormyPlatnosci = null;
        }

        private IDictionary<IFormaPlatnosci, IComplexValue> GetFormaPlatnosciObj(IAdoCollection formyPlatnosci, IFormaPlatnosci formaPlatnosci)
        {
            IDictionary<IFormaPlatnosci, IComplexValue> formyPlatnosciDict = new Dictionary<IFormaPlatnosci, IComplexValue>();

            // With no form given, every collection item keys its own entry.
            if (formaPlatnosci == null)
            {
                foreach (IFormaPlatnosci formaPlatnosciCol in formyPlatnosci)
                {
                    // Each entry carries the form's name and a flag that is true when the form is
                    // active.
                    formyPlatnosciDict[formaPlatnosciCol] = new ComplexValue(formaPlatnosciCol.Nazwa, formaPlatnosciCol.Nieaktywny == 0);
                }
            }
            else
            {
                var formaPlatnosciIndentyfikator = formaPlatnosci.ID;
                foreach (IFormaPlatnosci formaPlatnosciCol in formyPlatnosci)
                {
                    // On an ID match, the caller's instance becomes the key and supplies the name.
                    // The active flag still comes from the collection item.
                    if (formaPlatnosciCol.ID == formaPlatnosciIndentyfikator)
                        formyPlatnosciDict[formaPlatnosci] = new ComplexValue(formaPlatnosci.Nazwa, formaPlatnosciCol.Nieaktywny == 0);
                    else
                        formyPlatnosciDict[formaPlatnosciCol] = new ComplexValue(formaPlatnosciCol.Nazwa, formaPlatnosciCol.Nieaktywny == 0);
                }
            }

            formyPlatnosciDict.SortByValue(new ComplexValueStringComparer());
            return formyPlatnosciDict;
        }
    }
}
