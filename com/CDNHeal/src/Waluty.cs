// The program's own COM library CDNHeal, written from its .NET callers: currencies, exchange rate types and quotes.
using System;
using System.Runtime.InteropServices;
using CDNBase;

namespace CDNHeal
{
    public interface IWaluta
    {
        int ID { get; }
        string Symbol { get; }

        /// <summary>1 for the system (home) currency.</summary>
        int CzySystemowa { get; }

        int Nieaktualizowana { get; }
        ICollection Notowania { get; }

        /// <summary>The latest quote of the currency of that rate type (the first type when none is given) on or before the date.</summary>
        Notowanie PobierzNotowanie(DateTime Data, object TypKursu);

        /// <summary>As PobierzNotowanie; with Dokladnie other than 0 only a quote of that very day.</summary>
        INotowanie PobierzNotowanieEx(DateTime Data, TypKursuWaluty TypKursu, int Dokladnie);
    }

    /// <summary>A currency (CDN.WalNazwy); the system currency is the one with key 1.</summary>
    public class Waluta : ObiektBazy, IWaluta
    {
        public string Symbol => Pole<string>("WNa_Symbol");
        public int CzySystemowa => ID == 1 ? 1 : 0;
        public int Nieaktualizowana => Pole<int>("WNa_Nieaktualizowana");
        public ICollection Notowania => NotowaniaWaluty;

        private NotowaniaKolekcja NotowaniaWaluty => Szczegoly(new NotowaniaKolekcja(), "WNo_WNaID");

        public Notowanie PobierzNotowanie(DateTime Data, object TypKursu)
        {
            return Szukaj(Data, TypKursu, false);
        }

        public INotowanie PobierzNotowanieEx(DateTime Data, TypKursuWaluty TypKursu, int Dokladnie)
        {
            return Szukaj(Data, TypKursu, Dokladnie != 0);
        }

        private Notowanie Szukaj(DateTime data, object typKursu, bool dokladnie)
        {
            int typ = Wartosc.Id(typKursu);
            string where = (typ != 0 ? "WNo_WKuID = ? AND " : string.Empty) + (dokladnie ? "WNo_Data >= ? AND WNo_Data < ?" : "WNo_Data < ?");
            object[] values = dokladnie
                ? (typ != 0 ? new object[] { typ, data.Date, data.Date.AddDays(1) } : new object[] { data.Date, data.Date.AddDays(1) })
                : (typ != 0 ? new object[] { typ, data.Date.AddDays(1) } : new object[] { data.Date.AddDays(1) });
            var notowanie = (Notowanie)NotowaniaWaluty.Pierwszy(where, "WNo_WKuID, WNo_Data DESC", values);
            if (notowanie == null)
                throw new COMException("Brak notowania waluty " + Symbol + " na dzień " + data.ToShortDateString() + ".", unchecked((int)0x80004005));
            return notowanie;
        }
    }

    [ProgId("CDN.Waluty")]
    public class WalutyKolekcja : KolekcjaBazy
    {
        public WalutyKolekcja() : base("CDN.WalNazwy", "WNa_WNaID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Waluta();
    }

    public interface INotowanie
    {
        double KursL { get; set; }
        int KursM { get; set; }
        int Automatycznie { get; set; }
        DateTime Publikacja { get; set; }
        KursLM KursLM { get; }

        /// <summary>Fills a new quote: currency, rate type, day and the rate (KursL units of the system currency for KursM units).</summary>
        void Init(Waluta Waluta, TypKursuWaluty TypKursu, DateTime Data, double KursL, int KursM);
    }

    /// <summary>A quote of a currency (CDN.WalNotowania).</summary>
    public class Notowanie : ObiektBazy, INotowanie
    {
        public double KursL { get => Pole<double>("WNo_KursL"); set => Pole("WNo_KursL", value); }
        public int KursM { get => Pole<int>("WNo_KursM"); set => Pole("WNo_KursM", value); }
        public int Automatycznie { get => Pole<int>("WNo_Automatycznie"); set => Pole("WNo_Automatycznie", value); }
        public DateTime Publikacja { get => Pole<DateTime>("WNo_Publikacja"); set => Pole("WNo_Publikacja", value); }
        public KursLM KursLM => new KursLM(KursL, KursM);

        public void Init(Waluta Waluta, TypKursuWaluty TypKursu, DateTime Data, double KursL, int KursM)
        {
            Pole("WNo_WNaID", Waluta.ID);
            Pole("WNo_WKuID", TypKursu.ID);
            Pole("WNo_Data", Data.Date);
            this.KursL = KursL;
            this.KursM = KursM;
        }
    }

    public class NotowaniaKolekcja : KolekcjaBazy
    {
        public NotowaniaKolekcja() : base("CDN.WalNotowania", "WNo_WNoID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Notowanie();
    }

    /// <summary>A rate: KursL units of the system currency for KursM units of the currency.</summary>
    public class KursLM
    {
        internal KursLM(double kursL, int kursM)
        {
            KursL = kursL;
            KursM = kursM;
        }

        public double KursL { get; }

        public int KursM { get; }

        /// <summary>An amount of the currency in the system currency (to the grosz).</summary>
        public decimal ObliczKwoteSys(decimal Kwota)
        {
            return Math.Round(Kwota * (decimal)KursL / KursM, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>An amount of the system currency in the currency (to the cent).</summary>
        public decimal ObliczKwoteWal(decimal Kwota)
        {
            if (KursL == 0)
                throw new COMException("Kurs waluty jest zerowy.", unchecked((int)0x80004005));
            return Math.Round(Kwota * KursM / (decimal)KursL, 2, MidpointRounding.AwayFromZero);
        }
    }

    public interface ITypKursuWaluty
    {
        int ID { get; }
        string Symbol { get; }
        string Nazwa { get; }
        int Nieaktywny { get; }
    }

    /// <summary>A type of exchange rate (CDN.WalKursy: average, buying, selling, hand-entered...).</summary>
    public class TypKursuWaluty : ObiektBazy, ITypKursuWaluty
    {
        public string Symbol => Pole<string>("WKu_Symbol");
        public string Nazwa => Pole<string>("WKu_Nazwa");
        public int Nieaktywny => Pole<int>("WKu_Nieaktywny");
    }

    [ProgId("CDN.TypyKursowWalut")]
    public class TypyKursowWalutKolekcja : KolekcjaBazy
    {
        public TypyKursowWalutKolekcja() : base("CDN.WalKursy", "WKu_WKuID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new TypKursuWaluty();
    }

    /// <summary>The currency data of a document: currency, rate type, rate and its date.</summary>
    public interface IGrupaWaluty
    {
        Waluta Waluta { get; set; }
        TypKursuWaluty TypKursuWaluty { get; set; }
        double KursL { get; set; }
        int KursM { get; set; }
        DateTime DataKur { get; set; }
    }

    public class GrupaWalutyClass : IGrupaWaluty
    {
        public Waluta Waluta { get; set; }
        public TypKursuWaluty TypKursuWaluty { get; set; }
        public double KursL { get; set; }
        public int KursM { get; set; } = 1;
        public DateTime DataKur { get; set; }
    }
}
