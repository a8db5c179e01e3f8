namespace Optima.Common.DataAccess.Handel
{
	using System.Collections.Generic ;

	using Optima.Common.Helpers ;

	public class PKAListaDataProvider : HaMagListaDataProvider
	{
		/// <summary>
		/// Currency symbol used when a document has no TrN_Waluta. It is read only when
		/// UpdateExpression runs, so a later change has no effect until that method is called
		/// again.
		/// </summary>
		public string SystemCurrencySymbol ;

		public PKAListaDataProvider( IDataContext dataContext )
			: base( dataContext )
		{
			// Starts as an empty string rather than null, so the conversion in
			// UpdateSystemCurrecnySymbolbExpression receives a string even if no symbol was set.
			this.SystemCurrencySymbol = string.Empty;

			KeyField = "TrN_TrNId" ;

			AddFields(
				"TrN_NumerPelny",
				"TrN_DataDok",
				"TrN_DataOpe", 
				"TrN_Termin", 
				"TrN_PodNazwa1", 
				"TrN_PodNazwa2", 
				"TrN_PodNazwa3", 
				"TrN_PodMiasto", 
				"TrN_Opis", 
				"TrN_RazemNetto", 
				"TrN_RazemBrutto",
				"TrN_StatusInt",
				"TrN_RazemVAT",
				"TrN_RazemNettoWal", 
				"TrN_RazemBruttoWal",
				"TrN_RazemVATWal",
				"TrN_Bufor", 
				"TrN_Fiskalna",
				"TrN_FaId",
				"TrN_Rodzaj",
				"TrN_StatusString",
				"TrN_OFFExportMag",
				"TrN_VaNId",
				"TrN_FiskalnaErr",
				"TrN_TypNB",
				"TrN_OFFPrawoDoAnulowania",
				"TrN_OFFPrawoDoFAPA",
				"TrN_DabId",
				"TrN_DekId",
				"TrN_TypDokumentu",
				"TrN_NumerString",
				"TrN_NumerObcy",
				"TrN_NumerNr",
				"TrN_Anulowany",
				"TrN_PodUlica",
				"TrN_PodAdres2",
				"TrN_DataWys",
				"TrN_DataOpe",
				"TrN_ZwrID",
				"TrN_MagZrdId",
				"TrN_PodmiotTyp",
				"TrN_KatID",
				"TrN_Fiskalna",
				"TrN_FiskalnaErr",
				"Trn_Korekta",
				"TrN_IsNId",
				"Kat_KodSzczegol",
				"Kat_KodOgolny",
				"TrN_TS_Export",
				"Mag_Symbol",
				"TrN_PreDekId",
				"TrN_TS_Wydr",
				"TrN_TS_Zatw",
				"TrN_PodNipE",
				"TrN_PodNipKraj" ) ;

			// The subject code comes from the PodmiotyView join aliased Pod in From, and is NULL
			// when no subject row matches.
			AddExpression("Pod.Pod_Kod", "Knt_PodKod"); 
			// SPACE(SIGN(LEN(x))) gives one space when x is non-empty and none when it is empty,
			// so the parts are joined with single spaces. For example, "Abc", "", "Def" gives
			// "Abc" + "" + "" + " " + "Def" = "Abc Def".
			AddExpression("Trn_PodNazwa1 + SPACE(SIGN(LEN(Trn_PodNazwa2))) + Trn_PodNazwa2 + SPACE(SIGN(LEN(Trn_PodNazwa3))) + Trn_PodNazwa3", "Trn_PodNazwa");
			AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko"); 
			AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
			// Removes hyphens from the NIP, so "12-34" becomes "1234", and exposes the result as
			// TrN_PodNip.
			AddExpression("REPLACE(TrN_PodNipE, '-', '')", "TrN_PodNip");
		}

		protected override string From
		{
			get
			{
				// D matches only relation rows with TrR_FaTyp = 313. Putting that test in the ON
				// clause keeps headers that have no such relation. The Pod join compares both the
				// id and the subject type, so an id matches only within its own subject type.
				return @"CDN.TraNag A
                        LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.TrN_KatID 
                        LEFT OUTER JOIN CDN.Magazyny C ON C.Mag_MagId = A.TrN_MagZrdId
                        LEFT OUTER JOIN CDN.TraNagRelacje D ON D.TrR_TrnId = A.TrN_TrNId AND D.TrR_FaTyp = 313 
                        LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp" ;
			}
		}

		readonly SummaryFilter summaryFilter = new SummaryFilter("Trn_Anulowany = 0", new string[] { "Trn_Anulowany" }) ;
		protected override SummaryFilter SummaryFilter
		{
			get { return this.summaryFilter; }
		}

		protected override string MandatoryFilter
		{
			// Restricts rows to headers with TrN_TypDokumentu = 313.
			get { return "TrN_TypDokumentu = 313" ; }
		}

		readonly string[] DefaultSortingArray = new string[] {
			"TrN_NumerString", 
			"TrN_NumerNr", 
			"TrN_Anulowany"
		} ;

		protected override string[] DefaultSorting
		{
			get { return this.DefaultSortingArray; }
		}

		protected override void UpdateRequiredFields( IList<string> fields )
		{
			// Base required fields come first, and each addition is skipped if the name is already
			// in the list.
			base.UpdateRequiredFields( fields ) ;
			
			fields.AddIfNotContains( "TrN_ZwrID" ) ;
			fields.AddIfNotContains( "TrN_Rodzaj" ) ;
			fields.AddIfNotContains( "TrN_Bufor" ) ;
			fields.AddIfNotContains( "TrN_TypNB" ) ;
			fields.AddIfNotContains( "TrN_VaNId" ) ;
			fields.AddIfNotContains( "TrN_DekId" ) ;
			fields.AddIfNotContains( "TrN_DabId" ) ;
			fields.AddIfNotContains( "TrN_Fiskalna" ) ;
			fields.AddIfNotContains( "TrN_FiskalnaErr" ) ;
			fields.AddIfNotContains( "TrN_StatusInt" ) ;
			fields.AddIfNotContains( "TrN_IsNId" ) ;
			fields.AddIfNotContains( "TrN_TS_Export" ) ;
			fields.AddIfNotContains( "TrN_FaId" ) ;
			fields.AddIfNotContains( "TrN_Anulowany" ) ;
			fields.AddIfNotContains( "TrN_NumerNr" ) ;
			fields.AddIfNotContains( "TrN_NumerString" ) ;
			fields.AddIfNotContains( "TrN_OFFPrawoDoAnulowania" ) ;
			fields.AddIfNotContains( "TrN_OFFPrawoDoFAPA" ) ;
			fields.AddIfNotContains( "TrN_NumerPelny" ) ;
			fields.AddIfNotContains( "TrN_MagZrdId" ) ;
			fields.AddIfNotContains( "Trn_Korekta") ;
			fields.AddIfNotContains( "TrN_RazemNetto" ) ;
			fields.AddIfNotContains( "TrN_RazemBrutto" ) ;
            fields.AddIfNotContains( "TrN_OFFExportMag" ) ;
			fields.AddIfNotContains( "TrN_PreDekId" ) ;
		}

		/// <summary>
		/// Wraps TrN_Waluta so that a NULL or empty currency falls back to SystemCurrencySymbol.
		/// The symbol is turned into SQL text by the data context's FieldValueConverter and placed
		/// at {0}. With a symbol set, a row whose TrN_Waluta is NULL shows that symbol.
		/// </summary>
		void UpdateSystemCurrecnySymbolbExpression()
		{
			AddExpression(
				string.Format(
					"CASE WHEN ISNULL(TrN_Waluta, '') = '' THEN {0} ELSE TrN_Waluta END", 
					this.DataContext.FieldValueConverter.ConvertValue(this.SystemCurrencySymbol, false)), "TrN_Waluta" );
		}

		public void UpdateExpression()
		{
			// The symbol's current value is copied into the SQL string here, so set
			// SystemCurrencySymbol before this call. The expression change is made between
			// BeginSchemaUpdate and EndSchemaUpdate.
			this.BeginSchemaUpdate();
			this.UpdateSystemCurrecnySymbolbExpression();
			this.EndSchemaUpdate( false );
		}
	}
}
