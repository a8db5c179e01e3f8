using System;

namespace Optima.Common.Licensing
{
    /// <summary>
    /// Bits 0 to 10 are never used; bit 11 marks SuppressAdmin, and the licences start at 1 &lt;&lt; 12. Several flags can be combined
    /// with |.
    /// </summary>
    [Flags]
    public enum License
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
        Detal = 1 << 28,
        BiuroRachunkowe = 1 << 29,
        CRMPlus = 1 << 30,
        /// <summary>
        /// 1 &lt;&lt; 31 is the sign bit, so this flag and any set that includes it are negative
        /// ints.
        /// </summary>
        OpisAnalityczny = 1 << 31
    }

    public enum BIAnalysesModule
    {
        AnalizyBI = 6001,
        AnalizyBINoLimit = 6002
    }
}
