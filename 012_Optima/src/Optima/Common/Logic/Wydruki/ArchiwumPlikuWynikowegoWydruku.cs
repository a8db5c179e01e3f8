/*
 * Brak is -1, so the enum's default value 0 is Baza, not Brak.
 */
namespace Optima.Common.Logic.Wydruki
{
    public enum ArchiwumPlikuWynikowegoWydruku
    {
        Brak = -1,
        Baza = 0,
        iBard24 = 1,
        eTeczki = 2
    }
}
