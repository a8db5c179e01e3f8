/*
 * Defines the list query for TraNag documents of type 304, with a smaller join set than the type
 * 308 provider: category, warehouse and entity only, with no receiver or related-document joins.
 * The constructor registers columns and computed expressions, the overrides supply the FROM
 * clause, the type filter, the default order and the summary filter, and UpdateRequiredFields
 * names the columns that are always fetched.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Handel
{
  public class RWListaDataProvider:HaMagListaDataProvider
  {
		/// <summary>
		/// Condition selects rows whose Trn_Anulowany is 0; one instance is kept and returned by
		/// the SummaryFilter override.
		/// </summary>
		private readonly SummaryFilter m_DefaultSummaryFilter = new SummaryFilter("Trn_Anulowany = 0", "Trn_Anulowany");
		private readonly string[] m_DefaultSortingFields = { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };

		public RWListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = "TrN_TrNId";

			// Unlike the type 308 list, this one also loads TrN_ISNID, TrN_Korekta,
			// TrN_OFFExportMag, TRN_Offprawodoanulowania and TrN_PreDekId.
			AddFields("TRN_Numerpelny", "TRN_Dataope", "TRN_DataWys",
								"TrN_PodNazwa1", "TrN_PodNazwa2", "TrN_PodNazwa3", "TrN_ISNID", "TrN_Korekta", "TRN_Podmiasto",
								"TRN_Opis", "TRN_Bufor", "TRN_Vanid", "TRN_Fiskalna", "TrN_ZwrID", "TrN_ZwroconoCalaIlosc",
								"TRN_Rodzaj", "TRN_Dekid", "TRN_TS_Export", "TRN_Razemnetto", "TRN_Razembrutto", "TrN_PodUlica" , "TrN_PodAdres2", "TRN_Waluta",
								"TRN_Razemvat", "TRN_Razemnettowal", "TRN_Razemvatwal", "TRN_Razembruttowal", "TrN_OFFExportMag",
								"TRN_Typdokumentu", "TRN_Datadok", "TRN_Numerstring", "TRN_Numernr",
								"TRN_Anulowany", "TrN_StatusInt", "TRN_Offprawodoanulowania", "TRN_Podid", "TRN_Podmiottyp", "TRN_Katid",
								"TRN_Magzrdid", "KAT_Kodszczegol","MAG_Symbol", "TrN_PreDekId", "TrN_TS_EMail", "TrN_TS_Wydr", "TrN_TS_Zatw",
								"TrN_PodNipE", "TrN_PodNipKraj" );

			// Pod is the only PodmiotyView alias joined in From, so there is no receiver code
			// expression here.
			AddExpression("Pod.Pod_Kod", "Knt_PodKod");
			// SPACE(SIGN(LEN(...))) inserts a separator only before non-empty name parts.
			AddExpression("Trn_PodNazwa1 + SPACE(SIGN(LEN(Trn_PodNazwa2))) + Trn_PodNazwa2 + SPACE(SIGN(LEN(Trn_PodNazwa3))) + Trn_PodNazwa3", "Trn_PodNazwa");
      AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
      AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
      AddExpression("case when TrN_OpeEMailNazwisko = '' then TrN_OpeEMailKod else TrN_OpeEMailNazwisko end", "TrN_OpeEMailNazwisko");
      // Hyphens are removed from the tax number, so "12-34" becomes "1234".
      AddExpression("REPLACE(TrN_PodNipE, '-', '')", "TrN_PodNip");

		}

		protected override string From
		{
			get
			{
				// LEFT OUTER joins keep documents that have no category, warehouse or matching
				// entity; the entity match needs both the id and the entity type.
				return
					@"CDN.TraNag A 
                    LEFT OUTER JOIN CDN.Kategorie B ON B.KAT_Katid = A.TRN_Katid 
                    LEFT OUTER JOIN CDN.Magazyny C ON C.MAG_Magid = A.TRN_Magzrdid
                    LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp";
			}
		}

		protected override SummaryFilter SummaryFilter
		{
			get { return m_DefaultSummaryFilter; }
		}

		protected override string MandatoryFilter
		{
			// Every query of this provider is restricted to document type 304.
			get { return "TrN_TypDokumentu = 304"; }
		}

		protected override string[] DefaultSorting
		{
			get { return m_DefaultSortingFields; }
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			// The base list is filled first, and the extra names are then appended to it.
			base.UpdateRequiredFields(fields);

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
			// These five names are specific to this provider; the rest match the type 308
			// provider.
			fields.AddIfNotContains("TrN_ISNID");
			fields.AddIfNotContains("TrN_OFFExportMag");
			fields.AddIfNotContains("TrN_Korekta");
			fields.AddIfNotContains("TRN_Offprawodoanulowania");
			fields.AddIfNotContains("TrN_MagZrdId");
			fields.AddIfNotContains("TrN_PreDekId");
		}
  }
}
