using CDNLib;
using Optima.Common.Logic.DynamicParametersLanguage;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading.Tasks;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// COM-visible contract for one print format; the Guid is its COM identity, so changing it or
    /// reordering members breaks callers bound through COM.
    /// </summary>
    [Guid("ADDAB9D0-522F-4519-88DB-F26879D51599"), ComVisible(true)]
    public interface IWydrFormat
    {
        /// <summary>
        /// Connection settings are set before WczytajDane so that loading can reach the database.
        /// </summary>
        string ConnectString { get; set; }
        string GlobalADOConnectString { get; set; }
        int ZrodloID { get; set; }
        int WydrukID { get; set; }
        int ID { get; set; }
        string Nazwa { get; }
        int Lp { get; }
        string FiltrTPS { get; set; }
        string FiltrSQL { get; set; }
        string Sortowanie { get; set; }
        int Urzadzenie { get; set; }
        string Drukarka { get; set; }
        int IloscKopii { get; set; }
        int SortujKopie { get; set; }
        int DrukowaniePrzezSerwerDostepne { get; }
        int DostepnyPrzezSerwer { get; }
        int WysylanieMailaDostepne { get; }
        int WyslijMaila { get; set; }
        int MarginesL { get; set; }
        int MarginesG { get; set; }
        int ZrodloDanychFirmy { get; set; }
        /// <summary>
        /// Dynamic parameters travel as a CDNLib.Dictionary rather than a .NET collection so COM
        /// callers can fill it.
        /// </summary>
        CDNLib.Dictionary ParametryDyn { get; set; }
        int CacheUstDrukDomWin { get; set; }

        /// <summary>
        /// Read-only; values follow the TypWydruku numbering, so renumbering that enum changes what
        /// stored formats mean.
        /// </summary>
        int Typ { get; }

        int GenRapReportType { get; set; }
        string GenRapNewReportInitObjects { get; set; }
        string GenRapContextAttribute { get; set; }

        int FormatPlikuDocelowego { get; set; }
        string PlikDocelowy { get; set; }
        int ZapiszDoBazy { get; set; }

        /** Przy wydruku 'dynamicznym' sa wypelnione dane o dokumencie. */
        int DokumentTyp { get; set; }
        /// <summary>
        /// Zero here means the print is not tied to a single document.
        /// </summary>
        int DokumentID { get; set; }

        /** Przy wydruku 'dynamicznym' sa wypelnione dane o wydruku nadrzednym. */
        int ParentZrodloID { get; set; }
        int ParentWydrukID { get; set; }
        /// <summary>
        /// Together with ParentZrodloID and ParentWydrukID this identifies the parent print of a
        /// dynamic run.
        /// </summary>
        int ParentID { get; set; }

        string AdresEMail { get; set; }

        int PulpitM { get; set; }

        string TabelaFiltraSQL { get; set; }

        string WatekID { get; set; }

        string EMAIL_ATTACHFILEPREFIX { get; set; }

        object OptimaObjectTypeInfo { get; set; }

        /// <summary>
        /// Flaga czy definicja wydruku brana z kaskady.
        /// </summary>
        int WywolanieZKaskady { get; set; }

        /// <summary>
        /// Loads the format definition, so connection strings and identifiers must be set first.
        /// </summary>
        void WczytajDane();
        void DodajZapytanieAktualizacjiDanychRecordsetu(string _query);
        /// <summary>
        /// Runs the format with the given dynamic variables after the data has been loaded.
        /// </summary>
        void Wykonaj(CDNLib.Dictionary zmienneDynamiczne);
    }

    /// <summary>
    /// COM-visible manager listing prints for a procedure and context; its Guid must stay fixed for
    /// existing COM clients.
    /// </summary>
    [Guid("6BE7B3D7-5E71-45c0-9FA9-4D1231F227D0"), ComVisible(true)]
    public interface IWydrMgr
    {
        string ConnectString { get; set; }
        string GlobalADOConnectString { get; set; }
        int ProcID { get; set; }
        int KontekstID { get; set; }
        /// <summary>
        /// The default source, print and format identifiers are read-only and refreshed through
        /// Odswiez.
        /// </summary>
        int DomyslnyZrodloID { get; }
        int DomyslnyWydrukID { get; }
        int DomyslnyFormatID { get; }

        Dictionary WydrWydrukiStartowe { get; }

        /// <summary>
        /// Reloads the default identifiers and startup prints after ProcID or KontekstID change.
        /// </summary>
        void Odswiez();
    }

    /// <summary>
    /// COM-visible print holding its formats; the Guid is part of the COM contract.
    /// </summary>
    [Guid("55DFB60C-EDE9-4d5e-8E67-2AC72B678417"), ComVisible(true)]
    public interface IWydrWydruk
    {
        int ZrodloID { get; set; }
        int ID { get; set; }
        string Nazwa { get; }
        string ConnectString { get; set; }
        string GlobalADOConnectString { get; set; }
        Dictionary WydrFormaty { get; }

        /// <summary>
        /// Fills WydrFormaty for the given procedure and context.
        /// </summary>
        void WczytajDane(int procID, int kontekstID);
    }

    /// <summary>
    /// COM-visible print set; Standardowy separates standard sets from user-defined ones with the
    /// same ID space.
    /// </summary>
    [Guid("89E2FA70-8236-4197-88D4-B274BFBD0E15"), ComVisible(true)]
    public interface IZestawWydrukow
    {
        bool Standardowy { get; set; }
        int ID { get; set; }
        string Nazwa { get; set; }
    }

    /// <summary>
    /// Poziom logowania wykonania wydruków kaskadowych
    /// </summary>
    public enum PoziomLogowaniaWykonaniaWydruku
    {
        /// <summary>
        /// Brak logowania
        /// </summary>
        Brak = 0,

        /// <summary>
        /// Logowanie ogólne.
        /// </summary>
        Ogolne = 1,

        /// <summary>
        /// Logowanie szczegółowe.
        /// </summary>
        Szczegolowe = 2,
    }

    /// <summary>
    /// Typ wydruku.
    /// </summary>
    public enum TypWydruku
    {
        /// <summary>
        /// Clarion
        /// </summary>
        Clarion = 0,

        /// <summary>
        /// Crystal Reports
        /// </summary>
        Crystal = 1,

        /// <summary>
        /// XML
        /// </summary>
        XML = 2,

        /// <summary>
        /// GenRap
        /// </summary>
        GenRap = 3,

        /// <summary>
        /// sPrint
        /// </summary>
        sPrint = 4,

        /// <summary>
        /// Deklaracje
        /// </summary>
        Deklaracje = 6,

        /// <summary>
        /// Values 5, 8, 9 and 10 are unused; the numbers are persisted, so new members must not
        /// reuse them without checking stored data.
        /// </summary>
        Zlozony = 7,

        /// <summary>
        /// Funkcja dodatkowa realizowana w XML-u.
        /// </summary>
        FunkcjaDodatkowaXML = 11,

        /// <summary>
        /// Funkcja dodatkowa realizowana w kodzie .NET.
        /// </summary>
        FunkcjaDodatkowaSkrypt = 12,
    }

    /// <summary>
    /// Podtyp wydruku.
    /// </summary>
    public enum PodtypWydruku
    {
        /// <summary>
        /// Brak podtypu
        /// </summary>
        Brak = 0,

        /// <summary>
        /// Zwykły wydruk XML
        /// </summary>
        XML_Tekstowy = 1,

        /// <summary>
        /// Wydruk kaskadowy
        /// </summary>
        XML_Kaskadowy = 2,

        /// <summary>
        /// Inny wydruk XML.
        /// </summary>
        XML_Inny = 3,
    }

    /// <summary>
    /// Identyfikator wydruku/zestawu, używany w kaskadowej obsłudze multiwydruków opartych na modelu TPS/SQL
    /// </summary>    
    public struct UIDWydruku
    {
        /// <summary>
        /// A print is identified by all three fields; the same wydrukID in a standard and a custom
        /// set names different prints.
        /// </summary>
        public bool standard;
        public int zestawID;
        public int wydrukID;
    }

    /// <summary>
    /// Engine-specific executor; the engine must be started before running, previewing or
    /// exporting.
    /// </summary>
    public interface IWykonywaczWydrukuDedykowany
    {
        Wydruk Printout { get; set; }

        /// <summary>
        /// The password is passed as a SecureString so it is not held as a plain managed string.
        /// </summary>
        void UstawDanePolaczeniaZBaza(string svr, string db, bool bNT, string uid, SecureString pass);

        bool CzySilnikUruchomiony { get; }
        void UruchomSilnik(bool _logujDoBazy);
        void ZatrzymajSilnik();

        string FiltrDefinicji_Silnik { get; }
        /// <summary>
        /// When dopisz is true the filter is appended to the current one, otherwise it replaces it.
        /// </summary>
        void UstawFiltr(string filtrSQL, bool dopisz);
        string FiltrBiezacy_Silnik { get; }

        /// <summary>
        /// Tells whether the sorting objects below are strings or PoleSortowaniaWydruku values.
        /// </summary>
        TypSortowaniaWydruku TypSortowania { get; }
        object SortowanieDefinicji_Silnik { get; }
        object SortowanieBiezace_Silnik { get; }
        void UstawSortowanie(object sortowanie);

        IDictionary<string, DynamicParameter> WczytajParametryDynamiczne();

        UrzadzenieWydruku Urzadzenie { get; set; }

        bool CzyObslugaNumeruKopiiWDefinicji();
        void UstawNrKopii(int nrKopii);
        IList<UrzadzenieWydrukuFormatEksportu> ObslugiwaneFormatyEksportuPliku { get; }
        bool ObslugaNatywnegoEksportuDoPDF { get; }

        /// <summary>
        /// When true, reading Landscape first requires the engine to be running.
        /// </summary>
        bool CzyOdczytLandscapeWymagaUruchomieniaSilnika { get; }
        bool Landscape { get; }

        object EdytujDefinicje(IPrintView widokWydruku, IDictionary<string, object> parametryDodatkowe);

        object Podgladaj(IPrintView widokWydruku);
        object Drukuj(int iloscKopii);
        /// <summary>
        /// The target path is passed by ref because the engine may change it, for example its
        /// extension.
        /// </summary>
        object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu format, ref string plikDocelowy);

        object Uruchom();
    }

    /// <summary>
    /// Newer executor contract that adds async preview and print and keeps definitions either in
    /// the database or in a file.
    /// </summary>
    public interface IWykonywaczWydrukuDedykowany2
    {
        /// <summary>
        /// Nazwa silnika, np. "Crystal 8", "Final Report 7".
        /// </summary>
        string NazwaSilnika { get; }

        Wydruk Wydruk { get; set; }

        WykonywaczWydruku WykonywaczWydruku { get; set; }

        /// <summary>
        /// Przy Final Report przechowuje definicje w bazie (NazwaDefin) lub, dotychczas tylko przy formularzach, w pliku tymczasowym (DefinicjaWydruku, PlikDefinicji).
        /// </summary>
        bool CzyDefinicjaWydrukuWPliku { get; set; }

        string DefinicjaWydruku { get; set; }
        string PlikDefinicji { get; set; }
        void ModyfikujDefinicjePrzedZapisaniemDoPliku();

        void UstawDanePolaczeniaZBaza(string svr, string db, bool bNT, string uid, SecureString pass);

        void ZatrzymajSilnik();

        string FiltrDefinicji_Silnik { get; }
        string FiltrBiezacy_Silnik { get; }
        void UstawFiltr(string filtrSQL, bool dopisz);

        TypSortowaniaWydruku TypSortowania { get; }
        object SortowanieDefinicji_Silnik { get; }
        object SortowanieBiezace_Silnik { get; }
        void UstawSortowanie(object sortowanie);

        IDictionary<string, DynamicParameter> WczytajParametryDynamiczne();

        UrzadzenieWydruku Urzadzenie { get; set; }

        bool CzyObslugaNumeruKopiiWDefinicji();
        void UstawNrKopii(int nrKopii);
        IList<UrzadzenieWydrukuFormatEksportu> ObslugiwaneFormatyEksportuPliku { get; }
        bool ObslugaNatywnegoEksportuDoPDF { get; }

        bool CzyOdczytLandscapeWymagaUruchomieniaSilnika { get; }
        bool Landscape { get; }
        bool CzyEdycjaDefinicjiWymagaSilnika { get; }

        object EdytujDefinicje(IPrintView widokWydruku, IDictionary<string, object> parametryDodatkowe);

        object Podgladaj(IPrintView widokWydruku);
        Task PodgladajAsync(IPrintView widokWydruku);
        object Drukuj(int iloscKopii);
        Task DrukujAsync(int iloscKopii);
        /// <summary>
        /// Unlike the older contract the result path is passed by value and is not written back.
        /// </summary>
        object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu format, string plikWynikowy);
        /// <summary>
        /// Produces the path of the temporary definition file used when CzyDefinicjaWydrukuWPliku
        /// is true.
        /// </summary>
        string ObliczTymczasowyPlikDefinicji();

        object Uruchom();
    }

    /// <summary>
    /// Typ okna przypisany do wydruku.
    /// </summary>
    public enum WydrukTypOkna
    {
        /// <summary>
        /// Lista.
        /// </summary>
        Lista = 1,
        
        /// <summary>
        /// Formularz.
        /// </summary>
        Formularz = 2,

        /// <summary>
        /// Inne.
        /// </summary>
        Inne = 3,

        /// <summary>
        /// Wydruk modułu DNO (funkcja dodatkowa uruchamiana w trybie edycji); nazwany przez wywołujących bez numeru.
        /// </summary>
        DNO = 4
    }

    /// <summary>
    /// Tryby uruchomienia wydruków.
    /// </summary>
    public enum WydrukTrybEdycji
    {
        /// <summary>
        /// Wszystkie.
        /// </summary>
        Brak = 0,

        /// <summary>
        /// Dodawanie.
        /// </summary>
        Dodawanie = 1,

        /// <summary>
        /// Edycja.
        /// </summary>
        Edycja = 2
    }

    /// <summary>
    /// Tryby działania wydruków.
    /// </summary>
    public enum WydrukAutoAkcja
    {
        /// <summary>
        /// Brak.
        /// </summary>
        Brak = 0,

        /// <summary>
        /// Start.
        /// </summary>
        Start = 1,

        /// <summary>
        /// Przed zapisem.
        /// </summary>
        PrzedZapisem = 2,

        /// <summary>
        /// Po zapisie.
        /// </summary>
        PoZapisie = 3
    }

    /// <summary>
    /// Rodzaje wydruków.
    /// </summary>
    public enum RodzajWydruku
    {       
        /// <summary>
        /// Not a flags enum; compare with RodzajeWydrukow, where values combine.
        /// </summary>
        RegularnyWydruk = 1,        //Wydruki regularne wydruki
        FunkcjaDodatkowa = 2,       //Wydruki funkcji dodatkowej
        Sms = 3,
    }


    /// <summary>
    /// Rodzaj wydruków.
    /// </summary>
    [Flags]
    public enum RodzajeWydrukow
    {
        /// <summary>
        /// Flag values must stay powers of two so Wszystkie keeps covering exactly both kinds; Sms
        /// has no flag here.
        /// </summary>
        Zadne = 0,
        TylkoRegularneWydruki = 1,
        TylkoFunkcjeDodatkowe = 2,
        Wszystkie = TylkoRegularneWydruki | TylkoFunkcjeDodatkowe,

        // Names 013's and 014's printout screens use for the same kinds.
        Druk = TylkoRegularneWydruki,
        Wydruki = TylkoRegularneWydruki,
        Narzedzia = TylkoFunkcjeDodatkowe,
        FunkcjeDodatkowe = TylkoFunkcjeDodatkowe,
        Funkcje = TylkoFunkcjeDodatkowe,
        DowolneWydruki = Wszystkie,
    }

    /// <summary>
    /// Opcja obsługi kolejki wydruków
    /// </summary>
    public enum TypObslugiKolejkiWydrukow
    {
        Brak = 0,      //Zadna opcja
        Silnik = 1,    //Wydruk obslugiwany w ramach silnika
        /// <summary>
        /// Decides whether the print queue is driven by the engine or by the executor itself.
        /// </summary>
        Wydruk = 2     //Wydruk obsluguiwany w wykonywaczu wydruku
    }

    /// <summary>
    /// Opcja obsługi zaznaczeń wierszy na liście wydruków.
    /// </summary>
    public enum TypObslugiZaznaczenWydrukow
    {
        Brak = 0,
        TabelaTymczasowa = 1,
        /// <summary>
        /// Selected rows reach the query either through a temporary table or an IN clause.
        /// </summary>
        KlauzulaIn = 2
    }

    /// <summary>
    /// Format eksportu wydruków.
    /// </summary>
    public enum UrzadzenieWydrukuFormatEksportu
    {
        NoFormat = 0,
        TextFile = 1,
        PortableDocFormat = 2,
        HTML = 3,
        HTML40 = 4,
        XML = 5,
        Excel = 6,
        WordForWindows = 7,
        CrystalReport = 8,
        RichText = 9,
        ExcelDataOnly = 10,
        EditableRichText = 11,
        
        /// <summary>
        /// Values above 11 come after the basic export list; they are numeric codes kept in stored
        /// settings, so renumbering breaks saved formats.
        /// </summary>
        PortableDocFormatWithPassword = 12,

        DetachedSign = 13, 

        WordForWindowsDocx = 14,
        ExcelXlsx = 15,
    }

    /// <summary>
    /// Typ urządzenia wydruków.
    /// </summary>
    public enum UrzadzenieWydrukuTyp
    {
        /// <summary>
        /// Domyślne.
        /// </summary>
        Domyslne = 0,

        /// <summary>
        /// Podgląd.
        /// </summary>
        Podglad = 1,

        /// <summary>
        /// Drukarka domyślna.
        /// </summary>
        DrukarkaDomyslna = 2,

        /// <summary>
        /// Drukarka inna.
        /// </summary>
        DrukarkaInna = 3,

        /// <summary>
        /// Plik.
        /// </summary>
        PlikEksp = 4,
        
        /// <summary>
        /// E-mail.
        /// </summary>
        EMail = 5,

        /// <summary>
        /// Przez serwer.
        /// </summary>
        Uruchomienie = 6,

        /// <summary>
        /// Zapis do bazy.
        /// </summary>
        ZapisDoBazy = 7,

        /// <summary>
        /// Przypisane do formatu wydruku na potrzeby aplikacji ePracownik.
        /// </summary>
        ePracownik = 8,

        /// <summary>
        /// SMS.
        /// </summary>
        Sms = 9,

        /// <summary>
        /// Przypisane do formatu wydruku na potrzeby aplikacji eTeczka.
        /// </summary>
        eTeczka = 10,

        /// <summary>
        /// Przypisane do formatu wydruku na potrzeby aplikacji eSklep.
        /// </summary>
        eSklep = 11,
    }

    /// <summary>
    /// Typ katalogu dla wydruków eksportowanych do plików na serwerze.
    /// </summary>
    public enum UrzadzenieWydrukuTypKataloguEksp
    {
        /// <summary>
        /// Podany.
        /// </summary>
        Podany = 0,

        /// <summary>
        /// Tymczasowy.
        /// </summary>
        Tymczasowy = 1
    }

    /// <summary>
    /// Typ sortowania wydruków
    /// </summary>
    public enum TypSortowaniaWydruku
    {
        /// <summary>
        /// string
        /// </summary>
        _string_ = 0,

        /// <summary>
        /// PoleSortowaniaWydruku
        /// </summary>
        _PoleSortowaniaWydruku_ = 1
    }

    /// <summary>
    /// Kierunek sortowania pola 
    /// </summary>
    public enum PoleSortowaniaWydrukuKierunek
    {
        /// <summary>
        /// rosnąco 
        /// </summary>
        Asc = 0,
        
        /// <summary>
        /// malejąco
        /// </summary>
        Desc = 1
    }    
    
    /// <summary>
    /// Zródło danych firmy dla wydruków.
    /// </summary>
    public enum ZrodloDanychFirmyDlaWydrukow
    {
        /// <summary>
        /// -1
        /// </summary>
        Brak = -1,

        /// <summary>
        /// 0
        /// </summary>
        PieczatkaFirmy = 0,

        /// <summary>
        /// 1
        /// </summary>
        PieczatkaFirmyJednostkaSamorzadowa = 1
    }
}
