// The program's own COM library CDNHlmn, written from its .NET callers: trade and warehouse documents.
using System;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace CDNHlmn
{
    /// <summary>Kinds of printout of documents.</summary>
    public enum RPTTypeEnum
    {
        rep_JedenDok = 1
    }

    /// <summary>
    /// The members COM callers use to reach a trade or warehouse document. DokumentHaMag backs most
    /// of them with TrN_ columns of its row and a few with plain fields of the object.
    /// </summary>
    public interface IDokumentHaMag
    {
        /// <summary>
        /// Declared here but not in DokumentHaMag, so the class takes it from ObiektBazy.
        /// </summary>
        int ID { get; }
        int TypDokumentu { get; set; }
        int Rodzaj { get; set; }
        int Bufor { get; set; }
        int Korekta { get; set; }
        string NumerPelny { get; }
        int PodID { get; set; }
        int PodmiotTyp { get; set; }
        string PodNazwa1 { get; }
        int MagazynZrodlowyID { get; set; }
        int MagazynDocelowyID { get; set; }
        /// <summary>
        /// GenerujWZ and NoVerify are settable flags that DokumentHaMag keeps on the object, not in
        /// a TrN_ column.
        /// </summary>
        int GenerujWZ { get; set; }
        int NoVerify { get; set; }
        int KPRID { get; }
        int RycID { get; }
        int ApfinoStatFakt { get; set; }
        int ApfinoStatSync { get; set; }
        ICollection Elementy { get; }

        /// <summary>The warehouse given (when it exists and is active), else the first active local one; 0 when there is none.</summary>
        int ZnajdzMagazynDomyslny(int MagazynID);

        /// <summary>With 1 the save does not generate the document's payments.</summary>
        void BlokadaGeneracjiPlatnosciPrzyZapisie(int Blokada);

        void Verify();
    }

    /// <summary>A trade or warehouse document (CDN.TraNag).</summary>
    public class DokumentHaMag : ObiektBazy, IDokumentHaMag, IDokumentKsiegowany
    {
        /// <summary>
        /// Each property reads its TrN_ column through Pole&lt;T&gt; and writes it through Pole.
        /// The quoted name is the only link between a property and its column, so the compiler does
        /// not catch a mistyped name.
        /// </summary>
        public int TypDokumentu { get => Pole<int>("TrN_TypDokumentu"); set => Pole("TrN_TypDokumentu", value); }
        public int Rodzaj { get => Pole<int>("TrN_Rodzaj"); set => Pole("TrN_Rodzaj", value); }
        public int Bufor { get => Pole<int>("TrN_Bufor"); set => Pole("TrN_Bufor", value); }
        public int Korekta { get => Pole<int>("TrN_Korekta"); set => Pole("TrN_Korekta", value); }
        public int FVMarza => Pole<int>("TrN_FVMarza");
        public int SplitPay => Pole<int>("TrN_SplitPay");
        public string NumerPelny => Pole<string>("TrN_NumerPelny");
        public DateTime DataDok => Pole<DateTime>("TrN_DataDok");
        public DateTime DataWys => Pole<DateTime>("TrN_DataWys");
        /// <summary>
        /// DataSprzedazy is kept in the TrN_DataOpe column; no column carries its own name.
        /// </summary>
        public DateTime DataSprzedazy => Pole<DateTime>("TrN_DataOpe");
        public int PodID { get => Pole<int>("TrN_PodID"); set => Pole("TrN_PodID", value); }
        public int PodmiotTyp { get => Pole<int>("TrN_PodmiotTyp"); set => Pole("TrN_PodmiotTyp", value); }
        public string PodNazwa1 => Pole<string>("TrN_PodNazwa1");
        public string PodNazwa2 => Pole<string>("TrN_PodNazwa2");
        public string PodNazwa3 => Pole<string>("TrN_PodNazwa3");
        public string PodNipE => Pole<string>("TrN_PodNipE");
        public string PodNipKraj => Pole<string>("TrN_PodNipKraj");
        /// <summary>
        /// Builds a new Adres on every read, handing it this document and the column prefix
        /// TrN_Pod.
        /// </summary>
        public Adres PodAdres => new Adres(this, "TrN_Pod");
        public int Finalny => Pole<int>("TrN_Finalny");
        public string WalutaSymbol => Pole<string>("TrN_Waluta");
        public double KursL => Pole<double>("TrN_KursL");
        public int KursM => Pole<int>("TrN_KursM");
        /// <summary>
        /// The totals have no setters, so nothing in this class assigns them.
        /// </summary>
        public decimal RazemNetto => Pole<decimal>("TrN_RazemNetto");
        public decimal RazemNettoWal => Pole<decimal>("TrN_RazemNettoWal");
        public decimal RazemVAT => Pole<decimal>("TrN_RazemVAT");
        public decimal RazemBruttoWal => Pole<decimal>("TrN_RazemBruttoWal");
        public int ZwrID => Pole<int>("TrN_ZwrID");
        public int PAFACzesciowe => Pole<int>("TrN_PAFACzesciowe");
        public int KSeFStatusId => Pole<int>("TrN_KSeFStatusId");
        public int KSeFTrybPracySystemu => Pole<int>("TrN_KSeFTrybPracySystemu");
        public int ApfinoStatFakt { get => Pole<int>("TrN_ApfinoStatFakt"); set => Pole("TrN_ApfinoStatFakt", value); }
        public int ApfinoStatSync { get => Pole<int>("TrN_ApfinoStatSync"); set => Pole("TrN_ApfinoStatSync", value); }
        public int ApfinoStatWind { get => Pole<int>("TrN_ApfinoStatWind"); set => Pole("TrN_ApfinoStatWind", value); }
        /// <summary>
        /// The source and target warehouse IDs live in TrN_MagZrdId and TrN_MagDocId.
        /// ZnajdzMagazynDomyslny gives an ID a caller can put here.
        /// </summary>
        public int MagazynZrodlowyID { get => Pole<int>("TrN_MagZrdId"); set => Pole("TrN_MagZrdId", value); }
        public int MagazynDocelowyID { get => Pole<int>("TrN_MagDocId"); set => Pole("TrN_MagDocId", value); }
        public int KPRID => Pole<int>("TrN_KPRID");
        public int RycID => Pole<int>("TrN_RycID");
        public int DekID => Pole<int>("TrN_DekID");
        public int PreDekID { get => Pole<int>("TrN_PreDekId"); set => Pole("TrN_PreDekId", value); }
        /// <summary>
        /// A PreDekID of 0 means no pre-decree and gives null without a lookup. Any other value is
        /// looked up through CDN.Dekrety, the ProgId of DekretyKolekcja, by its key DeN_DeNID.
        /// </summary>
        public object PreDekretLink => PreDekID == 0 ? null : Obiekt("CDN.Dekrety", "DeN_DeNID = " + PreDekID);
        public int Predekretowany { get => Pole<int>("TrN_Predekretowany"); set => Pole("TrN_Predekretowany", value); }
        public int PodlegaPredekretacji => Pole<int>("TrN_PodlegaPredekretacji");
        /// <summary>
        /// Derived from Bufor: only Bufor 0 gives 1, so Bufor 1 or -1 both give 0. It has no column
        /// of its own and no setter.
        /// </summary>
        public int Zatwierdzony => Bufor == 0 ? 1 : 0;

        /// <summary>Set before the save: 1 leaves the document without a check.</summary>
        public int NoVerify { get; set; }

        /// <summary>Set before the save: 1 makes a warehouse document with the sale.</summary>
        public int GenerujWZ { get; set; }

        /// <summary>1 when the save must not generate the document's payments.</summary>
        internal int BlokadaGeneracjiPlatnosci { get; private set; }

        /// <summary>The counterparty the document is issued for.</summary>
        public object Podmiot => PodmiotTyp == 1 && PodID != 0 ? Obiekt("CDN.Kontrahenci", "Knt_KntID = " + PodID) : null;

        /// <summary>The counterparty that pays the document.</summary>
        public dynamic Platnik
        {
            // As with Podmiot, only a payer of type 1 with a nonzero ID is looked up in
            // CDN.Kontrahenci; any other type, or ID 0, gives null.
            get
            {
                int platnik = Pole<int>("TrN_PlatnikID");
                return Pole<int>("TrN_PlatnikTyp") == 1 && platnik != 0 ? Obiekt("CDN.Kontrahenci", "Knt_KntID = " + platnik) : null;
            }
        }

        /// <summary>The form of payment of the document (CDN.FormyPlatnosci).</summary>
        public dynamic FormaPlatnosci
        {
            get
            {
                // A TrN_FPlID of 0 means no form of payment and gives null without a lookup.
                int fpl = Pole<int>("TrN_FPlID");
                return fpl == 0 ? null : Obiekt("CDN.FormyPlatnosci", "FPl_FPlID = " + fpl);
            }
        }

        /// <summary>The document's payment in cash and bank (its payment events).</summary>
        public dynamic PlatnoscDokumentu => Obiekt("CDN.PlatnosciDokumentu", "BZd_DokumentTyp = 1 AND BZd_DokumentID = " + ID);

        /// <summary>
        /// Every read builds a new ElementyHaMagKolekcja and hands Szczegoly the item column
        /// TrE_TrNID, which ties items to their document.
        /// </summary>
        public ICollection Elementy => Szczegoly(new ElementyHaMagKolekcja(), "TrE_TrNID");

        /// <summary>
        /// Both lookups go through a fresh CDN.Magazyny collection indexed by a filter, and a
        /// result that is not an IIdentity counts as not found. Example: MagazynID 5 for an
        /// inactive warehouse fails the first filter, so the method falls back to an active
        /// warehouse with Mag_Typ = 1, or returns 0 when there is none. A MagazynID of 0 or less
        /// skips the first lookup.
        /// </summary>
        public int ZnajdzMagazynDomyslny(int MagazynID)
        {
            var magazyny = (ICollection)Session.CreateObject("CDN.Magazyny");
            if (MagazynID > 0 && magazyny["Mag_MagID = " + MagazynID + " AND Mag_Nieaktywny = 0"] is IIdentity podany)
                return podany.ID;
            return magazyny["Mag_Typ = 1 AND Mag_Nieaktywny = 0"] is IIdentity lokalny ? lokalny.ID : 0;
        }

        public void BlokadaGeneracjiPlatnosciPrzyZapisie(int Blokada)
        {
            // The value is stored as given, not limited to 0 or 1. Only this method sets it; code
            // inside the library reads it through the internal getter.
            BlokadaGeneracjiPlatnosci = Blokada;
        }

        public void Verify()
        {
            throw Silnik.Brak("Weryfikacja dokumentu " + NumerPelny);
        }
    }

    /// <summary>The trade and warehouse documents (CDN.TraNag).</summary>
    [ProgId("CDN.DokumentyHaMag")]
    public class DokumentyHaMagKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Hands KolekcjaBazy the table CDN.TraNag and its key column TrN_TrNID.
        /// </summary>
        public DokumentyHaMagKolekcja() : base("CDN.TraNag", "TrN_TrNID")
        {
        }

        /// <summary>
        /// The factory the base collection uses for its items, so each item is a DokumentHaMag.
        /// </summary>
        protected override ObiektBazy NowyObiekt() => new DokumentHaMag();
    }

    /// <summary>
    /// The item members callers see; ElementHaMag maps them to TrE_ columns.
    /// </summary>
    public interface IElementHaMag
    {
        int TowarID { get; set; }
        string TowarKod { get; }
        double Ilosc { get; set; }
        void Verify();
    }

    /// <summary>An item of a trade or warehouse document (CDN.TraElem).</summary>
    public class ElementHaMag : ObiektBazy, IElementHaMag
    {
        /// <summary>
        /// TowarID is writable while TowarKod is read only, so a caller sets an item's product by
        /// ID, not by code.
        /// </summary>
        public int TowarID { get => Pole<int>("TrE_TwrId"); set => Pole("TrE_TwrId", value); }
        public string TowarKod => Pole<string>("TrE_TwrKod");
        public double Ilosc { get => Pole<double>("TrE_Ilosc"); set => Pole("TrE_Ilosc", value); }

        public void Verify()
        {
            throw Silnik.Brak("Weryfikacja pozycji dokumentu " + TowarKod);
        }
    }

    public class ElementyHaMagKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Same pattern as the document collection: table CDN.TraElem keyed by TrE_TrEID.
        /// </summary>
        public ElementyHaMagKolekcja() : base("CDN.TraElem", "TrE_TrEID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new ElementHaMag();
    }
}
