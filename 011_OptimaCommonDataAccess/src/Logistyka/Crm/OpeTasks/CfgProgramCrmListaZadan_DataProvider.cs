/*
 * Lists operator tasks joined to their operators, adding an Operator display column, always
 * loading the requester id and sorting by due date, then by operator.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka.Crm.OpeTasks {
	public class CfgProgramCrmListaZadan_DataProvider : ListDataProviderBase {
		
		public CfgProgramCrmListaZadan_DataProvider(IDataContext dataContext) : base(dataContext, true) {
			KeyField = "OpZ_OpZId";
			AddFields("OpZ_Opis", "OpZ_OpeId", "OpZ_Termin", "OpZ_ZlecajacyId");
			// Falls back to the operator code when the trimmed surname is empty.
			AddExpression("CASE WHEN LEN(LTRIM(RTRIM(Ope_Nazwisko))) = 0 THEN Ope_Kod ELSE Ope_Nazwisko END", "Operator");
		}

		protected override string From {
			get {
				// Inner join, so a task whose operator row is absent is not listed.
				return "CDN.OpeListaZadan A " +
					"JOIN cdn.Operatorzy B ON B.Ope_OpeId = A.OpZ_OpeId";
			}
		}

		protected override void UpdateRequiredFields(IList<string> fields) {
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains("OpZ_ZlecajacyId");
		}

		protected override string[] DefaultSorting {
			get {
				return new[] { "OpZ_Termin" , "Operator"};
			}
		}
	}
}
