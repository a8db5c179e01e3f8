// The program's own COM library CDNHeal2, written from its .NET callers: warehouses, VAT rates and the record of
// synchronisations with outside services.
using System;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace CDNHeal2
{
    public interface IMagazyn
    {
        int ID { get; }
        string Symbol { get; }

        /// <summary>1 for a local warehouse.</summary>
        int Typ { get; }

        int Nieaktywny { get; }
    }

    /// <summary>A warehouse (CDN.Magazyny).</summary>
    public class Magazyn : ObiektBazy, IMagazyn
    {
        public string Symbol => Pole<string>("Mag_Symbol");
        public int Typ => Pole<int>("Mag_Typ");
        public int Nieaktywny => Pole<int>("Mag_Nieaktywny");
    }

    [ProgId("CDN.Magazyny")]
    public class MagazynyKolekcja : KolekcjaBazy
    {
        public MagazynyKolekcja() : base("CDN.Magazyny", "Mag_MagID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Magazyn();
    }

    /// <summary>A VAT rate of the configuration.</summary>
    public interface ICfgStawka
    {
        string Symbol { get; }
        double Wartosc { get; }

        /// <summary>The kind of rate (taxed, exempt, not subject...), which orders the rates.</summary>
        int Status { get; }

        /// <summary>The country the rate is of (empty for Poland).</summary>
        string KodKraju { get; }
    }

    /// <summary>A synchronisation with an outside service: what was sent, for which period, by whom and when.</summary>
    public interface ISync
    {
        short Apfino { get; set; }
        short ApfinoKnt { get; set; }
        short ApfinoFakt { get; set; }
        short ApfinoPlat { get; set; }
        int ApfinoCo { get; set; }
        DateTime ApfinoOd { get; set; }
        DateTime ApfinoDo { get; set; }
        DateTime ApfinoStart { get; set; }
        Operator ApfinoOperator { get; set; }
    }

    /// <summary>A synchronisation record (CDN.Sync).</summary>
    public class Sync : ObiektBazy, ISync
    {
        public short Apfino { get => Pole<short>("Snc_Apfino"); set => Pole("Snc_Apfino", value); }
        public short ApfinoKnt { get => Pole<short>("Snc_ApfinoKnt"); set => Pole("Snc_ApfinoKnt", value); }
        public short ApfinoFakt { get => Pole<short>("Snc_ApfinoFakt"); set => Pole("Snc_ApfinoFakt", value); }
        public short ApfinoPlat { get => Pole<short>("Snc_ApfinoPlat"); set => Pole("Snc_ApfinoPlat", value); }
        public int ApfinoCo { get => Pole<int>("Snc_ApfinoCo"); set => Pole("Snc_ApfinoCo", value); }
        public DateTime ApfinoOd { get => Pole<DateTime>("Snc_ApfinoOd"); set => Pole("Snc_ApfinoOd", value); }
        public DateTime ApfinoDo { get => Pole<DateTime>("Snc_ApfinoDo"); set => Pole("Snc_ApfinoDo", value); }
        public DateTime ApfinoStart { get => Pole<DateTime>("Snc_ApfinoStart"); set => Pole("Snc_ApfinoStart", value); }

        public Operator ApfinoOperator
        {
            get { return (Operator)Obiekt("CDN.Operatorzy", "Ope_OpeID = " + Pole<int>("Snc_ApfinoOpeID")); }
            set { Pole("Snc_ApfinoOpeID", value?.ID ?? 0); }
        }
    }

    [ProgId("CDN.SyncCol")]
    public class SyncKolekcja : KolekcjaBazy
    {
        public SyncKolekcja() : base("CDN.Sync", "Snc_SncID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Sync();
    }
}
