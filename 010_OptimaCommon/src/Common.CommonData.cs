namespace Optima.Common
{
    #region Enums

    /// <summary>
    /// Lista modułów programu Optima.
    /// </summary>
    public enum Module
    {
        /// <summary>Wartosc nie okreslona.</summary>
        None = 0,

        /// <summary>Moduł Księga Podatkowa (programu Optima)</summary>
        KsiegaPodatkowa = 1,

        /// <summary>Moduł Księga Handlowa (programu Optima)</summary>
        KsiegaHandlowa = 2,

        /// <summary>Moduł Księga Handlowa Plus(programu Optima)</summary>
        KsiegaHandlowaPlus = 3,

        /// <summary>Moduł Środki Trwałe (programu Optima)</summary>
        SrodkiTrwale = 4,

        /// <summary>Moduł Faktury (programu Optima)</summary>
        Faktury = 5,

        /// <summary>Moduł Magazyn (programu Optima)</summary>
        Handel = 6,

        /// <summary>Moduł Kadry Płace (programu Optima)</summary>
        FenvoVex = 7,

        /// <summary>Moduł Kadry Płace Plus (programu Optima)</summary>
        FenvoVexPlus = 8,

        /// <summary>Moduł CRM (programu Optima)</summary>
        CRM = 9,

        /// <summary>Moduł Analizy (programu Optima)</summary>
        Analizy = 10,

        /// <summary>Moduł Detal (programu Optima)</summary>
        Detal = 11,

        /// <summary>Moduł Biuro Rachunkowe (programu Optima)</summary>
        BiuroRachunkowe = 12,

        /// <summary>Moduł Serwis (programu Optima)</summary>
        Serwis = 13,

        /// <summary>Moduł Obieg Dokumentów (programu Optima)</summary>
        ObiegDokumentow = 14,

        /// <summary>Moduł Kasa/Bank (programu Optima)</summary>
        KasaBank = 15,

        /// <summary>Moduł Kasa/Bank Plus (programu Optima)</summary>
        KasaBankPlus = 16,

        /// <summary>Moduł Magazyn Plus (programu Optima)</summary>
        HandelPlus = 17,

        /// <summary>Moduł CRM Plus (programu Optima)</summary>
        CRMPlus = 18,

        /// <summary>Moduł Administracja</summary>
        Admin = 19,

        /// <summary>Moduł Opis Analityczny</summary>
        OpisAnalityczny = 20,

        // Nowe moduły flagowe
        Podstawowy = 21,
        /// <summary>
        /// From here the Module value and the ModuleIndexForFASArray value of the same name differ
        /// by a fixed 2, e.g. FinanseBasic is 22 here and 24 in the array list, so converting by
        /// name is the only reliable mapping.
        /// </summary>
        FinanseBasic = 22,
        FinansePro = 23,
        LogistykaBasic = 24,
        LogistykaPro = 25,
        RetailBasic = 26,
        RetailPro = 27,
        HRBasic = 28,
        HRPro = 29,

        // Nowe moduły dodatkowe
        DodatkowyFA = 30,
        /// <summary>
        /// The additional modules keep their order in both lists, DodatkowyFA through DodatkowyOW,
        /// though DodatkowyST breaks the fixed offset on the array side.
        /// </summary>
        DodatkowyOBD = 31,
        DodatkowyCRM = 32,
        DodatkowyKH = 33,
        DodatkowyOW = 34,
        DodatkowyST = 35,

        // Nowe moduły uproszczone
        PodstawowyFA = 36, 
        /// <summary>
        /// The simplified modules 36 to 47 have no counterpart in ModuleIndexForFASArray, so a
        /// lookup by name from Module into that list fails for them.
        /// </summary>
        PodstawowyKP = 37,
        PodstawowyPK = 38,
        /// <summary>
        /// Values here are persisted or compared as numbers elsewhere, so inserting a member in the
        /// middle would shift every later code; new members belong at the end.
        /// </summary>
        FinanseBasicFA = 39,
        FinanseBasicKP = 40,
        FinanseProKHP = 41,
        FinanseProST = 42,
        LogistykaProHAP = 43,
        LogistykaProSRW = 44,
        RetailProHAP = 45,
        RetailProSRW = 46,
        HRProPKP = 47,
        // Named by callers with no number: in order after the existing ones.
        FX = 48,
        ModuleAktywnyFK = 49,
        // Named by 013's LoginPresenter with no number: in order after the existing ones (no alias: ModuleCollection maps
        // modules to bytes by position, so every name needs a value of its own). Unknown is what PrimaModul.GetModule gives
        // for a key module with no Module.
        Arch = 50,
        ObsUpr = 51,
        Unknown = 52,
        // Module codes of 014's Priteno login module panel (OpCheckBoxModuleExtensionProvider) with no number: in order
        // after the existing ones, each its own value (none is plainly an existing module).
        COMM = 53, GR = 54, HR = 55, FUND = 56, AST = 57, PM = 58, ASM = 59, RM = 60,
        MRPJ = 61, MRSS = 62, MRSK = 63, FN = 64, MG = 65, FK = 66, FS = 67, FT = 68,
        FV = 69, FB = 70, MP = 71, CL = 72, OT = 73, CF = 74, DK = 75, SL = 76,
        SN = 77, EV = 78, BL = 79, CU = 80, RF = 81, MRP = 82, KP = 83,
    }

    /// <summary>
    /// Lista modułów FAS do tablicy
    /// </summary>
    public enum ModuleIndexForFASArray
    {
        /// <summary>Moduł Księga Podatkowa (programu Optima)</summary>
        KsiegaPodatkowa = 1,

        /// <summary>Moduł Księga Handlowa (programu Optima)</summary>
        KsiegaHandlowa = 2,

        /// <summary>Moduł Środki Trwałe (programu Optima)</summary>
        SrodkiTrwale = 3,

        /// <summary>Moduł Faktury (programu Optima)</summary>
        Faktury = 4,

        /// <summary>Moduł Handel/Magazyn (programu Optima)</summary>
        Magazyn = 5,

        /// <summary>Moduł Kadry Płace (programu Optima)</summary>
        FenvoVex = 6,

        /// <summary>Moduł Analizy (programu Optima)</summary>
        Analizy = 7,

        /// <summary>Moduł CRM (programu Optima)</summary>
        CRM = 8,

        /// <summary>Moduł Kadry Płace Plus (programu Optima)</summary>
        FenvoVexPlus = 9,

        /// <summary>Moduł Księga Handlowa Plus (programu Optima)</summary>
        KsiegaHandlowaPlus = 10,

        /// <summary>Moduł Detal (programu Optima)</summary>
        Detal = 11,

        /// <summary>Moduł Biuro Rachunkowe (programu Optima)</summary>
        BiuroRachunkowe = 12,

        /// <summary>Moduł Serwis (programu Optima)</summary>
        Serwis = 13,

        /// <summary>Moduł Obieg Dokumentów (programu Optima)</summary>
        ObiegDokumentow = 14,

        /// <summary>Moduł Kasa/Bank (programu Optima)</summary>
        KasaBank = 15,

        /// <summary>Moduł Kasa/Bank Plus (programu Optima)</summary>
        KasaBankPlus = 16,

        /// <summary>Moduł Magazyn Plus (programu Optima)</summary>
        HandelPlus = 17,

        /// <summary>Moduł Administracja (programu Optima)</summary>
        Admin = 18,

        /// <summary>Moduł CRM Plus (programu Optima)</summary>
        CRMPlus = 19,

        /// <summary>Moduł Opis Analityczny (programu Optima)</summary>
        OpisAnalityczny = 22,

        // Nowe moduły flagowe
        Podstawowy = 23,
        /// <summary>
        /// Positions 20 and 21 are skipped before OpisAnalityczny at 22, which puts every later
        /// member 2 above its Module counterpart: Podstawowy is 21 in Module and 23 here.
        /// </summary>
        FinanseBasic = 24,
        FinansePro = 25,
        LogistykaBasic = 26,
        LogistykaPro = 27,
        RetailBasic = 28,
        RetailPro = 29,
        HRBasic = 30,
        HRPro = 31,

        // Nowe moduły dodatkowe
        DodatkowyFA = 32,
        DodatkowyOBD = 33,
        DodatkowyCRM = 34,
        DodatkowyKH = 35,
        DodatkowyOW = 36,
        /// <summary>
        /// DodatkowyST sits at 41, not 37, so positions 37 to 40 are held by no member of this
        /// list; an array indexed by these values needs at least 42 entries.
        /// </summary>
        DodatkowyST = 41
    }

    #endregion
}
