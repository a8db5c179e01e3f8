using System;
using System.Collections.Generic;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Slowniki.Resources;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Provider dla okna listy formatów archiwum bankowego
    /// </summary>
    public class BFNListaDataProvider : ListDataProviderBase
    {
        public bool CIV;

        /// <summary>
        /// Initializes a new instance of the <see cref="BFNListaDataProvider"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public BFNListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // The key must match the FROM table CDN.BnkFormatyNag.
            KeyField = "BFN_BFNID";
            AddFields("BFN_Nazwa", "BFN_Nieaktywny");
            // Only a value of exactly 1 shows 'TAK'; 0 or NULL give an empty string, not 'NIE'.
            AddExpression("CASE WHEN BFN_Standardowy = 1 THEN 'TAK' ELSE '' END", "Standardowy");
        }

        /// <summary>
        /// Metoda zwaraca klauzulę FROM dla zapytania pobierającego dane.
        /// </summary>
        /// <value>FROM </value>
        /// <remarks>Wymagana do przygotowania zapytania, które zwraca listę dostępnych rekordów.</remarks>
        protected override string From => "CDN.BnkFormatyNag A";

        /// <summary>
        /// Metoda umożliwia zdefiniowanie obowiązkowego filtra dla zapytania pobierającego listę dostępnych rekordów. Domyślnie nie zdefiniowana.
        /// </summary>
        /// <value>Predykat filtra obowiązkowego.</value>
        protected override string MandatoryFilter => $"BFN_BFNID > -1";


        /// <summary>
        /// Metoda umożliwia dodanie do listy wymaganych do odczytu pól dla zdefiniowanych w metadanych zapytaniach obliczeniowych <see cref="AttributeList"/>
        /// </summary>
        /// <param name="fields">pola zdefiniowane na podstawie columndataindex odczytane z metadanych. Pola do modyfikacji.</param>
        /// <remarks>Umożliwia dodanie do listy wymaganych do odczytu pól dla zdefiniowanych w metadanych zapytaniach obliczeniowych.</remarks>
        /// <exception cref="System.ArgumentNullException">parameter <paramref name="fields"/> cannot be null.</exception>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            // AddIfNotContains keeps the column from appearing twice when the metadata already
            // requests it.
            fields.AddIfNotContains("BFN_Nieaktywny");
        }
    }
}
