using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Slowniki.Resources;

namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Provider dla okna odczytu zgód przypisannych podmiotowi
    /// </summary>
    /// <seealso cref="Optima.Common.DataAccess.Slowniki.ListDataProviderBase" />
    public class PodmiotZgodyListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PodmiotZgodyListaDataProvider"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public PodmiotZgodyListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // Title, version and category come from left joins, so they are NULL when the consent
            // text or its category is missing, while the consent row still appears.
            KeyField = "PRZ_PRZId";
            AddFields("RZT_Tytul", "RZT_Wersja", "RZK_Nazwa", "PRZ_DataWyrazenia");
        }

        /// <summary>
        /// Metoda zwaraca klauzulę FROM dla zapytania pobierającego dane.
        /// </summary>
        /// <value>FROM </value>
        /// <remarks>Wymagana do przygotowania zapytania, które zwraca listę dostępnych rekordów.</remarks>
        protected override string From => "CDN" +
                                          ".PodmiotRejestracjaZgod A left join CDN.RejestracjaZgodTresc B ON A.PRZ_TrescZgodyId = B.RZT_RZTId " +
                                          "left join CDN.RejestracjaZgodKategorie C ON B.RZT_RZKID = C.RZK_RZKID";

        /// <summary>
        /// Metoda umożliwia zdefiniowanie domyślnego sortowania listy.
        /// </summary>
        /// <value>Tablica kolumn sortowania</value>
        protected override string[] DefaultSorting => new string[] { "RZT_Tytul" };
    }
}
