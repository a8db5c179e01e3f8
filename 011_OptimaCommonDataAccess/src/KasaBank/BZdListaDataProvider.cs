/*
 * Lists events from CDN.BnkZdarzenia, left-joined to account, entity, category, collection scheme
 * and, for one document type, CDN.TraNag. Most computed columns split amounts into income and
 * expense by BZd_Kierunek (1 or -1), depending on settlement state and currency. Other columns
 * derive overdue days, display letters and split-payment VAT. The constructor registers everything
 * and switches on row processing. FieldExpressions exposes the base class's expression map.
 */
namespace Optima.Common.DataAccess.KasaBank
{
    using System.Collections.Generic;
	using Optima.Common.Enums;
	using Optima.Common.Helpers;

    public class BZdListaDataProvider : ListDataProviderBase 
	{
		private readonly string[] sortByFields;

		public BZdListaDataProvider(IDataContext dataContext) : base(dataContext)
		{
			// BZd_BZdID breaks ties between events with the same realisation date.
			sortByFields = new string[] { "BZd_DataReal", "BZd_BZdID" };
			this.KeyField = "BZd_BZdID";
			AddFields("BZd_BRaID", "BRa_Symbol", "BRa_Typ", "BZd_Kierunek", "BZd_Stan", "BZd_Rozliczono", "BZd_Rozliczono2", "BZd_Termin", "BZd_TerminR", "BZd_DataDok", "BZd_DataReal", 
            "BZd_DataRoz", "BZd_NumerPelny", "BZd_NumerObcy", "BZd_PodmiotTyp", "BZd_PodmiotID", "Pod_Kod", "Pod_Miasto", "Pod_Ulica", "Pod_Nip", "Pod_NipKraj", "BZd_Waluta", "BZd_WalutaDok", "BZd_RachunekNr", 
			"BZd_KursL", "BZd_KursM", "BZd_Opis", "BZd_Priorytet", "Kat_KodSzczegol", "BZd_DokumentTyp", "BZd_DokumentID", "BZd_CDCDataWyslania", "BZd_CDCKomunikat", "BZd_CDCDataKomunikatu", "BZd_ExpImpID", "SwN_Kod", "BZd_SplitPayKwotaVAT");
			// The number falls back from the external number, to the full number, to the
			// description.
			AddExpression( "CASE WHEN BZd_NumerObcy<>'' THEN BZd_NumerObcy ELSE (CASE WHEN BZd_NumerPelny<>'' THEN BZd_NumerPelny ELSE BZd_Opis END) END", "exprNumerDok" );
            // Due dates in year 2100 or later are shown as NULL.
            AddExpression( "CASE WHEN YEAR(BZd_Termin)<2100 THEN BZd_Termin ELSE null END", "exprTermin" );
            // Only CzesciowoRozliczony rows get a value. It counts days from the working day after
            // BZd_Termin, as computed by cdn.fn_GetWorkingDayAfter, up to now, and only when that
            // count is positive. A working day 10 days ago gives 10, while today or a future date
            // gives NULL.
            AddExpression( "CASE BZd_Rozliczono WHEN " + (int)BZdWBnkRozliczenie.CzesciowoRozliczony +
                " THEN (CASE WHEN YEAR(cdn.fn_GetWorkingDayAfter(BZd_Termin))<2100 AND DATEDIFF(d, cdn.fn_GetWorkingDayAfter(BZd_Termin), GetDate()) > 0 THEN DATEDIFF(d, cdn.fn_GetWorkingDayAfter(BZd_Termin), GetDate()) ELSE null END) ELSE null END",
            "exprPoTerminie" );

            // Same rule as exprPoTerminie, but the count starts at BZd_Termin itself, with no
            // working-day shift.
            AddExpression("CASE BZd_Rozliczono WHEN " + (int)BZdWBnkRozliczenie.CzesciowoRozliczony +
                  " THEN (CASE WHEN YEAR(BZd_Termin)<2100 AND DATEDIFF(d, BZd_Termin, GetDate()) > 0 THEN DATEDIFF(d, BZd_Termin, GetDate()) ELSE null END) ELSE null END",
           "exprWindykacjaPoTerminie");

            AddExpression( "CASE WHEN YEAR(BZd_DataReal)<2100 THEN BZd_DataReal ELSE null END", "exprDataReal" );
			// Direction 1 feeds the income columns and -1 the expense columns. Any other direction
			// leaves both NULL.
			AddExpression( "CASE BZd_Kierunek WHEN 1 THEN BZd_KwotaSys ELSE null END", 
							"exprPrzychodSys" );
			AddExpression( "CASE BZd_Kierunek WHEN 1 THEN BZd_Kwota ELSE null END", "exprPrzychod" );
			AddExpression( "CASE BZd_Kierunek WHEN -1 THEN BZd_KwotaSys ELSE null END", 
							"exprRozchodSys" );
			AddExpression( "CASE BZd_Kierunek WHEN -1 THEN BZd_Kwota ELSE null END", "exprRozchod" );
			// NieRozliczono rows give NULL. Other rows show the amount minus the settled amount.
			// For example, Kwota 1000, KwotaRoz 400 and direction 1 give exprPrzychodDoRozl 600
			// and exprRozchodDoRozl NULL.
			AddExpression( "CASE BZd_Rozliczono WHEN " + (int)BZdWBnkRozliczenie.NieRozliczono + 
				" THEN null ELSE CASE BZd_Kierunek WHEN 1 THEN BZd_KwotaSys-BZd_KwotaRozSys ELSE null END END",
							"exprPrzychodDoRozlSys" );
			AddExpression( "CASE BZd_Rozliczono WHEN " + (int)BZdWBnkRozliczenie.NieRozliczono + 
				" THEN null ELSE CASE BZd_Kierunek WHEN 1 THEN BZd_Kwota-BZd_KwotaRoz ELSE null END END",
							"exprPrzychodDoRozl" );
			AddExpression( "CASE BZd_Rozliczono WHEN " + (int)BZdWBnkRozliczenie.NieRozliczono + 
				" THEN null ELSE CASE BZd_Kierunek WHEN -1 THEN BZd_KwotaSys-BZd_KwotaRozSys ELSE null END END",
							"exprRozchodDoRozlSys" );
			AddExpression( "CASE BZd_Rozliczono WHEN " + (int)BZdWBnkRozliczenie.NieRozliczono + 
				" THEN null ELSE CASE BZd_Kierunek WHEN -1 THEN BZd_Kwota-BZd_KwotaRoz ELSE null END END",
							"exprRozchodDoRozl" );
			AddExpression( "CASE BZd_Kierunek WHEN 1 THEN BZd_KwotaRozSys ELSE null END", 
							"exprPrzychodRozlSys" );
			AddExpression( "CASE BZd_Kierunek WHEN 1 THEN BZd_KwotaRoz ELSE null END", "exprPrzychodRozl" );
			AddExpression( "CASE BZd_Kierunek WHEN -1 THEN BZd_KwotaRozSys ELSE null END", 
							"exprRozchodRozlSys" );
			AddExpression( "CASE BZd_Kierunek WHEN -1 THEN BZd_KwotaRoz ELSE null END", "exprRozchodRozl" );
			// An empty currency falls back to the system currency symbol, which is read when the
			// provider is constructed.
			AddExpression( "CASE WHEN BZd_Waluta<>'' THEN BZd_Waluta ELSE " + Context.OptimaAccess.SystemCurrencySymbol.ToSql() + " END", "exprWaluta" );
			AddExpression( "CASE WHEN BZd_WalutaDok<>'' THEN BZd_WalutaDok ELSE " + Context.OptimaAccess.SystemCurrencySymbol.ToSql() + " END", "exprWalutaDok" );
			// Rates are shown only for rows with a currency whose BZd_KursNumer differs from
			// KursNiePobrany.
			AddExpression( "CASE WHEN BZd_Waluta<>'' AND BZd_KursNumer<>" + (int)KursType.KursNiePobrany + " THEN BZd_KursL ELSE null END", "exprKursL" );
			AddExpression( "CASE WHEN BZd_Waluta<>'' AND BZd_KursNumer<>" + (int)KursType.KursNiePobrany + " THEN BZd_KursM ELSE null END", "exprKursM" );
			// SPACE(SIGN(LEN(x))) inserts one space only before a non-empty part. For example,
			// parts 'A', '' and 'C' give 'A C'.
			AddExpression( "Pod_Nazwa1 + SPACE(SIGN(LEN(Pod_Nazwa2))) + Pod_Nazwa2 + SPACE(SIGN(LEN(Pod_Nazwa3))) + Pod_Nazwa3", "exprNazwa" );
			// NieRozliczono gives '-' and Rozliczony gives 'R'. CzesciowoRozliczony gives 'N' when
			// nothing is settled yet and 'C' otherwise. Any other state gives '?'.
			AddExpression( "CASE BZd_Rozliczono WHEN " + (int)BZdWBnkRozliczenie.NieRozliczono + " THEN '-' " +
				" WHEN " + (int)BZdWBnkRozliczenie.CzesciowoRozliczony + " THEN (CASE WHEN BZd_KwotaRoz=0 THEN 'N' ELSE 'C' END) " +
				" WHEN " + (int)BZdWBnkRozliczenie.Rozliczony + " THEN 'R' ELSE '?' END", "exprRozliczono" );
            AddExpression("CASE WHEN BZd_TS_Export Is Not NULL THEN 'E' ELSE '' END", "exprE");
            
            AddExpression("Pod_Telefon1", "exprTelefon");

			// The VAT amount is shown only for split-payment events on OszczednoscioweKP accounts,
			// for a Kontrahent or Urzad entity, in the matching direction. Otherwise it is NULL.
			AddExpression($"CASE WHEN BZd_SplitPay <> 0 AND BRa_Typ = {(int)TypRachunkuKB.OszczednoscioweKP} AND (BZd_PodmiotTyp = {(int)SlownikKSIType.Kontrahent} OR BZd_PodmiotTyp = {(int)SlownikKSIType.Urzad}) AND BZd_Kierunek = 1 THEN BZd_SplitPayKwotaVAT ELSE null END", "exprSplitPayPrzychodVAT");
			AddExpression($"CASE WHEN BZd_SplitPay <> 0 AND BRa_Typ = {(int)TypRachunkuKB.OszczednoscioweKP} AND (BZd_PodmiotTyp = {(int)SlownikKSIType.Kontrahent} OR BZd_PodmiotTyp = {(int)SlownikKSIType.Urzad}) AND BZd_Kierunek = -1 THEN BZd_SplitPayKwotaVAT ELSE null END", "exprSplitPayRozchodVAT");
			this.EnableRowProcessing = true;
		}
		#region Protected properties - Właściwości zabezpieczone

		protected override string From
		{
            get
            {
				// All joins are LEFT, so events without an account, entity, category or scheme
				// still appear. TraNag is joined only for BZd_DokumentTyp = 1.
				return "CDN.BnkZdarzenia A LEFT OUTER JOIN CDN.BnkRachunki B ON A.BZD_Braid = B.BRA_Braid " +
					"LEFT OUTER JOIN CDN.PodmiotyView C ON (A.BZD_Podmiotid = C.POD_Podid AND A.BZd_PodmiotTyp = C.Pod_PodmiotTyp) " +
					"LEFT OUTER JOIN CDN.Kategorie D ON A.BZD_Katid = D.KAT_Katid " +
					"LEFT OUTER JOIN CDN.SchematyWindykacji E ON E.SwN_SwNID = A.BZd_WindykacjaSchematID " +
                    "LEFT OUTER JOIN CDN.TraNag F ON A.BZd_DokumentTyp = 1 AND F.TrN_TrNID = A.BZd_DokumentID";
            }
		}

        /// <summary>
        /// Besides the key columns, the six income/expense expression aliases are always requested.
        /// </summary>
        protected override void UpdateRequiredFields( IList<string> fields )
		{
            base.UpdateRequiredFields( fields );

            fields.AddIfNotContains( "BZd_NumerObcy" );
            fields.AddIfNotContains( "BZd_NumerPelny" );
            fields.AddIfNotContains( "BZd_Kierunek" );
            fields.AddIfNotContains( "BZd_Rozliczono2" );
            fields.AddIfNotContains( "BZd_DataReal" );
            fields.AddIfNotContains( "BZd_BZdID" );
            fields.AddIfNotContains( "BZd_BRaID" );
            fields.AddIfNotContains( "BRa_Symbol" );
            fields.AddIfNotContains( "BRa_Typ" );
            fields.AddIfNotContains( "BZd_PodmiotTyp" );
            fields.AddIfNotContains( "BZd_PodmiotID" );
            fields.AddIfNotContains( "BZd_Rozliczono" );
            fields.AddIfNotContains( "BZd_Termin" );
            fields.AddIfNotContains( "BZd_TerminR" );
            fields.AddIfNotContains( "BZd_DataRoz" );
            fields.AddIfNotContains( "BZd_Stan" );
            fields.AddIfNotContains( "BZd_DokumentTyp" );
            fields.AddIfNotContains( "BZd_DokumentID" );
			fields.AddIfNotContains( "BZd_Priorytet" );

			fields.AddIfNotContains( "exprPrzychod" );
			fields.AddIfNotContains( "exprRozchod" );
			fields.AddIfNotContains( "exprPrzychodDoRozlSys" );
			fields.AddIfNotContains( "exprPrzychodDoRozl" );
			fields.AddIfNotContains( "exprRozchodDoRozlSys" );
			fields.AddIfNotContains( "exprRozchodDoRozl" );
		}

        protected override string[] DefaultSorting
        {
            get { return sortByFields; }
        }
        #endregion


        /// <summary>
        /// Returns the fieldExpressions reference itself rather than a copy.
        /// </summary>
        public IDictionary<string, string> FieldExpressions
        {
            get
            {
                return fieldExpressions;
            }
        }
    }
}
