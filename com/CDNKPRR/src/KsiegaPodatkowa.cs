// The program's own COM library CDNKPRR, written from its .NET callers: the tax book (KPiR), the flat-rate register
// and their posting services.
using System;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace CDNKPRR
{
    public interface IZapisKPR
    {
        int ID { get; }
        string Dokument { get; }
        DateTime DataOpe { get; }
    }

    /// <summary>An entry of the tax book (CDN.ZapisyKPR).</summary>
    public class ZapisKPR : ObiektBazy, IZapisKPR
    {
        public string Dokument => Pole<string>("KPR_Dokument");
        public DateTime DataOpe => Pole<DateTime>("KPR_DataOpe");
    }

    [ProgId("CDN.ZapisyKPR")]
    public class ZapisyKPRKolekcja : KolekcjaBazy
    {
        public ZapisyKPRKolekcja() : base("CDN.ZapisyKPR", "KPR_KPRID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new ZapisKPR();
    }

    public interface IRyczalt
    {
        int ID { get; }
        string Dokument { get; }
        DateTime DataWpi { get; }
    }

    /// <summary>An entry of the flat-rate register (CDN.Ryczalt).</summary>
    public class Ryczalt : ObiektBazy, IRyczalt
    {
        public string Dokument => Pole<string>("RYC_Dokument");
        public DateTime DataWpi => Pole<DateTime>("RYC_DataWpi");
    }

    [ProgId("CDN.Ryczalty")]
    public class RyczaltyKolekcja : KolekcjaBazy
    {
        public RyczaltyKolekcja() : base("CDN.Ryczalt", "RYC_RYCID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Ryczalt();
    }

    /// <summary>Posts documents to the tax book.</summary>
    public interface ISerwisKPR
    {
        IAdoSession Session { get; }
        DateTime DataOpe { get; set; }
        int ZaOkres { get; set; }
        void AdviseProgress(object Progress);
        void UnAdviseProgress();

        /// <summary>Posts a document of the type; nonzero when it was posted.</summary>
        int KsiegujDokument(int TypDokumentu, int DokumentID);

        /// <summary>Posts the documents of the comma-separated ids; returns the ids posted, comma-separated.</summary>
        string KsiegujDokumentySeryjnie(int TypDokumentu, string IDs);
    }

    /// <summary>Posts documents to the flat-rate register.</summary>
    public interface ISerwisRyc
    {
        IAdoSession Session { get; }
        DateTime DataOpe { get; set; }
        int ZaOkres { get; set; }
        void AdviseProgress(object Progress);
        void UnAdviseProgress();
        int KsiegujDokument(int TypDokumentu, int DokumentID);
        string KsiegujDokumentySeryjnie(int TypDokumentu, string IDs);

        /// <summary>Passes a message to the progress advised (with its flags).</summary>
        void SendMessagePrv(int Flagi, string Tekst);
    }

    /// <summary>The state both posting services share: the session, the posting date and period, the progress sink.</summary>
    public abstract class SerwisKsiegowania : IInitializeSession
    {
        private ISession _session;

        public void InitializeSession(ISession pSession)
        {
            _session = pSession;
        }

        public IAdoSession Session => _session as IAdoSession;
        public DateTime DataOpe { get; set; }
        public int ZaOkres { get; set; }
        protected object Progress { get; private set; }

        public void AdviseProgress(object Progress)
        {
            this.Progress = Progress;
        }

        public void UnAdviseProgress()
        {
            Progress = null;
        }
    }

    [ProgId("CDN.SerwisKPR")]
    public class SerwisKPR : SerwisKsiegowania, ISerwisKPR
    {
        public int KsiegujDokument(int TypDokumentu, int DokumentID)
        {
            throw Silnik.Brak("Księgowanie dokumentu " + DokumentID + " do księgi podatkowej");
        }

        public string KsiegujDokumentySeryjnie(int TypDokumentu, string IDs)
        {
            throw Silnik.Brak("Księgowanie dokumentów " + IDs + " do księgi podatkowej");
        }
    }

    [ProgId("CDN.SerwisRyc")]
    public class SerwisRyc : SerwisKsiegowania, ISerwisRyc
    {
        public int KsiegujDokument(int TypDokumentu, int DokumentID)
        {
            throw Silnik.Brak("Księgowanie dokumentu " + DokumentID + " do ewidencji ryczałtu");
        }

        public string KsiegujDokumentySeryjnie(int TypDokumentu, string IDs)
        {
            throw Silnik.Brak("Księgowanie dokumentów " + IDs + " do ewidencji ryczałtu");
        }

        public void SendMessagePrv(int Flagi, string Tekst)
        {
            ((dynamic)Progress)?.SendMessage(Flagi, Tekst);
        }
    }
}
