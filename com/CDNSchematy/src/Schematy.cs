// The program's own COM library CDNSchematy, written from its .NET callers: posting schemes, decree templates,
// categorised documents and the calculation of accounting statements.
using System;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace CDNSchematy
{
    /// <summary>A posting scheme.</summary>
    public interface ISchemat
    {
        int ID { get; }
    }

    /// <summary>A posting scheme (CDN.SchKsiNag).</summary>
    public class Schemat : ObiektBazy, ISchemat
    {
    }

    [ProgId("CDN.Schematy")]
    public class SchematyKolekcja : KolekcjaBazy
    {
        public SchematyKolekcja() : base("CDN.SchKsiNag", "SkN_SkNID")
        {
        }

        protected override ObiektBazy NowyObiekt() => new Schemat();
    }

    /// <summary>A template of a decree of additional amounts.</summary>
    public interface ISzablonDekretacji
    {
    }

    /// <summary>A document whose amounts are split into categories.</summary>
    public interface IDokKategoryzowany
    {
    }

    /// <summary>Calculates an accounting statement (balance sheet, profit and loss...).</summary>
    public interface IZestWyliczanie
    {
        /// <summary>The statement to calculate.</summary>
        int ZKNID { get; set; }

        /// <summary>1 (the default) keeps the results with the statement.</summary>
        int ZapiszWyniki { get; set; }

        void Oblicz();

        /// <summary>The statement's values for a period (with the buffer's documents when Bufor is 1).</summary>
        ADODB.Recordset ObliczOkres(string Rodzaj, DateTime DataOd, DateTime DataDo, int Bufor);
    }

    [ProgId("CDN.ZestWyliczanie")]
    public class ZestWyliczanie : IZestWyliczanie
    {
        public int ZKNID { get; set; }
        public int ZapiszWyniki { get; set; } = 1;

        public void Oblicz()
        {
            throw Silnik.Brak("Obliczenie zestawienia " + ZKNID);
        }

        public ADODB.Recordset ObliczOkres(string Rodzaj, DateTime DataOd, DateTime DataDo, int Bufor)
        {
            throw Silnik.Brak("Obliczenie zestawienia " + ZKNID + " za okres");
        }
    }
}
