/*
 * Lists fixed assets with their category, history-based values, and the dated settings,
 * responsible person, place of use and plant valid on a given date. The constructor turns both
 * dates into SQL literals once. The value subqueries and the From joins embed those literals, so a
 * different date needs a new provider. Computed columns sum TrwaleHist amounts up to a date, map
 * JPK enum codes to names, and re-expose the dated settings under SrT_ names.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Enums;

namespace Optima.Common.DataAccess.SrodkiTrwale
{
	public class SrTListaDataProvider : ListDataProviderBaseWithSubqueryExpressions
	{
		/// <summary>
		/// SQL literal for the valuation date in the server's dialect. The current-value subqueries
		/// and every date-window join use it.
		/// </summary>
		private string today;
		/// <summary>
		/// SQL literal for the opening date, used only by the WartPocz* subqueries.
		/// </summary>
		private string startOO;

		public SrTListaDataProvider(IDataContext dataContext, DateTime _today, DateTime _startOO)
			: base(dataContext)
		{
			today = _today.ToSql(DataContext.ServerType);
			startOO = _startOO.ToSql(DataContext.ServerType);
			KeyField = Cdn.series.SrT_SrTID;
			AddFields(Cdn.series.SrT_Typ, Cdn.series.SrT_Grupa, Cdn.series.SrT_Lp,
				Cdn.series.SrT_NrInwent, Cdn.series.SrT_KodKreskowy, Cdn.series.SrT_Nazwa, Cdn.series.SrT_KRST, 
				Cdn.series.SrT_Rodzaj, Cdn.series.SrT_WZestawie, Cdn.series.SrT_WBudowie, Cdn.series.SrT_DataZak, 
				Cdn.series.SrT_DataPrz, Cdn.series.SrT_DataLikw, Cdn.series.SrT_WartoscKoszt, Cdn.series.SrT_WartoscBilan,
				Cdn.series.SrT_Stan, Cdn.series.SrT_VaNID, Cdn.series.Kat_KodSzczegol, Cdn.series.SrT_Kategoria,
				Cdn.series.SrOO_PrcImieNazwisko, Cdn.series.SrMU_Nazwa, Cdn.series.Zak_Symbol);

			// The acceptance date is shown only for assets with SrT_WBudowie 0; otherwise it is
			// NULL.
			AddExpression("CASE WHEN SrT_WBudowie=0 THEN SrT_DataPrz ELSE null END", "exprDataPrz");
			// Each value column is a correlated subquery. It sums the asset's history rows dated
			// on or before the date literal, skipping document type 6. With no matching rows, SUM
			// yields NULL.
			AddExpression(string.Concat("(SELECT SUM(SrH_KwotaBilan) FROM ", Cdn.tables.TrwaleHist, " WHERE SrH_SrTID = SrT_SrTID AND SrH_DataOpe <= ", today, " AND SrH_TypDokumentu<>6)"), "WartBiezRokBilan");
			AddExpression(string.Concat("(SELECT SUM(SrH_KwotaKoszt) FROM ", Cdn.tables.TrwaleHist, " WHERE SrH_SrTID = SrT_SrTID AND SrH_DataOpe <= ", today, " AND SrH_TypDokumentu<>6)"), "WartBiezacaKoszt");
			// Net balance value is summed SrH_KwotaBilan minus summed SrH_KwotaUm. For example,
			// balance amounts of 1000 and 200 with KwotaUm of 300 give 900.
			AddExpression(string.Concat("(SELECT SUM(SrH_KwotaBilan) - SUM(SrH_KwotaUm) FROM ", Cdn.tables.TrwaleHist, " WHERE SrH_SrTID = SrT_SrTID AND SrH_DataOpe <= ", today, " AND SrH_TypDokumentu<>6)"), "WartNettoBilan");
			// SrT_UlgaInwestyc is subtracted outside the subquery: 5000 cost, 1200 KwotaAm and 300
			// in SrT_UlgaInwestyc give 3500. A history-less asset gets NULL. A refers to the
			// Trwale alias set in From.
			AddExpression(string.Concat("(SELECT SUM(SrH_KwotaKoszt) - SUM(SrH_KwotaAm) FROM ", Cdn.tables.TrwaleHist, " WHERE SrH_SrTID = A.SrT_SrTID AND SrH_DataOpe <= ", today, " AND SrH_TypDokumentu<>6) - SrT_UlgaInwestyc"), "WartNettoKoszt");
			// The same balance and cost sums, cut off at the opening date instead of today.
			AddExpression(string.Concat("(SELECT SUM(SrH_KwotaBilan) FROM ", Cdn.tables.TrwaleHist, " WHERE SrH_SrTID = SrT_SrTID AND SrH_DataOpe <= ", startOO, " AND SrH_TypDokumentu<>6)"), "WartPoczRokBilan");
			AddExpression(string.Concat("(SELECT SUM(SrH_KwotaKoszt) FROM ", Cdn.tables.TrwaleHist, " WHERE SrH_SrTID = SrT_SrTID AND SrH_DataOpe <= ", startOO, " AND SrH_TypDokumentu<>6)"), "WartPoczRokKoszt");


			// The CASE is generated from the enum. Each WHEN holds a member's integer value and
			// each THEN its ToName() text as an SQL literal. A stored code not listed here has no
			// ELSE and yields NULL.
			AddExpression(
				"CASE SrT_JpkRodzajDokNabycia " +
					string.Format("WHEN {0} THEN {1} ", (int)SrodekTrwalyJpkRodzajDokNabycia.ZakupZagr, SrodekTrwalyJpkRodzajDokNabycia.ZakupZagr.ToName().ToSql()) +
					string.Format("WHEN {0} THEN {1} ", (int)SrodekTrwalyJpkRodzajDokNabycia.ZakupKrajowy, SrodekTrwalyJpkRodzajDokNabycia.ZakupKrajowy.ToName().ToSql()) +
					string.Format("WHEN {0} THEN {1} ", (int)SrodekTrwalyJpkRodzajDokNabycia.WytworzenieSrodkaTrwalego, SrodekTrwalyJpkRodzajDokNabycia.WytworzenieSrodkaTrwalego.ToName().ToSql()) +
					string.Format("WHEN {0} THEN {1} ", (int)SrodekTrwalyJpkRodzajDokNabycia.WytworzenieWartoscNiematerialnych, SrodekTrwalyJpkRodzajDokNabycia.WytworzenieWartoscNiematerialnych.ToName().ToSql()) +
					string.Format("WHEN {0} THEN {1} ", (int)SrodekTrwalyJpkRodzajDokNabycia.DarowiznaZExemptOd01072003, SrodekTrwalyJpkRodzajDokNabycia.DarowiznaZExemptOd01072003.ToName().ToSql()) +
					string.Format("WHEN {0} THEN {1} ", (int)SrodekTrwalyJpkRodzajDokNabycia.DarowiznaZExemptDo01072003, SrodekTrwalyJpkRodzajDokNabycia.DarowiznaZExemptDo01072003.ToName().ToSql()) +
				"END", "exprJpkRodzajDokNabycia");


			// The same enum-driven mapping for the removal reason, over its eight listed members.
			AddExpression(
				"CASE SrT_JpkPrzyczynaWykreslenia " +
					string.Format("WHEN {0} THEN {1} ", (int)SrodekTrwalyJpkPrzyczynaWykreslenia.SprzedazZysk, SrodekTrwalyJpkPrzyczynaWykreslenia.SprzedazZysk.ToName().ToSql()) +
					string.Format("WHEN {0} THEN {1} ", (int)SrodekTrwalyJpkPrzyczynaWykreslenia.SprzedazStrata, SrodekTrwalyJpkPrzyczynaWykreslenia.SprzedazStrata.ToName().ToSql()) +
					string.Format("WHEN {0} THEN {1} ", (int)SrodekTrwalyJpkPrzyczynaWykreslenia.Likwidacja, SrodekTrwalyJpkPrzyczynaWykreslenia.Likwidacja.ToName().ToSql()) +
					string.Format("WHEN {0} THEN {1} ", (int)SrodekTrwalyJpkPrzyczynaWykreslenia.Stwierdzenie, SrodekTrwalyJpkPrzyczynaWykreslenia.Stwierdzenie.ToName().ToSql()) +
					string.Format("WHEN {0} THEN {1} ", (int)SrodekTrwalyJpkPrzyczynaWykreslenia.Darowizna, SrodekTrwalyJpkPrzyczynaWykreslenia.Darowizna.ToName().ToSql()) +
					string.Format("WHEN {0} THEN {1} ", (int)SrodekTrwalyJpkPrzyczynaWykreslenia.ZmianaWartosci, SrodekTrwalyJpkPrzyczynaWykreslenia.ZmianaWartosci.ToName().ToSql()) +
					string.Format("WHEN {0} THEN {1} ", (int)SrodekTrwalyJpkPrzyczynaWykreslenia.ReorganizacjaSpolki, SrodekTrwalyJpkPrzyczynaWykreslenia.ReorganizacjaSpolki.ToName().ToSql()) +
					string.Format("WHEN {0} THEN {1} ", (int)SrodekTrwalyJpkPrzyczynaWykreslenia.ZniszczenieUszkodzenie, SrodekTrwalyJpkPrzyczynaWykreslenia.ZniszczenieUszkodzenie.ToName().ToSql()) +
				"END", "exprJpkPrzyczynaWykreslenia");

			// These aliases take KRST and both rates from the TrwaleZapisyHist row whose range
			// covers today. The columns named SrT_KRST, SrT_Stawka and SrT_StawkaBil therefore
			// hold that dated setting, or NULL when no row covers today.
			AddExpression("SrZH_KRST", "SrT_KRST");
			AddExpression("SrZH_Stawka", "SrT_Stawka");
			AddExpression("SrZH_StawkaBil", "SrT_StawkaBil");
		}

		protected override string From
		{
			get
			{
				// Open-ended ranges in the dated tables are closed with these defaults before the
				// BETWEEN test.
				string defMin = DateTimeExtensions.DefaultMinValue.ToSql(DataContext.ServerType);
				string defMax = DateTimeExtensions.DefaultMaxValue.ToSql(DataContext.ServerType);
				// Every join is an outer join, so an asset lacking a category, dated setting,
				// person, place or plant is still listed. Trwale must stay aliased A, because the
				// WartNettoKoszt subquery refers to A.SrT_SrTID.
				return Cdn.tables.Trwale + " A LEFT OUTER JOIN " 
					+ Cdn.tables.Kategorie + " B ON B.Kat_KatID = A.SrT_KatID "
					+ "LEFT OUTER JOIN cdn.TrwaleZapisyHist H ON H.SrZH_SrTID = A.SrT_SrTID AND " + today + " BETWEEN IsNull(H.SrZH_DataOd, " + defMin + ") AND IsNull(H.SrZH_DataDo, " + defMax + ") "
					+ "LEFT OUTER JOIN cdn.TrwaleOsobyOdpowiedzialne O ON O.SrOO_SrTID = A.SrT_SrTID AND " + today + " BETWEEN IsNull(O.SrOO_DataOd, " + defMin + ") AND IsNull(O.SrOO_DataDo, " + defMax + ") "
					+ "LEFT OUTER JOIN cdn.TrwaleMiejscaUzytkowania M ON M.SrMU_SrTID = A.SrT_SrTID AND " + today + " BETWEEN IsNull(M.SrMU_DataOd, " + defMin + ") AND IsNull(M.SrMU_DataDo, " + defMax + ") "
					+ "LEFT OUTER JOIN CDN.Zaklady Z ON Z.Zak_ZakID = A.SrT_ZakID";
			}
		}
		
		protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			// Kind and state, plus the two JPK name columns by alias, are added only when absent.
			fields.AddIfNotContains(Cdn.series.SrT_Rodzaj);
			fields.AddIfNotContains(Cdn.series.SrT_Stan);
			fields.AddIfNotContains("exprJpkRodzajDokNabycia");
			fields.AddIfNotContains("exprJpkPrzyczynaWykreslenia");
		}

		/// <summary>
		/// Type, then group, then ordinal.
		/// </summary>
		private readonly string[] defaultSorting = new[] { Cdn.series.SrT_Typ, Cdn.series.SrT_Grupa, Cdn.series.SrT_Lp };
		protected override string[] DefaultSorting
		{
			get { return defaultSorting; }
		}

		protected override IFilterBuilder CreateKeyFilter(object value)
		{
			// Builds an equality filter on SrT_SrTID.
			return DataContext.Where.Equals(KeyField, value);
		}
	}
}
