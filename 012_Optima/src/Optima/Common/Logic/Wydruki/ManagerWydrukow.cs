/*
 * ManagerWydrukow serves one call site, identified by ProcID and KontID. The constructor sets
 * every collection and string to an empty value, then loads the global dynamic variables. Reading
 * the connected sets first has the repository load the node into the cache, then reads it back
 * from that cache. The default printout is found by asking the repository for IDs and then walking
 * those connections. ClearCacheNode drops the node, so the next read loads it again.
 */
using System.Collections.Generic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Wydruki jednego miejsca wywołania (procedura, kontekst): zestawy podłączone do niego
    /// (przez cache wydruków), wydruk i zestaw domyślny oraz ustawienia, które okno listy
    /// przekazuje wydrukowi (zmienne dynamiczne, zaznaczenia, filtry, klucze, typ okna, GenRap).
    /// Written from its callers (013 Wydruki presenters, 014 screens, Wydruk.RunOverloads.cs, WydrMgr.cs, GenRap).
    /// </summary>
    public class ManagerWydrukow : IManager
    {
        /// <summary>
        /// The cache can be passed in and shared by several managers, so clearing a node here also
        /// affects every other manager that uses the same cache.
        /// </summary>
        private readonly CacheWydrukow m_Cache;
        private readonly IRepozytoriumWydrukow m_Repozytorium;

        /// <summary>
        /// This overload uses PieczatkaFirmy as the company-data source.
        /// </summary>
        public ManagerWydrukow(ProcedureId procID, int kontID, RodzajeWydrukow rodzaje, CacheWydrukow cache)
            : this(procID, kontID, rodzaje, cache, ZrodloDanychFirmyDlaWydrukow.PieczatkaFirmy)
        {
        }

        public ManagerWydrukow(ProcedureId procID, int kontID, RodzajeWydrukow rodzaje, CacheWydrukow cache, ZrodloDanychFirmyDlaWydrukow zrodloDanychFirmy)
        {
            ProcID = procID;
            KontID = kontID;
            Rodzaje = rodzaje;
            ZrodloDanychFirmy = zrodloDanychFirmy;
            // A null cache gives this manager its own cache. The repository is built on that same
            // cache, so what it loads is what PodlaczeniaZestawowWydrukow later reads.
            m_Cache = cache ?? new CacheWydrukow();
            m_Repozytorium = new RepozytoriumWydrukow(m_Cache);
            SavePrintoutCopyManager = new DBSavePrintoutManager();
            // These members get non-null defaults. Zaznaczenia, SortowanieAplikacji and
            // GenRapContextAttribute stay null until set.
            KolumnyKlucza = new string[0];
            ZapytanieOKlucze = string.Empty;
            FiltrAplikacji = string.Empty;
            FiltrWymuszany = string.Empty;
            InfoDod = string.Empty;
            GenRapSecurityAccessibleAttributes = new List<string>();
            GenRapSecurityForbiddenObjects = new List<string>();
            GenRapSecurityObligatoryFilters = new Dictionary<string, string>();
            GenRapNewReportInitObjects = string.Empty;
            // This call has to come last, because it reads ProcID, KontID and ZrodloDanychFirmy,
            // which are assigned above.
            ResetujZmienneDynamiczne();
        }

        public ProcedureId ProcID { get; set; }
        public int KontID { get; set; }
        public RodzajeWydrukow Rodzaje { get; private set; }
        public ZrodloDanychFirmyDlaWydrukow ZrodloDanychFirmy { get; set; }

        /// <summary>Zmienne globalne (jak dla wydruków) i ustawione przez okno.</summary>
        public IDictionary<string, DynamicVariable> ZmienneDynamiczne { get; private set; }

        /// <summary>Klucze zaznaczonych wierszy listy.</summary>
        public IList<object> Zaznaczenia { get; set; }

        public DBSavePrintoutManager SavePrintoutCopyManager { get; set; }
        public string[] KolumnyKlucza { get; set; }
        public string ZapytanieOKlucze { get; set; }
        public bool KluczeWBazieKonfig { get; set; }
        public WydrukTypOkna TypOkna { get; set; }
        public WydrukTrybEdycji TrybEdycji { get; set; }
        public string FiltrAplikacji { get; set; }
        public string FiltrWymuszany { get; set; }
        /// <summary>Sortowanie okna listy (pola i kierunki), przekazywane wydrukom; null - bez sortowania okna.</summary>
        public IList<PoleSortowaniaWydruku> SortowanieAplikacji { get; set; }
        public string InfoDod { get; set; }

        public IList<string> GenRapSecurityAccessibleAttributes { get; set; }
        public IList<string> GenRapSecurityForbiddenObjects { get; set; }
        public IDictionary<string, string> GenRapSecurityObligatoryFilters { get; set; }
        public string GenRapNewReportInitObjects { get; set; }
        public int GenRapReportType { get; set; }
        public string GenRapContextAttribute { get; set; }

        /// <summary>
        /// TylkoFunkcjeDodatkowe maps to FunkcjaDodatkowa; every other value, Zadne included, maps
        /// to RegularnyWydruk.
        /// </summary>
        private RodzajWydruku RodzajWydruku
        {
            get { return Rodzaje == RodzajeWydrukow.TylkoFunkcjeDodatkowe ? RodzajWydruku.FunkcjaDodatkowa : RodzajWydruku.RegularnyWydruk; }
        }

        /// <summary>Zestawy wydruków podłączone do miejsca wywołania (wczytywane raz do cache).</summary>
        public IList<PodlaczenieZestawuWydrukow> PodlaczeniaZestawowWydrukow
        {
            get
            {
                // For Zadne, neither the repository nor the cache is touched, and each read
                // returns a new empty list.
                if (Rodzaje == RodzajeWydrukow.Zadne)
                    return new List<PodlaczenieZestawuWydrukow>();
                // Loading comes before reading the cache. If the cache still has no entry, the
                // null it returns becomes an empty list.
                m_Repozytorium.CacheLadujWezel(ProcID, KontID, RodzajWydruku);
                return m_Cache.GetPodlaczeniaZestawowWydrukow(ProcID, KontID) ?? new List<PodlaczenieZestawuWydrukow>();
            }
        }

        /// <summary>Zestaw zawierający wydruk domyślny miejsca wywołania albo null.</summary>
        public ZestawWydrukow DomyslnyZestaw
        {
            get
            {
                PodlaczenieWydruku domyslny = ZnajdzDomyslny();
                return domyslny == null ? null : domyslny.Zestaw;
            }
        }

        /// <summary>Wydruk domyślny miejsca wywołania albo null.</summary>
        public Wydruk DomyslnyWydruk
        {
            get
            {
                PodlaczenieWydruku domyslny = ZnajdzDomyslny();
                return domyslny == null ? null : domyslny.Wydruk;
            }
        }

        /// <summary>
        /// Example: the repository returns standardowy true, zestawID 3 and wydrukID 7. Sets that
        /// are null, have another ID or are not standard are skipped. Inside set 3, the first
        /// connection whose printout has ID 7 is returned. A zero or negative ID returns null
        /// before any connection is read. Each call asks the repository again.
        /// </summary>
        private PodlaczenieWydruku ZnajdzDomyslny()
        {
            bool standardowy;
            int zestawID;
            int wydrukID;
            m_Repozytorium.PobierzIDDomyslnegoWydruku(ProcID, KontID, RodzajWydruku, out standardowy, out zestawID, out wydrukID);
            if (zestawID <= 0 || wydrukID <= 0)
                return null;
            foreach (PodlaczenieZestawuWydrukow pz in PodlaczeniaZestawowWydrukow)
            {
                if (pz.ZestawWydrukow == null || pz.ZestawWydrukow.ID != zestawID || pz.ZestawWydrukow.Standardowy != standardowy)
                    continue;
                foreach (PodlaczenieWydruku pw in pz.ZestawWydrukow.PodlaczeniaWydrukow)
                {
                    if (pw.Wydruk != null && pw.Wydruk.ID == wydrukID)
                        return pw;
                }
            }
            return null;
        }

        /// <summary>Ustawia (lub dodaje) zmienną dynamiczną przekazywaną wydrukom.</summary>
        public void UstawZmiennaDynamiczna(string nazwa, object wartosc, DynamicVariableValueType typ, DynamicVariableValueRange zakres)
        {
            // The key is upper-cased, so "Kontrahent" and "KONTRAHENT" are the same variable, and
            // a null name throws here. An existing variable keeps its name and gets only new type,
            // range and value.
            string klucz = nazwa.ToUpper();
            DynamicVariable zmienna;
            if (ZmienneDynamiczne.TryGetValue(klucz, out zmienna))
            {
                zmienna.ValueType = typ;
                zmienna.Range = zakres;
                zmienna.Value = wartosc;
            }
            else
            {
                ZmienneDynamiczne.Add(klucz, new DynamicVariable(nazwa, wartosc, typ, zakres));
            }
        }

        /// <summary>Dodaje zmienną dynamiczną (lokalną) o typie wartości: liczba całkowita, dziesiętna, data, znacznik albo tekst.</summary>
        public void AddParam(string name, object value)
        {
            // Examples: 5 or 5L is IntegerNumber, 2.5m or 2.5 is DecimalNumber, true is Boolean,
            // and a string or null is Text. The range is always Local.
            DynamicVariableValueType typ;
            if (value is int || value is short || value is long)
                typ = DynamicVariableValueType.IntegerNumber;
            else if (value is decimal || value is double || value is float)
                typ = DynamicVariableValueType.DecimalNumber;
            else if (value is System.DateTime)
                typ = DynamicVariableValueType.Date;
            else if (value is bool)
                typ = DynamicVariableValueType.Boolean;
            else
                typ = DynamicVariableValueType.Text;
            UstawZmiennaDynamiczna(name, value, typ, DynamicVariableValueRange.Local);
        }

        /// <summary>Przywraca same zmienne globalne.</summary>
        public void ResetujZmienneDynamiczne()
        {
            // A new dictionary replaces the old one, dropping the variables the window set. Code
            // that still holds the old dictionary keeps its contents.
            ZmienneDynamiczne = new Dictionary<string, DynamicVariable>();
            new AnalizyWydrukiService(OptimaContext.Instance).LadujZmienneDynamiczneGlobalne(ZmienneDynamiczne,
                AnalizyWydrukiService.DynamicVariableContext.Printouts, ProcID, KontID, ZrodloDanychFirmy);
        }

        // IManager (the window manager's interface) under its own names.
        string[] IManager.KeyColumns
        {
            get { return KolumnyKlucza; }
            set { KolumnyKlucza = value; }
        }

        IList<object> IManager.Selections
        {
            get { return Zaznaczenia; }
            set { Zaznaczenia = value; }
        }

        /// <summary>
        /// This setter replaces the whole dictionary, and later UstawZmiennaDynamiczna calls then
        /// work on the new one.
        /// </summary>
        IDictionary<string, DynamicVariable> IManager.ZmienneDynamiczne
        {
            get { return ZmienneDynamiczne; }
            set { ZmienneDynamiczne = value; }
        }

        /// <summary>Ustawia (lub dodaje) zmienną dynamiczną o nazwie, wartości, typie i zakresie podanej zmiennej.</summary>
        public void UstawZmiennaDynamiczna(DynamicVariable zmiennaDynamiczna)
        {
            // Only the four values are copied; the passed object itself is not stored in the
            // dictionary.
            UstawZmiennaDynamiczna(zmiennaDynamiczna.Name, zmiennaDynamiczna.Value, zmiennaDynamiczna.ValueType, zmiennaDynamiczna.Range);
        }

        /// <summary>Odświeża wydruki miejsca wywołania: wczytają się ponownie przy następnym odczycie.</summary>
        public void Refresh()
        {
            // Refresh only clears this node; nothing is loaded until a property is read again.
            ClearCacheNode();
        }

        /// <summary>Usuwa z cache wydruki miejsca wywołania (wczytają się przy następnym odczycie).</summary>
        public void ClearCacheNode()
        {
            // Only this ProcID and KontID entry is removed; other call sites stay cached.
            m_Cache.ClearNode(ProcID, KontID);
        }
    }
}
