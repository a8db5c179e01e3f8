using System;

namespace Optima.Common
{
    /// <summary>
    /// Definiuje schematy konfiguracyjne do którch powinien być przypisany dany obiekt 
    /// obsługi konfiguracji.
    /// </summary>
    /// <status>Aktywny</status>
    /// <version>1.2</version>
    [Serializable, Flags]
    public enum ConfigurationSchema : uint 
    {
        /// <summary>
        /// Wszystkie schematy.
        /// </summary>
        All = 0xffffffff,
        /// <summary>
        /// All sets all 32 bits, not just the 14 named ones (0x1 to 0x2000, together 0x3FFF).
        /// Comparing a combination of every named flag with All therefore gives false, because
        /// 0x3FFF is not 0xFFFFFFFF.
        /// </summary>
        Ogolne = 0x1,
        KasaBank = 0x2,
        Faktury = 0x4,
        Handel = 0x8,
        KsiegaPodatkowa = 0x10,
        KsiegaHandlowa = 0x20,
        SrodkiTrwale = 0x40,
        FenvoVex = 0x80,
        Analizy = 0x100,
        CRM = 0x200,
        OO = 0x400,
        FenvoVexXL = 0x800,
        Serwis = 0x1000,
        ObiegDokumentow = 0x2000,
        // Names ConfigService uses for the schemas above (the module acronyms; each goes with the same module's schema name).
        HM = KasaBank,
        FA = Faktury,
        MA = Handel,
        KP = KsiegaPodatkowa,
        KH = KsiegaHandlowa,
        ST = SrodkiTrwale,
        PL = FenvoVex,
        ANL = Analizy,
        OdDep = OO,
        PlXL = FenvoVexXL,
        SRW = Serwis,
        OBD = ObiegDokumentow,
        // Named by callers with no number: the next free flag ("my modules", the union of the licensed module schemas).
        MyModules = 0x4000,
    }//enum ConfigurationSchema
} //namespace Optima.Common
