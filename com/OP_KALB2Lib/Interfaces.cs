// The program's own COM library OP_KALB2Lib written from its .NET callers.
using System;
using CDNBase;
using OP_KALBLib;

namespace OP_KALB2Lib
{
    /// <summary>Attribute class (CDNKalend.KlasyAtrybutow).</summary>
    public interface IKlasaAtrybutow
    {
    }

    public interface KlasaAtrybutow : IKlasaAtrybutow
    {
    }

    /// <summary>An attribute of an employee.</summary>
    public interface IAtrybut
    {
        IKlasaAtrybutow Klasa { get; set; }
    }

    /// <summary>An employee's time-recording card.</summary>
    public interface IPracKartaRcp
    {
        string Numer { get; set; }
        IOkres Okres { get; }
    }

    /// <summary>An employee's absence limit for a year.</summary>
    public interface IPracLimityElem
    {
        int Rok { get; set; }
        ILimitNieobecnosci TypLimitu { get; set; }
        IOkres Okres { get; }
        DateTime WaznyOd { get; }
        int PierwszaPraca { get; }
        int LicznikMies { get; set; }
        int Zakonczony { get; set; }
        IStempel Stempel { get; }
        void Przelicz(int tryb);
        void PrzeliczPierwszaPraca(int tryb, int zapisz);
        void PrzeliczTymczas(int tryb, DateTime data, int zapisz);
    }

    /// <summary>Checks and computes absence limits (CDNKalb.SerwisLimitow).</summary>
    public interface ISerwisLimitow
    {
        void SprawdzLimit(IPracLimityElem limit);
        void SprawdzLimity2(IPracLimityElem limit, DateTime dataDo);
        DateTime WyliczDatePierwszy(int praId, int rok);
    }
}
