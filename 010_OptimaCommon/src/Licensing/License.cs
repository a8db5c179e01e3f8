using System;

namespace Optima.Common.Licensing
{
    /// <summary>
    /// Bits 0 to 10 are never used; bit 11 marks SuppressAdmin, the licences start at 1 &lt;&lt; 12 and bit 30 is AddMyLicence's mark; bits 12 to 31 are all taken, so the licences
    /// named later stand above bit 31. Several flags can be combined
    /// with |.
    /// </summary>
    [Flags]
    public enum License : long
    {
        None = 0,
        /// <summary>Access that holds only through this flag is view-only (LicenseManager).</summary>
        SuppressAdmin = 1 << 11,
        Admin = 1 << 12,
        HandelPlus = 1 << 13,
        KasaBankPlus = 1 << 14,
        KasaBank = 1 << 15,
        ObiegDokumentow = 1 << 16,
        Serwis = 1 << 17,
        KsiegaPodatkowa = 1 << 18,
        KsiegaHandlowa = 1 << 19,
        SrodkiTrwale = 1 << 20,
        Faktury = 1 << 21,
        Handel = 1 << 22,
        FenvoVex = 1 << 23,
        Analizy = 1 << 24,
        CRM = 1 << 25,
        FenvoVexPlus = 1 << 26,
        KsiegaHandlowaPlus = 1 << 27,
        // Names callers use for the licences above (LicenseExtensions' acronyms, the Polish/English names of the same module).
        Anl = Analizy,
        Analityka = Analizy,
        FA = Faktury,
        Mag = Handel,
        Magazynowe = Handel,
        Obd = ObiegDokumentow,
        BooksKPiR = KsiegaPodatkowa,
        Nic = None,
        Place = FenvoVex,
        PlacePlus = FenvoVexPlus,
        KasaBankPlacPlus = KasaBankPlus,
        Administrator = Admin,
        CashBank = KasaBank,
        CashBankPlus = KasaBankPlus,
        KH = KsiegaHandlowa,
        KHPlus = KsiegaHandlowaPlus,
        // Named by callers with no number and meaning none of the licences above: in order after the existing flags,
        // skipping 1 << 30 (AddMyLicence's mark). No key or module grants them.
        AktywnyFK = 1L << 32,
        BiuroKsiegoweKP = 1L << 33,
        BooksPull = 1L << 34,
        BooksSuggestedErpPull = 1L << 35,
        CRMwsparcie = 1L << 36,
        FakturyASOK = 1L << 37,
        FakturyMS = 1L << 38,
        KasaPrzyjec = 1L << 39,
        KsiegaHandlowaKPR = 1L << 40,
        NemoSklepHU1 = 1L << 41,
        NemoSklepU1 = 1L << 42,
        NieograniczonyPOSNemo = 1L << 43,
        POS = 1L << 44,
        PrzebiegiSrTransportowych = 1L << 45,
        Transakcyjne = 1L << 46,
        BilansOtwarcia = 1L << 47,
        EMailHandel = 1L << 48,
        eMailFinanseKsiegowosc = 1L << 49,
        EnhancedCurrencyAccounts = 1L << 50,
        FakturySaldaAnalizy = 1L << 51,
        FakturySprzedazyAnalizy = 1L << 52,
        FakturyZakupuAnalizy = 1L << 53,
        KontrahenciAnalizy = 1L << 54,
        KwitaOfertowanie = 1L << 55,
        Ofertowanie = 1L << 56,
        SumyBilansowe = 1L << 57,
        ModConfOut = 1L << 58,
        Object = 1L << 59,
        // Caller names (011-014) that mean a licence above, read from each caller's context. AI-assistant commands list
        // a module's base and Plus licence as alternatives (as CashBank, CashBankPlus), so such a pair maps to the pair.
        // Payroll and HR (FenvoVex = PK, FenvoVexPlus = PKP; AddAbsenceLimitCommand's comment gives AXC/AXE as 1 << 23, 1 << 26):
        AXC = FenvoVex,
        AXE = FenvoVexPlus,
        HRKSIEMKAM1 = FenvoVex,
        HRKSIEMKAM50 = FenvoVexPlus,
        PlaceKadry = FenvoVex,
        PlaceKadryPlus = FenvoVexPlus,
        PayrollHumanResources = FenvoVex,
        PayrollHumanResourcesTeam = FenvoVexPlus,
        HRMBasic = FenvoVex,
        HRMStandard = FenvoVexPlus,
        Person_Management = FenvoVex,
        Employee_Management = FenvoVexPlus,
        Common = FenvoVex,
        CommonHr = FenvoVexPlus,
        OptymaKPE = FenvoVex,
        OptymaRCP = FenvoVexPlus,
        FLEX_MODULE_PAYROLLS_DECLARATIONS = FenvoVex,
        /// <summary>The payroll licence RozKursListaDataProvider passes to cdn.NumerDokumentuRozliczenia with the payroll locks.</summary>
        CDNHeal = FenvoVex,
        // Accounting: the general ledger (KH; RodzajKsi 3) and the tax book/flat-rate register (KP; RodzajKsi 1, 2:
        // KsiegowoscService tests BooksKPiR there, so the "RodzajKsi != 3" licence tests below mean KsiegaPodatkowa).
        FinanceBasic = KsiegaHandlowa,
        FinanceAdv = KsiegaHandlowaPlus,
        AccountingPackage = KsiegaHandlowa,
        FinancialManagement = KsiegaHandlowaPlus,
        BookKeeping4 = KsiegaHandlowa,
        OPTIMA_MODULE_ACCOUNTING_C = KsiegaHandlowa,
        OPTIMA_MODULE_ACCOUNTING_ADVANCED_C = KsiegaHandlowaPlus,
        Ksiegowosc = KsiegaPodatkowa,
        OfflineBasicAccounting = KsiegaPodatkowa,
        OptimaCommonKsiegowoscMod = KsiegaPodatkowa,
        Dockownik = KsiegaPodatkowa,
        // Cash and bank (ZakazDoRachunkuPlus is the Plus check; the company cash account command lists base and Plus).
        WarehouseFinance = KasaBankPlus,
        FLEX_MODULE_WYPLATY = KasaBank,
        FLEX_MODULE_WYPLATY_PRO = KasaBankPlus,
        // Service (Module.Bills has the SRW code; service-order document definitions) and retail (Module.Deklaracje has DET).
        BasicBilling = Serwis,
        Optima = Serwis,
        PowDDfFilters = Serwis,
        DeklaracjaVAT = Detal,
        // CRM (the read-only CRM module is the alternative to LcOferty; CrmPro allows the own mail editor).
        LcOferty = CRM,
        CrmPro = CRMPlus,
        // Analyses panel contexts (ANL is Analizy's acronym) and currency accounts (#KontaWalutowe#).
        U_MM_ANL_BANK = Analizy,
        U_MM_ANL_BILANS = Analizy,
        U_MM_ANL_FIN = Analizy,
        U_MM_ANL_KP = Analizy,
        U_MM_ANL_KSH = Analizy,
        U_MM_ANL_MAG = Analizy,
        U_MM_ANL_MAG_S = Analizy,
        U_MM_ANL_PLACE = Analizy,
        U_MM_ANL_ROZRACHUNKI = Analizy,
        U_MM_ANL_RVAT = Analizy,
        U_MM_ANL_RVAT_S = Analizy,
        U_MM_ANL_SPRZEDAZ = Analizy,
        U_MM_ANL_WYN_KADR_S = Analizy,
        U_MM_ANL_WYN_SPRZEDAZY = Analizy,
        IsVatUe = EnhancedCurrencyAccounts,
        // Rule for caller names that mean no licence above (only bits 60..63 are free): they share bit 60, which no key,
        // module or user licence in this build grants, so each of their checks refuses (as for bits 32..59). They are
        // only tested with HasLicense/HasAnyOfLicense or listed as alternatives: no switch or dictionary keys on them.
        KSeF = 1L << 60,
        Kseg = 1L << 60,
        Zfkn = 1L << 60,
        APLKsefWPlatnFormachAi = 1L << 60,
        WAplGieldaKSeFPrzychodzacEFakt = 1L << 60,
        Jpk = 1L << 60,
        ElektornicznaObslugaDokumentow = 1L << 60,
        ESklep = 1L << 60,
        B2BXml = 1L << 60,
        MailSender = 1L << 60,
        CrmProXl = 1L << 60,
        Operator = 1L << 60,
        MultimodulAsystent = 1L << 60,
        AnalizatorTekstowy = 1L << 60,
        TrialWmsAccountingDocuments = 1L << 60,
        OPTIMA_MODULE_ACCOUNTING_CLOUD_C = 1L << 60,
        FLEX_MODULE_SZKOLENIA = 1L << 60,
        PROFIT_COMPLETE_INFO_VEND = 1L << 60,
        // the export/warehouse posting licences of the general-ledger mode (RodzajKsi 3), like BooksPull above
        ExportSubiektBasicEnova = 1L << 60,
        ExportSubiektGTBasicSell = 1L << 60,
        OptimaCommonKsiegowoscMagazynModBI = 1L << 60,
        OptimaCommonKsiegowoscMagazynModRK = 1L << 60,
        Magazynier = 1L << 60,
        MagazyniekCap = 1L << 60,
        Detal = 1 << 28,
        BiuroRachunkowe = 1 << 29,
        CRMPlus = 1 << 30,
        /// <summary>
        /// Bit 31 (written as a long, so it does not spread over the higher licences as a negative int would).
        /// </summary>
        OpisAnalityczny = 1L << 31
    }

    public enum BIAnalysesModule
    {
        AnalizyBI = 6001,
        AnalizyBINoLimit = 6002,
        /// <summary>Name the licence-state providers use for AnalizyBINoLimit.</summary>
        AnalizyBiNoLimit = AnalizyBINoLimit
    }
}
