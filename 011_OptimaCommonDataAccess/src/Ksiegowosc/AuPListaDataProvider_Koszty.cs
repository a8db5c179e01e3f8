/*
 * Lists rows of CDN.AutoKoszty keyed by AuK_AuKId, selecting the seven AuK_ columns given to
 * AddFields, with no join, no computed expression and no extra required fields.
 */
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Ksiegowosc
{
	public class AuPListaDataProvider_Koszty : ListDataProviderBase
	{
		public AuPListaDataProvider_Koszty(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = "AuK_AuKId";

			AddFields(new[]
						{
							"AuK_Lp",
							"AuK_DataZap",
							"AuK_Dokument",
							"AuK_Wartosc",
							"AuK_Kategoria",
							"AuK_AuEID",
							"AuK_RokMies"
						});
		}

		protected override string From
		{
			get { return "CDN.AutoKoszty A"; }
		}

	}
}
