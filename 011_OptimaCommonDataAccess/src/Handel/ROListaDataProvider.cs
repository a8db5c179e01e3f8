/*
 * Builds the list query for trade documents of type 308 on top of HaMagListaDataProvider. The
 * constructor registers plain TraNag columns and computed SQL expressions, From supplies the
 * joined tables those expressions read, and MandatoryFilter limits rows to that type.
 * UpdateRequiredFields names the columns that are always fetched. The currency fallback comes
 * later: a caller sets SystemCurrencySymbol and then calls UpdateExpression.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess.Properties;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Handel
{
	public class ROListaDataProvider : HaMagListaDataProvider
	{
		/// <summary>
		/// Read only by UpdateWaluta. The constructor never calls it, so set this field before
		/// UpdateExpression; changing it afterwards has no effect until UpdateExpression runs
		/// again.
		/// </summary>
		public string SystemCurrencySymbol = string.Empty;

		/// <summary>
		/// Built once per instance and handed out by the SummaryFilter override; its condition
		/// selects rows whose Trn_Anulowany is 0.
		/// </summary>
		private readonly SummaryFilter m_DefaultSummaryFilter = new SummaryFilter("Trn_Anulowany = 0", "Trn_Anulowany");
		/// <summary>
		/// Default order: by the number's text part, then its numeric part, then the Anulowany
		/// flag.
		/// </summary>
		private readonly string[] m_DefaultSortingFields = { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };

		public ROListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = "TrN_TrNId";

			AddFields("TRN_Numerpelny", "TRN_Numerobcy", "TRN_Dataope",
								"TRN_DataWys", "TrN_PodNazwa1", "TrN_PodNazwa2","TrN_PodNazwa3",
								"TrN_OdbNazwa1", "TrN_OdbNazwa2", "TrN_OdbNazwa3","TRN_Podmiasto",
								"TRN_Opis", "TRN_Razemnetto", "TRN_Razembrutto", "TrN_ZwrID",
								"TRN_Razemvat", "TRN_Razemnettowal", "TRN_Razembruttowal", "TRN_Razemvatwal",
								"TRN_Bufor", "TRN_Vanid", "TRN_Fiskalna", "TRN_Rodzaj", "TRN_Dekid", "TRN_TS_Export", "TrN_PodUlica" , "TrN_PodAdres2",
								"TRN_Waluta", "TRN_Typdokumentu", "TRN_Datadok", "TRN_Numerstring", "TRN_Numernr", "TrN_StatusInt",
								"TRN_Anulowany", "TRN_Podid", "TRN_Podmiottyp", "TRN_Katid", "TRN_Magzrdid", "TrN_ZwroconoCalaIlosc",
								"TrN_eSklepStatusDostawy", "TrN_eSklepStatusPlatnosci", "TrN_eSklepId","KAT_Kodszczegol","MAG_Symbol", "DoR_DokumentId",
								"AWZ_Numer", "AWZ_Bufor","TrN_TS_Wydr", "TrN_TS_Zatw", "TrN_TS_EMail",
								"TrN_eSklepSposobDostawyTyp", "TrN_eSklepPunktOdbioruOsobistegoID", "TrN_eSklepPaczkomatKodPaczki", "TrN_PodNipE", "TrN_PodNipKraj");

			// Pod and Odb are the PodmiotyView aliases joined in From; renaming either alias there
			// breaks these two expressions.
			AddExpression("Pod.Pod_Kod", "Knt_PodKod");
			AddExpression("Odb.Pod_Kod", "Knt_OdbKod");
			// SPACE(SIGN(LEN(x))) adds one space only when x is non-empty, since LEN 0 gives SIGN
			// 0 and SPACE(0) is empty. For example, parts "ABC", "Ltd" and "" give "ABC Ltd" with
			// no trailing space.
			AddExpression("Trn_PodNazwa1 + SPACE(SIGN(LEN(Trn_PodNazwa2))) + Trn_PodNazwa2 + SPACE(SIGN(LEN(Trn_PodNazwa3))) + Trn_PodNazwa3", "Trn_PodNazwa");
			AddExpression("Trn_OdbNazwa1 + SPACE(SIGN(LEN(Trn_OdbNazwa2))) + Trn_OdbNazwa2 + SPACE(SIGN(LEN(Trn_OdbNazwa3))) + Trn_OdbNazwa3", "Trn_OdbNazwa");
      // Falls back to the operator code when the stored surname is an empty string; the next two
      // lines do the same for the approving and e-mail operators.
      AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
      AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
      AddExpression("case when TrN_OpeEMailNazwisko = '' then TrN_OpeEMailKod else TrN_OpeEMailNazwisko end", "TrN_OpeEMailNazwisko");
      // Strips hyphens from the stored tax number, so "123-456-32-18" becomes "1234563218".
      AddExpression("REPLACE(TrN_PodNipE, '-', '')", "TrN_PodNip");

			// Maps each numeric source code to a label from Resources, turned into an SQL literal
			// by ToSql. Placeholders are matched by index, not by order of the codes: code 14
			// takes argument 12 and code 100 takes argument 11. Any code that is not listed, such
			// as 1 or 11, takes the last argument in ELSE.
			AddExpression(string.Format(
			  @" (CASE  WHEN TrN_eSklepZrodlo = 0 THEN {0} WHEN TrN_eSklepZrodlo = 2 THEN {1} WHEN TrN_eSklepZrodlo = 3 THEN {2} WHEN TrN_eSklepZrodlo = 4 THEN {3} WHEN TrN_eSklepZrodlo = 5 THEN {4} WHEN TrN_eSklepZrodlo = 6 THEN {5} WHEN TrN_eSklepZrodlo = 7 THEN {6} WHEN TrN_eSklepZrodlo = 8 THEN {7} WHEN TrN_eSklepZrodlo = 9 THEN {8} WHEN TrN_eSklepZrodlo = 10 THEN {9} WHEN TrN_eSklepZrodlo = 13 THEN {10} WHEN TrN_eSklepZrodlo = 14 THEN {12} WHEN TrN_eSklepZrodlo = 15 THEN {13} WHEN TrN_eSklepZrodlo = 100 THEN {11} ELSE {14} END)",
				Resources.Dalnerix_eSklepeSale.ToSql(), Resources.Facebook.ToSql(), Resources.Allegro.ToSql(), Resources.wszystkopl.ToSql(), Resources.Dalnerix_eSklep_RWD.ToSql(), Resources.API.ToSql(), Resources.System_ERP.ToSql(), Resources.eBay.ToSql(), Resources.Ceneo.ToSql(), Resources.Dalnerix_eSklep_wersja_mobilna.ToSql(), Resources.Amazon.ToSql(), Resources.wszystkopl.ToSql(), Resources.BaseLinker.ToSql(), Resources.Check24.ToSql(), Resources.esklepinne.ToSql()
				), "TrN_eSklepZrodlo");

      // Because the label above takes the alias TrN_eSklepZrodlo, the numeric source code is
      // exposed again under TrN_ZrodloID.
      AddExpression("TrN_eSklepZrodlo", "TrN_ZrodloID");

		}

		protected override string From
		{
			get
			{
				// Every join is LEFT OUTER, so a document is still listed when it has no category,
				// warehouse, related notice or entity row. The DokRelacje join keeps only
				// relations whose parent is this document with parent type 308, the same type
				// MandatoryFilter uses.
				return
					@"CDN.TraNag A
                    LEFT OUTER JOIN CDN.Kategorie B ON B.KAT_Katid = A.TRN_Katid 
                    LEFT OUTER JOIN CDN.Magazyny C ON C.MAG_Magid = A.TRN_Magzrdid
                    LEFT OUTER JOIN CDN.DokRelacje REL ON REL.DoR_ParentId = A.TrN_TrNID AND REL.DoR_ParentTyp = 308 AND REL.DoR_DokumentTyp = 380 
                    LEFT OUTER JOIN CDN.Awizo AV ON REL.DoR_DokumentId = AV.AWZ_AWZID
                    LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp
                    LEFT OUTER JOIN CDN.PodmiotyView Odb ON Odb.Pod_PodId = A.TrN_OdbId AND A.Trn_OdbiorcaTyp = Odb.Pod_PodmiotTyp";
			}
		}

		protected override SummaryFilter SummaryFilter
		{
			get { return m_DefaultSummaryFilter; }
		}

		protected override string MandatoryFilter
		{
			// Applied to every query of this provider; 308 is also the parent type required by the
			// DokRelacje join in From.
			get { return "TrN_TypDokumentu = 308"; }
		}

		protected override string[] DefaultSorting
		{
			get { return m_DefaultSortingFields; }
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);

			// The list includes columns that later logic reads from the row even when they are not
			// displayed.
			fields.AddIfNotContains("TrN_ZwrID");
			fields.AddIfNotContains("TrN_Rodzaj");
			fields.AddIfNotContains("TrN_Bufor");
			fields.AddIfNotContains("TrN_VaNId");
			fields.AddIfNotContains("TrN_DekId");
			fields.AddIfNotContains("TrN_TS_Export");
			fields.AddIfNotContains("TrN_RazemNetto");
			fields.AddIfNotContains("TrN_Anulowany");
			fields.AddIfNotContains("TrN_NumerNr");
			fields.AddIfNotContains("TrN_NumerString");
			fields.AddIfNotContains("TrN_StatusInt");
			fields.AddIfNotContains("TrN_ZwroconoCalaIlosc");
			fields.AddIfNotContains("TrN_DataWys");
			fields.AddIfNotContains("TrN_MagZrdId");
			fields.AddIfNotContains("TrN_PodId");
			// DoR_DokumentId and AWZ_Bufor come from the joined relation and notice tables, not
			// from TraNag.
			fields.AddIfNotContains("DoR_DokumentId");
			fields.AddIfNotContains("AWZ_Bufor");
			fields.AddIfNotContains("TrN_eSklepStatusDostawy");
			fields.AddIfNotContains("TrN_eSklepStatusPlatnosci");
			fields.AddIfNotContains("TrN_eSklepId");
			fields.AddIfNotContains("TrN_eSklepSposobDostawyTyp");
			fields.AddIfNotContains("TrN_eSklepPunktOdbioruOsobistegoID");
			fields.AddIfNotContains("TrN_eSklepPaczkomatKodPaczki");
			// TrN_ZrodloID is an expression alias, not a column passed to AddFields, so it is
			// required here to keep the numeric source code in every result.
			fields.AddIfNotContains("TrN_ZrodloID");
			
		}

		private void UpdateWaluta()
		{
			// Null or empty document currencies are shown as the system symbol, which ConvertValue
			// turns into an SQL literal. With the symbol "PLN", a NULL TrN_Waluta yields 'PLN' and
			// "EUR" stays "EUR".
			AddExpression(string.Format("CASE WHEN ISNULL(TrN_Waluta, '') = '' THEN {0} ELSE TrN_Waluta END",
				DataContext.FieldValueConverter.ConvertValue(SystemCurrencySymbol, false)), "TrN_Waluta");
		}

    public void UpdateExpression()
    {
      // UpdateWaluta must run between BeginSchemaUpdate and EndSchemaUpdate so the changed
      // expression is applied as one schema update.
      BeginSchemaUpdate();
      UpdateWaluta();  
      EndSchemaUpdate(false);
    }
	}
}
