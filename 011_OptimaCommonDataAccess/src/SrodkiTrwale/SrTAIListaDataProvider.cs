/*
 * Lists TrwaleAINag document headers. The constructor registers the key, the columns and a
 * computed status. The overrides give ListDataProviderBase the table, the columns that are always
 * fetched and the default order.
 */
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;
namespace Optima.Common.DataAccess.SrodkiTrwale
{
	public class SrTAIListaDataProvider : ListDataProviderBase
	{
		public SrTAIListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = Cdn.series.SrTAIN_SrTAINID;
			AddFields(
				Cdn.series.SrTAIN_NumerPelny, Cdn.series.SrTAIN_NumerString, Cdn.series.SrTAIN_NumerNr,
				Cdn.series.SrTAIN_Bufor, Cdn.series.SrTAIN_DataDok, Cdn.series.SrTAIN_Opis);

			// Status is 'Zatwierdzony' only when SrTAIN_Bufor is 0. Any other value, such as 1,
			// gives 'Bufor'.
			AddExpression("CASE WHEN SrTAIN_Bufor=0 THEN 'Zatwierdzony' ELSE 'Bufor' END", "exprStatus");
		}

		protected override string From
		{
			get { return Cdn.tables.TrwaleAINag; }
		}

		protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains(Cdn.series.SrTAIN_NumerPelny);
			fields.AddIfNotContains(Cdn.series.SrTAIN_Bufor);
		}

		/// <summary>
		/// Sorts by date first, then by ID, so documents that share a date keep a stable order.
		/// </summary>
		private readonly string[] defaultSorting = new[] { Cdn.series.SrTAIN_DataDok, Cdn.series.SrTAIN_SrTAINID };

		protected override string[] DefaultSorting
		{
			get { return defaultSorting; }
		}
	}
}
