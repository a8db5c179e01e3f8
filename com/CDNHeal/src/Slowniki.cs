// The program's own COM library CDNHeal, written from its .NET callers: dictionaries (banks, tax offices, document
// definitions, groups, company stamps, categories) and the interface of documents that are posted.
using System.Runtime.InteropServices;
using CDNBase;

namespace CDNHeal
{
    public interface IBank : IPodmiot
    {
        /// <summary>The bank's number (sort code).</summary>
        string Numer { get; }

        string Swift { get; }

        /// <summary>The format of the bank's account numbers.</summary>
        int Format { get; }

        int FormatSplitPay { get; }

        /// <summary>Contact of the bank's service of the bank connection (CDC).</summary>
        string CDCKontakt { get; }

        string CDCKontaktOsoba { get; }

        /// <summary>Who pays the charges of a transfer through the bank connection.</summary>
        int CDCOplatyPonosi { get; }

        string CDCClientID { get; }
        string CDCSecretKey { get; }

        /// <summary>The certificates of the bank connection, per operator (items of the cash and bank library).</summary>
        ICollection Certyfikaty { get; }

        /// <summary>The ways operators log in to the bank connection (items of the cash and bank library).</summary>
        ICollection SposobyLogowania { get; }
    }

    /// <summary>
    /// A bank (CDN.BnkNazwy; the cash and bank library's collection CDN.Banki gives them, with the collections of its
    /// operators' login methods and certificates, whose items are that library's).
    /// </summary>
    public abstract class Bank : ObiektBazy, IBank
    {
        public int PodmiotTyp => 2;
        public int SrcID => ID;
        public Adres Adres => new Adres(this, "BNa_");
        public string Akronim => Pole<string>("BNa_Akronim");
        public string Nazwa1 => Pole<string>("BNa_Nazwa1");
        public string Nazwa2 => Pole<string>("BNa_Nazwa2");
        public string Nazwa3 => Pole<string>("BNa_Nazwa3");
        public string Numer => Pole<string>("BNa_Numer");
        public string Swift => Pole<string>("BNa_Swift");
        public int Format => Pole<int>("BNa_Format");
        public int FormatSplitPay => Pole<int>("BNa_FormatSplitPay");
        public string CDCKontakt => Pole<string>("BNa_CDCKontakt");
        public string CDCKontaktOsoba => Pole<string>("BNa_CDCKontaktOsoba");
        public int CDCOplatyPonosi => Pole<int>("BNa_CDCOplatyPonosi");
        public string CDCClientID => Pole<string>("BNa_CDCClientID");
        public string CDCSecretKey => Pole<string>("BNa_CDCSecretKey");
        public abstract ICollection Certyfikaty { get; }
        public abstract ICollection SposobyLogowania { get; }
    }

    public interface IUrzad
    {
        int ID { get; }
        string Kod { get; }
    }

    /// <summary>A public office (tax office, ZUS...; CDN.Urzedy).</summary>
    public class Urzad : ObiektBazy, IUrzad
    {
        public string Kod => Pole<string>("Urz_Kod");
    }

    [ProgId("CDN.Urzedy")]
    public class UrzedyKolekcja : KolekcjaBazy
    {
        public UrzedyKolekcja() : base("CDN.Urzedy", "Urz_UrzID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Urzad();
    }

    public interface IDefinicjaDokumentu
    {
        int ID { get; }
        string Symbol { get; }
        string Nazwa { get; }

        /// <summary>The class of documents the definition numbers.</summary>
        int Klasa { get; set; }

        int Nieaktywna { get; set; }

        /// <summary>The numbering scheme (its parts such as "symbol", "rok_kal", "rejestr").</summary>
        string Numeracja { get; set; }

        int SeriaOperatora { get; set; }
        int CzyMaDzieci { get; }
        int CzyUzytaWDomyslnych { get; }
        string DomyslneUzycia { get; }
        int CzyUzytaWDetalMobile { get; }

        /// <summary>Makes the definition inactive without checking where it is the default.</summary>
        void UstawNieaktywnaBezSprawdzaniaDomyslnych();
    }

    /// <summary>A document definition (CDN.DokDefinicje).</summary>
    public class DefinicjaDokumentu : ObiektBazy, CALREBEXHeal.IDefinicjaDokumentu
    {
        public string Symbol => Pole<string>("DDf_Symbol");
        public string Nazwa => Pole<string>("DDf_Nazwa");
        public int Klasa { get => Pole<int>("DDf_Klasa"); set => Pole("DDf_Klasa", value); }
        public int Nieaktywna { get => Pole<int>("DDf_Nieaktywna"); set => Pole("DDf_Nieaktywna", value); }
        public string Numeracja { get => Pole<string>("DDf_Numeracja"); set => Pole("DDf_Numeracja", value); }
        public int SeriaOperatora { get => Pole<int>("DDf_SeriaOperatora"); set => Pole("DDf_SeriaOperatora", value); }
        public int CzyMaDzieci => Pole<int>("DDf_CzyMaDzieci");
        public int CzyUzytaWDomyslnych => Pole<int>("DDf_CzyUzytaWDomyslnych");
        public string DomyslneUzycia => Pole<string>("DDf_DomyslneUzycia");
        public int CzyUzytaWDetalMobile => Pole<int>("DDf_CzyUzytaWDetalMobile");

        public void UstawNieaktywnaBezSprawdzaniaDomyslnych()
        {
            Nieaktywna = 1;
        }
    }

    [ProgId("CDN.DefinicjeDokumentow")]
    public class DefinicjeDokumentowKolekcja : KolekcjaBazy
    {
        public DefinicjeDokumentowKolekcja() : base("CDN.DokDefinicje", "DDf_DDfID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new DefinicjaDokumentu();
    }

    /// <summary>A group of a dictionary (a series of documents, a group of counterparties...).</summary>
    public interface ICfgGrupa
    {
        int ID { get; }
        int Typ { get; set; }
        int Flaga { get; }
    }

    public class CfgGrupa : ObiektBazy, ICfgGrupa
    {
        public int Typ { get => Pole<int>("Gru_Typ"); set => Pole("Gru_Typ", value); }
        public int Flaga => Pole<int>("Gru_Flaga");
    }

    [ProgId("CDN.CfgGrupy")]
    public class CfgGrupyKolekcja : KolekcjaBazy
    {
        public CfgGrupyKolekcja() : base("CDN.Grupy", "Gru_GruID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new CfgGrupa();
    }

    /// <summary>The company's stamp (name, address and tax number for a period).</summary>
    public interface IPieczatka
    {
        string NipE { get; }
    }

    public class Pieczatka : ObiektBazy, IPieczatka
    {
        public string NipE => Pole<string>("PC_NipE");
    }

    [ProgId("CDN.Pieczatki")]
    public class PieczatkiKolekcja : KolekcjaBazy
    {
        public PieczatkiKolekcja() : base("CDN.Pieczatki", "PC_PCID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Pieczatka();
    }

    /// <summary>A category of documents and payments.</summary>
    public interface IKategoria
    {
        int ID { get; }
    }

    /// <summary>A document that is posted to the books: its decree and pre-decree.</summary>
    public interface IDokumentKsiegowany
    {
        int ID { get; }
        int DekID { get; }
        int PreDekID { get; set; }
        object PreDekretLink { get; }
        int Predekretowany { get; set; }
        int PodlegaPredekretacji { get; }
        int Zatwierdzony { get; }
    }
}

namespace CALREBEXHeal
{
    /// <summary>
    /// Document definition as the CALREBEX library names it. The callers hand it on where CDNHeal.IDefinicjaDokumentu
    /// is expected (IDDfEdycjaView.DefinicjaDokumentu) and cast CDN.DefinicjeDokumentow items to it: it is that
    /// interface under this library's name, and the definitions implement both.
    /// </summary>
    public interface IDefinicjaDokumentu : CDNHeal.IDefinicjaDokumentu
    {
    }
}
