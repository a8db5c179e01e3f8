/*
 * Lists income bank events paired with their settled amounts that qualify for an interest note.
 * Each row joins an event to one settled amount through CDN.BnkRozRelacje, so an event appears
 * once per settlement. MandatoryFilter reads PodmiotTyp, PodmiotID, WalutaSymbol and NotaOdsID, so
 * they must be set before the query is built.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;
using Optima.Common.Licensing;

namespace Optima.Common.DataAccess.KasaBank
{
	public class KandydaciDoGeneracjiNODataProvider : ListDataProviderBase
	{
		int notaOdsID;
		int podmiotTyp;
		int podmiotID;
		string walutaSymbol;
		readonly string[] _defaultSorting;

		public int NotaOdsID
		{
			get { return notaOdsID; }
			set { notaOdsID = value; }
		}
		public int PodmiotTyp
		{
			get { return podmiotTyp; }
			set { podmiotTyp = value; }
		}
		public int PodmiotID
		{
			get { return podmiotID; }
			set { podmiotID = value; }
		}
		public string WalutaSymbol
		{
			get { return walutaSymbol; }
			set { walutaSymbol = value; }
		}

		public KandydaciDoGeneracjiNODataProvider(IDataContext dataContext): base(dataContext)
		{
			// Orders rows by due date, then by settled-amount id.
			_defaultSorting = new[] { "BZd_Termin", "BRK_BRKID" };

			KeyField = "BRK_BRKID";

			AddFields(
				"BZd_BZdID",
				"BZd_NumerObcy",
				"BZd_NumerPelny",
				"BZd_Opis",
				"BZd_Kwota",
				"BRK_Kwota",
				"BZd_Termin",
				"BZd_DataDok",
				"BRK_DataDok",
				"BZd_Waluta",
				"BZd_NieNaliczajOdsetek"
			);
						
			// The number falls back from the foreign number, to the full number, to the first 30
			// characters of the description.
			AddExpression("CASE WHEN BZd_NumerObcy<>'' THEN BZd_NumerObcy WHEN BZd_NumerPelny<>'' THEN BZd_NumerPelny ELSE CAST (BZd_Opis As VARCHAR(30)) END", "Numer");
			// Due dates in year 2100 or later are shown as empty.
			AddExpression("CASE WHEN YEAR(BZd_Termin)<2100 THEN BZd_Termin ELSE null END", "Termin");
			AddExpression("BZd_Kwota", "Kwota");
			AddExpression("CASE WHEN BZd_Waluta<>'' THEN BZd_Waluta ELSE " + Context.OptimaAccess.SystemCurrencySymbol.ToSql() + " END", "Waluta");
			AddExpression("BRK_DataDok", "DataZap");
			AddExpression("BRK_Kwota", "KwotaZap");

			ReplaceFieldNamesWithExpressionsWhenApplyingDynamicFilter = true;
		}

		protected override string From
		{
			get
			{
				return "CDN.BnkZdarzenia A " +
						"JOIN CDN.BnkRozRelacje RR ON RR.BRR_ZDokId = A.BZd_BZdID AND RR.BRR_ZDokTyp = 1 AND A.BZd_Kierunek = 1 " +
						"JOIN CDN.BnkRozKwoty B ON B.BRK_BRKID = RR.BRR_BRKID";
			}
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains("BZd_BZdID");
			fields.AddIfNotContains("BRK_BRKID");
			fields.AddIfNotContains("BZd_NumerObcy");
			fields.AddIfNotContains("BZd_NumerPelny");
			fields.AddIfNotContains("BZd_Opis");
			fields.AddIfNotContains("Numer");
			fields.AddIfNotContains("BZd_DataDok");
			fields.AddIfNotContains("BZd_Termin");
			fields.AddIfNotContains("Termin");
			fields.AddIfNotContains("BZd_Kwota");
			fields.AddIfNotContains("Kwota");
			fields.AddIfNotContains("BZd_Waluta");
			fields.AddIfNotContains("Waluta");
			fields.AddIfNotContains("BRK_DataDok");
			fields.AddIfNotContains("DataZap");
			fields.AddIfNotContains("BRK_Kwota");
			fields.AddIfNotContains("KwotaZap");
			fields.AddIfNotContains("BZd_NieNaliczajOdsetek");
		}

		protected override string MandatoryFilter
		{
			get
			{
				string filter = base.MandatoryFilter;
				// The event must be income, not itself an interest note, past the Zablokowane
				// state and in WalutaSymbol. It must also be settled after the working day
				// cdn.fn_GetWorkingDayAfter returns for its due date. For subject type 1, any
				// contractor whose Knt_GlID equals PodmiotID matches, and other types need an
				// exact id. Amounts on another note with NON_Bufor other than -1 are excluded, so
				// note NotaOdsID keeps its own items.
				string noClause = "BZd_DokumentTyp <> " + (int) BnkZdarzenieDokumentTyp.NotaOdsetkowa + " AND "
				                  + "BZd_Kierunek = 1 AND "
				                  + "BZd_Stan > " + (int) BnkZdarzenieStanType.Zablokowane + " AND " +
				                  $"(BZd_PodmiotTyp <> 1 AND BZd_PodmiotTyp = {PodmiotTyp} AND BZd_PodmiotID = {PodmiotID} OR BZd_PodmiotTyp = 1" +
				                  $" AND BZd_PodmiotTyp = {PodmiotTyp} AND BZd_PodmiotID IN (SELECT Knt_KntID FROM CDN.Kontrahenci WHERE Knt_GlID = {PodmiotID}))" +
				                  " AND BZd_Waluta = " + WalutaSymbol.ToSql() + " AND " +
				                  "cdn.fn_GetWorkingDayAfter(BZd_Termin) < BRK_DataDok" +
				                  " AND NOT EXISTS (SELECT * " +
				                  "FROM CDN.NotyOdsElem JOIN CDN.NotyOdsNag ON NOE_NONID = NON_NONID " +
				                  "WHERE NOE_BRKId = BRK_BRKId AND NON_Bufor <> -1 AND NON_NONID <> " + NotaOdsID + ")";
				// The licence decides which account-access function is used. In both cases it must
				// return 0 for the event's account and the logged-in operator.
				if (Context.LicenseManager.HasLicense(ProductEnumLicense.MAG_Plus))
				{
					noClause += " AND CDN.ZakazDoRachunkuPlus(BZd_BRaID, " + Context.LoginData.OperatorId + ", " + ((int)ZakazDoRachunkuTypEnum.RachunkiBankowe).ToString() + ", " + ((int)ZakazDoRachunkuTypAkcjaEnum.Odczyt).ToString() + ")=0 ";
				}
				else
				{
					noClause += " AND CDN.ZakazDoRachunku(BZd_BRaID, " + Context.LoginData.OperatorId + ")=0 ";
				}
				// The base filter is parenthesised so an OR inside it cannot escape the AND.
				if (!string.IsNullOrEmpty(filter))
					filter = "(" + filter + ") AND (" + noClause + ")";
				else
					filter = noClause;

				return filter;
			}
		}

		protected override string[] DefaultSorting
		{
			get { return _defaultSorting; }
		}

		public IDictionary<string, string> FieldExpressions
		{
			get { return fieldExpressions; }
		}
	}
}
