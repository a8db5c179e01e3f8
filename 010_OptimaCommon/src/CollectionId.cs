using Optima.Common.ViewResources;

namespace Optima.Common
{ 
    public static class CollectionId
    { 
        /// <summary>
        /// Projekty
        /// </summary>
        public const string Projekty = "CDN.Projekty";

        /// <summary>
        /// Banki
        /// </summary>
        public const string Banki = "CDN.Banki";

        /// <summary>
        /// Schorzenia - kolekcja
        /// </summary>
        public const string DkmSchorzenieColl = "CDN.DKMSchorzenieColl";

        /// <summary>
        /// Kody zawodów - kolekcja
        /// </summary>
        public const string DkmKodZawoduColl = "CDN.DKMKodZawoduColl";
        
        /// <summary>
        /// Urzędy
        /// </summary>
        public const string Urzedy = "CDN.Urzedy";
        
        /// <summary>
        /// Stanowiska - kolekcja - "Optima Ergo" 
        /// </summary>
        public const string DkmStanowiskoColl = "CDN.DKMStanowiskoColl";

        /// <summary>
        /// Czynniki Szkodliwe
        /// </summary>
        public const string DkmCzynnikSzkodliwyColl = "CDN.DKMCzynnikSzkodliwyColl";
        
        /// <summary>
        /// Kategorie
        /// </summary>
        public const string Kategorie = "CDN.Kategorie";
        
        /// <summary>
        /// TyUb4Coll
        /// </summary>
        public const string TyUb4Coll = "CDN.TyUb4Coll";

        /// <summary>
        /// Grupy
        /// </summary>
        public const string Grupy = "CDN.CfgGrupy";

        /// <summary>
        /// Schematy
        /// </summary>
        public const string Schematy = "CDN.SCHEMATY";

        /// <summary>
        /// KlasyAtrybutowKalend
        /// </summary>
        public const string KlasyAtrybutowKalend = "CDNKalend.KlasyAtrybutow";

        /// <summary>
        /// KlasyAtrybutow
        /// </summary>
        public const string KlasyAtrybutow = "CDN.KAtrybutyKlasy";

        /// <summary>
        /// GrupyAtrybutow
        /// </summary>
        public const string GrupyAtrybutow = "CDN.KAtrybutyGrupy";

        /// <summary>
        /// Strefy
        /// </summary>
        public const string Strefy = "{8CBD80C5-498E-43BA-83C9-8FB11D722001}";

        /// <summary>
        /// SerieKalendarzy
        /// </summary>
        public const string SerieKalendarzy = "CDNKalend.SerieKalendarzy";

        /// <summary>
        /// Kalendarze
        /// </summary>
        public const string Kalendarze = "{2A08B387-BD88-40E1-B9F5-9E9584F44AF4}";

        /// <summary>
        /// PrzyczynyNieobecnosci
        /// </summary>
        public const string PrzyczynyNieobecnosci = "{78C558BE-6B99-4775-951A-6F3251D64F07}";

        /// <summary>
        /// SposobyOdbieraniaNadgodzin
        /// </summary>
        public const string SposobyOdbieraniaNadgodzin = "{4C8AF5B0-C398-4215-A072-2A4DC0ACAB92}";

        /// <summary>
        /// Kasa fiskalna
        /// </summary>
        public const string KasaFiskalna = "{B400B11B-31F3-4989-AD71-E53EE123ACE2}";

        /// <summary>
        /// Miasta
        /// </summary>
        public const string Miasta = "{6EE0805F-66D3-4123-99A8-3EF65C78D3A2}";

        /// <summary>
        /// MiastaCfg
        /// </summary>
        public const string MiastaCfg = "{CFD67E24-34A8-4af1-BCB9-FB353F9052BC}";

        /// <summary>
        /// Definicja dokumentu 
        /// </summary>
        public const string DefinicjaDokumentu = "CDN.DefinicjaDokumentu";

        /// <summary>
        /// DefinicjeDokumentow
        /// </summary>
        public const string DefinicjeDokumentow = "CDN.DefinicjeDokumentow";

        /// <summary>
        /// Konfiguracja  definicji dokumentu 
        /// </summary>
        public const string DefinicjeDokumentowCfg = "CDN.DefinicjeDokumentowCfg";



        /// <summary>
        /// Rozliczenia miedzywalatowe
        /// </summary>
        public const string RozliczeniaMW = "{6B33D250-E57B-472a-8338-C3B1AC72C463}";

        /// <summary>
        /// RozliczeniaKB
        /// </summary>
        public const string RozliczeniaKB = "{65CDF53C-04CC-4bb0-A4CA-AB1BF8DEF4CB}";

        /// <summary>
        /// Delegacje / Kwoty miesięczne
        /// </summary>
        public const string DelKwotyMies = "{8355D4BB-23D0-4469-93CF-2A8C40BAACDB}";

        /// <summary>
        /// Dokumenty windykacyjne
        /// </summary>
        public const string NotyOdsetkowe = "{E092F464-371B-4a22-A21D-64D5BC3779CA}";

        /// <summary>
        /// DokumentyKK
        /// </summary>
        public const string DokumentyKK = "{079FE437-FF81-4d65-AC3B-7476A0D23277}";

        /// <summary>
        /// Kompensaty
        /// </summary>
        public const string Kompensaty = "{58AF6A0D-EA55-4ec8-AC24-A8F5E393215B}";

        /// <summary>
        /// Obieg Dokumentów - słownik katalogów
        /// </summary>
        public const string KatalogObieguDokumentow = "CDN.Katalogi";

        /// <summary>
        /// Obieg Dokumentów - słownik katalogów configa
        /// </summary>
        public const string KatalogObieguDokumentowCfg = "CDN.KatalogiCfg";


        /// <summary>
        /// Plany finansowe
        /// </summary>
        public const string BudzetyKont = "{B877A6C9-27ED-43a3-BE26-515905F9BC73}";

        /// <summary>
        /// Grupy kont
        /// </summary>
        public const string GrupyKont = "{2ea39ab0-3120-11db-9637-00e08161165f}";

        /// <summary>
        /// Kregi kosztow
        /// </summary>
        public const string KregiKosztow = "{5FE98D9E-CE39-435d-AA64-01A18900FB47}";

        /// <summary>
        /// JDPDokumenty
        /// </summary>
        public const string JdpDokumenty = "{2E7D2A93-EEFA-435f-89D9-E69F4766BCE7}";

        /// <summary>
        /// JDPFragmenty
        /// </summary>
        public const string JdpFragmenty = "CDN.JDPFragmenty";

        /// <summary>
        /// JDPTypyFragmentow
        /// </summary>
        public const string JdpTypyFragmentow = "CDN.JDPTypyFragmentow";

        /// <summary>
        /// Waluty
        /// </summary>
        public const string Waluty = "{13AF7C7D-9807-46af-88F6-2EC6EBC7B3B7}";

        /// <summary>
        /// TypyKursowWalut
        /// </summary>
        public const string TypyKursowWalut = "{DC3CCDC3-1001-4e45-BFE2-196EC5C004CF}";

        /// <summary>
        /// Bazy
        /// </summary>
        public const string Bazy = "{37B7761E-2178-4a42-BAA9-9D90AF6AF50C}";

        /// <summary>
        /// Operatorzy
        /// </summary>
        public const string Operatorzy = "{8B397C4C-BB03-4671-8655-01BA80CEF7B1}";


        /// <summary>
        /// TerminyLista
        /// </summary>
        public const string Terminy = "{8FBAD6FB-487E-460d-A350-634707C2CD59}";

        /// <summary>
        /// CfgStawki - sł. stawek VAT
        /// </summary>
        public const string CfgStawki = "{71724177-C775-429a-8E11-2A8B4B812CDC}";

        /// <summary>
        /// KonfiguracjaPracaRozproszona
        /// </summary>
        public const string KonfiguracjaPracaRozproszona = "{7CD5C12F-2612-4888-B1A3-51BB71816ED2}";

        /// <summary>
        /// OkresyObrachunkowe
        /// </summary>
        public const string OkresyObrachunkowe = "{6CF799DD-4649-407a-8D0D-55AC7A5F0D9E}";

        /// <summary>
        /// FormyPlatnosci
        /// </summary>
        public const string FormyPlatnosci = "{125ED7E5-3A82-4205-B826-8FD4EC452357}";

        /// <summary>
        ///  TypySkladnikow
        /// </summary>
        public const string TypySkladnikow = "{E7617328-E8B3-4A56-B34D-5CA7F380970B}";


        /// <summary>
        /// Rachunki bankowe/kasowe
        /// </summary>
        public const string Rachunki = "CDN.Rachunki";

        /// <summary>
        /// Dzienniki
        /// </summary>
        public const string Dzienniki = "CDN.Dzienniki";

        /// <summary>
        /// Drukarki fiskalne
        /// </summary>
        public const string CfgDrukarkiFiskalne = "CDN.CFGDRUKARKIFISKALNE";

        /// <summary>
        /// Wzorce
        /// </summary>
        public const string Wzorce = "CDNPlcfg.Wzorce";

        /// <summary>
        /// KonfiguracjaBazy
        /// </summary>
        public const string KonfiguracjaBazy = "CDN.KonfBazy";

        /// <summary>
        /// KonfiguracjaBaz
        /// </summary>
        public const string KonfiguracjaBaz = "CDN.KonfiguracjaBaz";

        /// <summary>
        /// Notowania Walutowe
        /// </summary>
        public const string Notowania = "{0AE36E32-1477-4846-9E5B-2069B56010F6}";

        /// <summary>
        /// Kursy Walut Narodowego Banku Polskiego
        /// </summary>
        public const string KursyWalutNbp = "{E389C0FF-9285-4195-8F07-7B3CBA082282}";

        /// <summary>
        /// ID formatki iKsiegowosc24 do wykonywania akcji typu "Pokaż zdefiniowany konwerter (iKsiegowosc24)".
        /// </summary>
        public const string iKsiegowosc24 = "{96FEEFAA-B936-4f27-8B33-2D027B00AB62}";

        /// <summary>
        /// Działy (ŚT)
        /// </summary>
        public const string CfgDzialy = "CDN.CfgDzialy";

        /// <summary>
        /// Admin
        /// </summary>
        public const string Admin = "AdeClient.CommunicationAdmin";

        /// <summary>
        /// CfgOdsetkiPodatkowe
        /// </summary>
        public const string CfgOdsetkiPodatkowe = "{413C792C-8ED3-4471-AC46-FC24D006EAEB}";

        /// <summary>
        /// CfgOdsetkiUstawowe
        /// </summary>
        public const string CfgOdsetkiUstawowe = "{EA2B2319-935B-4301-96E7-F793B74D3761}";

        /// <summary>
        /// CfgOdsetkiUstawoweZalTrn
        /// </summary>
        public const string CfgOdsetkiUstawoweZalTrn = "{2FA44DED-30A4-455c-8281-ECCB1D8C026D}";

        /// <summary>
        /// CfgGrupy
        /// </summary>
        public const string CfgGrupy = "CDN.CfgGrupy";

        /// <summary>
        /// CfgGrupyCfg
        /// </summary>
        public const string CfgGrupyCfg = "CDN.CfgGrupyCfg";

        /// <summary>
        /// Informacje
        /// </summary>
        public const string Informacje = "CDN.Informacje";

        /// <summary>
        /// FormatyRcp
        /// </summary>
        public const string FormatyRcp = "{AB180978-DD4A-4bd2-923A-B3EF3BE22AF4}";

        /// <summary>
        /// ZestawyRegulRcp
        /// </summary>
        public const string ZestawyRegulRcp = "{0225F474-1CDC-4361-B286-A1599547716D}";

        /// <summary>
        /// AkcjeRcp
        /// </summary>
        public const string AkcjeRcp = "CDNKalend.AkcjeRcp";

        /// <summary>
        /// MetodyModRcp
        /// </summary>
        public const string MetodyModRcp = "CDNKalend.MetodyModRcp";
        
        /// <summary>
        /// Intrastat
        /// </summary>
        public const string Intrastat = "CDN.IntrastatNagColl";

        /// <summary>
        /// Sesje RC
        /// </summary>
        public const string RCSesje = "CDN.RCSesje";

        /// <summary>
        /// Kategorie RC
        /// </summary>
        public const string RCKategorie = "CDN.RCKategorie";

        /// <summary>
        /// Stanowiska
        /// </summary>
        public const string Stanowiska = "CDN.Stanowiska";

        /// <summary>
        /// Harmonogramy synchronizacji
        /// </summary>
        public const string HarmonogramySynchronizacji = "{CD04A8DF-B5B1-4ac5-98D6-0DDE233CEECE}";

        /// <summary>
        /// Kasa - drukarka fiskalna
        /// </summary>
        public const string DrukarkaFiskalnaEx = "{0F3AE120-E0B8-4F6F-85C8-55D164F4D7E1}";

        /// <summary>
        /// Typy nieobecności
        /// </summary>
        public const string TypyNieobecnosci = "CDNKalend.TypyNieobecnosci";

        /// <summary>
        /// Typy nieobecności PŚ
        /// </summary>
        public const string TypyNieobecnosciKp = "CDNKalend.TypyNieobecnosciKP";

        /// <summary>
        /// Nieobecności PŚ
        /// </summary>
        public const string Nieobecnosci = "{22337DC0-927D-4acf-8C59-E3C0763BDC67}";

        /// <summary>
        /// Konta email
        /// </summary>
        public const string CfgKontaEmail = "CDN.KontaEmail";

        /// <summary>
        /// eSklep - stanowiska
        /// </summary>
        public const string eSklepStanowiska = "CDN.eSklepStanowiska";

        /// <summary>
        /// Pracownicy
        /// </summary>
        public const string Pracownicy = "CDN.Pracownicy";

        /// <summary>
        /// Dzialy (PŚ)
        /// </summary>
        public const string Dzialy = "CDNPrac.Dzialy";

        /// <summary>
        /// Adresy nadawcze Sendit
        /// </summary>
        public const string SenditAdresyNadawcze = "CDN.SenditAdresyNadawcze";

        /// <summary>
        /// Dokumenty HaMag
        /// </summary>
        public const string DokumentyHaMag = "CDN.DokumentyHaMag";

        /// <summary>
        /// Słownik osób z rodziny
        /// </summary>
        public const string RodzinaColl = "{DEAEB585-BE71-455F-AC7C-EFD181DA229B}";

        /// <summary>
        /// Alokacje beneficjentów na Etecezki ZUS
        /// </summary>
        public const string EteczkiColl = "{4B9F433C-7453-418d-AD15-F00ACA20F870}";

        /// <summary>
        /// Paczki przelewów
        /// </summary>
        public const string PaczkiPrzelewow = "{D040EC47-0451-4754-A471-A6F8EE7779C3}";

        /// <summary>
        /// Wszystkie instytucje z zaświadczeniami w ePuap (CDN.WszystkoPLStanowiska)
        /// </summary>
        public const string WszystkoPLStanowiska = "CDN.WszystkoPLStanowiska";
    }
} //namespace Optima.Common
