using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Slowniki.Resources;

namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Provider dla okna listy banków
    /// </summary>
    public class BanksDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BanksDataProvider"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public BanksDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // The columns are aliased to the shared names Kod, Nazwa, Email and so on, so one view
            // layout can show banks, contractors, representatives and employees.
            KeyField = "BNa_BNaID";
            AddExpression($"BNa_Akronim", "Kod");
            // SIGN(LEN(x)) is 1 for a non-empty second line and 0 otherwise, so the separating
            // space appears only when needed; for example 'Bank' with 'Polski' gives 'Bank
            // Polski', and with '' gives 'Bank'.
            AddExpression($"BNa_Nazwa1 + SPACE(SIGN(LEN(BNa_Nazwa2))) + BNa_Nazwa2", "Nazwa");
            AddExpression($"BNa_Email", "Email");
            AddExpression($"BNa_Telefon", "Telefon1");
            // Banks have no second phone column, so NULL keeps the column set the same as the
            // other providers.
            AddExpression($"NULL", "Telefon2");
            AddExpression($"BNa_TelefonSms", "TelefonSms");
            AddExpression($"BNa_Miasto", "Miasto");
            AddExpression($"BNa_KodPocztowy", "KodPocztowy");
            // A space follows the street only if the house or flat number is non-empty; '/flat' is
            // added only for a non-empty flat. For example 'Ulica', '5', '2' gives 'Ulica 5/2'.
            AddExpression($"BNa_Ulica + SPACE(SIGN(LEN(BNa_NrDomu + BNa_NrLokalu))) + BNa_NrDomu + CASE WHEN BNa_NrLokalu = '' THEN '' ELSE '/' + BNa_NrLokalu END", "Adres");
            AddExpression($"BNa_Wojewodztwo", "Wojewodztwo");
        }

        /// <summary>
        /// Metoda zwaraca klauzulę FROM dla zapytania pobierającego dane.
        /// </summary>
        /// <value>FROM </value>
        /// <remarks>Wymagana do przygotowania zapytania, które zwraca listę dostępnych rekordów.</remarks>
        protected override string From => "CDN.BnkNazwy";

        /// <summary>
        /// Metoda umożliwia zdefiniowanie obowiązkowego filtra dla zapytania pobierającego listę dostępnych rekordów. Domyślnie nie zdefiniowana.
        /// </summary>
        /// <value>Predykat filtra obowiązkowego.</value>
        protected override string MandatoryFilter => $"LEN(BNa_Numer) > 0";

        /// <summary>
        /// Metoda umożliwia zdefiniowanie domyślnego sortowania listy.
        /// </summary>
        /// <value>Tablica kolumn sortowania</value>
        protected override string[] DefaultSorting => new string[] { "Kod ASC" };
    }
}
