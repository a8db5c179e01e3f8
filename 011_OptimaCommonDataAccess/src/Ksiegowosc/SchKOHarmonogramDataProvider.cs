/*
 * Supplies tree rows for the elements of CDN.OkresoweElem, keyed by element id with OkE_OkNId as
 * the parent key. The inner join drops elements that have no header. The left join repeats an
 * element once per schedule row, or keeps it once with NULL OkH_ columns.
 */
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.Ksiegowosc
{
	public class SchKOHarmonogramDataProvider : TreeDataProviderBase
	{
		public SchKOHarmonogramDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = "OkE_OkEId";
			ParentKeyField = "OkE_OkNId";

			AddFields(new[]
			{
				"OkN_Symbol",
				"OkE_Lp",
				"OkE_KontoWn",
				"OkE_KontoMa",
				"OkE_KwotaWartosc",
				"OkH_Data",
				"OkH_Kwota"
			});

			// All three columns call CDN.KwotaHarmonogramu with the same element and schedule date
			// and differ only in the first argument.
			AddExpression("CDN.KwotaHarmonogramu(2, OkE_OkEId, OkH_Data)", "SumaKwotHarmonogramu");
			AddExpression("CDN.KwotaHarmonogramu(1, OkE_OkEId, OkH_Data)", "KwotaZaksięgowana");
			AddExpression("CDN.KwotaHarmonogramu(3, OkE_OkEId, OkH_Data)", "SumaKwotZaksiegowanych");
		}

		protected override string From
		{
			get { return "CDN.OkresoweElem join CDN.OkresoweNag on (OkE_OkNId = OkN_OkNId) left outer join CDN.OkresoweHarmonogram OH on (OkH_OkEId = OkE_OkEId)"; }
		}
	}
}
