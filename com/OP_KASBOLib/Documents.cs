// The program's own COM library OP_KASBOLib written from its .NET callers.
using System;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace OP_KASBOLib
{
    /// <summary>Payments and receivables (cdn.BnkZdarzenia).</summary>
    [ProgId("CDN.ZdarzeniaKB")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ZdarzeniaKBKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Binds to CDN.BnkZdarzenia keyed by BZd_BZdID, and each item is a ZdarzenieKBClass.
        /// </summary>
        public ZdarzeniaKBKolekcja() : base("CDN.BnkZdarzenia", "BZd_BZdID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new ZdarzenieKBClass();
        }
    }

    /// <summary>A payment or receivable (object type 1001; its subtype is the direction).</summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class ZdarzenieKBClass : ObiektBazy, ZdarzenieKB
    {
        /// <summary>
        /// An explicit implementation, reachable only through an IZdarzenieKB reference. It casts
        /// the base Stempel, so a value that is not an IStempel throws InvalidCastException.
        /// </summary>
        IStempel IZdarzenieKB.Stempel
        {
            get { return (IStempel)Stempel; }
        }

        public int Type
        {
            // Always 1001, whatever the row holds.
            get { return 1001; }
        }

        /// <summary>The direction: 1 receivable, -1 payment.</summary>
        public int SubType
        {
            // Returns the same value as Kierunek, so the direction and the subtype cannot differ.
            get { return Kierunek; }
        }

        public string NumerPelny
        {
            get { return Pole<string>("BZd_NumerPelny"); }
        }

        /// <summary>The full number, or the foreign number of a document without one.</summary>
        public string NumerOpis
        {
            // An empty full number makes this fall back to BZd_NumerObcy. For example, "" gives
            // the foreign number, and any non-empty full number is returned as it is.
            get { return NumerPelny.Length > 0 ? NumerPelny : Pole<string>("BZd_NumerObcy"); }
        }

        public int Stan
        {
            get { return Pole<int>("BZd_Stan"); }
            set { Pole("BZd_Stan", value); }
        }

        public int Kierunek
        {
            get { return Pole<int>("BZd_Kierunek"); }
        }

        public DateTime Termin
        {
            get { return Pole<DateTime>("BZd_Termin"); }
        }

        public DateTime DataReal
        {
            get { return Pole<DateTime>("BZd_DataReal"); }
        }

        public decimal Kwota
        {
            get { return Pole<decimal>("BZd_Kwota"); }
        }

        public decimal KwotaRoz
        {
            get { return Pole<decimal>("BZd_KwotaRoz"); }
        }

        /// <summary>The amount still to settle.</summary>
        public decimal KwotaPoz
        {
            // Computed on each read and not stored. For example, Kwota 250.00 with KwotaRoz 100.00
            // gives 150.00.
            get { return Kwota - KwotaRoz; }
        }

        /// <summary>The amount still to settle in the system currency.</summary>
        public decimal KwotaPozSys
        {
            // Uses its own pair of system-currency keys rather than converting KwotaPoz, so the
            // two results can differ by rate and rounding.
            get { return Pole<decimal>("BZd_KwotaSys") - Pole<decimal>("BZd_KwotaRozSys"); }
        }

        public int Rozliczono
        {
            get { return Pole<int>("BZd_Rozliczono"); }
        }

        public IWaluta Waluta
        {
            // The currency is resolved by its stored symbol through Kb on each read, with the
            // current Session.
            get { return Kb.Waluta(Session, Pole<string>("BZd_Waluta")); }
        }

        public IPodmiot Podmiot
        {
            // Passes both the stored kind and the stored ID, so the same ID can mean different
            // subjects for different kinds.
            get { return Kb.Podmiot(Session, Pole<int>("BZd_PodmiotTyp"), Pole<int>("BZd_PodmiotID")); }
        }

        public IRachunek Rachunek
        {
            // The own account is read from BZd_BRaID, while Bank below reads BZd_BNaID, which is a
            // separate key.
            get { return Kb.Rachunek(Session, Pole<int>("BZd_BRaID")); }
        }

        /// <summary>The bank of the counterparty's account.</summary>
        public IBank Bank
        {
            get { return Kb.Bank(Session, Pole<int>("BZd_BNaID")); }
        }

        public string RachunekNr
        {
            get { return Pole<string>("BZd_RachunekNr"); }
        }

        /// <summary>
        /// This is an int, while the account number text itself is in RachunekNr.
        /// </summary>
        public int IBAN
        {
            get { return Pole<int>("BZd_IBAN"); }
        }

        public int DokumentTyp
        {
            get { return Pole<int>("BZd_DokumentTyp"); }
        }

        public int DokumentID
        {
            get { return Pole<int>("BZd_DokumentID"); }
        }

        public int Priorytet
        {
            get { return Pole<int>("BZd_Priorytet"); }
        }

        public int PrzelewSEPA
        {
            get { return Pole<int>("BZd_PrzelewSEPA"); }
        }

        public int SplitPay
        {
            get { return Pole<int>("BZd_SplitPay"); }
        }

        public decimal SplitPayKwotaVAT
        {
            get { return Pole<decimal>("BZd_SplitPayKwotaVAT"); }
        }

        public string SplitPayNipE
        {
            get { return Pole<string>("BZd_SplitPayNipE"); }
        }

        public string SplitPayNrDok
        {
            get { return Pole<string>("BZd_SplitPayNrDok"); }
        }

        public string ElixirO1
        {
            get { return Pole<string>("BZd_ElixirO1"); }
        }

        public string ElixirO2
        {
            get { return Pole<string>("BZd_ElixirO2"); }
        }

        public string ElixirO3
        {
            get { return Pole<string>("BZd_ElixirO3"); }
        }

        public string ElixirO4
        {
            get { return Pole<string>("BZd_ElixirO4"); }
        }

        /// <summary>
        /// One of the few writable keys on a payment, together with the CDC fields below.
        /// </summary>
        public string ExpImpID
        {
            get { return Pole<string>("BZd_ExpImpID"); }
            set { Pole("BZd_ExpImpID", value); }
        }

        public string ImportWierszID
        {
            // The property name and the key differ: ImportWierszID reads BZd_ImportRowId.
            get { return Pole<string>("BZd_ImportRowId"); }
        }

        public string CDCIdent
        {
            get { return Pole<string>("BZd_CDCIdent"); }
            set { Pole("BZd_CDCIdent", value); }
        }

        public string CDCIdentPrzelewuBank
        {
            get { return Pole<string>("BZd_CDCIdentPrzelewuBank"); }
            set { Pole("BZd_CDCIdentPrzelewuBank", value); }
        }

        public string CDCKodKomunikatu
        {
            get { return Pole<string>("BZd_CDCKodKomunikatu"); }
            set { Pole("BZd_CDCKodKomunikatu", value); }
        }

        public string CDCKomunikat
        {
            get { return Pole<string>("BZd_CDCKomunikat"); }
            set { Pole("BZd_CDCKomunikat", value); }
        }

        public DateTime CDCDataKomunikatu
        {
            get { return Pole<DateTime>("BZd_CDCDataKomunikatu"); }
            set { Pole("BZd_CDCDataKomunikatu", value); }
        }

        public DateTime CDCDataWyslania
        {
            get { return Pole<DateTime>("BZd_CDCDataWyslania"); }
            set { Pole("BZd_CDCDataWyslania", value); }
        }

        public int CDCOpeID
        {
            get { return Pole<int>("BZd_CDCOpeID"); }
            set { Pole("BZd_CDCOpeID", value); }
        }

        public string CDCSendPaymentsTaskID
        {
            get { return Pole<string>("BZd_CDCSendPaymentsTaskID"); }
            set { Pole("BZd_CDCSendPaymentsTaskID", value); }
        }

        public string CDCSendPaymentsXMLRequest
        {
            get { return Pole<string>("BZd_CDCSendPaymentsXMLRequest"); }
            set { Pole("BZd_CDCSendPaymentsXMLRequest", value); }
        }

        public IBZdCDCSEPAInfo CDCSEPAInfoZlec
        {
            // Always throws the exception that Silnik.Brak builds from the given text. The three
            // SEPA getters below and RozliczeniaKB follow the same pattern, so callers must not
            // rely on them returning.
            get { throw Silnik.Brak("Dane SEPA zleceniodawcy"); }
        }

        public IBZdCDCSEPAInfo CDCSEPAInfoPierwZlec
        {
            get { throw Silnik.Brak("Dane SEPA pierwotnego zleceniodawcy"); }
        }

        public IBZdCDCSEPAInfo CDCSEPAInfoKontr
        {
            get { throw Silnik.Brak("Dane SEPA kontrahenta"); }
        }

        public IBZdCDCSEPAInfo CDCSEPAInfoFinalOdb
        {
            get { throw Silnik.Brak("Dane SEPA odbiorcy końcowego"); }
        }

        public ICollection RozliczeniaKB
        {
            get { throw Silnik.Brak("Rozliczenia zdarzenia"); }
        }

        /// <summary>The operators' signatures under the transfer (cdn.BnkZdarzeniaPodpisy).</summary>
        public ICollection PodpisyPrzelewu
        {
            // A new collection is created on each read, tied to this payment through BZdP_BZdID.
            // Changes go through the returned collection.
            get { return Szczegoly(new PodpisyPrzelewuKolekcja(), "BZdP_BZdID"); }
        }

        /// <summary>The operators' authorisations of the transfer (cdn.BnkZdarzeniaAutoryzacje).</summary>
        public ICollection AutoryzacjePrzelewu
        {
            // The same pattern as PodpisyPrzelewu, with the link key BZdA_BZdID in the
            // authorisations table.
            get { return Szczegoly(new AutoryzacjePrzelewuKolekcja(), "BZdA_BZdID"); }
        }

        public string GenerujExpImpID()
        {
            // Always throws, so no export identifier is ever assigned here. ExpImpID can still be
            // set directly.
            throw Silnik.Brak("Nadanie identyfikatora eksportu przelewu");
        }

        public void RozliczZapisKB(IZapisKB zapis, int tryb)
        {
            throw Silnik.Brak("Rozliczenie zdarzenia z zapisem");
        }

        public void AktualizujInfoZUS(object deklaracja)
        {
            throw Silnik.Brak("Aktualizacja danych przelewu do ZUS");
        }

        /// <summary>
        /// Throws the same text as WeryfRach_UstawIdOdpytania and as
        /// ZapisKBClass.WeryfRach_SprawdzWarunki, so both arguments are ignored.
        /// </summary>
        public int WeryfRach_SprawdzWarunki(int sprawdzajKierunek, int sprawdzajStan)
        {
            throw Silnik.Brak("Weryfikacja rachunku kontrahenta");
        }

        public void WeryfRach_UstawIdOdpytania()
        {
            throw Silnik.Brak("Weryfikacja rachunku kontrahenta");
        }

        // IOptimaObjectTypeInfo: the payment as a subject of messages and printouts.
        public string FullNumber => NumerPelny;
        /// <summary>
        /// Name goes through NumerOpis, so a payment with no full number still shows its foreign
        /// number, while FullNumber stays empty.
        /// </summary>
        public string Name => NumerOpis;
        public string Description => Pole<string>("BZd_Opis");
        public int SubjectId => Pole<int>("BZd_PodmiotID");
        public int SubjectType => Pole<int>("BZd_PodmiotTyp");
        /// <summary>
        /// The decimal amount is converted to double for this interface, so Kwota stays the exact
        /// value.
        /// </summary>
        public double Value => (double)Kwota;
        public string Currency => Pole<string>("BZd_Waluta");
        /// <summary>
        /// The document date from BZd_DataDok is separate from DateLimit, which is Termin, and from
        /// DataReal.
        /// </summary>
        public DateTime Date => Pole<DateTime>("BZd_DataDok");
        public DateTime DateLimit => Termin;
        /// <summary>
        /// Fixed values: a payment supplies no e-mail addresses, PESEL or printout password, and
        /// its birth date is DateTime.MinValue.
        /// </summary>
        public string EMailTo => string.Empty;
        public string EMailCC => string.Empty;
        public int ModOpeId => Pole<int>("BZd_OpeModID");
        public string Pesel => string.Empty;
        public DateTime BirthDate => DateTime.MinValue;
        public string PasswordForPrintout => string.Empty;
    }

    /// <summary>Cash/bank entries (cdn.BnkZapisy).</summary>
    [ProgId("CDN.ZapisyKB")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ZapisyKBKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Binds to CDN.BnkZapisy keyed by BZp_BZpID.
        /// </summary>
        public ZapisyKBKolekcja() : base("CDN.BnkZapisy", "BZp_BZpID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new ZapisKBClass();
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public class ZapisKBClass : ObiektBazy, ZapisKB
    {
        /// <summary>
        /// The same fallback as ZdarzenieKBClass.NumerOpis, but here the full number is read from
        /// its key directly.
        /// </summary>
        public string NumerOpis
        {
            get
            {
                string numer = Pole<string>("BZp_NumerPelny");
                return numer.Length > 0 ? numer : Pole<string>("BZp_NumerObcy");
            }
        }

        public IPodmiot Podmiot
        {
            get { return Kb.Podmiot(Session, Pole<int>("BZp_PodmiotTyp"), Pole<int>("BZp_PodmiotID")); }
        }

        public IRachunek Rachunek
        {
            get { return Kb.Rachunek(Session, Pole<int>("BZp_BRaID")); }
        }

        public IBank Bank
        {
            get { return Kb.Bank(Session, Pole<int>("BZp_BNaID")); }
        }

        public string RachunekNr
        {
            get { return Pole<string>("BZp_RachunekNr"); }
        }

        public int IBAN
        {
            get { return Pole<int>("BZp_IBAN"); }
        }

        public IWaluta Waluta
        {
            get { return Kb.Waluta(Session, Pole<string>("BZp_Waluta")); }
            // Stores only the symbol from Kb.Symbol, and the getter resolves a currency again from
            // that symbol on every read.
            set { Pole("BZp_Waluta", Kb.Symbol(value)); }
        }

        public int WeryfRach_SprawdzWarunki()
        {
            throw Silnik.Brak("Weryfikacja rachunku kontrahenta");
        }
    }

    /// <summary>Cash/bank reports (cdn.BnkRaporty).</summary>
    [ProgId("CDN.RaportyKB")]
    [ClassInterface(ClassInterfaceType.None)]
    public class RaportyKBKolekcja : KolekcjaBazy
    {
        public RaportyKBKolekcja() : base("CDN.BnkRaporty", "BRp_BRpID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new RaportKBClass();
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public class RaportKBClass : ObiektBazy, IRaportKB
    {
        public IRachunek Rachunek
        {
            get { return Kb.Rachunek(Session, Pole<int>("BRp_BRaID")); }
            // The cast to object gives both branches a common type, so a null account writes null,
            // and any other account writes its ID.
            set { Pole("BRp_BRaID", value == null ? (object)null : value.ID); }
        }

        /// <summary>The opening date (the report's document date).</summary>
        public DateTime DataOtw
        {
            get { return Pole<DateTime>("BRp_DataDok"); }
            set { Pole("BRp_DataDok", value); }
        }

        public DateTime DataZam
        {
            get { return Pole<DateTime>("BRp_DataZam"); }
            set { Pole("BRp_DataZam", value); }
        }

        /// <summary>1 when the report holds a statement read from the bank's web service.</summary>
        public int CDCWB
        {
            // Writable, so the flag can be set on a report before or after its entries exist.
            get { return Pole<int>("BRp_CDCWB"); }
            set { Pole("BRp_CDCWB", value); }
        }
    }

    /// <summary>Interest notes (cdn.NotyOdsNag).</summary>
    [Guid("E092F464-371B-4a22-A21D-64D5BC3779CA")]
    [ProgId("CDN.NotyOdsetkowe")]
    [ClassInterface(ClassInterfaceType.None)]
    public class NotyOdsetkoweKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Binds to CDN.NotyOdsNag keyed by NON_NoNID, a table that DokumentyKKKolekcja also uses.
        /// </summary>
        public NotyOdsetkoweKolekcja() : base("CDN.NotyOdsNag", "NON_NoNID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new NotaOdsetkowaClass();
        }
    }

    /// <summary>
    /// An interest note for one subject in one currency. Its elements (the overdue payments and the interest on
    /// them) are worked out by the program's native engine.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class NotaOdsetkowaClass : ObiektBazy, NotaOdsetkowa
    {
        public IPodmiot Podmiot
        {
            get { return Kb.Podmiot(Session, Pole<int>("NON_PodmiotTyp"), Pole<int>("NON_PodmiotID")); }
            set
            {
                // A null subject clears both keys. Otherwise the kind and then ID are written,
                // where VAT.Podmiot takes SrcID.
                Pole("NON_PodmiotTyp", value == null ? (object)null : value.PodmiotTyp);
                Pole("NON_PodmiotID", value == null ? (object)null : value.ID);
            }
        }

        public IWaluta Waluta
        {
            get { return Kb.Waluta(Session, Pole<string>("NON_Waluta")); }
            set { Pole("NON_Waluta", Kb.Symbol(value)); }
        }

        public ADODB.Recordset PrzygotujElementy(int tryb)
        {
            // Always throws, and GenerujElementy below does too, so no recordset is produced or
            // consumed here.
            throw Silnik.Brak("Wyliczenie odsetek noty");
        }

        public void GenerujElementy(ADODB.Recordset rs)
        {
            throw Silnik.Brak("Utworzenie elementów noty");
        }
    }

    /// <summary>Payment reminders and balance confirmations; they are kept with the interest notes (cdn.NotyOdsNag).</summary>
    [Guid("079FE437-FF81-4d65-AC3B-7476A0D23277")]
    [ProgId("CDN.DokumentyKK")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DokumentyKKKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// The same table and key as NotyOdsetkoweKolekcja. Only the item class differs, and
        /// DokumentKKClass adds Typ to tell the documents apart.
        /// </summary>
        public DokumentyKKKolekcja() : base("CDN.NotyOdsNag", "NON_NoNID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new DokumentKKClass();
        }
    }

    /// <summary>A payment reminder (222) or balance confirmation (223); its elements are worked out by the native engine.</summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class DokumentKKClass : NotaOdsetkowaClass, DokumentKK
    {
        public int Typ
        {
            get { return Pole<int>("NON_Typ"); }
            set { Pole("NON_Typ", value); }
        }

        /// <summary>
        /// The new modifier hides the base method, so a call through a NotaOdsetkowaClass reference
        /// still reaches the base version with the interest-note text.
        /// </summary>
        public new ADODB.Recordset PrzygotujElementy(int tryb)
        {
            // Typ 223 selects the balance-confirmation text. Any other value, for example 222,
            // selects the reminder text.
            throw Silnik.Brak(Typ == 223 ? "Wyliczenie salda do potwierdzenia" : "Wyliczenie należności do ponaglenia");
        }
    }

    /// <summary>Transfer batches (cdn.PaczkiPrzelewowNag).</summary>
    [Guid("D040EC47-0451-4754-A471-A6F8EE7779C3")]
    [ProgId("CDN.PaczkiPrzelewow")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PaczkiPrzelewowKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Binds to CDN.PaczkiPrzelewowNag keyed by PcPN_PcPNID.
        /// </summary>
        public PaczkiPrzelewowKolekcja() : base("CDN.PaczkiPrzelewowNag", "PcPN_PcPNID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new PaczkaPrzelewowClass();
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public class PaczkaPrzelewowClass : ObiektBazy, PaczkaPrzelewow
    {
        /// <summary>0 in the buffer, 1 to send, 2 sent (PaczkaPrzelewow_Status).</summary>
        public int Status
        {
            // Read-only here, so a batch cannot change its status through this class.
            get { return Pole<int>("PcPN_Status"); }
        }

        public string BnkIdentyfikator
        {
            get { return Pole<string>("PcPN_BnkIdentyfikator"); }
            set { Pole("PcPN_BnkIdentyfikator", value); }
        }

        public string Podpisy
        {
            get { return Pole<string>("PcPN_Podpisy"); }
            set { Pole("PcPN_Podpisy", value); }
        }

        public IRachunek Rachunek
        {
            // Read-only. The batch account comes from PcPN_BRaID on each read.
            get { return Kb.Rachunek(Session, Pole<int>("PcPN_BRaID")); }
        }

        /// <summary>The transfers in the batch (cdn.PaczkiPrzelewowElem).</summary>
        public ICollection Elementy
        {
            // A new collection is created on each read, tied to the batch through PcPE_PcPNID.
            get { return Szczegoly(new PaczkaPrzelewowElementyKolekcja(), "PcPE_PcPNID"); }
        }

        /// <summary>The operators' acceptances of the batch (cdn.PaczkiPrzelewowAkceptacje).</summary>
        public ICollection Akceptacje
        {
            get { return Szczegoly(new PaczkaPrzelewowAkceptacjeKolekcja(), "PcPA_PcPNID"); }
        }

        public string GenerujNowyBnkIdentyfikator()
        {
            // Always throws. BnkIdentyfikator can still be set directly.
            throw Silnik.Brak("Nadanie identyfikatora paczki w banku");
        }
    }

    public class PodpisyPrzelewuKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Binds the signatures table, keyed by BZdP_BZdPID, which ZdarzenieKBClass.PodpisyPrzelewu
        /// reads through BZdP_BZdID.
        /// </summary>
        public PodpisyPrzelewuKolekcja() : base("cdn.BnkZdarzeniaPodpisy", "BZdP_BZdPID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new PodpisPrzelewuClass();
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public class PodpisPrzelewuClass : ObiektBazy, IPodpisPrzelewu
    {
        /// <summary>The operator who signed (from the configuration database).</summary>
        public IOperator Operator
        {
            // The as cast returns null when the looked-up object is not an IOperator. An unset key
            // still builds the filter "Ope_OpeID = 0".
            get { return Obiekt("CDN.Operatorzy", "Ope_OpeID = " + Pole<int>("BZdP_OpeID")) as IOperator; }
            // The null-conditional writes null when no operator is given.
            set { Pole("BZdP_OpeID", value?.ID); }
        }

        public DateTime Data { get => Pole<DateTime>("BZdP_Data"); set => Pole("BZdP_Data", value); }
        public string CertyfikatNazwa { get => Pole<string>("BZdP_CertyfikatNazwa"); set => Pole("BZdP_CertyfikatNazwa", value); }
        public string Podpis { get => Pole<string>("BZdP_Podpis"); set => Pole("BZdP_Podpis", value); }
    }

    public class AutoryzacjePrzelewuKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Binds the authorisations table, keyed by BZdA_BZdAID.
        /// </summary>
        public AutoryzacjePrzelewuKolekcja() : base("cdn.BnkZdarzeniaAutoryzacje", "BZdA_BZdAID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new AutoryzacjaPrzelewuClass();
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public class AutoryzacjaPrzelewuClass : ObiektBazy, IAutoryzacjaPrzelewu
    {
        /// <summary>The operator who authorised (from the configuration database).</summary>
        public IOperator Operator
        {
            get { return Obiekt("CDN.Operatorzy", "Ope_OpeID = " + Pole<int>("BZdA_OpeID")) as IOperator; }
            set { Pole("BZdA_OpeID", value?.ID); }
        }

        public DateTime Data { get => Pole<DateTime>("BZdA_Data"); set => Pole("BZdA_Data", value); }
        public int TypAutoryzacji { get => Pole<int>("BZdA_TypAutoryzacji"); set => Pole("BZdA_TypAutoryzacji", value); }
        public string LoginUzytkownika { get => Pole<string>("BZdA_LoginUzytkownika"); set => Pole("BZdA_LoginUzytkownika", value); }
    }

    public class PaczkaPrzelewowElementyKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Binds the batch elements table, keyed by PcPE_PcPEID.
        /// </summary>
        public PaczkaPrzelewowElementyKolekcja() : base("cdn.PaczkiPrzelewowElem", "PcPE_PcPEID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new PaczkaPrzelewowElementClass();
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public class PaczkaPrzelewowElementClass : ObiektBazy, PaczkaPrzelewowElement
    {
        public int BZdID
        {
            get { return Pole<int>("PcPE_BZdID"); }
        }

        public IZdarzenieKB ZdarzenieKB
        {
            // Looks up the payment by the stored ID. For example, BZdID 15 builds "BZd_BZdID =
            // 15", and the as cast yields null when the result is not an IZdarzenieKB.
            get { return Obiekt("CDN.ZdarzeniaKB", "BZd_BZdID = " + BZdID) as IZdarzenieKB; }
        }
    }

    public class PaczkaPrzelewowAkceptacjeKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Binds the acceptances table, keyed by PcPA_PcPAID.
        /// </summary>
        public PaczkaPrzelewowAkceptacjeKolekcja() : base("cdn.PaczkiPrzelewowAkceptacje", "PcPA_PcPAID")
        {
        }

        protected override ObiektBazy NowyObiekt()
        {
            return new PaczkaPrzelewowAkceptacjaClass();
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public class PaczkaPrzelewowAkceptacjaClass : ObiektBazy, IPaczkaPrzelewowAkceptacja
    {
        /// <summary>The operator who accepted the batch (from the configuration database).</summary>
        public IOperator Operator
        {
            // Read-only, so an acceptance cannot be reassigned to another operator here.
            get { return Obiekt("CDN.Operatorzy", "Ope_OpeID = " + Pole<int>("PcPA_OpeID")) as IOperator; }
        }
    }

    /// <summary>
    /// Import of a bank statement or transfer history into a cash/bank report. The settings are kept as the callers
    /// set them; turning the rows into entries and settling them is the work of the native engine.
    /// </summary>
    [ProgId("CDN.BnkImpPrzel")]
    [ClassInterface(ClassInterfaceType.None)]
    public class BnkImpPrzelClass : IBnkImpPrzel
    {
        /// <summary>
        /// Plain auto-properties with no validation. For example, DataOd is not checked against
        /// DataDo, and nothing in this class reads these settings.
        /// </summary>
        public ILogin Login { get; set; }
        public BnkFormatWym BnkFormatWym { get; set; }
        public ADODB.Recordset RS { get; set; }
        public int RejestrID { get; set; }
        public int RaportID { get; set; }
        public int ZakresDat { get; set; }
        public DateTime DataOd { get; set; }
        public DateTime DataDo { get; set; }
        public int DodawajZapisyInnychRachunkow { get; set; }
        public int StronaKodowaMT940 { get; set; }
        public IDefinicjaDokumentu DefDokKP { get; set; }
        public IDefinicjaDokumentu DefDokKW { get; set; }
        public int CDCSprawdzajSalda { get; set; }
        public decimal CDCSaldoBO { get; set; }
        public decimal CDCSaldoBZ { get; set; }
        public int Rozliczaj { get; set; }
        public int RozliczajWg { get; set; }

        /// <summary>
        /// Always throws, so the recordset passed in is left as it was.
        /// </summary>
        public void AktualizujSplitPay(ADODB.Recordset rs)
        {
            throw Silnik.Brak("Uzupełnienie danych podzielonej płatności wyciągu");
        }

        /// <summary>
        /// Does nothing, like UnAdviseProgress. The progress object is not kept.
        /// </summary>
        public void AdviseProgress(object progress)
        {
        }

        public void UnAdviseProgress()
        {
        }

        public void Start()
        {
            // Always throws, so the settings above have no effect through this class.
            throw Silnik.Brak("Import wyciągu bankowego");
        }
    }
}
