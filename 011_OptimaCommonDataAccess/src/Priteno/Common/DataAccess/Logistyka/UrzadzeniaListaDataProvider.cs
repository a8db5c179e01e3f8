/*
 * Lists service devices from CDN.SrsUrzadzenia with their kind code and the names of the linked
 * customer and recipient subjects. It also supplies the pieces that
 * ListDataProviderBaseWithAttributesExpressions combines to show attribute values as columns: the
 * value expression, source tables, row filter, order field and binary key.
 */
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
	public class UrzadzeniaListaDataProvider : ListDataProviderBaseWithAttributesExpressions
	{
		public UrzadzeniaListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = "SrU_SrUId";
			AddFields(new[] { "SrU_Kod", "SrU_Nazwa", "SrU_EAN", "SrR_Kod", "SrU_PodmiotTyp", "SrU_PodmiotId", "SrU_OdbiorcaTyp", "SrU_OdbID" });
			// This is a correlated subquery run per row. TOP 1 keeps it to a single value, and a
			// missing subject gives NULL. The three name parts are joined with single spaces.
			AddExpression("(SELECT TOP 1 Pod_Nazwa1 + SPACE(1) + Pod_Nazwa2 + SPACE(1) + Pod_Nazwa3 FROM CDN.PodmiotyView WHERE Pod_PodmiotTyp = SrU_PodmiotTyp AND Pod_PodId = SrU_PodmiotId)", "Kontrahent");
			AddExpression("(SELECT TOP 1 Pod_Nazwa1 + SPACE(1) + Pod_Nazwa2 + SPACE(1) + Pod_Nazwa3 FROM CDN.PodmiotyView WHERE Pod_PodmiotTyp = SrU_OdbiorcaTyp AND Pod_PodId = SrU_OdbID)", "Odbiorca");
		}

		protected override string From
		{
			// The left join keeps devices that have no kind; for those, SrR_Kod is NULL.
			get { return "CDN.SrsUrzadzenia A LEFT OUTER JOIN CDN.SrsRodzajeU B ON B.SrR_SrRId = A.SrU_SrRId "; }
		}

		protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains("SrU_EAN");
			fields.AddIfNotContains("SrU_PodmiotTyp");
			fields.AddIfNotContains("SrU_PodmiotId");
			fields.AddIfNotContains("SrU_OdbiorcaTyp");
			fields.AddIfNotContains("SrU_OdbID");
		}

		protected override string[] DefaultSorting
		{
			get { return new[] { "SrU_Kod" }; }
		}

		protected override string CreateAttributeExpressionField(int attributeId)
		{
			// A linked binary record shows its name; otherwise the attribute's text value is
			// shown.
			return "CASE WHEN DAB_DABID IS NULL THEN TwA_WartoscTxt ELSE DAB_Nazwa END";
		}

		protected override string CreateAttributeExpressionFrom(int attributeId)
		{
			return "CDN.TwrAtrybuty LEFT OUTER JOIN CDN.DaneBinarne ON TwA_DABID = DAB_DABID";
		}

		protected override string CreateAttributeExpressionWhere(int attributeId)
		{
			// Ties the attribute row to the current device and definition. For example, 7 gives
			// TwA_SrUId = SrU_SrUId AND TwA_DeAId = 7.
			return string.Format("TwA_SrUId = SrU_SrUId AND TwA_DeAId = {0}", attributeId);
		}

		protected override string GetAttributeOrderField()
		{
			return "TwA_Lp";
		}

		protected override string GetBinaryAttributeKeyField()
		{
			return "DAB_DABID";
		}
	}
}
