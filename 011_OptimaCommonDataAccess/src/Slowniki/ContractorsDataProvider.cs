using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Slowniki.Resources;

namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Provider dla okna listy kontrahentów
    /// </summary>
    public class ContractorsDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Set once in the constructor; it decides the mandatory filter.
        /// </summary>
        private readonly bool _oddzialowa;
        /// <summary>
        /// Initializes a new instance of the <see cref="ContractorsDataProvider"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public ContractorsDataProvider(IDataContext dataContext, bool oddzialowa) : base(dataContext)
        {
            _oddzialowa = oddzialowa;
            KeyField = "Knt_KntID";
            AddExpression($"Knt_Kod", "Kod");
            // The same spacing rule as for banks is used for three name lines: each space appears
            // only before a non-empty part.
            AddExpression($"Knt_Nazwa1 + SPACE(SIGN(LEN(Knt_Nazwa2))) + Knt_Nazwa2 + SPACE(SIGN(LEN(Knt_Nazwa3))) + Knt_Nazwa3", "Nazwa");
            AddExpression($"Knt_Email", "Email");
            AddExpression($"Knt_Telefon1", "Telefon1");
            AddExpression($"Knt_Telefon2", "Telefon2");
            AddExpression($"Knt_TelefonSms", "TelefonSms");
            AddExpression($"Knt_Miasto", "Miasto");
            AddExpression($"Knt_KodPocztowy", "KodPocztowy");
            AddExpression($"Knt_Ulica + SPACE(SIGN(LEN(Knt_NrDomu + Knt_NrLokalu))) + Knt_NrDomu + CASE WHEN Knt_NrLokalu = '' THEN '' ELSE '/' + Knt_NrLokalu END", "Adres");
            AddExpression($"Knt_Wojewodztwo", "Wojewodztwo");
            // The representatives detail is given id 0 here; the detail join is expected to fill
            // KnO_KntId through its RelationKey.
            AddDetailProviders(new ContractorsRepresentativesDataProvider(dataContext, 0));
        }

        /// <summary>
        /// Metoda zwaraca klauzulę FROM dla zapytania pobierającego dane.
        /// </summary>
        /// <value>FROM </value>
        /// <remarks>Wymagana do przygotowania zapytania, które zwraca listę dostępnych rekordów.</remarks>
        protected override string From => "CDN.Kontrahenci";

        /// <summary>
        /// Metoda umożliwia zdefiniowanie domyślnego sortowania listy.
        /// </summary>
        /// <value>Tablica kolumn sortowania</value>
        protected override string[] DefaultSorting => new string[] { "Kod ASC" };

        /// <summary>
        /// Metoda umożliwia zdefiniowanie obowiązkowego filtra dla zapytania pobierającego listę dostępnych rekordów. Domyślnie nie zdefiniowana.
        /// </summary>
        /// <value>Predykat filtra obowiązkowego.</value>
        protected override string MandatoryFilter => _oddzialowa ? "Knt_KntID != 2" : "";
    }
}
