namespace Optima.Common.Logic.Iwd
{
    /// <summary>
    /// Zero, Brak, means no exchange type.
    /// </summary>
    public enum IwdTypWymiany
    {
        Brak = 0,
        ZBiuremRachunkowym = 1,
        ZCentralaRachunkowym = 2,
        ZKlientem = 3,
        ZOddzialem = 4
    }
}
