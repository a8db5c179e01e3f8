namespace Optima.Common.Logic.ExternalApp
{
    /// <summary>
    /// Nazwy uslug Windows programu: SOA (plik wykonywalny, nazwa uslugi, opisy do komunikatow) i Automatu Windykacji
    /// (nazwa aplikacji, od ktorej pochodzi jego plik .config i sekcja AutomatWindykacji.Service.Settings).
    /// Nazw uslugi SOA nie ma w pierwszym commicie: te sa zastepcze.
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    public static class WindowsServicesConstValues
    {
        public const string SoaAppName = "OptimaSOA";
        public const string SoaServiceName = "OptimaSOA";
        public const string SoaServiceDesc = "Usługa SOA programu Optima";
        public const string SoaServiceDescGoToConfig = "Usługa SOA programu Optima (Konfiguracja programu/Stanowisko/SOA)";
        public const string AutomatWindykacjiServiceAppName = "AutomatWindykacji.Service";
    }
}
