// The program's own COM library CDNHeal, written from its .NET callers: subjects (counterparties, their addresses,
// tax numbers, representatives, payment schemes and verification history).
using System;
using System.Linq;
using System.Runtime.InteropServices;
using CDNBase;

namespace CDNHeal
{
    /// <summary>A subject a document is issued for (counterparty, bank, employee, office...).</summary>
    public interface IPodmiot
    {
        /// <summary>
        /// Models the subjects that documents are issued for; counterparties, over rows of
        /// CDN.Kontrahenci and their detail tables, are the kind built out here. Every entity class
        /// derives from ObiektBazy and maps each property to one column passed to Pole. Every
        /// collection derives from KolekcjaBazy, gives it a table and a key column, and makes its
        /// items through NowyObiekt. Adres and NumerNIP are stateless views that read and write an
        /// owner object's columns under a prefix, so edits made through them change the owner.
        /// Kontrahent reaches related rows by filter text through Obiekt and by foreign key column
        /// through Szczegoly.
        /// </summary>
        int ID { get; }

        /// <summary>Kind of subject (1 counterparty).</summary>
        int PodmiotTyp { get; }

        /// <summary>The subject's key in its own table.</summary>
        int SrcID { get; }

        string Akronim { get; }
        string Nazwa1 { get; }
        string Nazwa2 { get; }
        string Nazwa3 { get; }
        /// <summary>
        /// Typed as the Adres class rather than IAdres, so callers get the concrete view.
        /// </summary>
        Adres Adres { get; }
    }

    /// <summary>
    /// KodPocztowy is the stored value; KodPocztowyZKreska is a formatted view of the same column.
    /// </summary>
    public interface IAdres
    {
        string Kraj { get; set; }
        string Wojewodztwo { get; set; }
        string Powiat { get; set; }
        string Miasto { get; set; }
        string Ulica { get; set; }
        string NrDomu { get; set; }
        string NrLokalu { get; set; }
        string KodPocztowy { get; set; }
        string KodPocztowyZKreska { get; set; }
        string Poczta { get; set; }
    }

    /// <summary>The address columns of an object's row (its prefix followed by Kraj, Miasto, Ulica...).</summary>
    public class Adres : IAdres
    {
        /// <summary>
        /// Adres keeps no values: each property appends its suffix to _prefix and goes through this
        /// owner, so two Adres objects over one owner always agree.
        /// </summary>
        private readonly ObiektBazy _obiekt;
        private readonly string _prefix;

        /// <summary>
        /// Internal, so only this assembly can build a view; Kontrahent passes itself with the
        /// prefix Knt_.
        /// </summary>
        internal Adres(ObiektBazy obiekt, string prefix)
        {
            _obiekt = obiekt;
            _prefix = prefix;
        }

        /// <summary>
        /// Example: with the prefix Knt_, this reads and writes the column Knt_Kraj.
        /// </summary>
        public string Kraj { get => _obiekt.Pole<string>(_prefix + "Kraj"); set => _obiekt.Pole(_prefix + "Kraj", value); }
        public string Wojewodztwo { get => _obiekt.Pole<string>(_prefix + "Wojewodztwo"); set => _obiekt.Pole(_prefix + "Wojewodztwo", value); }
        public string Powiat { get => _obiekt.Pole<string>(_prefix + "Powiat"); set => _obiekt.Pole(_prefix + "Powiat", value); }
        public string Miasto { get => _obiekt.Pole<string>(_prefix + "Miasto"); set => _obiekt.Pole(_prefix + "Miasto", value); }
        public string Ulica { get => _obiekt.Pole<string>(_prefix + "Ulica"); set => _obiekt.Pole(_prefix + "Ulica", value); }
        public string NrDomu { get => _obiekt.Pole<string>(_prefix + "NrDomu"); set => _obiekt.Pole(_prefix + "NrDomu", value); }
        public string NrLokalu { get => _obiekt.Pole<string>(_prefix + "NrLokalu"); set => _obiekt.Pole(_prefix + "NrLokalu", value); }
        public string KodPocztowy { get => _obiekt.Pole<string>(_prefix + "KodPocztowy"); set => _obiekt.Pole(_prefix + "KodPocztowy", value); }
        public string Poczta { get => _obiekt.Pole<string>(_prefix + "Poczta"); set => _obiekt.Pole(_prefix + "Poczta", value); }

        /// <summary>The postal code written as "00-000" (the column keeps the digits as given).</summary>
        public string KodPocztowyZKreska
        {
            get
            {
                string kod = KodPocztowy;
                // Example: 12345 gives 12-345. The value 12-345 has six characters and is returned
                // unchanged, and so are 1234 and 12a45.
                return kod.Length == 5 && kod.All(char.IsDigit) ? kod.Substring(0, 2) + "-" + kod.Substring(2) : kod;
            }
            // Stores the text as given, dash included; a stored 12-345 then comes back unchanged
            // from both getters.
            set { KodPocztowy = value; }
        }
    }

    public interface INumerNIP
    {
        /// <summary>The country code before the tax number (empty for a Polish one).</summary>
        string NIPKraj { get; set; }

        string Nip { get; set; }
    }

    /// <summary>The tax number columns of an object's row.</summary>
    public class NumerNIP : INumerNIP
    {
        /// <summary>
        /// Same stateless pattern as Adres: it holds the owner and a prefix and caches no values.
        /// </summary>
        private readonly ObiektBazy _obiekt;
        private readonly string _prefix;

        internal NumerNIP(ObiektBazy obiekt, string prefix)
        {
            _obiekt = obiekt;
            _prefix = prefix;
        }

        /// <summary>
        /// The column suffix is NipKraj, spelled differently from the property name; with the
        /// prefix Knt_, the column is Knt_NipKraj.
        /// </summary>
        public string NIPKraj { get => _obiekt.Pole<string>(_prefix + "NipKraj"); set => _obiekt.Pole(_prefix + "NipKraj", value); }
        public string Nip { get => _obiekt.Pole<string>(_prefix + "Nip"); set => _obiekt.Pole(_prefix + "Nip", value); }
    }

    /// <summary>
    /// Repeats the IPodmiot names with new and adds setters, so the names and acronym are writable
    /// through IKontrahent while IPodmiot stays read-only.
    /// </summary>
    public interface IKontrahent : IPodmiot
    {
        ISession Session { get; }
        object Stempel { get; }
        new string Akronim { get; set; }
        new string Nazwa1 { get; set; }
        new string Nazwa2 { get; set; }
        new string Nazwa3 { get; set; }
        string Grupa { get; set; }
        string Nip { get; set; }
        NumerNIP NumerNIP { get; }
        string Regon { get; set; }
        string KrajISO { get; set; }
        string Email { get; set; }
        string Telefon { get; set; }
        string Fax { get; set; }
        string URL { get; set; }
        int Export { get; set; }
        int Finalny { get; set; }
        int Medialny { get; set; }
        int Nieaktywny { get; set; }
        int PodatekVAT { get; set; }
        /// <summary>
        /// Derived from NIPKraj; read-only.
        /// </summary>
        int CzyZagranicznyNIP { get; }
        int AwfZgoda { get; set; }
        int NieWysylajDokumentuDoKSeF { get; set; }
        int ZakazDokumentowHaMag { get; set; }
        int ApfinoStatSync { get; set; }
        int Ceny { get; set; }
        int FPlID { get; set; }
        object FormaPlatnosci { get; }
        int Termin { get; set; }
        int TerminPlat { get; set; }
        int LimitFlag { get; set; }
        double LimitKredytu { get; set; }
        object Rabat { get; }
        ICollection SchematyPlatnosci { get; }
        ICollection Przedstawiciele { get; }
        ICollection Odbiorcy { get; }
        ICollection KntWeryfRachHist { get; }
        ICollection KntWeryfStatHist { get; }

        /// <summary>Gives the counterparty the next free numeric acronym.</summary>
        void AutonumerujAkronim(int Autonumeruj);
    }

    /// <summary>A counterparty (CDN.Kontrahenci).</summary>
    public class Kontrahent : ObiektBazy, IKontrahent
    {
        /// <summary>
        /// Constant 1, the same subject kind that Rabat filters on with Rab_PodmiotTyp = 1.
        /// </summary>
        public int PodmiotTyp => 1;
        /// <summary>
        /// A counterparty's subject key and its own table key are the same value.
        /// </summary>
        public int SrcID => ID;
        /// <summary>
        /// Builds a new view on every access; this holds no extra state, since Adres keeps only
        /// this object and the prefix Knt_.
        /// </summary>
        public Adres Adres => new Adres(this, "Knt_");
        public NumerNIP NumerNIP => new NumerNIP(this, "Knt_");
        /// <summary>
        /// The acronym is stored in Knt_Kod; AutonumerujAkronim writes through this setter.
        /// </summary>
        public string Akronim { get => Pole<string>("Knt_Kod"); set => Pole("Knt_Kod", value); }
        public string Nazwa1 { get => Pole<string>("Knt_Nazwa1"); set => Pole("Knt_Nazwa1", value); }
        public string Nazwa2 { get => Pole<string>("Knt_Nazwa2"); set => Pole("Knt_Nazwa2", value); }
        public string Nazwa3 { get => Pole<string>("Knt_Nazwa3"); set => Pole("Knt_Nazwa3", value); }
        public string NazwaPelna => Pole<string>("Knt_NazwaPelna");
        public string Grupa { get => Pole<string>("Knt_Grupa"); set => Pole("Knt_Grupa", value); }
        /// <summary>
        /// Nip and NumerNIP.Nip both map to Knt_Nip, so a write through either one is read back by
        /// the other.
        /// </summary>
        public string Nip { get => Pole<string>("Knt_Nip"); set => Pole("Knt_Nip", value); }

        /// <summary>The tax number with its digits and letters only.</summary>
        public string NipE => Pole<string>("Knt_NipE");

        public string Regon { get => Pole<string>("Knt_Regon"); set => Pole("Knt_Regon", value); }
        public string KrajISO { get => Pole<string>("Knt_KrajISO"); set => Pole("Knt_KrajISO", value); }
        public string Email { get => Pole<string>("Knt_Email"); set => Pole("Knt_Email", value); }
        /// <summary>
        /// Maps to Knt_Telefon1, the only phone column this class exposes.
        /// </summary>
        public string Telefon { get => Pole<string>("Knt_Telefon1"); set => Pole("Knt_Telefon1", value); }
        public string Fax { get => Pole<string>("Knt_Fax"); set => Pole("Knt_Fax", value); }
        public string URL { get => Pole<string>("Knt_URL"); set => Pole("Knt_URL", value); }
        public int Export { get => Pole<int>("Knt_Export"); set => Pole("Knt_Export", value); }
        public int Finalny { get => Pole<int>("Knt_Finalny"); set => Pole("Knt_Finalny", value); }
        public int Medialny { get => Pole<int>("Knt_Medialny"); set => Pole("Knt_Medialny", value); }
        public int Nieaktywny { get => Pole<int>("Knt_Nieaktywny"); set => Pole("Knt_Nieaktywny", value); }
        public int PodatekVAT { get => Pole<int>("Knt_PodatekVAT"); set => Pole("Knt_PodatekVAT", value); }

        /// <summary>1 when the tax number has a country code other than PL.</summary>
        public int CzyZagranicznyNIP
        {
            get
            {
                // Example: a NIPKraj of null, empty or pl gives 0, and DE gives 1; the comparison
                // ignores case.
                string kraj = NumerNIP.NIPKraj;
                return string.IsNullOrEmpty(kraj) || string.Equals(kraj, "PL", StringComparison.OrdinalIgnoreCase) ? 0 : 1;
            }
        }

        public int AwfZgoda { get => Pole<int>("Knt_AwfZgoda"); set => Pole("Knt_AwfZgoda", value); }
        public int NieWysylajDokumentuDoKSeF { get => Pole<int>("Knt_NieWysylajDokumentuDoKSeF"); set => Pole("Knt_NieWysylajDokumentuDoKSeF", value); }
        public int ZakazDokumentowHaMag { get => Pole<int>("Knt_ZakazDokumentowHaMag"); set => Pole("Knt_ZakazDokumentowHaMag", value); }
        public int ApfinoStatSync { get => Pole<int>("Knt_ApfinoStatSync"); set => Pole("Knt_ApfinoStatSync", value); }
        /// <summary>
        /// ApfinoVerifDate, ImportWierszID and BazaBR exist only on the class, so a caller holding
        /// an IKontrahent must cast to Kontrahent to reach them.
        /// </summary>
        public DateTime ApfinoVerifDate => Pole<DateTime>("Knt_ApfinoVerifDate");
        /// <summary>
        /// The property name differs from its column, Knt_ImportRowId.
        /// </summary>
        public string ImportWierszID => Pole<string>("Knt_ImportRowId");
        public object BazaBR => Pole<object>("Knt_BazaBR");
        public int Ceny { get => Pole<int>("Knt_Ceny"); set => Pole("Knt_Ceny", value); }
        public int FPlID { get => Pole<int>("Knt_FPlID"); set => Pole("Knt_FPlID", value); }
        /// <summary>
        /// An FPlID of 0 returns null without any lookup. Otherwise the filter is text such as
        /// FPl_FPlID = 7; it is built from an int, so it holds only digits and a sign.
        /// </summary>
        public object FormaPlatnosci => FPlID == 0 ? null : Obiekt("CDN.FormyPlatnosci", "FPl_FPlID = " + FPlID);
        public int Termin { get => Pole<int>("Knt_Termin"); set => Pole("Knt_Termin", value); }
        public int TerminPlat { get => Pole<int>("Knt_TerminPlat"); set => Pole("Knt_TerminPlat", value); }
        public int LimitFlag { get => Pole<int>("Knt_LimitFlag"); set => Pole("Knt_LimitFlag", value); }
        public double LimitKredytu { get => Pole<double>("Knt_LimitKredytu"); set => Pole("Knt_LimitKredytu", value); }

        /// <summary>The counterparty's own discount (CDN.Rabaty).</summary>
        public object Rabat => Obiekt("CDN.Rabaty", "Rab_PodmiotTyp = 1 AND Rab_PodmiotID = " + ID);

        /// <summary>
        /// Each access passes a fresh collection together with the foreign key column that points
        /// back to this counterparty, so repeated reads give separate collection objects.
        /// </summary>
        public ICollection SchematyPlatnosci => Szczegoly(new SchematyPlatnosciKolekcja(), "SPl_PodmiotID");
        public ICollection Przedstawiciele => Szczegoly(new PrzedstawicieleKolekcja(), "KnO_KntId");
        public ICollection Odbiorcy => Szczegoly(new OdbiorcyKolekcja(), "Odb_KntID");
        public ICollection KntWeryfRachHist => Szczegoly(new KntWeryfRachKolekcja(), "KWRH_KntID");
        public ICollection KntWeryfStatHist => Szczegoly(new KntWeryfStatKolekcja(), "KWSH_KntID");

        public void AutonumerujAkronim(int Autonumeruj)
        {
            // 0 means no numbering; any other value, 1 or -1 alike, goes on.
            if (Autonumeruj == 0)
                return;
            int last = 0;
            // Walks every counterparty in this object's session, including this one if it is
            // already in the table, and keeps the largest acronym that parses as a positive int.
            foreach (Kontrahent kontrahent in new KontrahenciKolekcja { Sesja = Session })
                if (int.TryParse(kontrahent.Akronim, out int numer) && numer > last)
                    last = numer;
            // Example: the acronyms ABC, 7 and 12 give 13; if no acronym is numeric, the result is
            // 1.
            Akronim = (last + 1).ToString();
        }
    }

    /// <summary>The counterparties (CDN.Kontrahenci).</summary>
    [ProgId("CDN.Kontrahenci")]
    public class KontrahenciKolekcja : KolekcjaBazy
    {
        public KontrahenciKolekcja() : base("CDN.Kontrahenci", "Knt_KntID")
        {
        }

        /// <summary>
        /// Write-only and internal: AutonumerujAkronim sets it in an object initializer to hand the
        /// owner's session to InitializeSession before enumerating.
        /// </summary>
        internal ISession Sesja
        {
            set { InitializeSession(value); }
        }

        /// <summary>
        /// The items are Kontrahent objects, which is what the cast in AutonumerujAkronim's foreach
        /// needs.
        /// </summary>
        protected override ObiektBazy NowyObiekt() => new Kontrahent();
    }

    public interface ISchematPlatnosci
    {
        object Stempel { get; }
        object Podmiot { get; set; }
        object Bank { get; set; }
        object FormaPlatnosci { get; set; }
        string RachunekNr { get; set; }
        int IBAN { get; set; }
        string Opis { get; set; }
        decimal Procent { get; set; }

        /// <summary>Marks (1) the scheme as the one that takes the rest of the amount.</summary>
        void SetReszta(int Reszta);
    }

    /// <summary>A payment scheme of a subject: the bank account (and share) payments to it go to.</summary>
    public class SchematPlatnosci : ObiektBazy, ISchematPlatnosci
    {
        /// <summary>
        /// The getter reads the subject key from SPl_PodmiotID and looks it up in CDN.Kontrahenci;
        /// the setter stores Wartosc.Id of the given object in that column.
        /// </summary>
        public object Podmiot
        {
            get { return Obiekt("CDN.Kontrahenci", "Knt_KntID = " + Pole<int>("SPl_PodmiotID")); }
            set { Pole("SPl_PodmiotID", Wartosc.Id(value)); }
        }

        /// <summary>
        /// The same two steps for the bank: the key is in SPl_BNaID, and the lookup is in CDN.Banki
        /// by BNa_BNaID.
        /// </summary>
        public object Bank
        {
            get { return Obiekt("CDN.Banki", "BNa_BNaID = " + Pole<int>("SPl_BNaID")); }
            set { Pole("SPl_BNaID", Wartosc.Id(value)); }
        }

        public object FormaPlatnosci
        {
            // Unlike Kontrahent.FormaPlatnosci, this builds the filter even when the key is 0,
            // giving FPl_FPlID = 0.
            get { return Obiekt("CDN.FormyPlatnosci", "FPl_FPlID = " + Pole<int>("SPl_FPlID")); }
            set { Pole("SPl_FPlID", Wartosc.Id(value)); }
        }

        public string RachunekNr { get => Pole<string>("SPl_RachunekNr"); set => Pole("SPl_RachunekNr", value); }
        public int IBAN { get => Pole<int>("SPl_IBAN"); set => Pole("SPl_IBAN", value); }
        public string Opis { get => Pole<string>("SPl_Opis"); set => Pole("SPl_Opis", value); }
        public decimal Procent { get => Pole<decimal>("SPl_Procent"); set => Pole("SPl_Procent", value); }

        /// <summary>
        /// Writes the argument to SPl_Reszta unchanged; according to the interface, 1 marks the
        /// scheme.
        /// </summary>
        public void SetReszta(int Reszta)
        {
            Pole("SPl_Reszta", Reszta);
        }
    }

    public class SchematyPlatnosciKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// The table name is singular, CDN.SchematPlatnosci; Kontrahent links these rows to itself
        /// through SPl_PodmiotID.
        /// </summary>
        public SchematyPlatnosciKolekcja() : base("CDN.SchematPlatnosci", "SPl_SPlID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new SchematPlatnosci();
    }

    public interface IPrzedstawiciel
    {
        string Telefon { get; }
        string TelefonSms { get; }
        string GSM { get; }
        int Mailing { get; }
        int Nieaktywny { get; }
    }

    /// <summary>A representative (contact person) of a counterparty.</summary>
    public class Przedstawiciel : ObiektBazy, IPrzedstawiciel
    {
        /// <summary>
        /// Read-only columns of CDN.KntOsoby; Kontrahent selects a counterparty's rows through
        /// KnO_KntId.
        /// </summary>
        public string Telefon => Pole<string>("KnO_Telefon");
        public string TelefonSms => Pole<string>("KnO_TelefonSms");
        public string GSM => Pole<string>("KnO_GSM");
        public int Mailing => Pole<int>("KnO_Mailing");
        public int Nieaktywny => Pole<int>("KnO_Nieaktywny");
    }

    public class PrzedstawicieleKolekcja : KolekcjaBazy
    {
        public PrzedstawicieleKolekcja() : base("CDN.KntOsoby", "KnO_KnOID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Przedstawiciel();
    }

    public interface IKntOdbiorca
    {
        /// <summary>The counterparty that is the recipient.</summary>
        int OdbKntID { get; set; }
    }

    public class KntOdbiorca : ObiektBazy, IKntOdbiorca
    {
        /// <summary>
        /// A KntOdbiorcy row holds two counterparty keys: Odb_KntID, which Kontrahent.Odbiorcy uses
        /// to find the row, and Odb_OdbKntID, the recipient read here.
        /// </summary>
        public int OdbKntID { get => Pole<int>("Odb_OdbKntID"); set => Pole("Odb_OdbKntID", value); }
    }

    public class OdbiorcyKolekcja : KolekcjaBazy
    {
        public OdbiorcyKolekcja() : base("CDN.KntOdbiorcy", "Odb_OdbID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new KntOdbiorca();
    }

    /// <summary>A check of a counterparty's bank account against the tax office's list.</summary>
    public interface IKntWeryfRach
    {
        DateTime Data { get; set; }
        string Nip { get; set; }
        string RachunekNr { get; set; }
        int Status { get; set; }
        string IdOdpytania { get; set; }
    }

    public class KntWeryfRach : ObiektBazy, IKntWeryfRach
    {
        /// <summary>
        /// Each history row keeps the check date, the tax number and account checked, the status
        /// and the query's ID as separate columns; Kontrahent finds the rows through KWRH_KntID.
        /// </summary>
        public DateTime Data { get => Pole<DateTime>("KWRH_Data"); set => Pole("KWRH_Data", value); }
        public string Nip { get => Pole<string>("KWRH_Nip"); set => Pole("KWRH_Nip", value); }
        public string RachunekNr { get => Pole<string>("KWRH_RachunekNr"); set => Pole("KWRH_RachunekNr", value); }
        public int Status { get => Pole<int>("KWRH_Status"); set => Pole("KWRH_Status", value); }
        public string IdOdpytania { get => Pole<string>("KWRH_IdOdpytania"); set => Pole("KWRH_IdOdpytania", value); }
    }

    public class KntWeryfRachKolekcja : KolekcjaBazy
    {
        public KntWeryfRachKolekcja() : base("CDN.KntWeryfRachHist", "KWRH_KWRHID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new KntWeryfRach();
    }

    /// <summary>A check of a counterparty's VAT (or VIES) status.</summary>
    public interface IKntWeryfStat
    {
        DateTime Data { get; set; }
        string Nip { get; set; }
        int Status { get; set; }
        int TypWeryfikacji { get; set; }
    }

    public class KntWeryfStat : ObiektBazy, IKntWeryfStat
    {
        /// <summary>
        /// Columns of CDN.KntWeryfStatHist, linked to the counterparty through KWSH_KntID;
        /// TypWeryfikacji tells which kind of status check the row records.
        /// </summary>
        public DateTime Data { get => Pole<DateTime>("KWSH_Data"); set => Pole("KWSH_Data", value); }
        public string Nip { get => Pole<string>("KWSH_Nip"); set => Pole("KWSH_Nip", value); }
        public int Status { get => Pole<int>("KWSH_Status"); set => Pole("KWSH_Status", value); }
        public int TypWeryfikacji { get => Pole<int>("KWSH_TypWeryfikacji"); set => Pole("KWSH_TypWeryfikacji", value); }
    }

    public class KntWeryfStatKolekcja : KolekcjaBazy
    {
        public KntWeryfStatKolekcja() : base("CDN.KntWeryfStatHist", "KWSH_KWSHID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new KntWeryfStat();
    }
}
