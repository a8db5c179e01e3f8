/*
 * Builds the list query for bank and cash entries from CDN.BnkZapisy. The constructor registers
 * plain columns and SQL CASE expressions that split amounts into income and expense, choose the
 * displayed number and currency, and turn settlement states into one-letter codes. From supplies
 * the joins, UpdateRequiredFields adds key and expression columns, and DefaultSorting orders rows
 * by report, position and id. KPR column names are passed in at construction, so they are fixed
 * for the provider's lifetime.
 */
using System.Collections.Generic;
using Npgsql;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.KasaBank
{
	public class BZpListaDataProvider : ListDataProviderBase
	{
		readonly string[] _defaultSorting;
		public BZpListaDataProvider(IDataContext dataContext, IDictionary<int, string> kolumnyKPR) : base(dataContext)
		{
			_defaultSorting = new[] { "BZp_BRpID", "BZp_BRpLp", "BZp_BZpID" };

			KeyField = "BZp_BZpID";

			AddFields(
				"BZp_BRaID",
				"BRa_Symbol",
				"BRa_MagazynWalut",
				"BRa_RozKur2SumaMW",
				"BZp_BRpID",
				"BZp_BRpLp",
				"BZp_Kierunek",
				"BZp_Rozliczono",
				"BZp_Rozliczono2",
				"BZp_RozliczonoMW",
				"BZp_DataDok",
				"BZp_Kierunek",
				"BZp_NumerObcy",
				"BZp_NumerPelny",
				"BZp_NumerString",
				"BZp_NumerNr",
				"BZp_PodmiotTyp",
				"BZp_PodmiotID",
				"Pod_Kod",
				"Pod_PodmiotTyp",
				"BZp_Nazwa1",
				"BZp_Nazwa2",
				"BZp_Nazwa3",
				"BZp_Miasto",
				"BZp_Adres2",
				"BZp_RachunekNr",
				"BZp_Waluta",
				"BZp_WalutaDok",
				"BZp_DataKur",
				"BZp_KursL",
				"BZp_KursM",
				"BZp_KontoPrzeciwstawne",
				"BZp_MagazynWalut",
				"Kat_KodSzczegol",
				"BZp_Opis",
				"BZp_KPRID",
				"BZp_KolumnaKPR",
				"Zak_Symbol",
				"BZp_ExpImpID",
				"BZp_SplitPay",
				"BZp_SplitPayZapisVAT"
				);

			// Read once and embedded in the currency expressions below as a SQL literal.
			string systemCurrencySymbol = Context.OptimaAccess.SystemCurrencySymbol;

			// A non-empty foreign document number wins over the full internal number.
			AddExpression("CASE WHEN BZp_NumerObcy<>'' THEN BZp_NumerObcy ELSE BZp_NumerPelny END", "exprNumerDok");
			// A BZp_Kierunek of 1 fills the income columns and -1 fills the expense columns,
			// leaving the other side null. The Sys variants always use the system-currency amount.
			// The others use BZp_Kwota only when a document currency (or, for WalRozl, the
			// settlement currency BZp_Waluta) is set.
			AddExpression("CASE BZp_Kierunek WHEN 1 THEN BZp_KwotaSys ELSE null END", "exprPrzychodSys");
			AddExpression("CASE BZp_Kierunek WHEN 1 THEN (CASE WHEN BZp_WalutaDok='' THEN BZp_KwotaSys ELSE BZp_Kwota END) ELSE null END", "exprPrzychod");
			AddExpression("CASE BZp_Kierunek WHEN 1 THEN (CASE WHEN BZp_Waluta='' THEN BZp_KwotaSys ELSE BZp_Kwota END) ELSE null END", "exprPrzychodWalRozl");
			AddExpression("CASE BZp_Kierunek WHEN -1 THEN BZp_KwotaSys ELSE null END", "exprRozchodSys");
			AddExpression("CASE BZp_Kierunek WHEN -1 THEN (CASE WHEN BZp_WalutaDok='' THEN BZp_KwotaSys ELSE BZp_Kwota END) ELSE null END", "exprRozchod");
			AddExpression("CASE BZp_Kierunek WHEN -1 THEN (CASE WHEN BZp_Waluta='' THEN BZp_KwotaSys ELSE BZp_Kwota END) ELSE null END", "exprRozchodWalRozl");
			// Gives the amount still to settle and the amount settled, by direction, with null for
			// NieRozliczono entries. For example, an income entry of 500 with 200 settled gives
			// 300 and 200.
			AddExpression("CASE BZp_Rozliczono WHEN " + ((int)BZdWBnkRozliczenie.NieRozliczono).ToString() + " THEN null ELSE CASE BZp_Kierunek WHEN 1 THEN BZp_Kwota-BZp_KwotaRoz ELSE null END END", "exprPrzychodDoRozl");
			AddExpression("CASE BZp_Rozliczono WHEN " + ((int)BZdWBnkRozliczenie.NieRozliczono).ToString() + " THEN null ELSE CASE BZp_Kierunek WHEN -1 THEN BZp_Kwota-BZp_KwotaRoz ELSE null END END", "exprRozchodDoRozl");
			AddExpression("CASE BZp_Rozliczono WHEN " + ((int)BZdWBnkRozliczenie.NieRozliczono).ToString() + " THEN null ELSE CASE BZp_Kierunek WHEN 1 THEN BZp_KwotaRoz ELSE null END END", "exprPrzychodRozl");
			AddExpression("CASE BZp_Rozliczono WHEN " + ((int)BZdWBnkRozliczenie.NieRozliczono).ToString() + " THEN null ELSE CASE BZp_Kierunek WHEN -1 THEN BZp_KwotaRoz ELSE null END END", "exprRozchodRozl");
			// Shown only for foreign-currency entries whose rate type is not Wybrany; otherwise
			// null.
			AddExpression("CASE WHEN BZp_Waluta<>'' AND BZp_KursNumer<>" + ((int)KursType.Wybrany).ToString() + " THEN BZp_DataKur ELSE null END", "exprDataKur");
			AddExpression("CASE WHEN BZp_Waluta<>'' AND BZp_KursNumer<>" + ((int)KursType.Wybrany).ToString() + " THEN BZp_KursL ELSE null END", "exprKursL");
			AddExpression("CASE WHEN BZp_Waluta<>'' AND BZp_KursNumer<>" + ((int)KursType.Wybrany).ToString() + " THEN BZp_KursM ELSE null END", "exprKursM");
			// An empty currency code means the system currency, so its symbol is shown instead.
			AddExpression("CASE WHEN BZp_Waluta<>'' THEN BZp_Waluta ELSE " + systemCurrencySymbol.ToSql() + " END", "exprWaluta");
			AddExpression("CASE WHEN BZp_WalutaDok<>'' THEN BZp_WalutaDok ELSE " + systemCurrencySymbol.ToSql() + " END", "exprWalutaDok");

			// SPACE(SIGN(LEN(x))) adds one space only before a non-empty part, so 'ABC', '' and
			// 'X' join as 'ABC X'.
			AddExpression("BZp_Nazwa1 + SPACE(SIGN(LEN(BZp_Nazwa2))) + BZp_Nazwa2 + SPACE(SIGN(LEN(BZp_Nazwa3))) + BZp_Nazwa3", "exprNazwa");
			// NieRozliczono gives '-' and Rozliczony gives 'R'. CzesciowoRozliczony gives 'N' when
			// nothing is settled yet and 'C' otherwise. Any other value gives '?'.
			AddExpression("CASE BZp_Rozliczono WHEN " + ((int)BZdWBnkRozliczenie.NieRozliczono).ToString() + " THEN '-'  WHEN " + ((int)BZdWBnkRozliczenie.CzesciowoRozliczony).ToString() + " THEN (CASE WHEN BZp_KwotaRoz=0 THEN 'N' ELSE 'C' END)  WHEN " + ((int)BZdWBnkRozliczenie.Rozliczony).ToString() + " THEN 'R' ELSE '?' END", "exprRozliczono");
			// Uses the same coding for currency-warehouse settlement, but '-' also covers entries
			// with BZp_MagazynWalut 0. The states are compared as the literals 1 and 2.
			AddExpression("CASE WHEN (BZp_MagazynWalut=0 OR BZp_RozliczonoMW=" + ((int)BZdWBnkRozliczenie.NieRozliczono).ToString() + ") THEN '-'"
					+ "  WHEN BZp_RozliczonoMW=" + 1.ToString() + " THEN (CASE WHEN BZp_KwotaRozMW=0 THEN 'N' ELSE 'C' END)"
					+ "  WHEN BZp_RozliczonoMW=" + 2.ToString() + " THEN 'R' ELSE '?' END", "exprRozliczonoMW");
			this.AddExpression("CASE WHEN BZp_SplitPay=1 THEN 'Tak' ELSE 'Nie' END", "exprSplitPay");
			this.AddExpression("CASE WHEN BZp_SplitPayZapisVAT=1 THEN 'Tak' ELSE 'Nie' END", "exprSplitPayZapisVAT");
			// Without a KPR map, every row gets the empty string literal.
			string addColumnCase = "''";
			if (kolumnyKPR != null && kolumnyKPR.Count > 0)
			{
				addColumnCase = "CASE BZp_KolumnaKPR";
				foreach (var col in kolumnyKPR)
				{
					// Key 0 gets no WHEN branch, so column 0 falls to ELSE ''. A map {7: name}
					// yields CASE BZp_KolumnaKPR WHEN 7 THEN <name via ToSql> ELSE '' END.
					if (col.Key != 0)
						addColumnCase += string.Format(" WHEN {0} THEN {1}", col.Key, col.Value.ToSql());
				}
				addColumnCase += " ELSE '' END";

			}
			
			AddExpression(addColumnCase, "exprKolumnaKPR");
			EnableRowProcessing = true;
		}

		/// <summary>
		/// Every join is left outer, so entries lacking a subject, category, report, account or
		/// establishment still appear, with nulls. Subjects must match on both id and type.
		/// </summary>
		protected override string From
		{
			get { return "CDN.BnkZapisy A " +
			             "LEFT OUTER JOIN CDN.PodmiotyView B " + 
						 "ON (A.BZP_Podmiotid = B.POD_Podid " +
						    "AND A.BZp_PodmiotTyp = B.Pod_PodmiotTyp)" +
						 "LEFT OUTER JOIN CDN.Kategorie C " + 
						 "ON A.BZP_Katid = C.KAT_Katid " +
						 "LEFT OUTER JOIN CDN.BnkRaporty D " + 
						 "ON A.BZP_Brpid = D.BRP_Brpid " +
						 "LEFT OUTER JOIN CDN.BnkRachunki E " + 
						 "ON A.BZP_Braid = E.BRA_Braid " +
						 "LEFT OUTER JOIN CDN.Zaklady Z " + 
						 "ON Z.Zak_ZakID = A.BZp_ZakID"; }
		}

		/// <summary>
		/// Adds the key and the columns the expressions read, skipping any already in the list.
		/// </summary>
		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains("BZp_Kierunek");
			fields.AddIfNotContains("BZp_NumerObcy");
			fields.AddIfNotContains("BZp_NumerPelny");
			fields.AddIfNotContains("BZp_BZpID");
			fields.AddIfNotContains("BZp_BRaID");
			fields.AddIfNotContains("BZp_BRpID");
			fields.AddIfNotContains("BRa_Symbol");
			fields.AddIfNotContains("BRa_RozKur2SumaMW");
			fields.AddIfNotContains("BRa_MagazynWalut");
			fields.AddIfNotContains("BZp_PodmiotTyp");
			fields.AddIfNotContains("BZp_PodmiotID");
			fields.AddIfNotContains("BZp_KPRID");
			fields.AddIfNotContains("BZp_Rozliczono");
		}

		protected override string[] DefaultSorting
		{
			get { return _defaultSorting; }
		}
	}
}
