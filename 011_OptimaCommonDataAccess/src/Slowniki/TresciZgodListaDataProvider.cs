using System;
using System.Collections.Generic;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Slowniki.Resources;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Provider dla okna listy treści zgód na przetwarzanie danych
    /// </summary>
    /// <seealso cref="Optima.Common.DataAccess.Slowniki.ListDataProviderBase" />
    public class TresciZgodListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TresciZgodListaDataProvider"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public TresciZgodListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // RZK_Nazwa comes from a left join, so a text with no category still appears, with an
            // empty category name.
            KeyField = "RZT_RZTId";
            AddFields("RZT_Tytul", "RZT_ObowiazujeOd", "RZT_RZKID", "RZT_Nieaktywny", "RZT_Tresc", "RZK_Nazwa", "RZT_Wersja");                       
        }

        /// <summary>
        /// Metoda zwaraca klauzulę FROM dla zapytania pobierającego dane.
        /// </summary>
        /// <value>FROM </value>
        /// <remarks>Wymagana do przygotowania zapytania, które zwraca listę dostępnych rekordów.</remarks>
        protected override string From => "CDN.RejestracjaZgodTresc A left join CDN.RejestracjaZgodKategorie B ON A.RZT_RZKID = B.RZK_RZKID";

        /// <summary>
        /// Metoda umożliwia zdefiniowanie domyślnego sortowania listy.
        /// </summary>
        /// <value>Tablica kolumn sortowania</value>
        protected override string[] DefaultSorting => new string[] { "RZT_Tytul" };

        /// <summary>
        /// Metoda umożliwia dodanie do listy wymaganych do odczytu pól dla zdefiniowanych w metadanych zapytaniach obliczeniowych <see cref="M:Optima.Common.DataAccess.Attributes.AttributeList" />
        /// </summary>
        /// <param name="fields">pola zdefiniowane na podstawie columndataindex odczytane z metadanych. Pola do modyfikacji.</param>
        /// <remarks>Umożliwia dodanie do listy wymaganych do odczytu pól dla zdefiniowanych w metadanych zapytaniach obliczeniowych.</remarks>
        /// <exception cref="System.ArgumentNullException">parameter <paramref name="fields" /> cannot be null.</exception>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // The inactive flag is always read, even when its column is hidden.
            fields.AddIfNotContains("RZT_Nieaktywny");
        }
    }
}
