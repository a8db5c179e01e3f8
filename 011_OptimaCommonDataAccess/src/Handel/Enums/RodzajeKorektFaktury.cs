/*
 * Correction kind codes: BezKorekty is zero, and the specific correction kinds run from one to
 * eight in declared order.
 */
namespace Optima.Common.DataAccess.Handel.Enums
{
    /// <summary>
    /// Rodzaj korekt
    /// </summary>
    public enum RodzajeKorektFaktury
    {
        BezKorekty = 0,
        KorektaIlosci = 1,
        KorektaWartosci = 2,
        KorektaStawki = 3,
        KorektaNotaKorygujaca = 4,
        KorektaGraniczna = 5,
        KorektaZbiorcza = 6,
        KorektaDanych = 7,
        KorektaKursu = 8
    }
}
