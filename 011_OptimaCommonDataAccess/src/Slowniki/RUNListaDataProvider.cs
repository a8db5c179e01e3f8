using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Slowniki.Resources;

namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Provider dla okna listy rejestrów naruszeń
    /// </summary>
    public class RUNListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RUNListaDataProvider"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public RUNListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // Key and fields must come from CDN.RejestrNaruszen.
            KeyField = "RUN_RUNID";
            AddFields("RUN_Lp", "RUN_DataNaruszenia", "RUN_CharakterNaruszenia", "RUN_LiczbaRekordow", "RUN_KategoriaDanych", "RUN_DataZgloszenia", "RUN_ImieNazwisko");
            // Only a value of exactly 1 shows 'Tak'; 0 or NULL show 'Nie'.
            AddExpression("CASE WHEN RUN_Zgloszone = 1 THEN 'Tak' ELSE 'Nie' END", "Zgloszone");
        }

        /// <summary>
        /// Metoda zwaraca klauzulę FROM dla zapytania pobierającego dane.
        /// </summary>
        /// <value>FROM </value>
        /// <remarks>Wymagana do przygotowania zapytania, które zwraca listę dostępnych rekordów.</remarks>
        protected override string From => "CDN.RejestrNaruszen A";
    }
}
