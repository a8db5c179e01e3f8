/*
 * Lists WyposazenieAINag document headers with a status text. It gives ListDataProviderBase the
 * table, the columns that are always fetched and the default order.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.SrodkiTrwale
{
	public class WypAIListaDataProvider : ListDataProviderBase
	{
		public WypAIListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = Cdn.series.WypAIN_WypAINID;
			AddFields(Cdn.series.WypAIN_NumerPelny, Cdn.series.WypAIN_NumerString, Cdn.series.WypAIN_NumerNr,
				Cdn.series.WypAIN_Bufor, Cdn.series.WypAIN_DataDok, Cdn.series.WypAIN_Opis);

			// WypAIN_Bufor 0 gives 'Zatwierdzony'; any other value gives 'Bufor'.
			AddExpression("CASE WHEN WypAIN_Bufor=0 THEN 'Zatwierdzony' ELSE 'Bufor' END", "exprStatus");
		}

		protected override string From
		{
			get { return Cdn.tables.WyposazenieAINag; }
		}

		protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains(Cdn.series.WypAIN_NumerPelny);
			fields.AddIfNotContains(Cdn.series.WypAIN_Bufor);
		}

		/// <summary>
		/// Document date, then ID, so documents sharing a date keep a stable order.
		/// </summary>
		private readonly string[] defaultSorting = new[] { Cdn.series.WypAIN_DataDok, Cdn.series.WypAIN_WypAINID };
		protected override string[] DefaultSorting
		{
			get { return defaultSorting; }
		}

	}
}
