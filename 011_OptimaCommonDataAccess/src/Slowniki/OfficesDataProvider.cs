/*
 * Declares a list over CDN.Urzedy keyed by Urz_UrzID in which every column is an aliased
 * expression. Callers see names such as Kod, Nazwa and Adres instead of Urz_ columns.
 */
using CDNBase;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
    public class OfficesDataProvider : ListDataProviderBase
    {
		public OfficesDataProvider(IDataContext dataContext) : base(dataContext)
		{
			KeyField = "Urz_UrzID";

			AddExpression("Urz_Akronim",		"Kod"			); 
			AddExpression("Urz_Nazwa1",			"Nazwa"			);
			AddExpression("Urz_Email",			"Email"			);
			AddExpression("Urz_Telefon",		"Telefon1"		);
			// Telefon2 is always NULL here; the column exists but has no source value.
			AddExpression("NULL",               "Telefon2"		);
			AddExpression("Urz_TelefonSms",     "TelefonSms"		);
			AddExpression("Urz_Miasto",			"Miasto"		);
			AddExpression("Urz_KodPocztowy",	"KodPocztowy"	);
			// The street comes first, followed by one space only if the house or flat number is
			// non-empty, then the house number and '/flat' when there is a flat number. For
			// example, Main, 5, 2 gives 'Main 5/2'.
			AddExpression("Urz_Ulica + SPACE(SIGN(LEN(Urz_NrDomu + Urz_NrLokalu))) + Urz_NrDomu + CASE WHEN Urz_NrLokalu = '' THEN '' ELSE '/' + Urz_NrLokalu END", "Adres"); 
			AddExpression("Urz_Wojewodztwo",	"Wojewodztwo"	);
		}
		
		protected override string From 
		{
			get { return "CDN.Urzedy"; }
		}
		
		protected override string[] DefaultSorting
		{
			// The default sort uses the alias Kod, not Urz_Akronim.
			get { return new string[] {"Kod ASC"}; }
		}
	}
}
