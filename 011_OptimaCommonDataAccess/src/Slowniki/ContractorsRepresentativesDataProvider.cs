using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Slowniki.Resources;

namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Provider detalu dla kontrahenta - przedstawiciele kontrahenta.
    /// </summary>
    public class ContractorsRepresentativesDataProvider : ListDataProviderBase, IDetailListDataProvider
    {
        /// <summary>
        /// Stored from the constructor but never used in the filter below; the link to the
        /// contractor goes through RelationKey.
        /// </summary>
        private readonly int _kntid;

        /// <summary>
        /// Initializes a new instance of the <see cref="ContractorsRepresentativesDataProvider"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        /// <param name="KntID">Identyfikator kontrahenta głównego</param>
        public ContractorsRepresentativesDataProvider(IDataContext dataContext, int KntID) : base(dataContext)
        {
            _kntid = KntID;
            KeyField = "KnO_KnOID";
            AddFields("KnO_KntID");
            // The surname is used for both Kod and Nazwa, so the columns match the other providers
            // that share this layout.
            AddExpression($"KnO_Nazwisko", "Kod");
            AddExpression($"KnO_Nazwisko", "Nazwa");
            AddExpression($"KnO_Email", "Email");
            AddExpression($"KnO_Telefon", "Telefon1");
            AddExpression($"KnO_GSM", "Telefon2");
            AddExpression($"KnO_TelefonSms", "TelefonSms");
            AddExpression($"KnO_Miasto", "Miasto");
            AddExpression($"KnO_KodPocztowy", "KodPocztowy");
            AddExpression($"KnO_Ulica + SPACE(SIGN(LEN(KnO_NrDomu + KnO_NrLokalu))) + KnO_NrDomu + CASE WHEN KnO_NrLokalu = '' THEN '' ELSE '/' + KnO_NrLokalu END", "Adres");
            AddExpression($"KnO_Wojewodztwo", "Wojewodztwo");
            AddExpression($"KnO_Tytul", "Tytul");
        }

        /// <summary>
        /// Metoda zwaraca klauzulę FROM dla zapytania pobierającego dane.
        /// </summary>
        /// <value>FROM </value>
        /// <remarks>Wymagana do przygotowania zapytania, które zwraca listę dostępnych rekordów.</remarks>
        protected override string From => "CDN.KntOsoby";

        /// <summary>
        /// Metoda umożliwia zdefiniowanie domyślnego sortowania listy.
        /// </summary>
        /// <value>Tablica kolumn sortowania</value>
        protected override string[] DefaultSorting => new string[] { "Kod ASC" };

        /// <summary>
        /// Metoda umożliwia zdefiniowanie obowiązkowego filtra dla zapytania pobierającego listę dostępnych rekordów. Domyślnie nie zdefiniowana.
        /// </summary>
        /// <value>Predykat filtra obowiązkowego.</value>
        protected override string MandatoryFilter
        {
            get
            {
                // The base filter is extended rather than replaced; " AND " is added only when the
                // base filter is non-empty, so an empty base gives just the inactive check.
                string filter = base.MandatoryFilter;
                if (filter.Length > 0) filter += " AND ";
                filter += @"KnO_Nieaktywny = 0";
                return filter;
            }
        }

        /// <summary>
        /// Metoda umożliwia dodanie do listy wymaganych do odczytu pól dla zdefiniowanych w metadanych zapytaniach obliczeniowych <see cref="AttributeList"/>
        /// </summary>
        /// <param name="fields">pola zdefiniowane na podstawie columndataindex odczytane z metadanych. Pola do modyfikacji.</param>
        /// <remarks>Umożliwia dodanie do listy wymaganych do odczytu pól dla zdefiniowanych w metadanych zapytaniach obliczeniowych.</remarks>
        /// <exception cref="System.ArgumentNullException">parameter <paramref name="fields"/> cannot be null.</exception>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // The contractor id must always be read so that detail rows can be matched to their
            // contractor.
            if (!fields.Contains("KnO_KntID")) fields.Add("KnO_KntID");
        }

        /// <summary>
        /// Metoda zwraca nazwę pola wypełnianego przy łączeniu detalu.
        /// </summary>
        [Localizable(false)]
        public string RelationKey => "KnO_KntId";
    }
}
