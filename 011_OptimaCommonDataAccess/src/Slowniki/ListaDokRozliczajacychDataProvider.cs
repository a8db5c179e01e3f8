/*
 * Lists the BnkRozKwoty rows that link a BnkZdarzenia event to another document and shows, for
 * each row, the document on the opposite side. Results are sorted by BZd_Termin, then BRK_DataDok.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
	/// <summary>
	/// Klasa pobierająca listę dokumentów rozliczanych
	/// </summary>
	public class ListaDokRozliczajacychDataProvider : ListDataProviderBase
	{

		private readonly string[] defaultSortingFields = new[] 
                { 
                    "BZd_Termin", 
                    "BRK_DataDok"                 
                };

		public ListaDokRozliczajacychDataProvider(IDataContext dataContext) : base(dataContext)
		{
			KeyField = "BRK_BRKID";

			AddFields
				("BRK_DataDok", 
				"BZd_Termin", 
				"BRK_Kwota", 
				"BRK_Waluta"
				);

			// If the event is the left side (BRK_LDokTyp=1 with its id in BRK_LDokID), the right
			// side's type, id and number are shown; otherwise the left side's are shown. A row
			// L=(1, 42), P=(2, 77) seen from event 42 yields DokTyp 2 and DokID 77.
			AddExpression("CASE WHEN BRK_LDokTyp=1 AND BRK_LDokID=BZd_BZdID THEN BRK_PDokTyp ELSE BRK_LDokTyp END","DokTyp");
			AddExpression("CASE WHEN BRK_LDokTyp=1 AND BRK_LDokID=BZd_BZdID THEN BRK_PDokID ELSE BRK_LDokID END","DokID");
			AddExpression("CASE WHEN BRK_LDokTyp=1 AND BRK_LDokID=BZd_BZdID THEN BRK_PNumer ELSE BRK_LNumer END","NumerDok");
			// An empty BRK_Waluta shows the system currency symbol, which is read once at
			// construction and inlined as a literal.
			AddExpression("CASE WHEN BRK_Waluta<>'' THEN BRK_Waluta ELSE '" + Context.OptimaAccess.SystemCurrencySymbol + "' END"  ,"Waluta"); 
			}

		/// <summary>
		/// Źródło danych dla wszystkich pól listy
		/// </summary>
		protected override string From
		{
            // A row joins an event when that event stands on either side with type 1.
            get { return "cdn.BnkZdarzenia A JOIN cdn.BnkRozKwoty B ON (B.BRK_LDokTyp=1 AND B.BRK_LDokID=A.BZd_BZdID OR B.BRK_PDokTyp=1 AND B.BRK_PDokID=A.BZd_BZdID)"; }
		}

		protected override string[] DefaultSorting
		{
			get { return defaultSortingFields; }
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("DokTyp");
            fields.AddIfNotContains("DokID");
            fields.AddIfNotContains("NumerDok");
            fields.AddIfNotContains("BRK_DataDok");
            fields.AddIfNotContains("BZd_Termin");
            fields.AddIfNotContains("BRK_Kwota");
            fields.AddIfNotContains("Waluta");
        }
	}
}
