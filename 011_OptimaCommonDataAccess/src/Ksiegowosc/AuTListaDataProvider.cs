/*
 * Lists rows of CDN.AutoTrasy keyed by AuT_AuTId, with four plain AuT_ columns and no join,
 * expressions or extra required fields.
 */
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.Ksiegowosc
{
	public class AuTListaDataProvider : ListDataProviderBase
	{
		public AuTListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = "AuT_AuTId";

			AddFields(new[]
						{
							"AuT_Kod",
							"AuT_Cel",
							"AuT_Trasa",
							"AuT_Dlugosc"
						});
		}

		protected override string From
		{
			get { return "CDN.AutoTrasy A"; }
		}
	}
}
