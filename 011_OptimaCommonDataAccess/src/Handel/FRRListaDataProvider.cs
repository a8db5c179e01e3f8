/*
 * Describes a list of CDN.TraNag rows limited to TrN_TypDokumentu = 350. The constructor registers
 * the key column, the plain columns and the computed SQL expressions. The overridden properties
 * give the base HaMagListaDataProvider the FROM clause with its joins, the fixed filter, the
 * default order and the summary filter. UpdateRequiredFields adds columns that are fetched even
 * when they are not among the chosen ones.
 */
using System.Collections.Generic;

using Optima.Common.Helpers;


namespace Optima.Common.DataAccess.Handel
{
	public class FRRListaDataProvider : HaMagListaDataProvider
	{
		/// <summary>
		/// Static, so every instance shares it; rows are ordered by number series text, then
		/// number, then the cancelled flag.
		/// </summary>
		private static readonly string[] c_defaultSorting = new[] { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };
		private static readonly SummaryFilter _summaryFilter = new SummaryFilter("Trn_Anulowany = 0", "Trn_Anulowany");

		public FRRListaDataProvider(IDataContext dataContext) : base(dataContext)
		{
			KeyField = "TRN_Trnid";
			AddFields("TRN_Numerpelny", "TRN_Datawys", "TRN_Dataope", "TRN_Podnazwa1", "TRN_Podnazwa2",
				"TRN_Podnazwa3", "TRN_Podmiasto", "Trn_PodUlica", "TRN_Opis", "TRN_Bufor", "TRN_Vanid", "TRN_Rodzaj",
				"TRN_Dekid", "TRN_ZwrId", "TRN_TS_Export", "TRN_Razemnetto", "TRN_Razembrutto", "TRN_Razemvat",
				"TRN_Typdokumentu", "TRN_Datadok", "TRN_Numerstring", "TRN_Numernr", "TRN_Anulowany", "TRN_Podid",
				"TrN_PodAdres2", "TRN_Podmiottyp", "TRN_Katid", "TRN_Magzrdid", "KAT_Kodszczegol",
				"MAG_Symbol", "TrN_Korekta", "TrR_FaId", "TrN_TS_Wydr", "TrN_TS_EMail", "TrN_TS_Zatw", "TrN_PodNipE", "TrN_PodNipKraj");
			AddExpression("Pod.Pod_Kod", "Knt_PodKod");
			// SPACE(SIGN(LEN(x))) gives one space only when the next part is non-empty, so 'Alfa',
			// '', 'Beta' becomes 'Alfa Beta' with no double space.
			AddExpression("Trn_PodNazwa1 + SPACE(SIGN(LEN(Trn_PodNazwa2))) + Trn_PodNazwa2 + SPACE(SIGN(LEN(Trn_PodNazwa3))) + Trn_PodNazwa3", "Trn_PodNazwa");
			// Falls back to the operator code when the stored surname is an empty string; the next
			// two expressions do the same for their operators.
			AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
			AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
			AddExpression("case when TrN_OpeEMailNazwisko = '' then TrN_OpeEMailKod else TrN_OpeEMailNazwisko end", "TrN_OpeEMailNazwisko");
			// Strips dashes, so '123-456-78' becomes '12345678'.
			AddExpression("REPLACE(TrN_PodNipE, '-', '')", "TrN_PodNip");
		}

		/// <summary>
		/// Every join is an outer join, so a document without a category, warehouse, type-301
		/// relation row or matching subject still appears, with nulls in those columns; the subject
		/// join matches both id and subject type.
		/// </summary>
		protected override string From
		{
			get
			{
				return
					@"CDN.TraNag A 
                        LEFT OUTER JOIN CDN.Kategorie B ON B.KAT_Katid = A.TRN_Katid 
                        LEFT OUTER JOIN CDN.Magazyny C ON C.MAG_Magid = A.TRN_Magzrdid
                        LEFT OUTER JOIN CDN.TraNagRelacje D ON D.TrR_TrnId = A.TrN_TrNId AND D.TrR_FaTyp = 301 
                        LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp";
			}
		}

		protected override string MandatoryFilter
		{
			get
			{
				return
					"TrN_TypDokumentu = 350";
			}
		}

		protected override string[] DefaultSorting
		{
			get
			{
				return c_defaultSorting;
			}
		}

		protected override SummaryFilter SummaryFilter
		{
			get
			{
				return _summaryFilter;
			}
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			// The base fields go in first; AddIfNotContains skips names already present.
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains("TrN_ZwrID");
			fields.AddIfNotContains("TrN_Rodzaj");
			fields.AddIfNotContains("TrN_Bufor");
			fields.AddIfNotContains("TrN_VaNId");
			fields.AddIfNotContains("TrN_TS_Export");
			fields.AddIfNotContains("TrN_DekId");
			fields.AddIfNotContains("TrN_Anulowany");
			fields.AddIfNotContains("TrN_NumerNr");
			fields.AddIfNotContains("TrN_NumerString");
			fields.AddIfNotContains("TrN_NumerPelny");
			fields.AddIfNotContains("TrN_MagZrdId");
			fields.AddIfNotContains("TrN_Korekta");
			fields.AddIfNotContains("TrR_FaId");
		}
	}
}
