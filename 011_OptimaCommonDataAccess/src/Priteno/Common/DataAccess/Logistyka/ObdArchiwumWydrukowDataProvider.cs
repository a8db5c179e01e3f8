/*
 * Lists archived electronic print copies from CDN.WdrKopieElektroniczne for a grid, joined to the
 * subject view. Column names come from an ObdArchiwumWydrukowNames instance. The constructor
 * registers plain fields and computed SQL expressions under fixed aliases. UpdateRequiredFields
 * forces the id columns that later code reads, and rows sort with the newest print first.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Helper;

namespace Optima.Common.DataAccess.Logistyka
{
	public class ObdArchiwumWydrukowDataProvider : ListDataProviderBase
	{
		private readonly ObdArchiwumWydrukowNames names = new ObdArchiwumWydrukowNames();

		public ObdArchiwumWydrukowDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			OperatorHelper helper = new OperatorHelper(dataContext);
			KeyField = names.KeyId;
			AddFields(names.SelectListFields);
			// A NULL flag is shown as 0.
			AddExpression("IsNull(WdKE_Flaga, 0)", "WdKE_Flaga");
			AddExpression(SqlExpressions.ValueAsYesNo(names.EPracownik), "ePracownik");
			AddExpression(SqlExpressions.ValueAsYesNo(names.BIPoint), "BIPoint");
			AddExpression("Pod_Kod", "PodmiotAkronim");
			AddExpression(SqlExpressions.PodmiotyViewNazwaPelna(), "PodmiotNazwa");
			// Uses the surname stored with the print when there is one. An empty or NULL surname
			// (LEN of NULL is not > 0) falls back to the operator name from OperatorHelper, tagged
			// ' [KNF]'.
			AddExpression("CASE WHEN LEN(WdKE_PrnOpeNazwisko) > 0 THEN WdKE_PrnOpeNazwisko ELSE " + helper.SqlCaseForOpeName(names.PrnOpeId, ItemsToShow.All) + " + ' [KNF]' END", "Operator");
			AddExpression(SqlExpressions.SqlFormatDateAndTime(names.PrnDate), "DataWydruku");
			AddExpression(SqlExpressions.SqlDocTypeDescription(names.DocType, names.DocId), "TypDokumentu");
			AddExpression(SqlExpressions.SqlProcedureName(names.ProcId), "ProcedureName");
		}

		protected override string From
		{
			// The left join keeps prints that have no matching subject. For those rows the Pod_
			// columns, and so PodmiotAkronim, come back NULL.
			get { return "CDN.WdrKopieElektroniczne A LEFT OUTER JOIN CDN.PodmiotyView ON WdKE_ObjSubjectType=Pod_PodmiotTyp AND WdKE_ObjSubjectId=Pod_PodId"; }
		}

		/// <summary>
		/// Each id column is added once, even when the caller did not ask for it.
		/// </summary>
		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains(names.IBardId);
			fields.AddIfNotContains(names.ProcId);
			fields.AddIfNotContains(names.PrnDate);
			fields.AddIfNotContains(names.DocType);
			fields.AddIfNotContains(names.DocId);
			fields.AddIfNotContains(names.PodType);
			fields.AddIfNotContains(names.PodId);
			fields.AddIfNotContains(names.PrnName);
			fields.AddIfNotContains(names.EPracownik);
		}

		protected override string[] DefaultSorting
		{
			get { return new[] { names.PrnDate + " DESC" }; }
		}
	}
}
