namespace Optima.Common.View.DokumentyKSeF.AuthenticateService
{
    /// <summary>
    /// Tryb działania KSeF: wartości parametru konfiguracji KSeFTrybPracy (0-testowy, 1-demonstracyjny,
    /// 2-produkcyjny, jak je opisuje TokenHelper).
    /// </summary>
    public enum TrybDzialaniaKSeFEnum
    {
        Test = 0,
        Demo = 1,
        Produkcja = 2
    }
}
