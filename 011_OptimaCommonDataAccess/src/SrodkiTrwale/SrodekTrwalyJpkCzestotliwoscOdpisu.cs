namespace Optima.Common.DataAccess.SrodkiTrwale
{
    /// <summary>
    /// Częstotliwość odpisu amortyzacyjnego do JPK (SrZH_JpkCzestotliwoscOdpisu). The first commit gives no
    /// numbers: they follow in the order the history list names them, from 0 like the other SrodekTrwalyJpk codes.
    /// </summary>
    public enum SrodekTrwalyJpkCzestotliwoscOdpisu
    {
        Miesieczny = 0,
        Kwartalny = 1,
        Roczny = 2,
        Jednorazowy = 3,
        Sezonowa = 4,
        Inna = 5,
        Brak = 6
    }
}
