/*
 * Lists tax or similar offices from CDN.Urzedy with their category code, sorted by acronym, and
 * uses the acronym as the value of the base class's "all" item. Two computed columns join the name
 * parts and the address parts, inserting separators only when the later part is non-empty.
 */
using static Optima.Common.DataAccess.Helper.AllItem;
using Optima.Common.Helpers;

using System.Collections.Generic;

namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Pobiera dane slownikowe urzedow
    /// </summary>
    public class UrzListaDataProvider : AllItemDataProvider
    {
        readonly string[] defaultSortingColumns1 = new[] { "Urz_Akronim" };

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="dataContext">Kontekst danych</param>
        public UrzListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "Urz_UrzId";
            AddFields("Urz_Kod", "Urz_Akronim", "Urz_Nazwa1", "Urz_Nazwa2", "Urz_Miasto", "Urz_Ulica", "Urz_NrDomu", "Urz_NrLokalu",
                    "Urz_Telefon", "Urz_TypUrzedu", "Urz_TypUrzedu", "Urz_EMail", "Urz_KodPocztowy", "Urz_Poczta",
                    "Urz_Wojewodztwo", "Urz_URL", "Kat_KodSzczegol", "Urz_Nieaktywny");
            // SIGN(LEN(Urz_Nazwa2)) is 1 for a non-empty second name and 0 otherwise, so SPACE
            // adds a separator only when needed: "A" and "B" give "A B", while "A" and "" give
            // "A".
            AddExpression("Urz_Nazwa1 + SPACE(SIGN(LEN(Urz_Nazwa2))) + Urz_Nazwa2", "Nazwa12");
            // A space follows the street only when a house or flat number exists, and a flat
            // number is joined with "/". Street S, house 5 and flat 2 give "S 5/2"; with no flat,
            // "S 5".
            AddExpression("Urz_Ulica + SPACE(SIGN(LEN(Urz_NrDomu + Urz_NrLokalu))) + CASE WHEN Urz_NrLokalu<>'' THEN Urz_NrDomu + '/' + Urz_NrLokalu ELSE Urz_NrDomu END", "Ulica");
        }

        /// <summary>
        /// Klauzula From
        /// </summary>
        protected override string From
        {
            // The outer join keeps offices without a category, which show a NULL Kat_KodSzczegol.
            get { return "CDN.Urzedy A LEFT OUTER JOIN cdn.Kategorie ON Kat_KatID = Urz_KatID";}
        }

        /// <summary>
        /// Pobiera domyślne sortowanie
        /// </summary>
		protected override string[] DefaultSorting
        {
            get { return defaultSortingColumns1; }
        }

        /// <summary>
        /// Pobiera rodzaj elementu wszyscy
        /// </summary>
        protected override AllItemGenders AllItemGender
        {
            get { return AllItemGenders.NonMasculine; }
        }
        
        /// <summary>
        /// Pobiera pole dla elementu wszyscy
        /// </summary>
        protected override string AllItemValueField
        {
            get { return "Urz_Akronim"; }
        }

        /// <summary>
        /// Aktualizuje kolumny wymagane przez wyrażenia
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // The inactive flag is always fetched, even when that column is not displayed.
            fields.AddIfNotContains("Urz_Nieaktywny");
        }
    }
}
