using System;

namespace Optima.Common
{
    /// <summary>
    /// Each member is a distinct bit, so values combine with bitwise OR and are tested with HasFlag
    /// or a mask; None is the empty set.
    /// </summary>
    [Flags]
    public enum PayRollType
    {
        None = 0,
        Etat = 1,
        Umowa = 2,
        Inne = 4,
        Wlasciciel = 8,
        /// <summary>
        /// Zaliczka netto (za pracownika)
        /// </summary>
        Zaliczka = 16,
        /// <summary>
        /// Pożyczka (za pracownika)
        /// </summary>
        Pozyczka = 32,
        /// <summary>
        /// Bilans otwarcia (za pracownika)
        /// </summary>
        BilansOtwarcia = 64,
        /// <summary>
        /// Zaliczka brutto (za pracownika)
        /// </summary>
        ZaliczkaBrutto = 128,
    }
    [Flags]
    public enum Prohibitions
    {
        /// <summary>
        /// Declared before the single-bit members but still the fifth bit (16), so it does not
        /// overlap Insert, Change, Delete or View.
        /// </summary>
        PrintoutArchive = 16,
        Insert = 0x0001,
        Change = 0x0002,
        Delete = 0x0004,
        View = 0x0008,
        /// <summary>
        /// All is the sum of the five distinct bits, 1 + 2 + 4 + 8 + 16 = 31, which equals their OR
        /// only because no two share a bit.
        /// </summary>
        All = Insert + Change + Delete + View + PrintoutArchive,
        None = 0,
        /// <summary>Edit is a change of the record.</summary>
        Edit = Change,
        /// <summary>
        /// Running the procedure (AI-assistant commands test it, LicensedCommandBase.IsEligible): named by its caller with
        /// no number, so the next free bit; not part of All.
        /// </summary>
        NoExecute = 0x0020
    }
    /// <summary>
    /// Not a flags enum; values are discrete codes, and Przedstawiciel is the negative of
    /// Kontrahent, so sign alone separates the two.
    /// </summary>
    public enum PodmiotType
    {
        None = 0,
        Kontrahent = 0x0001,
        Przedstawiciel = -0x0001,
        Operator = 0x0008,
        Pracownik = 0x0003,
        Bank = 0x0002,
        Urzad = 0x0005,
        Wspolnik = 0x0004,
        Odbiorca = 0x0009,
        // Names 012's services use for the kinds above (MailSerialSender opens an Integrator as "CDN.Banki").
        Unknown = None,
        Customer = Kontrahent,
        Employee = Pracownik,
        Integrator = Bank,
        // 011 ApfinoFilters' payer kind: the payer read from CDN.Kontrahenci.
        Podmiot = Kontrahent,
        // Named by callers with no number (switched on beside Pracownik, so a kind of its own): in order after the highest code.
        Wspolpracownik = 0x000A,
        Collaborator = Wspolpracownik,
        PracownikZLiniiUmow = 0x000B,
        // Names ViewIdForPodmiot uses: the bank list/form (BNa) and the tax office list/form are the kinds above; the
        // operator list and the payer (contractor screens) are keys of their own beside Operator and Kontrahent,
        // so numbers of their own, in order after the highest code.
        BonusFirmowy = Bank,
        UrzadSkarbowy = Urzad,
        Operator2 = 0x000C,
        PlatnikWYP = 0x000D,
        // CDCService compares a payment's subject kind with these: the tax office and ZUS are offices (CDN.Urzedy,
        // kind 5; their Urz_TypUrzedu tells them apart, as SignPaymentsWithCertificate reads it).
        US = Urzad,
        ZUS = Urzad,
    }
    /// <summary>
    /// Numbering starts at 1 and each later member adds one, so inserting a member mid-list
    /// renumbers everything after it.
    /// </summary>
    public enum TraceTypes
    {
        ttCreate = 1,
        ttDestroy,
        ttCreateCOM,
        ttThrow,
        ttCatch,
        ttCall,
        ttCalled,
        ttCallCOM,
        ttCalledCOM,
        ttCallProc,
        ttCalledProc,
        ttUser,
        ttAssert,
        ttInfo,
        ttLoadDLL,
        ttLostRef,
        ttTermThread,
        ttMemoryStatus,
        /// <summary>Default of a trace that carries only a description.</summary>
        Associated2Bitmaps = ttInfo
    }
}
