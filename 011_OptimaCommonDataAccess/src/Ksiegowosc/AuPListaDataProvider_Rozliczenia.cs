/*
 * Lists rows of CDN.AutoRozlicz keyed by AuR_AuRId. It left-joins CDN.Zaklady for Zak_Symbol and
 * adds a column with the month in words.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Ksiegowosc
{
	public class AuPListaDataProvider_Rozliczenia : ListDataProviderBase
	{
		public AuPListaDataProvider_Rozliczenia(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = "AuR_AuRId";

			AddFields(new[]
						{
							"AuR_PrzejMiesiac",
							"AuR_KosztMiesiac",
                            "AuR_KsiegMiesiac",
                            "AuR_RokMies",
							"AuR_AuEID",
							"AuR_KPRId",
							"Zak_Symbol"
						});

			// % 100 keeps the two lowest decimal digits of AuR_RokMies, so a value of 1205 passes
			// 5 to CDN.MiesiacSlownie.
			AddExpression("CDN.MiesiacSlownie(AuR_RokMies % 100)", "sLstMiesiac");
		}

		protected override string From
		{
			get { return "CDN.AutoRozlicz A LEFT OUTER JOIN CDN.Zaklady B ON B.Zak_ZakID = A.AuR_ZakID "; }
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);

			// AuR_KPRId and AuR_RokMies are loaded even when they are not displayed, and
			// AddIfNotContains adds each of them at most once.
			fields.AddIfNotContains("AuR_KPRId");
			fields.AddIfNotContains("AuR_RokMies");
		}
	}
}
