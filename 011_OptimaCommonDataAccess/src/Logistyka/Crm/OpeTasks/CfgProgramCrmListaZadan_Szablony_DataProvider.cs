/*
 * Lists task templates with description, cycle and inactive flag, always loading the last two,
 * plus a computed Podzadania column.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka.Crm.OpeTasks {
	public class CfgProgramCrmListaZadan_Szablony_DataProvider : ListDataProviderBase {
		public CfgProgramCrmListaZadan_Szablony_DataProvider(IDataContext dataContext) : base(dataContext, true) {
			KeyField = "OpZS_OpZSId";
			AddFields("OpZS_Opis", "OpZS_Cykl", "OpZS_Nieaktywny");
			// Yields 1 when the template has any element row and 0 otherwise, so it is a flag
			// rather than a count.
			AddExpression(ListaZadan_Szablony_Consts.PodzadaniaCountQuery, "Podzadania");
		}

		protected override string From => "CDN.OpeListaZadanSzablony A";

		protected override void UpdateRequiredFields(IList<string> fields) {
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains("OpZS_Cykl");
			fields.AddIfNotContains("OpZS_Nieaktywny");
		}
	}

	public class ListaZadan_Szablony_Consts {
		/// <summary>
		/// Correlates on the outer query's OpZS_OpZSId, so it needs that column in scope.
		/// </summary>
		public static string PodzadaniaCountQuery => "CASE WHEN EXISTS (SELECT * FROM cdn.OpeListaZadanSzablonyElem WHERE OpZSE_SzablonId = OpZS_OpZSId) THEN 1 else 0 END";
	}
}
