// The program's own COM library CDNDeklaracje, written from its .NET callers: tax and social security declarations,
// their values and PDF copies, and their exchange with the authorities' gateways.
using System;
using System.IO;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace CDNDeklaracje
{
    /// <summary>Kinds of declaration (DkN_TypDeklar).</summary>
    public enum TypDeklarEnum
    {
        VATUE = 5,
        VATUEKorekta = 6,
        tdDeklaracja11 = 11,
        VAT8 = 22,
        VAT9M = 23,
        VIUDO = 36,
        ORD = 37,
        ORDK = 38,
        ZUS = 100,
        Wielokrotna = 101,
        tdska1 = 102
    }

    /// <summary>Versions of declaration forms (DkN_Wersja) the callers name.</summary>
    public enum WersjeDeklaracji
    {
        ORD26 = 26
    }

    /// <summary>How a declaration edited on the web form is filled.</summary>
    public enum DeclarationWebEditModeEnum
    {
        Manual = 0,
        Auto = 1
    }

    /// <summary>A declaration sent electronically.</summary>
    public interface IEDeklaracja
    {
    }

    public interface IDeklaracja2
    {
        int ID { get; }
        ISession Session { get; }
        TypDeklarEnum TypDeklar { get; set; }
        int Wersja { get; set; }
        int Rok { get; set; }
        int Miesiac { get; set; }
        int Numer { get; }
        string NumerPelny { get; }
        int Zablokowana { get; set; }
        int Seryjna { get; set; }
        CDNPrac.Pracownik Pracownik { get; set; }
        DeclarationWebEditModeEnum DeclarationWebEditMode { get; set; }

        /// <summary>Sets the value of the declaration's field of that name.</summary>
        void set_Wartosc(string Nazwa, object Wartosc);

        /// <summary>The value of the field of that name; the default when the declaration has none.</summary>
        object ValueOrDefault(string Nazwa, object Domyslna);

        /// <summary>Calculates the declaration's fields from the data of the period.</summary>
        void Policz();

        void DeclarationWebPrint(string Sciezka);
        void DeclarationWebExport(string Sciezka);
    }

    /// <summary>A declaration (CDN.DeklNag); its fields are the rows of CDN.DeklElem.</summary>
    public class Deklaracja : ObiektBazy, IDeklaracja2, IEDeklaracja
    {
        public TypDeklarEnum TypDeklar { get => (TypDeklarEnum)Pole<int>("DkN_TypDeklar"); set => Pole("DkN_TypDeklar", (int)value); }
        public int Wersja { get => Pole<int>("DkN_Wersja"); set => Pole("DkN_Wersja", value); }
        public int Numer => Pole<int>("DkN_Numer");
        public string NumerPelny => Pole<string>("DkN_NumerPelny");
        public int Zablokowana { get => Pole<int>("DkN_Zablokowana"); set => Pole("DkN_Zablokowana", value); }
        public int Seryjna { get => Pole<int>("DkN_Seryjna"); set => Pole("DkN_Seryjna", value); }

        /// <summary>The year of DkN_RokMiesiac (year * 100 + month).</summary>
        public int Rok
        {
            get { return Pole<int>("DkN_RokMiesiac") / 100; }
            set { Pole("DkN_RokMiesiac", value * 100 + Miesiac); }
        }

        public int Miesiac
        {
            get { return Pole<int>("DkN_RokMiesiac") % 100; }
            set { Pole("DkN_RokMiesiac", Rok * 100 + value); }
        }

        public CDNPrac.Pracownik Pracownik
        {
            get { return (CDNPrac.Pracownik)Obiekt("CDN.Pracownicy", "PRA_PraId = " + Pole<int>("DkN_PraID")); }
            set { Pole("DkN_PraID", value?.ID ?? 0); }
        }

        public DeclarationWebEditModeEnum DeclarationWebEditMode { get; set; }

        private ICollection Pola => Szczegoly(new ElementyDeklaracjiKolekcja(), "DkE_DkNID");

        private ElementDeklaracji PoleDeklaracji(string nazwa)
        {
            return (ElementDeklaracji)((ElementyDeklaracjiKolekcja)Pola).Pierwszy("DkE_Kod = ?", null, nazwa);
        }

        public void set_Wartosc(string Nazwa, object Wartosc)
        {
            ElementDeklaracji pole = PoleDeklaracji(Nazwa);
            if (pole == null)
            {
                pole = (ElementDeklaracji)Pola.AddNew();
                pole.Kod = Nazwa;
            }
            pole.Wartosc = Wartosc;
        }

        public object ValueOrDefault(string Nazwa, object Domyslna)
        {
            ElementDeklaracji pole = PoleDeklaracji(Nazwa);
            return pole == null || pole.Wartosc == null ? Domyslna : pole.Wartosc;
        }

        public void Policz()
        {
            throw Silnik.Brak("Obliczenie deklaracji " + TypDeklar);
        }

        public void DeclarationWebPrint(string Sciezka)
        {
            throw Silnik.Brak("Wydruk deklaracji " + TypDeklar);
        }

        public void DeclarationWebExport(string Sciezka)
        {
            throw Silnik.Brak("Eksport deklaracji " + TypDeklar);
        }
    }

    [ProgId("CDNDeklaracje.Deklaracje")]
    public class Deklaracje : KolekcjaBazy
    {
        public Deklaracje() : base("CDN.DeklNag", "DkN_DkNID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Deklaracja();
    }

    /// <summary>A field of a declaration: a number or a text (CDN.DeklElem).</summary>
    public class ElementDeklaracji : ObiektBazy
    {
        internal string Kod { get => Pole<string>("DkE_Kod"); set => Pole("DkE_Kod", value); }

        internal object Wartosc
        {
            get { return Pole<object>("DkE_WartoscTekst") ?? Pole<object>("DkE_WartoscL"); }
            set
            {
                if (value is string || value is DateTime)
                    Pole("DkE_WartoscTekst", Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                else
                    Pole("DkE_WartoscL", value);
            }
        }
    }

    public class ElementyDeklaracjiKolekcja : KolekcjaBazy
    {
        public ElementyDeklaracjiKolekcja() : base("CDN.DeklElem", "DkE_DkEID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new ElementDeklaracji();
    }

    /// <summary>A PDF copy of a printout of a document.</summary>
    public interface IDekPdf
    {
        int DokumentTyp { get; set; }
        int DokumentID { get; set; }
        int ZrodloID { get; set; }
        int RpWID { get; set; }
        int RpFID { get; set; }

        /// <summary>Takes the content of the PDF file.</summary>
        void DodajPlik(string Sciezka);
    }

    public class DekPdf : ObiektBazy, IDekPdf
    {
        public int DokumentTyp { get => Pole<int>("DPd_DokumentTyp"); set => Pole("DPd_DokumentTyp", value); }
        public int DokumentID { get => Pole<int>("DPd_DokumentID"); set => Pole("DPd_DokumentID", value); }
        public int ZrodloID { get => Pole<int>("DPd_ZrodloID"); set => Pole("DPd_ZrodloID", value); }
        public int RpWID { get => Pole<int>("DPd_RpWID"); set => Pole("DPd_RpWID", value); }
        public int RpFID { get => Pole<int>("DPd_RpFID"); set => Pole("DPd_RpFID", value); }

        public void DodajPlik(string Sciezka)
        {
            Pole("DPd_Plik", File.ReadAllBytes(Sciezka));
        }
    }

    [ProgId("CDN.DekPdfKolekcja")]
    public class DekPdfKolekcja : KolekcjaBazy
    {
        public DekPdfKolekcja() : base("CDN.DekPdf", "DPd_DPdID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new DekPdf();
    }

    /// <summary>Declaration forms and resources of the configuration database.</summary>
    public interface IDBService
    {
        /// <summary>The names of the web form resources of declarations of that kind.</summary>
        string[] WebResources(ADODB.Connection Connection, int TypDeklaracji);
    }

    public class DBServiceClass : IDBService
    {
        public string[] WebResources(ADODB.Connection Connection, int TypDeklaracji)
        {
            throw Silnik.Brak("Zasoby formularzy deklaracji " + TypDeklaracji);
        }
    }

    /// <summary>Exchange of declarations with the e-Deklaracje gateway.</summary>
    public class EDeklaracjaClass
    {
        public ILogin Login { get; set; }

        /// <summary>Fetches the official receipt (UPO) of a sent declaration.</summary>
        public void PobierzUPO(IDeklaracja2 Deklaracja)
        {
            throw Silnik.Brak("Pobranie UPO deklaracji " + Deklaracja.NumerPelny);
        }
    }
}
