namespace Optima.Common.DataAccess.KasaBank
{
    /// <summary>
    /// Stan rozliczenia zdarzeń i zapisów kasowo-bankowych (BZd_Rozliczono, BZp_Rozliczono, BZp_RozliczonoMW,
    /// DKB_Rozliczono): the numbers the code gives for BZp_RozliczonoMW (1 partly settled, 2 settled), 0 not settled.
    /// </summary>
    public enum BZdWBnkRozliczenie
    {
        NieRozliczono = 0,
        CzesciowoRozliczony = 1,
        Rozliczony = 2
    }

    /// <summary>
    /// Rodzaj kursu zdarzenia lub zapisu (BZd_KursNumer, BZp_KursNumer). The first commit gives no numbers: in order.
    /// </summary>
    public enum KursType
    {
        KursNiePobrany = 0,
        Wybrany = 1
    }
}
