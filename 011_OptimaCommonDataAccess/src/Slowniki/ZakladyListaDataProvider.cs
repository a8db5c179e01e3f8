/*
 * Supplies a flat list over the CDN.Zaklady table keyed by Zak_ZakID. It selects plain columns
 * plus two computed ones, requires a subset of those columns, and orders rows by symbol, then
 * company name.
 */
namespace Optima.Common.DataAccess.Slowniki
{
	using System.Collections.Generic;
	using Optima.Common.DataAccess;
	using Optima.Common.Helpers;

    public class ZakladyListaDataProvider : ListDataProviderBase
    {
		public ZakladyListaDataProvider(IDataContext dataContext) : base(dataContext)
		{
			KeyField = "Zak_ZakID";
			
			AddFields(new string[]
                    {
                        "Zak_Symbol", 
                        "Zak_NazwaFirmy", 
                        "Zak_Ulica", 
                        "Zak_Miejscowosc", 
                        "Zak_Nieaktywny",
                        "Zak_NazwaZakladu",
                        "Zak_Domyslny"
                    });
			// Nazwa uses the company name when the plant name is empty, so a Zak_NazwaZakladu of
			// '' yields Zak_NazwaFirmy; a NULL plant name also fails the <> test and gives the
			// company name.
			AddExpression("CASE WHEN Zak_NazwaZakladu <> '' THEN Zak_NazwaZakladu ELSE Zak_NazwaFirmy END", "Nazwa");
			// Only a value of 1 gives 'Tak'; any other value, including NULL, gives 'Nie'.
			AddExpression("CASE WHEN Zak_Domyslny = 1 THEN 'Tak' ELSE 'Nie' END", "Domyslny");
		}
		
		protected override string From 
		{
			get { return "CDN.Zaklady A"; }		
		}
		
		protected override void UpdateRequiredFields(IList<string> fields)
		{
			// Zak_Ulica and Zak_Miejscowosc are selected but are not added to the required list.
			base.UpdateRequiredFields(fields);
			
			fields.AddIfNotContains("Zak_Symbol");
			fields.AddIfNotContains("Zak_NazwaFirmy");
			fields.AddIfNotContains("Zak_NazwaZakladu");
			fields.AddIfNotContains("Zak_Nieaktywny");
            fields.AddIfNotContains("Zak_Domyslny");
		}
		
		/// <summary>
		/// Zak_NazwaFirmy orders rows that share a Zak_Symbol.
		/// </summary>
		readonly string[] _defaultSorting = 
        {
        	"Zak_Symbol",
            "Zak_NazwaFirmy"
        };
		
		protected override string[] DefaultSorting 
		{
			get { return _defaultSorting; }
		}		
	}
}
