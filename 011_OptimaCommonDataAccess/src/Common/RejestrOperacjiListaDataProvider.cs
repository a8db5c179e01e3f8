/*
 * Lists the whole operation log, with no filter by object, and shows operation and object-type
 * names in the UI language captured at construction.
 */
namespace Optima.Common.DataAccess.Common
{
	using System.Collections.Generic;
	using System.Threading;

	public class RejestrOperacjiListaDataProvider : ListDataProviderBase
	{
		public RejestrOperacjiListaDataProvider(IDataContext dataContext, bool useConfigDB)
			: base(dataContext, useConfigDB)
		{
			this.KeyField = "ROP_ROPID";
			this.AddFields(new[] { "ROP_ObiektID", "ROP_ObiektTyp", "ROP_ObiektNazwa", "ROP_Data", "ROP_Operator", "ROP_OperacjaTyp", "ROP_Opis" });
			this.AddExpression("ISNULL(ROPTOp_Nazwa, '')", "OperacjaNazwa");
			// C matches the exact object subtype and D matches the subtype-0 row of the same type.
			// ISNULL prefers C, so an entry with subtype 3 and no matching C row shows D's name.
			this.AddExpression("ISNULL(C.ROPTOb_Nazwa, D.ROPTOb_Nazwa)", "ObiektTypNazwa");
			this.lcid = Thread.CurrentThread.CurrentUICulture.LCID;
		}

		protected override string From
		{
			get
			{
				return
					string.Format(
						@"CDN.RejestrOperacji A 
LEFT JOIN CDN.RejestrOperacjiTypyOperacji B ON A.ROP_OperacjaTyp = B.ROPTOp_Typ AND B.ROPTOP_Jezyk={0}
LEFT JOIN CDN.RejestrOperacjiTypyObiektow C ON A.ROP_ObiektTyp = C.ROPTOb_Typ AND C.ROPTOb_Jezyk={0} AND A.ROP_ObiektSubTyp = C.ROPTOb_SubTyp
LEFT JOIN CDN.RejestrOperacjiTypyObiektow D ON A.ROP_ObiektTyp = D.ROPTOb_Typ AND D.ROPTOb_Jezyk={0} AND D.ROPTOb_SubTyp = 0",
						this.lcid);
			}
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);

			// Object id and type are always loaded, even when they are not displayed.
			if (fields.Contains("ROP_ObiektId") == false)
			{
				fields.Add("ROP_ObiektId");
			}

			if (fields.Contains("ROP_ObiektTyp") == false)
			{
				fields.Add("ROP_ObiektTyp");
			}
		}


		private readonly int lcid;
	}
}
