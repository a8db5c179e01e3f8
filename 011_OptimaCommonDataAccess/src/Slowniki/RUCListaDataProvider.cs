using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Slowniki.Resources;

namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Provider dla okna listy rejestrów czynności
    /// </summary>
    public class RUCListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RUCListaDataProvider"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public RUCListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // Key and fields must come from CDN.RejestrCzynnosci.
            KeyField = "RUC_RUCID";
            AddFields("RUC_KategorieOsob", "RUC_KategorieDanychOs", "RUC_KategorieOdbiorcow", "RUC_PlanowanyTermin", "RUC_Nazwa");
            // Correlated subquery per row; any PanstwaTrzecie row pointing at the register gives
            // 'Tak', none gives 'Nie'.
            AddExpression("CASE WHEN (SELECT COUNT(PaT_PaTID) FROM CDN.PanstwaTrzecie WHERE PaT_RUCID = RUC_RUCID) = 0 THEN 'Nie' ELSE 'Tak' END", "PanstwaTrzecie");
        }

        /// <summary>
        /// Metoda zwaraca klauzulę FROM dla zapytania pobierającego dane.
        /// </summary>
        /// <value>FROM </value>
        /// <remarks>Wymagana do przygotowania zapytania, które zwraca listę dostępnych rekordów.</remarks>
        protected override string From => "CDN.RejestrCzynnosci A";
    }
}
