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
