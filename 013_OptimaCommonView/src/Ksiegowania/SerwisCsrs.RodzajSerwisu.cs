namespace Optima.Common.View.Ksiegowania
{
    internal partial class SerwisCsrs
    {
        /// <summary>
        /// Rodzaj serwisu księgowania (missing from the first commit; the members Rodzaj() returns).
        /// </summary>
        public enum RodzajSerwisu
        {
            Brak,
            Ryczalt,
            KPR
        }
    }
}
