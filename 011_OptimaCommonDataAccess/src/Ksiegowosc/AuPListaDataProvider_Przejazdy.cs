/*
 * Lists rows of CDN.AutoPrzejazd keyed by AuP_AuPId and adds two computed columns beside the plain
 * AuP_ fields.
 */
using Optima.Common.DataAccess.Querying;
using Optima.Common.DataAccess.Properties;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Ksiegowosc
{
	public class AuPListaDataProvider_Przejazdy : ListDataProviderBase
	{
		public AuPListaDataProvider_Przejazdy(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = "AuP_AuPId";

			AddFields(new[]
						{
							"AuP_Lp",
							"AuP_DataZap",
							"AuP_Dlugosc",
							"AuP_Cel",
							"AuP_Trasa",
							"AuP_Stawka",
							"AuP_AuEID",
							"AuP_RokMies",
							"AuP_Potwierdzil"
						});

			// nLstWartosc is rate times distance converted to DECIMAL(15,2), which rounds: 0.8358
			// * 120 = 100.296 gives 100.30.
			AddExpression("CONVERT(DECIMAL(15,2), AuP_Stawka*AuP_Dlugosc)", "nLstWartosc");
			// A value of 1 yields the localized Yes text, and any other value, NULL included,
			// yields the No text.
			AddExpression("CASE AuP_Potwierdzil WHEN 1 THEN '" + Properties.Resources.YesNoString_Yes + "' ELSE '" + Properties.Resources.YesNoString_No + "' END" , "Potwierdzil");
		}

		protected override string From
		{
			get { return "CDN.AutoPrzejazd A"; }
		}
	}
}
