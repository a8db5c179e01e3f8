using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.Logic.Analizy
{
    /// <summary>
    /// Analiza zapisana w bazie konfiguracyjnej (CDN.Analizy). Dane startowe (nazwa, typ) i kompletne
    /// (zapytanie, prezentacja, opis...) repozytorium wczytuje przy pierwszym odczycie; nowa analiza
    /// (ID = 0) niczego nie wczytuje.
    /// </summary>
    public class Analiza : ICloneable<Analiza>
    {
        private readonly IRepozytoriumAnaliz m_Repozytorium;
        private bool m_Startowe;
        private bool m_Kompletne;
        private IList<ZakazDoAnalizy> m_ZablokowaniOperatorzy;

        private string m_Nazwa = string.Empty;
        private TypAnalizy m_Typ = TypAnalizy.ZapytanieSQL;
        private string m_Zapytanie = string.Empty;
        private string m_ZapytanieOrg = string.Empty;
        private string m_WarunekPodstawowy = string.Empty;
        private string m_WarunekAuto = string.Empty;
        private int m_TimeOut;
        private TypObslugiZaznaczenAnaliz m_TypObslugiZaznaczen;
        private TypPrezentacjiAnalizy m_TypPrezentacji;
        private string m_DefinicjaPrezentacji = string.Empty;
        private string m_DefinicjaPrezentacjiOrg = string.Empty;
        private string m_DefinicjaPrezentacjiWizard = string.Empty;
        private string m_Layout = string.Empty;
        private string m_Opis = string.Empty;
        private string m_Wersja = string.Empty;
        private string m_Autor = string.Empty;
        private string m_Haslo = string.Empty;
        private string m_HasloChk = string.Empty;
        private string m_Edycja = string.Empty;
        private int m_OpeZalID;
        private string m_OpeZalKod = string.Empty;
        private string m_OpeZalNazwisko = string.Empty;
        private DateTime m_TSZal;
        private int m_OpeModID;
        private string m_OpeModKod = string.Empty;
        private string m_OpeModNazwisko = string.Empty;
        private DateTime m_TSMod;

        public Analiza(bool standardowa, int id, IRepozytoriumAnaliz repozytorium)
        {
            Standardowa = standardowa;
            ID = id;
            m_Repozytorium = repozytorium;
            ZazGUID = Guid.NewGuid().ToString();
            Zaznaczenia = new List<object>();
        }

        public bool Standardowa { get; set; }

        public int ID { get; set; }

        public void SetID(int id)
        {
            ID = id;
        }

        /// <summary>Prawda, gdy repozytorium właśnie wpisuje dane analizy (wtedy nic nie jest doczytywane).</summary>
        public bool LadowanieDanych { get; set; }

        /// <summary>Czy dane kompletne są już w obiekcie (wtedy odczyty nie doczytują ich z repozytorium).</summary>
        public bool DaneKompletneZaladowane
        {
            get { return m_Kompletne; }
            set { m_Kompletne = value; }
        }

        /// <summary>Czy analiza jest otwarta do edycji (okno edycji analizy).</summary>
        public bool TrybEdycji { get; set; }

        public IRepozytoriumAnaliz Repozytorium
        {
            get { return m_Repozytorium; }
        }

        private void Startowe()
        {
            if (!m_Startowe && !m_Kompletne && !LadowanieDanych && ID != 0 && m_Repozytorium != null)
                LadujDaneStartowe();
        }

        private void Kompletne()
        {
            if (!m_Kompletne && !LadowanieDanych && ID != 0 && m_Repozytorium != null)
                LadujDaneKompletne();
        }

        private T Wpisz<T>(T wartosc, bool kompletna)
        {
            if (LadowanieDanych)
            {
                m_Startowe = true;
                if (kompletna)
                    m_Kompletne = true;
            }
            return wartosc;
        }

        public void LadujDaneStartowe()
        {
            m_Startowe = true;
            m_Repozytorium.LadujDaneStartoweAnalizy(this);
        }

        public void LadujDaneKompletne()
        {
            m_Startowe = true;
            m_Kompletne = true;
            m_Repozytorium.LadujDaneKompletneAnalizy(this);
        }

        public string Nazwa { get { Startowe(); return m_Nazwa; } set { m_Nazwa = Wpisz(value, false); } }
        public TypAnalizy Typ { get { Startowe(); return m_Typ; } set { m_Typ = Wpisz(value, false); } }
        public string WarunekPodstawowy { get { Kompletne(); return m_WarunekPodstawowy; } set { m_WarunekPodstawowy = value; } }
        public string WarunekAuto { get { Kompletne(); return m_WarunekAuto; } set { m_WarunekAuto = value; } }
        public string Edycja { get { Kompletne(); return m_Edycja; } set { m_Edycja = value; } }
        public string Zapytanie { get { Kompletne(); return m_Zapytanie; } set { m_Zapytanie = Wpisz(value, true); } }
        public string ZapytanieOrg { get { Kompletne(); return m_ZapytanieOrg; } set { m_ZapytanieOrg = value; } }
        public int TimeOut { get { Kompletne(); return m_TimeOut; } set { m_TimeOut = value; } }
        public TypObslugiZaznaczenAnaliz TypObslugiZaznaczen { get { Kompletne(); return m_TypObslugiZaznaczen; } set { m_TypObslugiZaznaczen = value; } }
        public TypPrezentacjiAnalizy TypPrezentacji { get { Kompletne(); return m_TypPrezentacji; } set { m_TypPrezentacji = value; } }
        public string DefinicjaPrezentacji { get { Kompletne(); return m_DefinicjaPrezentacji; } set { m_DefinicjaPrezentacji = value; } }
        public string DefinicjaPrezentacjiOrg { get { Kompletne(); return m_DefinicjaPrezentacjiOrg; } set { m_DefinicjaPrezentacjiOrg = value; } }
        public string DefinicjaPrezentacjiWizard { get { Kompletne(); return m_DefinicjaPrezentacjiWizard; } set { m_DefinicjaPrezentacjiWizard = value; } }
        public string Layout { get { Kompletne(); return m_Layout; } set { m_Layout = value; } }
        public string Opis { get { Kompletne(); return m_Opis; } set { m_Opis = value; } }
        public string Wersja { get { Kompletne(); return m_Wersja; } set { m_Wersja = value; } }
        public string Autor { get { Kompletne(); return m_Autor; } set { m_Autor = value; } }
        public string Haslo { get { Kompletne(); return m_Haslo; } set { m_Haslo = value; } }
        public string Haslo_Chk { get { Kompletne(); return m_HasloChk; } set { m_HasloChk = value; } }
        public int OpeZalID { get { Kompletne(); return m_OpeZalID; } set { m_OpeZalID = value; } }
        public string OpeZalKod { get { Kompletne(); return m_OpeZalKod; } set { m_OpeZalKod = value; } }
        public string OpeZalNazwisko { get { Kompletne(); return m_OpeZalNazwisko; } set { m_OpeZalNazwisko = value; } }
        public DateTime TS_Zal { get { Kompletne(); return m_TSZal; } set { m_TSZal = value; } }
        public int OpeModID { get { Kompletne(); return m_OpeModID; } set { m_OpeModID = value; } }
        public string OpeModKod { get { Kompletne(); return m_OpeModKod; } set { m_OpeModKod = value; } }
        public string OpeModNazwisko { get { Kompletne(); return m_OpeModNazwisko; } set { m_OpeModNazwisko = value; } }
        public DateTime TS_Mod { get { Kompletne(); return m_TSMod; } set { m_TSMod = value; } }

        // The results export options that the editor's export page binds (the page is hidden; nothing stores them).
        public string ExpNazwaPliku { get; set; }
        public bool ExpDolaczDoPliku { get; set; }
        public string ExpSzablon { get; set; }
        public FormatEksportuWynikowAnalizy ExpFormat { get; set; }
        public bool WyswietlOknoPrezentacjiWynikow { get; set; }
        public bool ExpPrzekazDoProgramu { get; set; }
        public string ExpProgram { get; set; }
        public bool ExpWyslijEMail { get; set; }
        public string ExpEMailAdres { get; set; }
        public bool ExpZapiszDoPliku { get; set; }
        public string ExpKatalog { get; set; }

        /// <summary>Operatorzy, którym analiza jest zablokowana; ustawienie listy oznacza ją do zapisu.</summary>
        public IList<ZakazDoAnalizy> ZablokowaniOperatorzy
        {
            get
            {
                WczytajZablokowanychOperatorow(false);
                return m_ZablokowaniOperatorzy;
            }
            set
            {
                m_ZablokowaniOperatorzy = value;
                if (!LadowanieDanych)
                    ZmienionoZakazy = true;
            }
        }

        public bool ZmienionoZakazy { get; set; }

        /// <summary>Wczytuje listę zablokowanych operatorów: zawsze albo tylko gdy jej jeszcze nie ma.</summary>
        public void WczytajZablokowanychOperatorow(bool zawsze)
        {
            if (m_ZablokowaniOperatorzy != null && !zawsze)
                return;
            if (ID != 0 && m_Repozytorium != null)
                m_ZablokowaniOperatorzy = m_Repozytorium.LadujZablokowanychOperatorow(this);
            else if (m_ZablokowaniOperatorzy == null)
                m_ZablokowaniOperatorzy = new List<ZakazDoAnalizy>();
        }

        /// <summary>Prawda, gdy zalogowany operator nie jest na liście zablokowanych.</summary>
        public bool DostepnaDlaOperatora
        {
            get
            {
                var loginData = OptimaContext.Instance.LoginData;
                if (loginData == null)
                    return true;
                int opeId = loginData.OperatorId;
                return !ZablokowaniOperatorzy.Any(z => z.OpeID == opeId);
            }
        }

        /// <summary>Czy zalogowany operator ma analizę wśród ulubionych (CDN.AnlUlubione).</summary>
        public bool UlubionaPrzezOperatora
        {
            get
            {
                if (ID == 0)
                    return false;
                return OptimaContext.Instance.Data.SqlUtils.GetSqlInt(
                    "SELECT COUNT(*) FROM CDN.AnlUlubione WHERE AnU_Standardowa = @standardowa AND AnU_AnlID = @anlID AND AnU_OpeID = @opeID", true,
                    new System.Data.SqlClient.SqlParameter("@standardowa", Standardowa ? 1 : 0),
                    new System.Data.SqlClient.SqlParameter("@anlID", ID),
                    new System.Data.SqlClient.SqlParameter("@opeID", OptimaContext.Instance.LoginData.OperatorId)) > 0;
            }
        }

        /// <summary>Zaznaczone rekordy przekazywane analizie (tabela cdn.WkrZaznaczenia2 pod ZazGUID).</summary>
        public IList<object> Zaznaczenia { get; set; }

        public string ZazGUID { get; set; }

        /// <summary>Nazwa kolumny klucza głównego okna, z którego analiza jest wykonywana (pierwsza z kolumn kluczy menadżera).</summary>
        public string NazwaKolumnyKluczaGlownego { get; set; }

        private Optima.Common.Logic.DynamicParametersLanguage.ICallManager m_CallManager;

        /// <summary>Wiąże analizę z menadżerem wywołań okna, z którego jest wykonywana.</summary>
        public void AttatchManager(Optima.Common.Logic.DynamicParametersLanguage.ICallManager manager)
        {
            m_CallManager = manager;
        }

        public void Zapisz()
        {
            m_Repozytorium.ZapiszAnalize(this);
        }

        public void ZapiszIPodlacz(int procID, int kontID)
        {
            m_Repozytorium.ZapiszIPodlaczAnalize(this, procID, kontID);
        }

        public void ZapiszIPodlacz(int nadAnlID)
        {
            m_Repozytorium.ZapiszIPodlaczAnalize(this, nadAnlID);
        }

        public PodlaczenieAnalizy Podlacz(int procID, int kontID)
        {
            return m_Repozytorium.PodlaczAnalize(this, procID, kontID);
        }

        public PodlaczenieAnalizy Podlacz(int nadAnlID)
        {
            return m_Repozytorium.PodlaczAnalize(this, nadAnlID);
        }

        public void Usun()
        {
            m_Repozytorium.UsunAnalize(this);
        }

        private IDictionary<string, ParametrPrezentacji> m_ParametryPrezentacji;
        private Optima.Common.Logic.DynamicParametersLanguage.DynamicExpressionManager m_Manager;

        /// <summary>Wynik ostatniego wykonania analizy (Wykonaj).</summary>
        public System.Data.DataTable Wynik { get; private set; }

        /// <summary>Czy analiza została wykonana (Wynik jest aktualny).</summary>
        public bool Wykonana { get; private set; }

        /// <summary>Zmienne dynamiczne okna, z którego analiza jest wykonywana.</summary>
        public IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable> ZmienneDynamiczne { get; set; }

        /// <summary>Parametry prezentacji wyniku (nazwy bez rozróżniania wielkości liter).</summary>
        public IDictionary<string, ParametrPrezentacji> ParametryPrezentacji
        {
            get { return m_ParametryPrezentacji ?? (m_ParametryPrezentacji = new Dictionary<string, ParametrPrezentacji>(StringComparer.OrdinalIgnoreCase)); }
        }

        /// <summary>Parametry dynamiczne zapytania analizy (wyliczane przy pierwszym odczycie).</summary>
        public IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicParameter> ParametryDynamiczne
        {
            get
            {
                if (m_Manager == null)
                    PrzeliczParametryDynamiczne();
                return m_Manager.DynamicParameters;
            }
        }

        /// <summary>
        /// Wylicza parametry dynamiczne zapytania: ze zmiennych dynamicznych, z rejestru (obszar "Analizy") albo z wyrażeń.
        /// </summary>
        public void PrzeliczParametryDynamiczne()
        {
            m_Manager = new Optima.Common.Logic.DynamicParametersLanguage.DynamicExpressionManager(Zapytanie, ZmienneDynamiczne, Zaznaczenia);
            m_Manager.RecomputeDynamicParameters(true, "Analizy", Standardowa, false, ID);
        }

        /// <summary>Wylicza ponownie wartości parametrów prezentacji z bieżących parametrów dynamicznych.</summary>
        public void PrzeliczParametryPrezentacji()
        {
            var parametry = ParametryDynamiczne;
            foreach (var nazwa in ParametryPrezentacji.Keys.ToList())
            {
                var parametr = ParametryPrezentacji[nazwa];
                ParametryPrezentacji[nazwa] = new ParametrPrezentacji(parametr.Nazwa, parametr.Wartosc, parametry);
            }
        }

        /// <summary>Tekst zapytania, które Wykonaj uruchomi dla podanych zmiennych i zaznaczeń.</summary>
        public string PrzygotujTest(IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia)
        {
            ZmienneDynamiczne = zmienneDynamiczne;
            Zaznaczenia = zaznaczenia ?? new List<object>();
            PrzeliczParametryDynamiczne();
            return m_Manager.Compute(Zapytanie, m_Manager.DynamicParameters, ZmienneDynamiczne, Zaznaczenia);
        }

        /// <summary>
        /// Tekst zapytania, które Wykonaj z analizą nadrzędną uruchomi: parametry przesyłające i wiersz filtra
        /// (wiersz wyniku analizy nadrzędnej) jak w Wykonaj; bez nich jak PrzygotujTest(zmienne, zaznaczenia).
        /// </summary>
        public string PrzygotujTest(IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia,
            IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicParameter> parametryPrzesylajace, System.Data.DataRow filtr)
        {
            var zmienne = new Dictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable>();
            if (zmienneDynamiczne != null)
                foreach (var z in zmienneDynamiczne)
                    zmienne[z.Key] = z.Value;
            if (filtr != null)
                foreach (System.Data.DataColumn kolumna in filtr.Table.Columns)
                    zmienne[kolumna.ColumnName.ToUpper()] = new Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable(kolumna.ColumnName, filtr[kolumna],
                        Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType.Text);
            ZmienneDynamiczne = zmienne;
            Zaznaczenia = zaznaczenia ?? new List<object>();
            PrzeliczParametryDynamiczne();
            if (parametryPrzesylajace != null)
                m_Manager.SetDynamicParametersValues(parametryPrzesylajace);
            return m_Manager.Compute(Zapytanie, m_Manager.DynamicParameters, ZmienneDynamiczne, Zaznaczenia);
        }

        /// <summary>Zapytanie zatwierdzone w oknie testu (po ręcznych zmianach); WykonajTest uruchamia je zamiast wyliczonego.</summary>
        public string ZapytanieTestowe { get; set; }

        /// <summary>
        /// Wykonuje zapytanie analizy w bazie firmowej: parametry dynamiczne zapytania biorą wartości ze zmiennych
        /// dynamicznych (albo z rejestru, albo z wyrażeń); zaznaczenia idą do wyliczenia wyrażenia jako zaznaczone ID.
        /// </summary>
        public void Wykonaj(IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia)
        {
            Uruchom(PrzygotujTest(zmienneDynamiczne, zaznaczenia));
        }

        /// <summary>
        /// Jak Wykonaj, z wartościami parametrów przekazanymi przez analizę nadrzędną; wiersz filtra (wiersz wyniku analizy
        /// nadrzędnej) podaje swoje kolumny jako zmienne dynamiczne.
        /// </summary>
        public void Wykonaj(IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia,
            IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicParameter> parametryPrzesylajace, System.Data.DataRow filtr)
        {
            Uruchom(PrzygotujTest(zmienneDynamiczne, zaznaczenia, parametryPrzesylajace, filtr));
        }

        /// <summary>
        /// Wykonuje zapytanie testowe (ZapytanieTestowe), a gdy go nie ma, analizę ponownie z ostatnimi zmiennymi
        /// i zaznaczeniami; zwraca wynik.
        /// </summary>
        public object WykonajTest()
        {
            if (string.IsNullOrEmpty(ZapytanieTestowe))
                Wykonaj(ZmienneDynamiczne, Zaznaczenia);
            else
                Uruchom(ZapytanieTestowe);
            return Wynik;
        }

        /// <summary>Odświeża wynik: to samo zapytanie z bieżącymi wartościami parametrów.</summary>
        public void OdswiezWynik()
        {
            if (m_Manager == null)
                PrzeliczParametryDynamiczne();
            Uruchom(m_Manager.Compute(Zapytanie, m_Manager.DynamicParameters, ZmienneDynamiczne, Zaznaczenia));
        }

        /// <summary>Zapomina wynik i wyliczone parametry.</summary>
        public void ResetujDane()
        {
            Wynik = null;
            Wykonana = false;
            m_Manager = null;
        }

        /// <summary>Odłącza menadżera wywołań okna.</summary>
        public void DisposeCallManager()
        {
            m_CallManager = null;
        }

        /// <summary>Zapisuje układ (Layout) analizy.</summary>
        public void ZapiszLayout()
        {
            m_Repozytorium.ZapiszLayoutAnalizy(this);
        }

        private void Uruchom(string sql)
        {
            Wynik = TimeOut > 0
                ? OptimaContext.Instance.Data.SqlUtils.GetSqlDataTable(sql, false, TimeOut)
                : OptimaContext.Instance.Data.SqlUtils.GetSqlDataTable(sql, false);
            Wykonana = true;
        }

        private IList<PodlaczenieAnalizy> m_PodlaczeniaPodAnaliz;

        /// <summary>Podanalizy podłączone pod analizę (wczytane przez WczytajPodlaczeniaPodAnaliz, inaczej z repozytorium).</summary>
        public IList<PodlaczenieAnalizy> PodlaczeniaPodAnaliz
        {
            get { return m_PodlaczeniaPodAnaliz ?? PodlaczeniaPodAnalizBezSprawdzaniaWarunku; }
        }

        /// <summary>Wczytuje podłączenia podanaliz z repozytorium (wraz z kompletnymi danymi podanaliz) i zapamiętuje je.</summary>
        public void WczytajPodlaczeniaPodAnaliz()
        {
            var podlaczenia = PodlaczeniaPodAnalizBezSprawdzaniaWarunku;
            foreach (var podlaczenie in podlaczenia)
                if (podlaczenie.Analiza != null && podlaczenie.Analiza.ID != 0)
                    podlaczenie.Analiza.LadujDaneKompletne();
            m_PodlaczeniaPodAnaliz = podlaczenia;
        }

        /// <summary>Podanaliza oznaczona jako domyślna (albo pierwsza), null gdy nie ma podanaliz.</summary>
        public Analiza PodAnalizaDomyslna
        {
            get
            {
                var podlaczenia = PodlaczeniaPodAnaliz;
                var domyslne = podlaczenia.FirstOrDefault(p => p.Domyslna) ?? podlaczenia.FirstOrDefault();
                return domyslne == null ? null : domyslne.Analiza;
            }
        }

        public IList<PodlaczenieAnalizy> PodlaczeniaPodAnalizBezSprawdzaniaWarunku
        {
            get { return m_Repozytorium.LadujPodAnalizy(this); }
        }

        /// <summary>Kopia do cache'a: zmiany kopii nie dotykają oryginału.</summary>
        public Analiza Clone()
        {
            var k = (Analiza)MemberwiseClone();
            k.m_ZablokowaniOperatorzy = m_ZablokowaniOperatorzy == null ? null : new List<ZakazDoAnalizy>(m_ZablokowaniOperatorzy);
            k.Zaznaczenia = Zaznaczenia == null ? null : new List<object>(Zaznaczenia);
            return k;
        }

        object System.ICloneable.Clone()
        {
            return Clone();
        }
    }
}
