using System;
using System.ComponentModel;
using Optima.Common.Helpers;

namespace Optima.Common.Enums
{
	/// <summary>
	/// Typ Dokumentu = Obiektu biznesowego Optimy.
	/// </summary>
	[TypeConverter(typeof(EnumTypeConverter<OptimaType>))]
	public enum OptimaType
	{
		/// <summary>
		/// Values here are persisted type codes, so they must stay stable; several names share a
		/// number (FormaPlatnosci and OptimaObjectType_FormaPlatnosci are both 1100), and
		/// Enum.ToString on such a value may return either name.
		/// </summary>
		None = 0,
		#region Specjalne
		EwidencjaDodatkowaKosztow = 102,
		EwidencjaDodatkowaPrzychodow = 101,
		PotwierdzenieSalda = 111,
		PonaglenieZaplaty = 112,
		NotaOdsetkowa = 113,
        KH_Kompensaty = 115,

        KH_RoznicaKursowa = 116,

        IdentyfikatorKsiegowy = 1012,

        OptimaObjectType_PrzeszacowanieWalut = 1038,

        #endregion
        #region Kasa/Bank
		/// <summary>
		/// Typ wyplata
		/// </summary>
		Wyplata = 201,
		/// <summary>
		/// Typ wpłata
		/// </summary>
		Wplata = 202,
		RaportKasaBank = 211,
		NotaOdsetkowaKB = 221,
		PonaglenieZaplatyKB = 222,
		PotwierdzenieSaldaKB = 223,
		RoznicaKursowa = 224,
		RoznicaKursowaMW = 225,
        /// <summary>
        /// Placed in the Kasa/Bank region but numbered in the 1xx range next to the special types.
        /// </summary>
        Delegacje = 114,
        eDelegacje = 117,

        Kompensata = 226,
        OptimaObjectType_Kompensata = 1145,
        OptimaObjectType_KompensataElement = 1146,
        Rozrachunek = 227,
		Intrastat = 100,
		#endregion
        #region Handel
        /// <summary>
		/// Typ Faktura zakupu
		/// </summary>
		FakturaZakupu = 301,
		/// <summary>
		/// Typ Faktura sprzedaży
		/// </summary>
		FakturaSprzedazy = 302,
		PrzyjecieWewnetrzne = 303,
		RozchodWewnetrzny = 304,
		Paragon = 305,
		WydanieZewnetrzne = 306,
		PrzyjecieZewnetrzne = 307,
		RezerwacjaOdbiorcy = 308,
		ZamowienieUDostawcy = 309,
		BilansOtwarciaMagazynu = 310,
		ArkuszInwent = 311,
		PrzesuniecieMiedzyMag = 312,
        /// <summary>
        /// Sub-variants of PrzesuniecieMiedzyMag are formed by appending a three-digit suffix to
        /// its code 312, giving 312001 and 312002.
        /// </summary>
        PrzesuniecieMiedzyMagKorektaIlosci = 312001,
        PrzesuniecieMiedzyMagRozchod = 312002,
		WydanieKaucji = 314,
		PrzyjecieKaucji = 313,
		Awizo = 380,
		/// <summary>
		/// Hex literal 0x0008 equals 8, a value far below the other trade codes.
		/// </summary>
		Wynagrodzenie = 0x0008,
		/// <summary>
		/// 0x45b is 1115 decimal, as the trailing note says.
		/// </summary>
		WynagrodzenieUpr = 0x45b, //1115
		PrzyjecieWewProduktow = 317,
		RozchodWewSklad = 318,
		FakturaProForma = 320,
		FakturaWewZakupu = 321,
		FakturaWewSprzedazy = 322,
		TaxFree = 345,
		FakturaZakupuRolRycz = 350,
		Sent = 351,
		DokumentDostawy = 352,
		ZamowienieNadaniaPaczki = 370,
		#endregion
        #region Umowy
        Umowa = 400,
		UmowaB2B = 405,
		#endregion
        #region Relacje/Ksiegowosc/Windykacja/CRM
        KontoKsiegowe = 450,
		BudzetKonta = 451,
		KragKosztow = 452,
		SchematKsiegowy = 453,
		SzablonDekretacji = 454,
		GrupaKont = 455,
		RozrachunekKH = 456,
		WymiarAnalityczny = 457,
		/// <summary>
		/// 0x01F4 is 500 decimal.
		/// </summary>
		BilansOtwarcia = 0x01F4,
		ListaPlac = 600,
		ListaPlacKoryg = 650,
		ETeczka = 410,
		/// <summary>
		/// 0x02BC is 700 decimal.
		/// </summary>
		Kontakt = 0x02BC,
		SchematWindykacji = 701,
		FakturaCykliczna = 702,
		KontaktCykl = 703,
		Ankieta = 710,
		AnkGrupaPytan = 711,
		AnkSzablonOdpNag = 712,
		AnkSlownikPytan = 713,
		AnkWzorzecAnkietyNag = 714,
		/// <summary>
		/// 0x02EE is 750 decimal, just below DokumentWspolny at 751.
		/// </summary>
		Dokument = 0x02EE,
		DokumentWspolny = 751,
		ArchiwumWydrukow = 752,
		KatalogBibliotekiDokumentow = 753,
		KatalogWspolnyBibliotekiDokumentow = 754,
        OptimaObjectType_SchematObd = 755,
		/// <summary>
		/// 0x0320 is 800 decimal.
		/// </summary>
		Oferta = 0x0320,
		ZlecenieSerwisowe = 900,
		SerwisCzynnosci = 901,
		SerwisCzesci = 902,
		SerwisNotatki = 903,
		SerwisUrzadzenie = 904,
		SerwisRodzajUrzadzenia = 905,
		SerwisWzorzecZlecenia = 906,
		SerwisWzorzecZleceniaElem = 907,
        KSeF = 950,
        #endregion
        #region Komunikacja

        WiadomoscWychodzaca = 1011,
		WiadomoscPrzychodzaca = 1010,
		WatekEMail = 1013,
		HarmonogramSynchronizacji = 1804,
		#endregion

		#region Podatki

		SrTAI = 1111,
		WypAI = 1112,

		#endregion

		#region SMS

		OptimaSms = 1020,
		/// <summary>Name 012 SmsSendingService uses for OptimaSms.</summary>
		SMS = OptimaSms,
		#endregion

		#region Klasy

		/// <summary>
		/// Members in the Klasy and unnamed groups below reuse numbers from the Słowniki group, so
		/// lookups by value are ambiguous.
		/// </summary>
		KlasaRejestrVat = 999,

        #endregion
        #region Słowniki
        OptimaObjectType_Kontrahent = 1103,
        OptimaObjectType_Urzad = 1105,
        OptimaObjectType_FormaPlatnosci = 1100,
        OptimaObjectType_KartaKr = 1101,
        OptimaObjectType_Bank = 1102,
        OptimaObjectType_PodmiotRejestracjaZgod=1119,
        OptimaObjectType_Rachunek = 1120,
        OptimaObjectType_RaportKB = 1122,
        OptimaObjectType_ZdarzenieKB = 1001,
        OptimaObjectType_ZapisKB = 1000,
        OptimaObjectType_RozliczenieKB = 1125,
        OptimaObjectType_RoznicaKursowaKB = 1126,
        OptimaObjectType_NotaOdsetkowa = 1130,
        OptimaObjectType_NotaOdsetkowaElement = 1131,

        OptimaObjectType_PonaglenieZaplaty = 1002,
        OptimaObjectType_PonaglenieZaplatyElement = 1133,
        OptimaObjectType_PotwierdzenieSalda = 1134,
        OptimaObjectType_PotwierdzenieSaldaElement = 1135,

        OptimaObjectType_BilansOtwarciaMW = 1140,
        OptimaObjectType_RozliczenieMW = 1141,
        OptimaObjectType_RoznicaKursowaMW = 1142,

        OptimaObjectType_BnkFormatWym = 1150,
        OptimaObjectType_BnkFormatWymElement = 1151,

        /// <summary>
        /// Staff-related objects use a separate 24xxx numbering block.
        /// </summary>
        OptimaObjectType_Pracownik = 24000,
        OptimaObjectType_Wyplata = 24100,
        OptimaObjectType_Umowa = 24200,
        OptimaObjectType_ListaPlac = 24300,
        OptimaObjectType_Nieobecnosc = 24400,
        OptimaObjectType_ETeczka = 24150,

        OptimaObjectType_KRST = 1200,
        OptimaObjectType_MiejsceUzytkowania = 1201,
        OptimaObjectType_SrodekTrwaly = 1004,
        OptimaObjectType_Wyposazenie = 1005,
        OptimaObjectType_DokumentST = 1007,
        OptimaObjectType_SrodekTrwalyPowiazanie = 1221,
        OptimaObjectType_WyposazeniePowiazanie = 1222,
        OptimaObjectType_DefAtrybut = 24207,
        OptimaObjectType_SrodekTrwalyAtrybut = 1230,
        OptimaObjectType_SrodekTrwalyOsobaOdpowiedzialna = 1223,
        OptimaObjectType_SrodekTrwalyMiejsceUzytkowania = 1224,
        OptimaObjectType_WyposazenieOsobaOdpowiedzialna = 1225,
        OptimaObjectType_WyposazenieMiejsceUzytkowania = 1226,

        OptimaObjectType_Przejazd = 1240,
        OptimaObjectType_KosztPrzejazdu = 1241,
        OptimaObjectType_RozliczeniePrzejazdu = 1242,
        OptimaObjectType_Samochod = 1243,
        OptimaObjectType_Trasa = 1244,

        OptimaObjectType_SrTAI = 1160,
        OptimaObjectType_SrTAIElem = 1161,
        OptimaObjectType_WypAI = 1162,
        OptimaObjectType_WypAIElem = 1163,


        #endregion

        /// <summary>
        /// Value 4 collides with no other member but lies far outside the ranges used by its
        /// neighbours.
        /// </summary>
        KlasaRemanent = 4,
		KlasaEwidencjaDodatkowa = 1003,
		KlasaPolecenieKsiegowania = 1006,
		KlasaZapisKPiR = 1008,
		KlasaZapisEwidencjiRycz = 1009,
		FormaPlatnosci = 1100,
		KartaKr = 1101,
		Bank = 1102,
		Kontrahent = 1103,
		Urzad = 1105,
		Towar = 1106,
		Przedstawiciel = 1114,
		/// <summary>Name 012 KontrahentHelper uses for a contractor's contact person (cdn.KntOsoby: ConvertPrzedstawicielToKontrahent).</summary>
		KntOsoba = Przedstawiciel,
		Zaklad = 1152,
		RejestracjaZgodFormaKontaktu = 1170,
		RejestracjaZgodZrodlo = 1171,
		RejestracjaZgodTresc = 1172,
        RejestrUpowaznien = 1800,
        RejestrNaruszen = 1801,
        RejestrCzynnosci = 1802,
        AdministratorDanychOsobowych = 1803,

        #region Formatki deklaracji
        /// <summary>
        /// Declaration forms occupy the 30xxx block; 30000 is the generic header and each form adds
        /// its own offset.
        /// </summary>
        OptimaObjectType_DeklNag = 30000,
        OptimaObjectType_DeklNag_CIT2 = 30008,
        OptimaObjectType_DeklNag_CIT8 = 30017,
        OptimaObjectType_DeklNag_IFT1 = 30010,
        OptimaObjectType_DeklNag_IFT1R = 30024,
        OptimaObjectType_DeklNag_PFRON_INFD = 30300,
        OptimaObjectType_DeklNag_PFRON_INFDP = 30301,
        OptimaObjectType_DeklNag_PFRON_INFDP2 = 30311,
        OptimaObjectType_DeklNag_PFRON_INFDZ = 30302,
        OptimaObjectType_DeklNag_PFRON_INFUP = 30321,
        OptimaObjectType_DeklNag_PFRON_WND = 30310,
        OptimaObjectType_DeklNag_PFRON_WNU = 30320,
        OptimaObjectType_DeklNag_PIT11 = 30005,
        OptimaObjectType_DeklNag_PIT28 = 30020,
        OptimaObjectType_DeklNag_PIT36 = 30015,
        OptimaObjectType_DeklNag_PIT36S = 30050,
        OptimaObjectType_DeklNag_PIT36L = 30016,
        OptimaObjectType_DeklNag_PIT36LS = 30051,
        OptimaObjectType_DeklNag_PIT37 = 30035,
        OptimaObjectType_DeklNag_PIT4 = 30003,
        OptimaObjectType_DeklNag_PIT40 = 30009,
        OptimaObjectType_DeklNag_PIT4R = 30018,
        OptimaObjectType_DeklNag_PIT5 = 30002,
        OptimaObjectType_DeklNag_PIT5L = 30012,
        OptimaObjectType_DeklNag_PIT8A = 30006,
        OptimaObjectType_DeklNag_PIT8AR = 30019,
        OptimaObjectType_DeklNag_PIT8B = 30007,
        OptimaObjectType_DeklNag_PIT8C = 30021,
        OptimaObjectType_DeklNag_VAT7 = 30001,
        OptimaObjectType_DeklNag_VAT27 = 30033,
        OptimaObjectType_DeklNag_VATUE = 30011,
        OptimaObjectType_DeklNag_VATUEA = 30013,
        OptimaObjectType_DeklNag_VATUEB = 30014,
        OptimaObjectType_DeklNag_VATUEC = 30023,
        OptimaObjectType_DeklNag_VATUEK = 30022,
        OptimaObjectType_DeklNag_ZNPR = 30004,
        OptimaObjectType_DeklNag_ZUS_DRA = 30120,
        OptimaObjectType_DeklNag_ZUS_IWA = 30130,
        OptimaObjectType_DeklNag_ZUS_RCA = 30121,
        OptimaObjectType_DeklNag_ZUS_RGA = 30125,
        OptimaObjectType_DeklNag_ZUS_RNA = 30122,
        OptimaObjectType_DeklNag_ZUS_RSA = 30124,
        OptimaObjectType_DeklNag_ZUS_RZA = 30123,
        OptimaObjectType_DeklNag_ZUS_ZAA = 30115,
        OptimaObjectType_DeklNag_ZUS_ZBA = 30114,
        OptimaObjectType_DeklNag_ZUS_ZCNA = 30102,
        OptimaObjectType_DeklNag_ZUS_ZCZA = 30103,
        OptimaObjectType_DeklNag_ZUS_ZFA = 30111,
        OptimaObjectType_DeklNag_ZUS_ZIPA = 30112,
        OptimaObjectType_DeklNag_ZUS_ZIUA = 30101,
        OptimaObjectType_DeklNag_ZUS_ZPA = 30110,
        OptimaObjectType_DeklNag_ZUS_ZSWA = 30106,
        OptimaObjectType_DeklNag_ZUS_ZUA = 30100,
        OptimaObjectType_DeklNag_ZUS_ZWPA = 30113,
        OptimaObjectType_DeklNag_ZUS_ZWUA = 30104,
        OptimaObjectType_DeklNag_ZUS_ZZA = 30105,

        #endregion
        #region Wydruki

        /// <summary>
        /// Printouts, extra functions and document definitions take consecutive codes from 4000
        /// upward, continued by the currency and configuration groups.
        /// </summary>
        OptimaObjectType_Wydruk_Std = 4000,
        OptimaObjectType_Wydruk_Uzy = 4001,
        OptimaObjectType_FunkcjaDodatkowa_Std = 4002,
        OptimaObjectType_FunkcjaDodatkowa_Uzy = 4003,
        OptimaObjectType_DefinicjaDokumentu = 4004,

        #endregion
        #region Wielowaluta
        OptimaObjectType_Waluta = 4005,
        OptimaObjectType_TypKursuWaluty = 4006,
        OptimaObjectType_Notowanie = 4007,

        #endregion
        #region Konfiguracja systemu
        OptimaObjectType_Kategoria = 4008,
        OptimaObjectType_ZdarzenieSystemowe = 4009,
        OptimaObjectType_Operator = 4010,
        #endregion

        OptimaObjectType_PracaRozproszona = 4100,

        // Reserved range -1001, -1002, ...: names the document-definition code (013 DDfSeriaEdycjaPresenter,
        // NumerationSchemaUtils, DDfEdycjaPresenter; 014 DDfListaView) and OptimaTypeExtensions only compare or use as lookup keys, whose stored
        // codes no code in the repository shows. No record carries these values, so the branches that test for them
        // never match and a lookup by them finds nothing. Never write them to the database.
        OfflineSetting = -1001,
        OfflineGroup = -1002,
        OfflineUser = -1003,
        LabelSetting = -1004,
        KompensataGodz = -1005,
        RaportKasaBankMaj = -1006,
        ZapisyKasowe = -1007,
        Preliminarz = -1008,
        Ponaglenie = -1009,
        TimeSheet = -1010,
        AIPrice = -1011,
        AIStock = -1012,
        Bilans = -1013,
        DEF_Template = -1014,
        DefinicjaKH = -1015,
        Deklaracja = -1016,
        DlugKH = -1017,
        DokumentEksportuDoKsiegowosci = -1018,
        DokumentEksportuDoPodatkow = -1019,
        Hurt = -1020,
        KSeF_FakturaKorygujaca = -1021,
        Kasjer = -1022,
        Konsolidacja = -1023,
        Korekta = -1024,
        KwitBoPKPlikArchiwum = -1025,
        NotatkaOPojezdzie = -1026,
        OperacjeNaSrodkachMagazynu = -1027,
        OperacjeNaZestawach = -1028,
        PopytSporzadzeniaAktuRejestracyjnego = -1029,
        PopytZabezpieczenia = -1030,
        PrzekazanieSrodkowMagazynu = -1031,
        WiadomoscOtrzymana = -1032,
        WiadomoscPrzeznaczona = -1033,
        // Named by OptimaTypeExtensions.GetKierunekKB (switch case labels only) with no code shown anywhere.
        FakturaZakupuVat = -1034,
        NotaKredytowa = -1035,
        NotaKredytowaKorygujaca = -1036,
        Przelew = -1037,
        RachunekSprzedazy = -1038,
        RachunekZakupu = -1039,
        RezerwacjaGotowki = -1040,
        RozliczenieDelegacji = -1041,
        RozliczenieDelegacjiVat = -1042,
        WezwanieDoZaplatyKB = -1043,
        Wplywy = -1044,
        // Keys of 012 DocumentTypeForOptimaType's mapping only, with no code shown anywhere.
        ACK2 = -1045,
        LPO = -1046,
        LPO2 = -1047,
        PRO = -1048,
        UPO = -1049,
        CIA = -1050,
        KK = -1051,
        RMP = -1052,
        CIO = -1053,
        FS = -1054,
        ROZ = -1055,
        ZS2 = -1056,
        ZS3 = -1057,
        WNT = -1058,
        WNT2 = -1059,
        RHZ = -1060,
        FSK = -1061,
        SFV = -1062,
        LA = -1063,
    }



    /// <summary>
    /// Rodzaje (kategorie) akcji podejmowanych na obiektach biznesowych
    /// </summary>
    public enum OptimaOperationType
    {
        /// <summary>
        /// Negative values switch history recording on and off rather than describing an action on
        /// an object.
        /// </summary>
        WlaczenieZapisuHistorii = -2,
        WylaczenieZapisuHistorii = -1,

        /// <summary>
        /// Akcja dodania obiektu biznesowego Optimy do bazy danych
        /// </summary>
        Dodanie = 0x01,
        /// <summary>
        /// Akcja modyfikacji obiektu biznesowego Optimy w bazie danych
        /// </summary>
        Modyfikacja = 0x02,
        /// <summary>
        /// Akcja usunięcia obiektu biznesowego Optimy w bazie danych
        /// </summary>
        Usuniecie = 0x03,

        /// <summary>
        /// Akcja otwarcia obiektu biznesowego Optimy
        /// </summary>
		Otwarcie = 0x64,
        /// <summary>
        /// Akcja zamknięcia obiektu biznesowego Optimy
        /// </summary>
		Zamkniecie = 0x65,
        /// <summary>
        /// Decimal 123 sits between the hex-numbered members, outside their 0x64 to 0x7A sequence.
        /// </summary>
        Zablokowanie = 123,
        /// <summary>
        /// Akcja odblokowania obiektu biznesowego w bazie Optimy
        /// </summary>
        Odblokowanie = 0x66,
        /// <summary>
        /// Akcja zatwierdzenia obiektu biznesowego Optimy w bazie danych.
        /// </summary>
        Zatwierdzenie = 0x67,
        /// <summary>
        /// Decimal 124, next to Zablokowanie at 123.
        /// </summary>
        CofniecieDoBufora = 124,
        /// <summary>
        /// Akcja przeliczenia obiektu biznesowego Optimy w bazie danych
        /// </summary>
        Przeliczenie = 0x68,
        /// <summary>
        /// Akcja przekształcenia z jednego typu obiektu biznesowego Optimy w inny typ obiektu biznesowego Optimy
        /// </summary>
        Przeksztalcenie = 0x69,
        /// <summary>
        /// Akcja wysłania obiektu biznesowego Optimy
        /// </summary>
        Wyslanie = 0x6A,
        /// <summary>
        /// Akcja anulowania obiektu biznesowego Optimy
        /// </summary>
        Anulowanie = 0x6B,
        /// <summary>
        /// Akcja aktywacji obiektu biznesowego
        /// </summary>
        Aktywacja = 0x6C,
        /// <summary>
        /// Akcja dezaktywacji obiektu biznesowego
        /// </summary>
        Dezaktywacja = 0x6D,
        RozliczenieKB = 0x6E,
        OdRozliczenieKB = 0x6F,
        RozliczenieMW = 0x70,
        OdRozliczenieMW = 0x71,
        Predekretacja = 0x72,
        Ksiegowanie = 0x73,
        ZmianaOpisuAnalitycznego = 0x74,
        Rozrachowanie = 0x75,
        Fiskalizacja = 0x76,
        AutomatycznyZapis = 0x77,
        EksportECOD = 0x78,
        OdbiorUPO = 0x79,
        PrzeniesienieDoRejVAT = 0x7A,
        /// <summary>
        /// 0x80 is 128, leaving 0x7B to 0x7D and 0x7F unused in this run; OdbiorISTA at 129 follows
        /// it.
        /// </summary>
        WyslanieDoBanku = 0x80,
        BladPrzetwarzania = 0x7E,
        /// <summary>
        /// Operator logował się do systemu
        /// </summary>
        Logowanie = 0xCD,
        /// <summary>
        /// 206 is 0xCE, filling the gap between Logowanie at 0xCD and KorektaDanych at 0xCF; 208
        /// and 211 likewise interleave with the hex members.
        /// </summary>
        ArchiwizacjaRejestruOperacji = 206,
        KorektaDanych = 0xCF,
        SerweBazyDanych = 208,
        KasowanieDanych = 0xD1,
        KopiaBazyDanych = 0xD2,
        OtwarcieKonfiguracji = 211,
        Anonimizacja = 0xD4,
        OdbiorISTA = 129,
        // XMLService's name for the export of a payment to the bank (the sibling XML and web-service exports write 128).
        ExpIntBnk = WyslanieDoBanku,


        /// <summary>
        /// Akcja eksportu obiektu biznesowego Optimy do pliku formatu Excel
        /// </summary>
		EksportExcel = 0x012C,
        /// <summary>
        /// Akcja eksportu do PR
        /// </summary>
        EksportPR = 0x012D,
        /// <summary>
        /// Akcja importu do PR
        /// </summary>
        ImportPR = 0x012E,
		/// <summary>
		/// Synchronisation actions take 0x131 to 0x133 (305 to 307), between the PR import and the
		/// PDF export.
		/// </summary>
		SynchroDetal = 0x131,
		SynchroMobile = 0x132,
		SynchroESklep = 0x133,
        /// <summary>
        /// Akcja eksportu obiektu biznesowego Optimy do formatu PDF
        /// </summary>
		EksportPdf = 0x134,
        /// <summary>
        /// Akcja eksportu obiektu biznesowego Optimy do formatu RTF
        /// </summary>
        EksportRtf = 0x135,
        /// <summary>
        /// Akcja eksportu obiektu biznesowego Optimy do formatu HTML
        /// </summary>
        EksportHtml = 0x136,
        /// <summary>
        /// Akcja eksportu obiektu biznesowego Optimy do schowka
        /// </summary>
        EksportDoSchowka = 0x137,
        /// <summary>
        /// Akcja eksportu obiektu biznesowego Optimy do formatu XML
        /// </summary>
        EksportXml = 0x138,
        /// <summary>
        /// Akcja eksportu obiektu biznesowego Optimy do formatu TXT
        /// </summary>
        EksportTxt = 0x139,
        /// <summary>
        /// 318 is 0x13E, after EksportTxt at 0x139.
        /// </summary>
        EksportPlik = 318,


        /// <summary>
        /// Podgląd wydruku
        /// </summary>
        PodgladWydruku = 0x190,
        /// <summary>
        /// Akcja wydruku obiektu biznesowego Optimy w bazie danych
        /// </summary>
        Wydrukowanie = 0x191,
        /// <summary>
        /// Eksport wydruku do formatu TXT
        /// </summary>
		EksportWydrukuTxt = 0x192,
        /// <summary>
        /// Eksport wydruku do formatu PDF
        /// </summary>
		EksportWydrukuPDF = 0x193,
        /// <summary>
        /// Eksport wydruku do formatu HTML
        /// </summary>
		EksportWydrukuHTML = 0x19A,
		/// <summary>
		/// 0x19B is 411; EksportWydrukuCR below takes 412 (0x19C).
		/// </summary>
		EksportWydrukuHTML40 = 0x19B,
        /// <summary>
        /// Eksport wydruku do formatu XML
        /// </summary>
		EksportWydrukuXML = 0x199,
        /// <summary>
        /// Eksport wydruku do formatu Excel
        /// </summary>
		EksportWydrukuExcel = 0x194,
        /// <summary>
        /// Eksport wydruku do formatu Word
        /// </summary>
		EksportWydrukuWord = 0x196,
        EksportWydrukuCR = 412,
        /// <summary>
        /// Eksport wydruku do formatu RTF
        /// </summary>
		EksportWydrukuRTF = 0x197,
        /// <summary>
        /// Eksport wydruku do formatu Excel
        /// </summary>
		EksportWydrukuExcelDataOnly = 0x195,
        /// <summary>
        /// Eksport wydruku do formatu RTF do edycji
        /// </summary>
		EksportWydrukuEditableRTF = 0x198,
        /// <summary>
        /// 418 is 0x1A2, two below the e-mail send at 0x1A4.
        /// </summary>
        EksportWydrukuPulpitM = 418,
        /// <summary>
        /// Wysłanie wydruku na wskazany adres e-mail
        /// </summary>
		WyslanieWydrukuEMail = 0x1A4,
        /// <summary>
        /// Wysłanie wydruku na wskazany numer telefonu
        /// </summary>
		WyslanieWydrukuSMS = 0x1A5,
		/// <summary>
		/// Wydrukowanie dokumentu do pracownika
		/// </summary>
		WydrukDoEPracownika = 0x1B8,
		/// <summary>
		/// Wydrukowanie dokumentu do esklepu
		/// </summary>
		WydrukDoESklep = 0x1BA,
		/// <summary>
		/// 0x1B9 is 441, declared between 0x1B8 and 0x1BA.
		/// </summary>
		WydrukDoBIPoint = 0x1B9,
		/// <summary>
		/// Wykonanie wydruku
		/// </summary>
		WykonanieWydruku = 0x1C2,
        /// <summary>
        /// Wykonanie funkcji dodatkowej
        /// </summary>
        WykonanieFunkcjiDodatkowej = 0x1C3,
        /// <summary>
        /// Zmiana daty bieżącej
        /// </summary>
        ZmianaDatyBiezacej = 0x1C4,
        /// <summary>
        /// 454 is 0x1C6, two after ZmianaDatyBiezacej at 0x1C4.
        /// </summary>
        EksportEDIKSeF = 454,
        // Printout kinds Wydruk (RODO print history) names with no number: in order after the highest code.
        RODO_Print = 455,
        RODO_Print_Unknown = 456,
        RODO_Print_BIPoint = 457,
        RODO_Print_CrystalReport = 458,
        RODO_Print_EMail = 459,
        RODO_Print_EditableRichText = 460,
        RODO_Print_Excel = 461,
        RODO_Print_ExcelDataOnly = 462,
        RODO_Print_Function = 463,
        RODO_Print_HTML = 464,
        RODO_Print_HTML40 = 465,
        RODO_Print_PortableDocFormat = 466,
        RODO_Print_PulpitM = 467,
        RODO_Print_RichText = 468,
        RODO_Print_Sms = 469,
        RODO_Print_StorePortal_eSklep = 470,
        RODO_Print_TeczkaPracowników_ePracownik = 471,
        RODO_Print_TextFile = 472,
        RODO_Print_Win = 473,
        RODO_Print_WordForWindows = 474,
        RODO_Print_XML = 475,
        // Names 013/014 callers use for the actions above: print preview, printout, the register entry after a row's deletion.
        Podglad = PodgladWydruku,
        Wydruk = Wydrukowanie,
        O = Usuniecie,
        // Named by callers with no number: in order after the highest code.
        DefineProgram = 476,
        RUN = 477,
        Uzytkownika = 478,
        TrescSMS = 479,
        ImportLubExport = 480,
        Printout_Archived = 481,
        REJESTR_OPERACJI_EKSPORT = 482,
        ZmianaHaslaSQL = 483,
        OrdsJpkSaveToFile = 484,
        OrdsJpkOpenFile = 485,

	}

	/// <summary>
	/// Typ kursu waluty
	/// </summary>
	public enum TypyKursowWalut
	{
		/// <summary>
		/// Nieokreślony
		/// </summary>
		Nieokreslony = -1,

		/// <summary>
		/// Kurs ręczny
		/// </summary>
		Reczny = 1,

		/// <summary>
		/// Kurs domyslny
		/// </summary>
		Domyslny = 2
	}

    /// <summary>
    /// Typ zadania
    /// </summary>
    [Serializable]
    public enum OptimaJobType
	{
		/// <summary>
		/// Value 4 and 26 are not assigned; PRJobs is 25 and ServiceStateJobs 27.
		/// </summary>
		None = 0,
		/// <summary>
		/// Usługa eSklepu
		/// </summary>
		eSklep = 1,
		/// <summary>
		/// Usługa synchronizacji eSklepu
		/// </summary>
		eSklepSlowniki = 2,
		/// <summary>
		/// Usługa importu zasobów eSklepu
		/// </summary>
		eSklepImportZasoby = 3,
		Detal = 5,
		WindykacjaEMail = 6,
		WindykacjaCrm = 7,
		WindykacjaBlokadaSprzedazy = 8,
		WindykacjaPonaglenieZaplaty = 9,
		WindykacjaSms = 10,
		FakturyCykliczne = 11,
		ePracownikDaneKadrowe = 12,
		ePracownikDaneBinarne = 13,
		PrzypomnieniaCrm = 14,
		ZleceniaCykliczne = 15,
		IwdEksport = 16,
		IwdImport = 17,
		AdminJobs = 18,
		SoaStop = 19,
		SoaStart = 20,
		SoaRestart = 21,
		SoaChangeAccountCredentials = 22,
		AutomatycznaWysylkaFaktur = 23,
		Faktura2BazaKlienta = 24,
        /// <summary>
        /// Zadania pracy rozproszonej
        /// </summary>
        PRJobs = 25,

        ServiceStateJobs = 27,
        /// <summary>Name ePracownikHelper uses for the ePracownik HR-data job (its counterpart is the binary-data job).</summary>
        NwsPracKadr = ePracownikDaneKadrowe
	}

	/// <summary>
	/// Rodzaj kategorii akcji podejmowanej na obiekcie Optimy
	/// </summary>
	public enum HistoryItemActionType
	{
		/// <summary>
		/// Either skip the update, add a new entry for the month, or overwrite the current entry.
		/// </summary>
		DoNothing = 0,
		AddNewForMonth = 1,
		UpdateCurrent = 2
	}

	#region Enuma związane z funkcjami bankowymi API
	/// <summary>
	/// Rodzaj formatu wymiany danych
	/// </summary>
	public enum TypZrodlaImportu
	{
		/// <summary>
		/// Plik XML na dysku lokalnym
		/// </summary>
		DyskLokalnyXML = 1,

		/// <summary>
		/// Serwis WWW
		/// </summary>
		SerwisWWW = 2
	}

	/// <summary>
	/// Rodzaj formatu wymiany danych
	/// </summary>
	public enum TypZrodlaImportuBankow
	{
		/// <summary>
		/// Plik KIR na dysku lokalnym
		/// </summary>
		DyskLokalnyKIR = 1,

		/// <summary>
		/// Serwis WWW
		/// </summary>
		SerwisWWW = 2,

		/// <summary>
		/// Plik XLS na dysku lokalnym
		/// </summary>
		DyskLokalnyXLS = 3
	}

	/// <summary>
	/// Typ formatu wymiany danych bankowych
	/// </summary>
	public enum FormatWymianyDanychBankowych
	{
		/// <summary>
		/// Brak formatu
		/// </summary>
        Brak = 0,

		/// <summary>
		/// Format wymiany danych bankowych MT940
		/// </summary>
		MT940 = -1,

		/// <summary>
		/// Format wymiany danych bankowych MT940/002
		/// </summary>
		MT940_002 = -2,

		/// <summary>
		/// Format wymiany danych bankowych MT940/003
		/// </summary>
		MT940_003 = -3,

		/// <summary>
		/// Format wymiany danych bankowych MT940/004
		/// </summary>
		MT940_004 = -4,

		/// <summary>
		/// Format wymiany danych bankowych MT940/005
		/// </summary>
		MT940_005 = -5,
        /// <summary>
        /// Format wymiany danych bankowych MT940/006
        /// </summary>
        MT940_006 =-6
    }

	/// <summary>
	/// None is -1 so that 0 is not taken as a valid certificate type.
	/// </summary>
	public enum BankTypCertyfikatuPKOBP
	{
		None = -1,
		KartaKryptograficzna = 1,
		PodpisKwalifikowany = 2,
	}

	/// <summary>
	/// Here None is -1 and Certyfikat is 0, so a zero value means certificate login, not no
	/// selection.
	/// </summary>
	public enum BankTypLogowania
	{
		None = -1,
		Certyfikat = 0,
		TokenMobilny = 1,
	}

	#endregion

	/// <summary>
	/// Codes 1 to 7 identify the kind of office an entity represents.
	/// </summary>
	public enum TypUrzeduPodmiotu
	{
		Skarbowy = 1,
		Zus = 2,
		UrzadCelny = 3,
		IzbaCelna = 4,
		UrzadCelnoSkarbowy = 5,
		Inny = 6,
        InstytucjaFinansowa = 7
    }


	/// <summary>
	/// Typ importu KRST
	/// </summary>
	public enum TypZrodlaImportuKRST
	{
		/// <summary>
		/// Plik XML na dysku lokalnym
		/// </summary>
		DyskLokalnyXML = 1,

		/// <summary>
		/// Serwis WWW
		/// </summary>
		SerwisWWW = 2
	}

	#region Tłumaczenia

	/// <summary>
	/// Wartości reprezentujące kierunek dokumentu banku
	/// </summary>
	/// <remarks>
	/// Wartość <see cref="Brak"/> jest wykorzystywana przy wyszukiwaniu dokumentów banku
	/// zarówno przychodowych jak i rozchodowych
	/// </remarks>
	public enum KierunekKB
	{
		/// <summary>
		/// Rozchód
		/// </summary>
		Rozchod = -1,
		/// <summary>
		/// Kierunek wyszukiwania używany przy wyszukiwaniu
		/// </summary>
		Brak = 0,
		/// <summary>
		/// Przychód
		/// </summary>
		Przychod = 1,
		/// <summary>Names 012's Apfino wrapper uses: incoming (Przychod) and outgoing (Rozchod).</summary>
		Wejscie = Przychod,
		Wyjscie = Rozchod,
		// Flows between modules that only CashAndBankHelper.KierunekPrzeplywuSrodkow names (no caller, no stored
		// code shown): on the reserved range from -1001 (README, "Jobs stopped here").
		KsiegiHandlowe = -1001,
		KasaBank = -1002,
		Nieokreslony = -1003
	}

	/// <summary>
	/// Zakres: zaznaczone lub wszystkie
	/// </summary>
	public enum ZaznaczoneWszyskie
	{
		/// <summary>
		/// Wyszukiwanie lub raport w ramach zaznaczenia
		/// </summary>
		Zaznaczone = 1,
		/// <summary>
		/// Wyszukiwanie lub raport obejmujący wszystkie wartości
		/// </summary>
		Wszystkie = 2
	}

	/// <summary>
	/// None is 0; the other codes name the action taken at a collection step.
	/// </summary>
	public enum EtapSchematuWindykacjiTyp
	{
		None = 0,
		EMail = 1,
		ZadanieLubKontaktCrm = 2,
		PonaglenieZaplaty = 3,
		BlokadaSprzedazy = 4,
		Sms = 5,
		// Names 011 LogistykaOpisy uses for the stages above; TypTelefon and TypList have no number in the code: in order.
		TypEmail = EMail,
		TypZadanie = ZadanieLubKontaktCrm,
		TypWezwania = PonaglenieZaplaty,
		TypTelefon = 6,
		TypList = 7,
	}
#endregion

	/// <summary>
	/// Typy odsetek
	/// </summary>
	public enum TypyOdsetek
	{
		/// <summary>
		/// -1 defers the interest type to the entity's own setting; 0 means no interest.
		/// </summary>
		OdsetkiTypWgPodmiotu = -1,
		OdsetkiTypNieGenerowac = 0,
		OdsetkiTypUstawowe = 1,
		OdsetkiTypIndywidualne = 2,
		OdsetkiTypPodatkowe = 3,
		OdsetkiTypZalTrn = 4
	}

	/// <summary>
	/// Typ dokumentu
	/// </summary>
	public enum TypDokKK
	{
		/// <summary>
		/// Zero-based, unlike most enums here.
		/// </summary>
		NotaOdsetkowa = 0,
		PonaglenieZaplaty = 1,
		PotwierdzenieSalda = 2
	}

	/// <summary>
	/// Status dokumentu 
	/// </summary>
	public enum DokKKStatus
	{
		/// <summary>
		/// Zero means approved and 1 means still in the buffer, so a default-initialised value
		/// reads as approved.
		/// </summary>
		Anulowana = -1,
		Zatwierdzona = 0,
		Bufor = 1
	}

	/// <summary>
	/// Current or historical exchange rate.
	/// </summary>
	public enum KursMW
	{
        Biezacy = 1,
        Historyczny = 2
    }

	/// <summary>
	/// Typ dokumentu banku w kontekście KB
	/// </summary>
	public enum TypDokumentuKB
	{
		ZdarzenieKB = 1,
		ZapisKB = 2,

        /// <summary>
        /// Added after the two KB kinds with the next free value.
        /// </summary>
        BilansOtwarciaMW = 3,
		// Names KasaBankService uses: the KB event (income, ObiektZakazuDoKas.ZdarzeniaGospodarcze) and the KB entry (payment, Zaplaty).
		KPPrzychod = ZdarzenieKB,
		KPRozchod = ZapisKB,
		// The bank-account check's names (012 Helpers/Customer/AccountNumbers/Documents): a bank event (BZd) and a bank entry (BZp).
		BankZdarzenieIn = ZdarzenieKB,
		BankCashZapis = ZapisKB,
		// 011 KandydaciDoRozliczeniaDataProvider's "PoTerminie" test; the same test in RozListaN1DataProvider names the code 1.
		KPBlankoWplata = 1,
		// BZd_DokumentTyp kinds 012's Apfino wrapper switches on: a trade document is 1 (011 ApfinoFilters joins
		// BZd_DokumentTyp = 1 to TraNag); the others' stored codes no file shows (reserved range, never matched).
		Rozrachunek = 1,
		VATvPlatnosci = -1001,
		EwidencjaVAT = -1002,
		Deklaracja = -1003,
		BankoweOperacjeWaluta = -1004,
		BankoweRozliczenieKursowe = -1005,
		DekretyBanku = -1006,
		DekretyKosztow = -1007,
		NotaObciazeniowaOdsetkowa = -1008,
		Manualne = -1009,
	}

	/// <summary>
	/// Typ operacji na rachunku KB
	/// </summary>
	public enum TypOperacjiNaRachunkuKB
	{
		/// <summary>
		/// Gotówka
		/// </summary>
		Gotowka = 1,
		/// <summary>
		/// Przelew
		/// </summary>
		Przelew = 2,
        /// <summary>
        /// Karta
        /// </summary>
        Karta = 3
    }

	#region Operacje obszarów bankowych

	/// <summary>
	/// Priorytet płatności
	/// </summary>
	public enum PriorytetPlatnosci
	{
		/// <summary>
		/// Priorytet niski 
		/// </summary>
		Niski = 1,

		/// <summary>
		/// Priorytet średni
		/// </summary>
		Sredni = 2,

		/// <summary>
		/// Priorytet duży
		/// </summary>
		Duzy = 3,

		/// <summary>
		/// Wysoki follows Duzy with 4, making it the highest priority.
		/// </summary>
		Wysoki = 4,

		// Priorities CDCService and XMLService only compare (F/Natychmiastowy: SDVA, E/Pilny: PRPT; two names each in
		// the two files), whose stored codes no file shows: reserved range; every payment goes as NORM.
		Natychmiastowy = -1001,
		F = Natychmiastowy,
		Pilny = -1002,
		E = Pilny
	}

	/// <summary>
	/// Rodzaj daty rozliczenia seryjnego 
	/// </summary>
	public enum RodzajDatyRozliczeniaSeryjnego
	{
		/// <summary>
		/// Zero selects the document date, which is also what a default-initialised value gives.
		/// </summary>
		DataDok = 0,
		Termin = 1,
		DataReal = 2,
		Inna = 3
	}

	#endregion

	#region Atrybuty katalogowe

	/// <summary>
	/// Dana binarna
	/// </summary>
	public enum DanaBinarnaTyp
	{
		/// <summary>
		/// Zlecenie Serwisowe
		/// </summary>
		ZlecenieSerwisowe = 1,
		/// <summary>
		/// Zalacznik dokumentu nagłówka
		/// </summary>
		DokNagPlik = 2,
		/// <summary>
		/// Dane kadrowe
		/// </summary>
		Kadry = 8,
		/// <summary>
		/// Załącznik wiadomości
		/// </summary>
		ZalacznikWiadomosci = 9,
		/// <summary>
		/// Załącznik treści wiadomości
		/// </summary>
		ZalacznikTresciWiadomosci = 10,
		/// <summary>
		/// Code 11 sits between message attachments and dynamic modules.
		/// </summary>
		KntWeryfStatRaport = 11,
		/// <summary>
		/// Moduł dll
		/// </summary>
		DynamicDll = 12,

		/// <summary>
		/// Pieczątka logo wydruków
		/// </summary>
		PieczatkaLogoWydrukow = 13,
		/// <summary>
		/// Wiadomość mailowa przechowywana jako msg
		/// </summary>
		WiadomoscMailMsg = 15,

		/// <summary>
		/// Załącznik przypisany do dokumentu teczki pracownika w eTeczce
		/// </summary>
		DokumentTeczki = 20,

		/// <summary>
		/// Skan sprawozdania finansowego
		/// </summary>
		SprawozdaniaFinansowe = 21,

		/// <summary>
		/// Załącznik skanu sprawozdania finansowego
		/// </summary>
		SprawozdaniaFinansoweZalacznik = 22,

		/// <summary>
		/// Plik konfiguracyjny sprawozdania finansowego
		/// </summary>
		SprawozdaniaFinansoweKonfiguracja = 23,
        /// <summary>
        /// Plik raportu paczki iWD
        /// </summary>
        IWDPaczkiPlikRaportu = 24,
        /// <summary>
        /// 25 follows IWDPaczkiPlikRaportu at 24; values 14 and 16 to 19 are unused.
        /// </summary>
        Operator = 25
    }

    #endregion

    #region serwis

    /// <summary>
    /// Miejsce przechowywania załączników OBD
    /// </summary>
    public enum MiejscePrzechowywaniaZalacznikowOBD
	{
		/// <summary>
		/// Zero means storage in the database.
		/// </summary>
		Baza = 0,
		IBARD24 = 1,
		Plik = 2
	}

	#endregion
	#region interfejsy e-polecenia
	/// <summary>
	/// Status rozliczenia
	/// </summary>
	public enum StatusRozliczenia
	{
        /// <summary>
        /// NiePodlega is 0, so a default value means not subject to settlement.
        /// </summary>
        NiePodlega = 0,
        NieRozliczono = 1,
		RozliczonoCalkowicie = 2,
		RozliczonoCzesciowo = 3
	}

	#endregion


	#region delegacje

	/// <summary>
	/// Typ źródła danych schematu
	/// </summary>
	public enum BFNTypDanych
	{
		/// <summary>
		/// The digit after Liczba is probably the decimal-place count, mapped to codes 2 to 5.
		/// </summary>
		Tekst = 1,
		Liczba0 = 2,
		Liczba2 = 3,
		Liczba3 = 4,
		Liczba4 = 5,
		Data = 6,
		Procent = 7
	}

	/// <summary>
	/// Określa sposób łączenia danej wartości w polu z poprzednim polem
	/// </summary>
	public enum BFNLaczZPoprzednim
	{
		/// <summary>
		/// Dołączanie do poprzedniej wartości jest wyłączone
		/// </summary>
		Nie = 0,
		/// <summary>
		/// Podział wiersza
		/// </summary>
		PodzialWiersza = 1,
		/// <summary>
		/// Między danymi będzie dodana spacja
		/// </summary>
		Spacja = 2,
        /// <summary>
        /// Dane będą łączone bez separatora
        /// </summary>
        BezSeparatora = 3
	}
	#endregion
}
