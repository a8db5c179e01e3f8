/*
 * Lists VAT register entries that fall into one VAT-7 declaration. Netto and Vat are summed per
 * entry from CDN.RejestrVat_DeklaracjaVAT7. UpdateVAT7Filter stores the function arguments and
 * builds the Where text. GetFrom later reads both, so the filter must be set before data is
 * loaded. FindRowByKey sets a one-shot flag so that its next GetFrom call returns the base tables
 * without the declaration join.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Ksiegowosc.Resources;
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.Ksiegowosc
{
    public class VaNListaVat7DataProvider : ListDataProviderBaseWithSubqueryExpressions
    {
		/// <summary>
		/// These fields hold the arguments for CDN.RejestrVat_DeklaracjaVAT7. All are 0 until
		/// UpdateVAT7Filter runs.
		/// </summary>
		private int lDeklRok = 0;
		private int lDeklMies = 0;
		private int lEkrTyp = 0;
		private int lEkrNieokreslony = 0;
		private int lEkrKwartal = 0;
		/// <summary>
		/// A one-shot switch. FindRowByKey sets it, and the next GetFrom clears it.
		/// </summary>
		private bool subQueryUseFlag = false;
        /// <summary>
        /// Holds the condition built by UpdateVAT7Filter. GetFrom applies it inside the declaration
        /// subquery, not in the outer query.
        /// </summary>
        private string  where = "";

		public VaNListaVat7DataProvider(IDataContext dataContext, int typRejestru) : base(dataContext) {

            KeyField = "VaN_VaNId";
            AddFields("VaN_Lp", "VaN_DataZap", "VaN_Dokument", "VaN_IdentKsieg",
                "VaN_KntNazwa1", "VaN_IdentKsieg", "VaN_Kategoria", "Rozliczono", "Netto", "Vat",
                "VaN_Rejestr", "VaN_Typ", "VaN_DeklRokMies", "VaN_KpRID", "VaN_RycID", "VaN_DekID",
                "VaN_KntNipE", "VaN_KntNipKraj", "VaN_Pesel", "VaN_ZakID", "Zak_Symbol", "VaN_KatID");

            // expresje
            AddExpression("case van_metodakasowa when 0 then VaN_DataObowiazkuPodatkowego else NULL end", "VaN_DataObowiazkuPodatkowego");
            AddExpression("case when van_metodakasowa = 0 and VaN_Typ=1 then VaN_DataPrawaOdliczenia else NULL end", "VaN_DataPrawaOdliczenia");
            // Built from the Netto and Vat columns that the D join supplies.
            AddExpression("Netto+Vat", "Brutto");
            AddExpression(VaNListaDataProvider.RozliczonoExpression("VaN"), "Rozliczono");
            AddExpression("CASE VaN_Finalny WHEN 1 THEN '-' ELSE CASE VaN_PodatekVAT WHEN 0 THEN '" + Optima.Common.DataAccess.Properties.Resources.YesNoString_No + "' ELSE '" + Optima.Common.DataAccess.Properties.Resources.YesNoString_Yes + "' END END", "PodatekVAT");
		    AddExpression("CASE WHEN KnT_PodatekVAT<>VaN_PodatekVat THEN '" + Optima.Common.DataAccess.Properties.Resources.Roznica + "' ELSE '" + Optima.Common.DataAccess.Properties.Resources.OK + "' END", "RoznicaVATCzynny");
            AddExpression(VaNListaDataProvider.KodyJPKV7(), "KodyJPKV7");
           
		    lDeklRok = lDeklMies = lEkrTyp = lEkrNieokreslony= lEkrKwartal = 0;
        }
        public string Where { get { return where; } private set { where = value; } }

        /// <summary>
        /// Raises the schema-changed event so consumers can reload the column layout.
        /// </summary>
        public void UpdateSchema() { RaiseSchemaChanged(true); }


        protected override string From 
        {get {return "CDN.VatNag A LEFT OUTER JOIN CDN.FormyPlatnosci B ON A.VAN_Fplid = B.FPL_Fplid LEFT OUTER JOIN CDN.Kategorie C ON A.VAN_Katid = C.KAT_Katid LEFT OUTER JOIN CDN.Zaklady Z ON A.VaN_ZakID = Z.Zak_ZakID LEFT OUTER JOIN CDN.Kontrahenci H ON H.KnT_KnTID = A.VaN_PodID AND H.KnT_PodmiotTyp = 1";}}
        /// <summary>
        /// Inner-joins the base tables with one row per VaN_VaNID from the declaration function.
        /// Only entries the function returns, after the dynamic filter, are listed. ISNULL turns a
        /// NULL sum into 0.
        /// </summary>
        protected override string GetFrom(System.Collections.Generic.IEnumerable<string> fieldNames, bool filtered, string filterExpression, out bool innerQueryUsed)
		{
			innerQueryUsed = false;
			if (!subQueryUseFlag)
				return dataContext.From(From)
					.Join(dataContext.Query.Select("VaN_VaNID AS D_Id, ISNULL(SUM(Netto),0) AS Netto, ISNULL(SUM(Vat),0) AS Vat")
						.From(string.Format("CDN.RejestrVat_DeklaracjaVAT7({0},{1},{2},{3},{4}) AS F", lDeklRok, lDeklMies, lEkrNieokreslony, lEkrTyp, lEkrKwartal)).Where(AllowAppendDynamicFilter?this.where:"")
						.GroupBy("VaN_VaNId").ToStringWithParenthesis(), "D", JoinType.Inner)
						.OnEquals("A", "VaN_VaNId", string.Empty, "D_Id").ToString();
			else
			{
				// Resetting the flag here means only the one call right after FindRowByKey skips
				// the declaration join.
				subQueryUseFlag = false;
				return dataContext.From(From).ToString();
			}
            
		}
        protected override string[] DefaultSorting { get { return new string[] { "VaN_Typ", "VaN_DeklRokMies", "VaN_DataZap", "VaN_Rejestr", "VaN_Lp", "VaN_VaNID" }; } }

	    protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);

			// Adds the sort columns so that every column used in ordering is loaded.
			foreach (string s in DefaultSorting)
				fields.AddIfNotContains(s);

            fields.AddIfNotContains("VaN_Dokument");
            fields.AddIfNotContains("VaN_DekID");
            fields.AddIfNotContains("VaN_KPRID");
            fields.AddIfNotContains("VaN_RycID");
            fields.AddIfNotContains("VaN_Pesel");
            fields.AddIfNotContains("VaN_ZakID");
            fields.AddIfNotContains("Zak_Symbol");
            fields.AddIfNotContains("VaN_KatID");
        }

		/// <summary>
		/// Returns null for a null, DBNull or empty key, and when no row matches. Otherwise it
		/// returns the first row loaded through the key filter. The caller's useDynamicFilter
		/// replaces AllowAppendDynamicFilter only for this load, and the previous value is put back
		/// afterwards.
		/// </summary>
		public override System.Data.DataRow FindRowByKey(object key, bool useDynamicFilter)
		{
			if (!key.IsNullOrDBNullOrStringEmpty())
			{
				subQueryUseFlag = true;
				bool savedUseDynamicFilter = AllowAppendDynamicFilter;
				AllowAppendDynamicFilter = useDynamicFilter;
				DataTable t = new DataTable();
				LoadAllData(t, new string[] { }, CreateKeyFilter(key).ToString(), null);
				AllowAppendDynamicFilter = savedUseDynamicFilter;
				if (t.Rows.Count > 0)
					return t.Rows[0];
			}
			return null;
		}

		/// <summary>
		/// Stores the function arguments and builds Where from sentinel-checked parameters. A value
		/// equal to its "all" sentinel adds no condition. The sentinels are 666 for lEkrDostawca; 2
		/// for lEkrRolnik, lEkrOdbiorcaTyp2, lEkrSprzedaz1 and lEkrSprzedaz2; and 10 for
		/// lEkrOdbiorcaTyp1, lEkrRodzajSpr and lEkrRodzajZak. lEkrTyp values other than 1 and 2 add
		/// only the common conditions.
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		public void UpdateVAT7Filter(	bool lEkrNieokreslony, bool lEkrKwartal, bool lEkrRok,
										int lDeklRok, int lDeklMies, int lEkrTyp, int lEkrOdliczenia,
										int lEkrRodzajZak, int lEkrDostawca, int lEkrRolnik,
										int lEkrOdbiorcaTyp1, int lEkrOdbiorcaTyp2, int lEkrSprzedaz1,
										int lEkrSprzedaz2, int lEkrDokumenty, int lEkrRodzajSpr,
										string sEkrRejestr, int lEkrZakID, int lEkrKatID, bool lEkrKatPoz, bool lEkrKat2Poz)
		{
			this.lDeklRok = lDeklRok;
			this.lDeklMies = lDeklMies;
			this.lEkrTyp = lEkrTyp;
			this.lEkrNieokreslony = lEkrNieokreslony ? 1 : 0;
			this.lEkrKwartal = lEkrKwartal ? 1 : 0;
			// lEkrRok takes precedence over lEkrKwartal. Both true gives 2, only the quarter gives
			// 1, and neither gives 0.
			this.lEkrKwartal = lEkrRok ? 2 : this.lEkrKwartal;

			var b0 = dataContext.Where.Condition();
			IFilterBuilder b1 = null;

			int iWliczaj0;
			if (lEkrTyp==1)
			{
				b0.And.Equals("VaN_Typ", 1);
				// lEkrOdliczenia equal to 3 adds no deduction condition at all.
				if (lEkrOdliczenia!=3)
				{
					iWliczaj0 = Context.ConfigAccess.GetIntValue("VAT7_Wliczaj0");
					b1 = dataContext.Where.In("VaT_Flaga", new object[] { 1, 4 }).Or.Equals("VaT_Stawka", 0, AppendIf.IsTrue, iWliczaj0 == 0);
					// With lEkrOdliczenia 0 the condition is VaT_Odliczenia=0 OR VaT_Flaga IN
					// (1,4), plus OR VaT_Stawka=0 when the VAT7_Wliczaj0 setting is 0.
					b0.And.Condition(dataContext.Where.Equals("VaT_Odliczenia", lEkrOdliczenia).Or.Condition(b1), AppendIf.IsTrue, lEkrOdliczenia == 0);
					// A non-zero lEkrOdliczenia gives the opposite shape. It requires that exact
					// value, excludes flags 1 and 4, and also excludes zero rate when
					// VAT7_Wliczaj0 is 0.
					b0.And.Equals("VaT_Odliczenia", lEkrOdliczenia, AppendIf.IsTrue, lEkrOdliczenia!=0).And.NotIn("VaT_Flaga", new object[] { 1, 4 }, AppendIf.IsTrue, lEkrOdliczenia != 0).And.NotEquals("VaT_Stawka", 0, AppendIf.IsTrue, lEkrOdliczenia != 0 && iWliczaj0 == 0);
				}
				// lEkrRodzajZak 8 and 9 select groups of purchase kinds, 10 means no filter, and
				// any other value is matched exactly.
				b0.And.In("VaT_RodzajZakupu", new object[] { 1, 4, 2, 7 }, AppendIf.IsTrue, lEkrRodzajZak == 8);
				b0.And.In("VaT_RodzajZakupu", new object[] { 3, 5, 6 }, AppendIf.IsTrue, lEkrRodzajZak == 9);
				b0.And.Equals("VaT_RodzajZakupu", lEkrRodzajZak, AppendIf.IsTrue, lEkrRodzajZak != 8 && lEkrRodzajZak != 9 && lEkrRodzajZak != 10);
				b0.And.Equals("VaN_Export", lEkrDostawca, AppendIf.IsTrue, lEkrDostawca != 666);
				b0.And.Equals("VaN_Rolnik", lEkrRolnik, AppendIf.IsTrue, lEkrRolnik != 2);

			}
			if (lEkrTyp == 2)
			{
				b0.And.Equals("VaN_Typ", 2)
					.And.Equals("VaN_Export", lEkrOdbiorcaTyp1, AppendIf.IsTrue, lEkrOdbiorcaTyp1 != 10)
					.And.Equals("VaN_Finalny", lEkrOdbiorcaTyp2, AppendIf.IsTrue, lEkrOdbiorcaTyp2 != 2)
					.And.Equals("VaN_Fiskalna", lEkrSprzedaz1, AppendIf.IsTrue, lEkrSprzedaz1 != 2)
					.And.Equals("VaN_Detal", lEkrSprzedaz2, AppendIf.IsTrue, lEkrSprzedaz2 != 2)
					.And.Equals("VaT_RodzajZakupu", lEkrRodzajSpr, AppendIf.IsTrue, lEkrRodzajSpr != 10);
			}
			// lEkrDokumenty 0 or 1 filters VaN_Wewnetrzna, and values of 2 or more do not. An
			// empty register name or the AllItem.Wszystkie value skips the register filter.
			b0.And.Equals("VaN_Wewnetrzna", lEkrDokumenty, AppendIf.IsTrue, lEkrDokumenty < 2)
				.And.Equals("VaN_Rejestr", sEkrRejestr, AppendIf.IsTrue, sEkrRejestr != Helper.AllItem.Wszystkie && sEkrRejestr.Length != 0)
				.And.Equals("VaN_ZakID", lEkrZakID, AppendIf.IsTrue, lEkrZakID != 0)
				.And.Equals("VaN_KatID", lEkrKatID, AppendIf.IsTrue, lEkrKatID != 0 && !lEkrKatPoz && !lEkrKat2Poz)
				.And.Equals("VaT_KatID", lEkrKatID, AppendIf.IsTrue, lEkrKatID != 0 && lEkrKatPoz && !lEkrKat2Poz)
				.And.Condition(dataContext.Where.Equals("VaT_KatID", lEkrKatID).Or.Equals("VaT_Kat2ID", lEkrKatID), AppendIf.IsTrue, lEkrKatID != 0 && lEkrKatPoz && lEkrKat2Poz)
				.And.Equals("VaT_Kat2ID", lEkrKatID, AppendIf.IsTrue, lEkrKatID != 0 && lEkrKat2Poz && !lEkrKatPoz);

            // Only stored here. It takes effect the next time GetFrom builds the query.
            Where = b0.ToString();

		}
    }
}
