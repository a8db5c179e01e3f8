using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Slowniki.Resources;

namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Provider dla okna listy rejestru uprawnionych do przetwarzania
    /// </summary>
    public class RUPListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RUPListaDataProvider"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public RUPListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // Pod_Kod comes from a left join on PodmiotyView, so it is NULL when no matching
            // subject exists.
            KeyField = "RUP_RUPID";
            AddFields("RUP_Lp", "Pod_Kod", "RUP_ImieNazwisko", "RUP_DataNadania", "RUP_DataUstania", "RUP_Opis");
            // Type 1 is shown as 'Kontrahent' without calling the function; other types show
            // 'Pracownik' when CDN.RejestrRodzaj returns 3, otherwise 'Wspólnik'.
            AddExpression("CASE WHEN RUP_PodmiotTyp = 1 THEN 'Kontrahent' WHEN CDN.RejestrRodzaj(RUP_PodID, RUP_PodmiotTyp) = 3 THEN 'Pracownik' ELSE 'Wspólnik' END", "Rodzaj");
        }

        /// <summary>
        /// Metoda zwaraca klauzulę FROM dla zapytania pobierającego dane.
        /// </summary>
        /// <value>FROM </value>
        /// <remarks>Wymagana do przygotowania zapytania, które zwraca listę dostępnych rekordów.</remarks>
        protected override string From => "CDN.RejestrUpowaznien A left outer join CDN.PodmiotyView B on (RUP_PodmiotTyp = Pod_PodmiotTyp and RUP_PodID = Pod_PodId)";
    }
}
