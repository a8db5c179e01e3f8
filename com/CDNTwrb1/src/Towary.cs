// The program's own COM library CDNTwrb1, written from its .NET callers: items and their groups and prices,
// attributes, discounts, binary data and the kinds of documents a payment event belongs to.
using System;
using System.IO;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace CDNTwrb1
{
    /// <summary>A payment event of cash and bank.</summary>
    public class BnkZdarzenie
    {
        /// <summary>The kinds of document a payment event belongs to (BZd_DokumentTyp).</summary>
        public enum BnkZdarzenieDocuments
        {
            /// <summary>
            /// The only document kind named here; its value 1 is the BZd_DokumentTyp code for that
            /// kind.
            /// </summary>
            BnkZdarzenieDocumentTraNag = 1
        }
    }

    /// <summary>
    /// An item's Twr_ columns in CDN.Towary, plus its detail collections of prices, groups and
    /// e-shop settings.
    /// </summary>
    public interface ITowar
    {
        int ID { get; }
        object Stempel { get; }
        string Kod { get; set; }
        string Nazwa { get; set; }
        string JM { get; set; }
        string StawkaVat { get; set; }
        double IloscMin { get; set; }
        int TypMinimum { get; set; }
        decimal MinCenaMarza { get; set; }
        int NumerCeny { get; set; }
        int TwGGIDNumer { get; set; }
        string AutoKodSeria { get; set; }
        int AutoKodNumer { get; set; }
        string AutoKodWartoscKodSkrot { get; set; }

        /// <summary>The item's prices; an item by a where clause such as "TwC_TwCNumer = 2".</summary>
        ICollection Ceny { get; }

        ICollection Grupy { get; }
        ICollection ParametryESklep { get; }
    }

    /// <summary>An item (goods or service; CDN.Towary).</summary>
    public class Towar : ObiektBazy, ITowar
    {
        public string Kod { get => Pole<string>("Twr_Kod"); set => Pole("Twr_Kod", value); }
        public string Nazwa { get => Pole<string>("Twr_Nazwa"); set => Pole("Twr_Nazwa", value); }
        public string JM { get => Pole<string>("Twr_JM"); set => Pole("Twr_JM", value); }
        public string StawkaVat { get => Pole<string>("Twr_StawkaVAT"); set => Pole("Twr_StawkaVAT", value); }
        public double IloscMin { get => Pole<double>("Twr_IloscMin"); set => Pole("Twr_IloscMin", value); }
        public int TypMinimum { get => Pole<int>("Twr_TypMinimum"); set => Pole("Twr_TypMinimum", value); }
        public decimal MinCenaMarza { get => Pole<decimal>("Twr_MinCenaMarza"); set => Pole("Twr_MinCenaMarza", value); }
        /// <summary>
        /// NumerCeny is stored in Twr_TwCNumer; the prices in Ceny carry their own number in
        /// TwC_TwCNumer, which is what a where clause such as "TwC_TwCNumer = 2" picks.
        /// </summary>
        public int NumerCeny { get => Pole<int>("Twr_TwCNumer"); set => Pole("Twr_TwCNumer", value); }
        public int TwGGIDNumer { get => Pole<int>("Twr_TwGGIDNumer"); set => Pole("Twr_TwGGIDNumer", value); }
        public string AutoKodSeria { get => Pole<string>("Twr_AutoKodSeria"); set => Pole("Twr_AutoKodSeria", value); }
        public int AutoKodNumer { get => Pole<int>("Twr_AutoKodNumer"); set => Pole("Twr_AutoKodNumer", value); }
        public string AutoKodWartoscKodSkrot { get => Pole<string>("Twr_AutoKodWartoscKodSkrot"); set => Pole("Twr_AutoKodWartoscKodSkrot", value); }
        /// <summary>
        /// Each read builds a new CenyKolekcja and passes it to Szczegoly with TwC_TwrID, the
        /// CDN.TwrCeny column that names the item, so a caller using prices repeatedly should keep
        /// the returned collection rather than read the property again.
        /// </summary>
        public ICollection Ceny => Szczegoly(new CenyKolekcja(), "TwC_TwrID");
        /// <summary>
        /// Groups are linked through TwG_GIDNumer, not through a TwrID column as prices and e-shop
        /// settings are.
        /// </summary>
        public ICollection Grupy => Szczegoly(new TwrGrupyKolekcja(), "TwG_GIDNumer");
        public ICollection ParametryESklep => Szczegoly(new TwrESklepKolekcja(), "TwE_TwrID");
    }

    /// <summary>
    /// COM clients create the item collection by this ProgId; it reads CDN.Towary keyed by
    /// Twr_TwrID.
    /// </summary>
    [ProgId("CDN.Towary")]
    public class TowaryKolekcja : KolekcjaBazy
    {
        public TowaryKolekcja() : base("CDN.Towary", "Twr_TwrID")
        {
        }

        /// <summary>
        /// Makes each object of this collection a Towar, so the objects it returns expose the Twr_
        /// properties.
        /// </summary>
        protected override ObiektBazy NowyObiekt() => new Towar();
    }

    /// <summary>A price of an item.</summary>
    public interface ICena
    {
        decimal Wartosc { get; set; }
    }

    public class Cena : ObiektBazy, ICena
    {
        public decimal Wartosc { get => Pole<decimal>("TwC_Wartosc"); set => Pole("TwC_Wartosc", value); }
    }

    /// <summary>
    /// Unlike TowaryKolekcja it has no ProgId attribute; in this file only Towar.Ceny creates it.
    /// </summary>
    public class CenyKolekcja : KolekcjaBazy
    {
        public CenyKolekcja() : base("CDN.TwrCeny", "TwC_TwCID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Cena();
    }

    /// <summary>A group of items (a node of the group tree).</summary>
    public interface ITwrGrupa
    {
        string Kod { get; set; }
        string Nazwa { get; set; }

        /// <summary>The group above it.</summary>
        int GRONumer { get; set; }
    }

    public class TwrGrupa : ObiektBazy, ITwrGrupa
    {
        public string Kod { get => Pole<string>("TwG_Kod"); set => Pole("TwG_Kod", value); }
        public string Nazwa { get => Pole<string>("TwG_Nazwa"); set => Pole("TwG_Nazwa", value); }
        public int GRONumer { get => Pole<int>("TwG_GRONumer"); set => Pole("TwG_GRONumer", value); }
    }

    [ProgId("CDN.TwrGrupy")]
    public class TwrGrupyKolekcja : KolekcjaBazy
    {
        public TwrGrupyKolekcja() : base("CDN.TwrGrupy", "TwG_TwGID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new TwrGrupa();
    }

    /// <summary>The e-shop settings of an item.</summary>
    public class TwrESklep : ObiektBazy
    {
        /// <summary>
        /// Udostepnij can only be read here, while ESklepFlaga_Nowosc can also be set.
        /// </summary>
        public int Udostepnij => Pole<int>("TwE_Udostepnij");
        public int ESklepFlaga_Nowosc { get => Pole<int>("TwE_ESklepFlaga_Nowosc"); set => Pole("TwE_ESklepFlaga_Nowosc", value); }
    }

    public class TwrESklepKolekcja : KolekcjaBazy
    {
        public TwrESklepKolekcja() : base("CDN.TwrESklep", "TwE_TwEID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new TwrESklep();
    }

    /// <summary>A discount (of a counterparty, an item or a group).</summary>
    public interface IRabat
    {
        decimal Wartosc { get; set; }
    }

    public class Rabat : ObiektBazy, IRabat
    {
        /// <summary>
        /// The discount's value is kept in Rab_Rabat.
        /// </summary>
        public decimal Wartosc { get => Pole<decimal>("Rab_Rabat"); set => Pole("Rab_Rabat", value); }
    }

    [ProgId("CDN.Rabaty")]
    public class RabatyKolekcja : KolekcjaBazy
    {
        public RabatyKolekcja() : base("CDN.Rabaty", "Rab_RabID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Rabat();
    }

    /// <summary>The definition of an attribute.</summary>
    public interface IDefAtrybut
    {
        int ID { get; }
        ISession Session { get; }

        /// <summary>The format of the attribute's values (3: a list of values).</summary>
        int Format { get; }

        /// <summary>The values of a list attribute.</summary>
        ICollection Wartosci { get; }
    }

    public class DefAtrybut : ObiektBazy, IDefAtrybut
    {
        /// <summary>
        /// Read-only; when it is 3, the allowed values are the rows of Wartosci.
        /// </summary>
        public int Format => Pole<int>("DeA_Format");
        /// <summary>
        /// Each read creates a new DefAtrElementyKolekcja, tied to this definition through
        /// DAE_DeAID.
        /// </summary>
        public ICollection Wartosci => Szczegoly(new DefAtrElementyKolekcja(), "DAE_DeAID");
    }

    [ProgId("CDN.DefAtrybuty")]
    public class DefAtrybutyKolekcja : KolekcjaBazy
    {
        public DefAtrybutyKolekcja() : base("CDN.DefAtrybuty", "DeA_DeAID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new DefAtrybut();
    }

    /// <summary>A value of a list attribute.</summary>
    public interface IDefAtrElem
    {
        string Wartosc { get; set; }
    }

    public class DefAtrElem : ObiektBazy, IDefAtrElem
    {
        public string Wartosc { get => Pole<string>("DAE_Wartosc"); set => Pole("DAE_Wartosc", value); }
    }

    /// <summary>
    /// Has no ProgId; in this file it is reached only through DefAtrybut.Wartosci.
    /// </summary>
    public class DefAtrElementyKolekcja : KolekcjaBazy
    {
        public DefAtrElementyKolekcja() : base("CDN.DefAtrElem", "DAE_DAEID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new DefAtrElem();
    }

    /// <summary>An attribute of a document: its definition and value.</summary>
    public interface IDokAtrybut
    {
        DefAtrybut DefAtrybut { get; set; }
        string Wartosc { get; set; }
    }

    /// <summary>
    /// No collection class for document attributes is declared here.
    /// </summary>
    public class DokAtrybut : ObiektBazy, IDokAtrybut
    {
        public DefAtrybut DefAtrybut
        {
            // Every read runs a new lookup, building the where clause from the stored key;
            // DAt_DeAID 7, for example, gives "DeA_DeAID = 7". The result is cast to DefAtrybut.
            get { return (DefAtrybut)Obiekt("CDN.DefAtrybuty", "DeA_DeAID = " + Pole<int>("DAt_DeAID")); }
            set
            {
                // Writes both the definition's key and its code (DeA_Kod copied into DAt_Kod), so
                // the attribute row carries both; the value must not be null, or reading value.ID
                // throws.
                Pole("DAt_DeAID", value.ID);
                Pole("DAt_Kod", value.Pole<string>("DeA_Kod"));
            }
        }

        /// <summary>
        /// The value is kept as text in DAt_WartoscTxt, whatever the definition's format.
        /// </summary>
        public string Wartosc { get => Pole<string>("DAt_WartoscTxt"); set => Pole("DAt_WartoscTxt", value); }
    }

    /// <summary>A file kept by the program (attachment, e-file...).</summary>
    public interface IDanaBinarna
    {
        int Typ { get; set; }
        int TWAID { get; set; }
        string NazwaPliku { get; set; }

        /// <summary>Where the file is kept: 1 in the database, 2 in the iBard24 cloud folder.</summary>
        int MagazynDanych { get; set; }

        string IBard24FolderPath { get; set; }

        /// <summary>Takes the file: its content into the database, or (cloud storage) its place in the cloud folder.</summary>
        void DodajPlik(string Sciezka);
    }

    public class DanaBinarna : ObiektBazy, IDanaBinarna
    {
        public int Typ { get => Pole<int>("DAB_Typ"); set => Pole("DAB_Typ", value); }
        public int TWAID { get => Pole<int>("DAB_TwAID"); set => Pole("DAB_TwAID", value); }
        public string NazwaPliku { get => Pole<string>("DAB_NazwaPliku"); set => Pole("DAB_NazwaPliku", value); }
        public int MagazynDanych { get => Pole<int>("DAB_MagazynDanych"); set => Pole("DAB_MagazynDanych", value); }
        /// <summary>
        /// Not a column: it lives only in this object, is never written to the row, and must be set
        /// before DodajPlik when MagazynDanych is 2.
        /// </summary>
        public string IBard24FolderPath { get; set; }

        /// <summary>
        /// MagazynDanych, and for cloud storage IBard24FolderPath, must be set before this call,
        /// because they decide what gets stored.
        /// </summary>
        public void DodajPlik(string Sciezka)
        {
            // FileInfo does not check that the file exists; a missing file first fails when Length
            // is read, after the extension has already been set.
            var plik = new FileInfo(Sciezka);
            // Extension includes the dot, so it is trimmed: "faktura.pdf" gives "pdf", and a file
            // without an extension gives an empty string.
            Pole("DAB_Rozszerzenie", plik.Extension.TrimStart('.'));
            // Size in bytes, stored as an int.
            Pole("DAB_Rozmiar", (int)plik.Length);
            // With 2, only the path is stored: folder "X" and "faktura.pdf" give "X\faktura.pdf",
            // a null folder leaves just "faktura.pdf", and the content is never read. Any other
            // value reads the whole file into DAB_Wartosc.
            if (MagazynDanych == 2)
                Pole("DAB_Sciezka", Path.Combine(IBard24FolderPath ?? string.Empty, plik.Name));
            else
                Pole("DAB_Wartosc", File.ReadAllBytes(Sciezka));
        }
    }

    /// <summary>
    /// COM clients create the collection of stored files by this ProgId; it reads CDN.DaneBinarne
    /// keyed by DAB_DABID.
    /// </summary>
    [ProgId("CDN.DaneBinarne")]
    public class DaneBinarneKolekcja : KolekcjaBazy
    {
        public DaneBinarneKolekcja() : base("CDN.DaneBinarne", "DAB_DABID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new DanaBinarna();
    }
}
