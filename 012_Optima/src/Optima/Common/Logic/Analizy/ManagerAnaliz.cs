using System.Collections.Generic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Analizy
{
    /// <summary>
    /// Analizy jednego miejsca wywołania (procedura, kontekst): analizy startowe podłączone do
    /// niego (przez cache analiz), analiza domyślna oraz zmienne dynamiczne i zaznaczenia, z którymi
    /// okno listy je wykonuje. Written from its callers (013 AnalysesPresenter, PanelAnalizPresenter,
    /// AnalysisEventArgs); the printout counterpart is Wydruki.ManagerWydrukow.
    /// </summary>
    public class ManagerAnaliz : IManager
    {
        private readonly CacheAnaliz m_Cache;
        private readonly IRepozytoriumAnaliz m_Repozytorium;

        public ManagerAnaliz(ProcedureId procID, int kontID, CacheAnaliz cache)
        {
            ProcID = procID;
            KontID = kontID;
            m_Cache = cache ?? new CacheAnaliz();
            m_Repozytorium = new RepozytoriumAnaliz(m_Cache);
            ResetujZmienneDynamiczne();
        }

        public ProcedureId ProcID { get; set; }
        public int KontID { get; set; }

        public IDictionary<string, DynamicVariable> ZmienneDynamiczne { get; private set; }

        /// <summary>Klucze zaznaczonych wierszy listy.</summary>
        public IList<object> Zaznaczenia { get; set; }

        /// <summary>Nazwy kolumn kluczy procedury (pierwsza - klucz główny), zapytanie o klucze i czy klucze są w bazie konfiguracyjnej.</summary>
        public string[] KolumnyKlucza { get; set; } = new string[0];
        public string ZapytanieOKlucze { get; set; } = string.Empty;
        public bool KluczeWBazieKonfig { get; set; }

        /// <summary>Analizy startowe dostępne w miejscu wywołania (wczytywane raz do cache).</summary>
        public IList<PodlaczenieAnalizy> PodlaczeniaAnalizStartowych
        {
            get
            {
                m_Repozytorium.CacheLadujWezel(ProcID, KontID);
                return m_Cache.GetPodlaczeniaAnalizStartowych(ProcID, KontID) ?? new List<PodlaczenieAnalizy>();
            }
        }

        /// <summary>Analiza domyślna miejsca wywołania albo null.</summary>
        public Analiza AnalizaDomyslna
        {
            get
            {
                bool standardowa;
                int id;
                m_Repozytorium.PobierzIDDomyslnejAnalizy(ProcID, KontID, out standardowa, out id);
                if (id <= 0)
                    return null;
                foreach (PodlaczenieAnalizy pa in PodlaczeniaAnalizStartowych)
                {
                    if (pa.Analiza != null && pa.Analiza.ID == id && pa.Analiza.Standardowa == standardowa)
                        return pa.Analiza;
                }
                return null;
            }
        }

        /// <summary>Ustawia (lub dodaje) zmienną dynamiczną przekazywaną analizom.</summary>
        public void UstawZmiennaDynamiczna(string nazwa, object wartosc, DynamicVariableValueType typ, DynamicVariableValueRange zakres)
        {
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

        /// <summary>Przywraca same zmienne globalne.</summary>
        public void ResetujZmienneDynamiczne()
        {
            ZmienneDynamiczne = new Dictionary<string, DynamicVariable>();
            new AnalizyWydrukiService(OptimaContext.Instance).LadujZmienneDynamiczneGlobalne(ZmienneDynamiczne,
                AnalizyWydrukiService.DynamicVariableContext.Analyses, ProcID, KontID);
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

        IDictionary<string, DynamicVariable> IManager.ZmienneDynamiczne
        {
            get { return ZmienneDynamiczne; }
            set { ZmienneDynamiczne = value; }
        }

        /// <summary>Ustawia (lub dodaje) zmienną dynamiczną o nazwie, wartości, typie i zakresie podanej zmiennej.</summary>
        public void UstawZmiennaDynamiczna(DynamicVariable zmiennaDynamiczna)
        {
            UstawZmiennaDynamiczna(zmiennaDynamiczna.Name, zmiennaDynamiczna.Value, zmiennaDynamiczna.ValueType, zmiennaDynamiczna.Range);
        }

        public void Refresh()
        {
            Odswiez();
        }

        /// <summary>Odświeża analizy miejsca wywołania: wczytają się ponownie przy następnym odczycie.</summary>
        public void Odswiez()
        {
            ClearCacheNode();
        }

        public void ClearCacheNode()
        {
            m_Cache.ClearNode(ProcID, KontID);
        }
    }
}
