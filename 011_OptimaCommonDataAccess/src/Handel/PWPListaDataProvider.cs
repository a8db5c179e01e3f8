namespace Optima.Common.DataAccess.Handel
{
	using System.Collections.Generic ;

	using Optima.Common.Helpers ;

	public class PWPListaDataProvider : HaMagListaDataProvider
	{
		public PWPListaDataProvider( IDataContext dataContext )
			: base( dataContext )
		{
			KeyField = "TrN_TrNId" ;

			AddFields(
				"TRN_Numerpelny",
				"TRN_Dataope",
				"TRN_Opis",
				"TRN_Bufor",
				"TRN_Zwrid",
				"TrN_Rodzaj",
				"TRN_Dekid",
				"TRN_TS_Export",
				"TRN_Razemnetto",
				"TRN_Typdokumentu",
				"TRN_Datadok",
				"TRN_Numerstring",
				"TRN_Numernr",
				"TRN_Anulowany",
				"TRN_Katid",
				"TRN_Magzrdid",
				"TrN_RazemNetto",
				"KAT_Kodszczegol" ,
				"TrN_VaNId",
				"TrN_Korekta",
				"MAG_Symbol",
				"TrN_PreDekId",
				"TrN_TS_Wydr",
				"TrN_TS_EMail",
				"TrN_TS_Zatw" ) ;

			// Each CASE shows the surname, or the operator code when the surname is the empty
			// string. A NULL surname is not replaced.
			AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko"); 
			AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
			AddExpression("case when TrN_OpeEMailNazwisko = '' then TrN_OpeEMailKod else TrN_OpeEMailNazwisko end", "TrN_OpeEMailNazwisko");
		}

		/// <summary>
		/// Summary totals use only rows with Trn_Anulowany = 0, and Trn_Anulowany is passed as the
		/// column the condition uses.
		/// </summary>
		readonly SummaryFilter summaryFilter = new SummaryFilter("Trn_Anulowany = 0", new string[] { "Trn_Anulowany" }) ;
		protected override SummaryFilter SummaryFilter
		{
			get { return this.summaryFilter; }
		}

		protected override string From 
		{
			get
			{
				// Left joins keep documents that have no category or warehouse, leaving
				// KAT_Kodszczegol and MAG_Symbol NULL.
				return @"CDN.TraNag A 
                    LEFT OUTER JOIN CDN.Kategorie B ON B.KAT_Katid = A.TRN_Katid 
                    LEFT OUTER JOIN CDN.Magazyny C ON C.MAG_Magid = A.TRN_Magzrdid" ;
			}
		}

		protected override string MandatoryFilter
		{
			// Restricts rows to headers with TrN_TypDokumentu = 317.
			get{ return "TrN_TypDokumentu = 317" ; }
		}

		protected override void UpdateRequiredFields( IList<string> fields )
		{
			// Base requirements come first, and names already listed are not added again.
			base.UpdateRequiredFields( fields ) ;

			fields.AddIfNotContains( "TrN_ZwrID" ) ;
			fields.AddIfNotContains( "TrN_Rodzaj" ) ;
			fields.AddIfNotContains( "TrN_Bufor" ) ;
			fields.AddIfNotContains( "TrN_TS_Export" ) ;
			fields.AddIfNotContains( "TrN_Anulowany" ) ;
			fields.AddIfNotContains( "TrN_NumerNr" ) ;
			fields.AddIfNotContains( "TrN_NumerString" ) ;
			fields.AddIfNotContains( "TrN_NumerPelny" ) ;
			fields.AddIfNotContains( "TrN_MagZrdId" ) ;
			fields.AddIfNotContains( "TrN_RazemNetto" ) ;
			fields.AddIfNotContains( "TrN_VaNId" ) ;
			fields.AddIfNotContains( "TrN_DekId" ) ;
			fields.AddIfNotContains( "TrN_Korekta" ) ;
			fields.AddIfNotContains( "TrN_PreDekId" ) ;
		}

        /// <summary>
        /// Default order is number string, then numeric number, then cancellation flag, returned as
        /// the same array instance each time.
        /// </summary>
        readonly string[] DefaultSortingArray = new string[] {
			"TrN_NumerString", 
			"TrN_NumerNr", 
			"TrN_Anulowany"
		} ;        
        
        protected override string[] DefaultSorting
		{
			get { return this.DefaultSortingArray ; }
		}
	}
}
