// The program's own COM library CDNRVAT, written from its .NET callers: VAT registers and additional records.
using System;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace CDNRVAT
{
    /// <summary>
    /// The contract that VAT implements. ID is get-only and VAT does not declare it, so its value
    /// comes from the ObiektBazy base class.
    /// </summary>
    public interface IVAT
    {
        int ID { get; }
        int Typ { get; set; }
        string Rejestr { get; set; }
        string Dokument { get; set; }
        string IdentKsieg { get; set; }
        int Lp { get; set; }
        DateTime DataWys { get; set; }
        DateTime DataOpe { get; set; }
        DateTime DataZap { get; set; }
        int Export { get; set; }
        object Podmiot { get; set; }
        object FormaPlatnosci { get; set; }
        /// <summary>
        /// Elementy has only a getter, so callers work on the items through the returned collection
        /// and cannot replace it.
        /// </summary>
        ICollection Elementy { get; }
    }

    /// <summary>A document of a VAT register (CDN.VatNag).</summary>
    public class VAT : ObiektBazy, IVAT
    {
        /// <summary>
        /// Each getter and its setter pass the same key to Pole, so a value written under a key is
        /// the one read back under that key.
        /// </summary>
        public int Typ { get => Pole<int>("VaN_Typ"); set => Pole("VaN_Typ", value); }
        public string Rejestr { get => Pole<string>("VaN_Rejestr"); set => Pole("VaN_Rejestr", value); }
        public string Dokument { get => Pole<string>("VaN_Dokument"); set => Pole("VaN_Dokument", value); }
        public string IdentKsieg { get => Pole<string>("VaN_IdentKsieg"); set => Pole("VaN_IdentKsieg", value); }
        public int Lp { get => Pole<int>("VaN_Lp"); set => Pole("VaN_Lp", value); }
        public DateTime DataWys { get => Pole<DateTime>("VaN_DataWys"); set => Pole("VaN_DataWys", value); }
        public DateTime DataOpe { get => Pole<DateTime>("VaN_DataOpe"); set => Pole("VaN_DataOpe", value); }
        public DateTime DataZap { get => Pole<DateTime>("VaN_DataZap"); set => Pole("VaN_DataZap", value); }
        public int Export { get => Pole<int>("VaN_Export"); set => Pole("VaN_Export", value); }

        /// <summary>The counterparty of the document (its kind and key are kept on the document).</summary>
        public object Podmiot
        {
            // Only a counterparty kind of 1 is looked up in CDN.Kontrahenci. For example, kind 1
            // with VaN_PodID 57 builds the filter "Knt_KntID = 57", while any other kind returns
            // null even when VaN_PodID is set.
            get { return Pole<int>("VaN_PodmiotTyp") == 1 ? Obiekt("CDN.Kontrahenci", "Knt_KntID = " + Pole<int>("VaN_PodID")) : null; }
            set
            {
                // The value must be a non-null IPodmiot, because the cast or the read of
                // PodmiotTyp fails before either key is written. The ID is taken from SrcID, and
                // that is what the getter later puts into the filter.
                var podmiot = (IPodmiot)value;
                Pole("VaN_PodmiotTyp", podmiot.PodmiotTyp);
                Pole("VaN_PodID", podmiot.SrcID);
            }
        }

        public object FormaPlatnosci
        {
            // The filter is always built, so an unset VaN_FplID still produces a lookup for
            // "FPl_FPlID = 0".
            get { return Obiekt("CDN.FormyPlatnosci", "FPl_FPlID = " + Pole<int>("VaN_FplID")); }
            // Stores whatever Wartosc.Id returns for the passed object.
            set { Pole("VaN_FplID", Wartosc.Id(value)); }
        }

        /// <summary>
        /// A new ElementyVatKolekcja is created on every read and tied to this document through
        /// VaT_VaNID.
        /// </summary>
        public ICollection Elementy => Szczegoly(new ElementyVatKolekcja(), "VaT_VaNID");
    }

    [ProgId("CDN.RejestryVAT")]
    public class RejestryVATKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Binds the collection to CDN.VatNag with VaN_VaNID as its key. NowyObiekt must return the
        /// class whose VaN_ keys match this table.
        /// </summary>
        public RejestryVATKolekcja() : base("CDN.VatNag", "VaN_VaNID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new VAT();
    }

    public interface IVATElement
    {
        double Stawka { get; set; }
        int Flaga { get; set; }
        decimal Netto { get; set; }
        int KolumnaKPR { get; set; }
    }

    /// <summary>An item of a VAT register document: net amount at a rate (CDN.VatTab).</summary>
    public class VATElement : ObiektBazy, IVATElement
    {
        /// <summary>
        /// Stawka is a double while Netto is a decimal, so amounts keep exact decimal digits and
        /// the rate does not.
        /// </summary>
        public double Stawka { get => Pole<double>("VaT_Stawka"); set => Pole("VaT_Stawka", value); }
        public int Flaga { get => Pole<int>("VaT_Flaga"); set => Pole("VaT_Flaga", value); }
        public decimal Netto { get => Pole<decimal>("VaT_Netto"); set => Pole("VaT_Netto", value); }
        public int KolumnaKPR { get => Pole<int>("VaT_KolumnaKPR"); set => Pole("VaT_KolumnaKPR", value); }
    }

    public class ElementyVatKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Binds to CDN.VatTab keyed by VaT_VaTID. The VaT_VaNID link used by VAT.Elementy lives in
        /// this table.
        /// </summary>
        public ElementyVatKolekcja() : base("CDN.VatTab", "VaT_VaTID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new VATElement();
    }

    /// <summary>A document of the additional records (CDN.EwidDodNag).</summary>
    public class EwidencjaDodatkowa : ObiektBazy
    {
        /// <summary>
        /// Read-only, because this class exposes no way to change the number.
        /// </summary>
        public string NumerPelny => Pole<string>("EDN_NumerPelny");
    }

    [ProgId("CDN.EwidencjeDodatkowe")]
    public class EwidencjeDodatkoweKolekcja : KolekcjaBazy
    {
        /// <summary>
        /// Binds to CDN.EwidDodNag keyed by EDN_EDNID, and NowyObiekt returns EwidencjaDodatkowa to
        /// match.
        /// </summary>
        public EwidencjeDodatkoweKolekcja() : base("CDN.EwidDodNag", "EDN_EDNID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new EwidencjaDodatkowa();
    }
}
