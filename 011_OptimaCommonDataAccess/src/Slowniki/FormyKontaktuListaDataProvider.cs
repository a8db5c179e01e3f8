using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Slowniki.Resources;

namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Provider dla okna list do form kontaktu z konstruktorem formularza pozyskania zgody na przetwarzanie danych
    /// </summary>
    /// <seealso cref="Optima.Common.DataAccess.Slowniki.ListDataProviderBase" />
    public class FormyKontaktuListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormyKontaktuListaDataProvider"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public FormyKontaktuListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // Single-column list; the key must belong to CDN.RejestracjaZgodFormyKontaktu.
            KeyField = "RZFK_RZFKId";
            AddFields("RZFK_Nazwa");           
        }

        /// <summary>
        /// Metoda zwaraca klauzulę FROM dla zapytania pobierającego dane.
        /// </summary>
        /// <value>FROM </value>
        /// <remarks>Wymagana do przygotowania zapytania, które zwraca listę dostępnych rekordów.</remarks>
        protected override string From => "CDN.RejestracjaZgodFormyKontaktu A ";

        /// <summary>
        /// Metoda umożliwia zdefiniowanie domyślnego sortowania listy.
        /// </summary>
        /// <value>Tablica kolumn sortowania</value>
        protected override string[] DefaultSorting => new string[] { "RZFK_Nazwa" };
    }
}
