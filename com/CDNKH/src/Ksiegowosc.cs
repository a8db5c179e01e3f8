// The program's own COM library CDNKH, written from its .NET callers: decrees of the books of account, accounts and
// the posting service.
using System;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace CDNKH
{
    /// <summary>Kinds of decree: a decree of the books and a pre-decree of a document.</summary>
    public enum TypDekretu
    {
        /// <summary>
        /// Values meant for DeN_TypDekretu. IDekret exposes that column as a plain int, so nothing
        /// ties stored values to this enum.
        /// </summary>
        Hs = 1,
        Kp = 2
    }

    /// <summary>How the sides of an account are named (Winien/Ma or Debit/Credit).</summary>
    public enum TypNazwyStron
    {
        /// <summary>
        /// PoPolsku is 0, the default value of the enum.
        /// </summary>
        PoPolsku = 0,
        PoAngielsku = 1
    }

    /// <summary>
    /// The decree members callers see; Dekret backs every property with a DeN_ column of its row.
    /// </summary>
    public interface IDekret
    {
        int ID { get; }
        int TypDekretu { get; set; }
        int Bufor { get; set; }
        string Dokument { get; set; }
        DateTime DataDok { get; set; }
        DateTime DataOpe { get; set; }
        DateTime DataWys { get; set; }
        int DziID { get; set; }
        int WzorzecId { get; set; }
        /// <summary>
        /// OObId and NrKsiegi have no setter, so callers can read but not assign them.
        /// </summary>
        int OObId { get; }
        int NrKsiegi { get; }
        int Zrodlo { get; set; }
        int Parameters { get; set; }
        decimal KwotaWN { get; set; }
        decimal KwotaMA { get; set; }
        ICollection Elementy { get; }

        /// <summary>Gives the decree its number in the journal.</summary>
        void NumerujDekret();
    }

    /// <summary>A decree (CDN.DekretyNag).</summary>
    public class Dekret : ObiektBazy, IDekret
    {
        /// <summary>
        /// Each property reads its DeN_ column through Pole&lt;T&gt; and writes it through Pole.
        /// </summary>
        public int TypDekretu { get => Pole<int>("DeN_TypDekretu"); set => Pole("DeN_TypDekretu", value); }
        public int Bufor { get => Pole<int>("DeN_Bufor"); set => Pole("DeN_Bufor", value); }
        public string Dokument { get => Pole<string>("DeN_Dokument"); set => Pole("DeN_Dokument", value); }
        public DateTime DataDok { get => Pole<DateTime>("DeN_DataDok"); set => Pole("DeN_DataDok", value); }
        public DateTime DataOpe { get => Pole<DateTime>("DeN_DataOpe"); set => Pole("DeN_DataOpe", value); }
        public DateTime DataWys { get => Pole<DateTime>("DeN_DataWys"); set => Pole("DeN_DataWys", value); }
        public int DziID { get => Pole<int>("DeN_DziID"); set => Pole("DeN_DziID", value); }
        public int WzorzecId { get => Pole<int>("DeN_WzorzecId"); set => Pole("DeN_WzorzecId", value); }
        public int OObId => Pole<int>("DeN_OObId");
        public int NrKsiegi => Pole<int>("DeN_NrKsiegi");
        public int Zrodlo { get => Pole<int>("DeN_Zrodlo"); set => Pole("DeN_Zrodlo", value); }
        public int Parameters { get => Pole<int>("DeN_Parameters"); set => Pole("DeN_Parameters", value); }
        /// <summary>
        /// KwotaWN and KwotaMA are set directly; nothing in this class sums them from the items in
        /// Elementy.
        /// </summary>
        public decimal KwotaWN { get => Pole<decimal>("DeN_KwotaWN"); set => Pole("DeN_KwotaWN", value); }
        public decimal KwotaMA { get => Pole<decimal>("DeN_KwotaMA"); set => Pole("DeN_KwotaMA", value); }
        /// <summary>
        /// Each read builds a new item collection that Szczegoly ties to this decree through
        /// DeE_DeNID.
        /// </summary>
        public ICollection Elementy => Szczegoly(new DekretyElementyKolekcja(), "DeE_DeNID");

        public void NumerujDekret()
        {
            throw Silnik.Brak("Numerowanie dekretu " + Dokument);
        }
    }

    /// <summary>
    /// CDN.Dekrety is the ProgId that DokumentHaMag.PreDekretLink uses to find a document's
    /// pre-decree by DeN_DeNID, the key named here.
    /// </summary>
    [ProgId("CDN.Dekrety")]
    public class DekretyKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Table CDN.DekretyNag keyed by DeN_DeNID; the ProgId and the table name differ.
        /// </summary>
        public DekretyKolekcja() : base("CDN.DekretyNag", "DeN_DeNID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Dekret();
    }

    /// <summary>
    /// The members of a decree item. Lp is read only, while the account symbols, amount and
    /// Platnosci are set by the caller.
    /// </summary>
    public interface IDekretElement
    {
        int Lp { get; }
        string KontoWNSymbol { get; set; }
        string KontoMASymbol { get; set; }
        decimal Kwota { get; set; }
        int Platnosci { get; set; }
    }

    /// <summary>An item of a decree (CDN.DekretyElem).</summary>
    public class DekretElement : ObiektBazy, IDekretElement
    {
        public int Lp => Pole<int>("DeE_Lp");
        /// <summary>
        /// Accounts are given by symbol strings in DeE_KontoWn and DeE_KontoMa, not by account IDs,
        /// so a caller needs an account's number rather than its key.
        /// </summary>
        public string KontoWNSymbol { get => Pole<string>("DeE_KontoWn"); set => Pole("DeE_KontoWn", value); }
        public string KontoMASymbol { get => Pole<string>("DeE_KontoMa"); set => Pole("DeE_KontoMa", value); }
        public decimal Kwota { get => Pole<decimal>("DeE_Kwota"); set => Pole("DeE_Kwota", value); }
        public int Platnosci { get => Pole<int>("DeE_Platnosci"); set => Pole("DeE_Platnosci", value); }
    }

    public class DekretyElementyKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Table CDN.DekretyElem keyed by DeE_DeEID.
        /// </summary>
        public DekretyElementyKolekcja() : base("CDN.DekretyElem", "DeE_DeEID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new DekretElement();
    }

    /// <summary>An account of the chart of accounts (CDN.Konta).</summary>
    public class Konto : ObiektBazy
    {
        /// <summary>
        /// Acc_Numer is the only column this class exposes, and it is read only.
        /// </summary>
        public string Numer => Pole<string>("Acc_Numer");
    }

    [ProgId("CDN.Konta")]
    public class KontaKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Table CDN.Konta keyed by Acc_AccID; here the ProgId and the table share one name.
        /// </summary>
        public KontaKolekcja() : base("CDN.Konta", "Acc_AccID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Konto();
    }

    /// <summary>Posts documents to the books by a posting scheme.</summary>
    public interface ISerwisKsiegowy
    {
        /// <summary>1 once the operator stopped the posting.</summary>
        int Abort { get; }

        /// <summary>
        /// DokumentFiltr and OperationType are plain settings the caller fills before posting, and
        /// the service keeps them as given.
        /// </summary>
        string DokumentFiltr { get; set; }
        int OperationType { get; set; }
        void AdviseProgress(object Progress);
        void UnAdviseProgress();
        void WillAction(string Action);
        void ActionCompleted(string Action);

        /// <summary>Posts one document (or those of the filter); returns how many were posted.</summary>
        long KsiegujDokument(int ZadekretowaneTyp, int NiezadekretowaneTyp, int JedenDokument, IDokumentKsiegowany Dokument, string ClassID,
            string FieldID, int ID, int PodTyp, int SchematID, DateTime DataKsiegowania);

        /// <summary>Posts up to four documents; bit i of the result is set when the i-th was posted.</summary>
        long KsiegujDokumentAsync(int ZadekretowaneTyp, int NiezadekretowaneTyp, int JedenDokument, IDokumentKsiegowany Dokument, string ClassID,
            string FieldID, int ID1, int ID2, int ID3, int ID4, int PodTyp, int SchematID, DateTime DataKsiegowania);
    }

    /// <summary>
    /// The posting service. The host calls InitializeSession to hand it the session, and
    /// AdviseProgress and UnAdviseProgress attach and detach a progress object around the work.
    /// </summary>
    [ProgId("CDN.SerwisKsiegowy")]
    public class SerwisKsiegowy : ISerwisKsiegowy, IInitializeSession
    {
        /// <summary>
        /// The session from InitializeSession; it stays null until that call.
        /// </summary>
        private ISession _session;
        /// <summary>
        /// The progress object from AdviseProgress. A later call replaces it, and UnAdviseProgress
        /// clears it to null.
        /// </summary>
        private object _progress;

        public void InitializeSession(ISession pSession)
        {
            _session = pSession;
        }

        /// <summary>
        /// Only the service itself can change Abort; callers can only read it.
        /// </summary>
        public int Abort { get; private set; }
        public string DokumentFiltr { get; set; }
        public int OperationType { get; set; }

        public void AdviseProgress(object Progress)
        {
            _progress = Progress;
        }

        public void UnAdviseProgress()
        {
            _progress = null;
        }

        public void WillAction(string Action)
        {
        }

        public void ActionCompleted(string Action)
        {
        }

        public long KsiegujDokument(int ZadekretowaneTyp, int NiezadekretowaneTyp, int JedenDokument, IDokumentKsiegowany Dokument, string ClassID,
            string FieldID, int ID, int PodTyp, int SchematID, DateTime DataKsiegowania)
        {
            throw Silnik.Brak("Księgowanie dokumentu " + ClassID + " " + ID);
        }

        public long KsiegujDokumentAsync(int ZadekretowaneTyp, int NiezadekretowaneTyp, int JedenDokument, IDokumentKsiegowany Dokument, string ClassID,
            string FieldID, int ID1, int ID2, int ID3, int ID4, int PodTyp, int SchematID, DateTime DataKsiegowania)
        {
            throw Silnik.Brak("Księgowanie dokumentów " + ClassID);
        }
    }
}
