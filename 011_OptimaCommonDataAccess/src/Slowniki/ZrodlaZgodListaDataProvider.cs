using System;
using System.Collections.Generic;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Slowniki.Resources;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Provider dla okna listy źródeł pozyskania zgód
    /// </summary>
    /// <seealso cref="Optima.Common.DataAccess.Slowniki.ListDataProviderBase" />
    public class ZrodlaZgodListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZrodlaZgodListaDataProvider"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public ZrodlaZgodListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // Key and fields must come from CDN.RejestracjaZgodZrodlo.
            KeyField = "RZZ_RZZId";
            AddFields("RZZ_Nazwa", "RZZ_Nieaktywny");
        }

        /// <summary>
        /// Metoda zwaraca klauzulę FROM dla zapytania pobierającego dane.
        /// </summary>
        /// <value>FROM </value>
        /// <remarks>Wymagana do przygotowania zapytania, które zwraca listę dostępnych rekordów.</remarks>
        protected override string From => "CDN.RejestracjaZgodZrodlo A ";

        /// <summary>
        /// Metoda umożliwia zdefiniowanie domyślnego sortowania listy.
        /// </summary>
        /// <value>Tablica kolumn sortowania</value>
        protected override string[] DefaultSorting => new string[] { "RZZ_Nazwa" };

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
            fields.AddIfNotContains("RZZ_Nieaktywny");
        }
    }
}
