using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Slowniki.Resources;

namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Provider dla okna listy binarnych załączników
    /// </summary>

    public class DABListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DABListaDataProvider"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public DABListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // Key and fields come from CDN.DaneBinarne; DAB_Wartosc is read as part of every list
            // row.
            KeyField = "DAB_DABId";
            AddFields("DAB_Nazwa", "DAB_NazwaPliku", "DAB_Wartosc");
        }

        /// <summary>
        /// Metoda zwaraca klauzulę FROM dla zapytania pobierającego dane.
        /// </summary>
        /// <value>FROM </value>
        /// <remarks>Wymagana do przygotowania zapytania, które zwraca listę dostępnych rekordów.</remarks>
        protected override string From => "CDN.DaneBinarne A";

    

        /// <summary>
        /// Metoda umożliwia zdefiniowanie obowiązkowego filtra dla zapytania pobierającego listę dostępnych rekordów. Domyślnie nie zdefiniowana.
        /// </summary>
        /// <value>Predykat filtra obowiązkowego.</value>
        protected override string MandatoryFilter => $"DAB_Typ IS NULL";
    }
}
