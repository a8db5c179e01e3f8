/*
 * Describes a list of CDN.TraNag rows limited to TrN_TypDokumentu = 322. The constructor registers
 * the key, the columns and the SQL expressions, and the overrides supply the joins, the filter,
 * the default order and the summary filter. UpdateRequiredFields names the columns that are always
 * fetched. A KodyJPKV7 column is also added, with text from a correlated subquery built by the
 * static KodyJPKV7 method.
 */
using System.Collections.Generic;

using Optima.Common.Helpers;


namespace Optima.Common.DataAccess.Handel
{
	public class FWSListaDataProvider : HaMagListaDataProvider
	{
		private static readonly string[] c_defaultSorting = new[] { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };
		private static readonly SummaryFilter _summaryFilter = new SummaryFilter("Trn_Anulowany = 0", "Trn_Anulowany");

		public FWSListaDataProvider(IDataContext dataContext) : base(dataContext)
		{
			KeyField = "TRN_Trnid";
			AddFields("TRN_Numerpelny", "TRN_Datadok", "TRN_Podnazwa1", "TRN_Podnazwa2",
				"TRN_Podnazwa3", "TRN_Podmiasto", "TRN_Opis", "TRN_Razemnetto", "TRN_Razembrutto", "TRN_Razemvat",
				"TRN_Bufor", "TRN_Vanid", "TrN_Korekta", "TRN_Rodzaj", "TRN_Dekid", "TRN_TS_Export", "TRN_StatusInt",
				"Trn_ZwrId", "TrN_PodAdres2", "TrN_PodUlica", "TRN_Typdokumentu", "TRN_Numerstring", "TRN_Numernr",
				"TRN_Anulowany", "TRN_Podid", "TRN_Podmiottyp", "TRN_Katid", "TRN_Magzrdid", "KAT_Kodszczegol", "MAG_Symbol",
				"TrR_FaId", "TrN_PreDekId", "TrN_TS_Wydr", "TrN_TS_Zatw", "TrN_PodNipE", "TrN_PodNipKraj", "TrN_RycID", "TrN_KPRID");
			AddExpression("Pod.Pod_Kod", "Knt_PodKod");
			// Joins the three name parts, putting a single space only before a non-empty second or
			// third part.
			AddExpression("Trn_PodNazwa1 + SPACE(SIGN(LEN(Trn_PodNazwa2))) + Trn_PodNazwa2 + SPACE(SIGN(LEN(Trn_PodNazwa3))) + Trn_PodNazwa3", "Trn_PodNazwa");
			AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
			AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
			// The subquery refers to the outer TrN_TrNID, so it is evaluated once for each
			// document row.
			AddExpression(KodyJPKV7(), "KodyJPKV7");
			AddExpression("REPLACE(TrN_PodNipE, '-', '')", "TrN_PodNip");
		}

		protected override string From
		{
			get
			{
				// Outer joins keep documents that lack a category, warehouse, type-301 relation
				// row or subject; TrR_FaId comes from that relation.
				return
					@"CDN.TraNag A 
                        LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.TrN_KatID 
                        LEFT OUTER JOIN CDN.Magazyny C ON C.Mag_MagId = A.TrN_MagZrdId
                        LEFT OUTER JOIN CDN.TraNagRelacje D ON D.TrR_TrnId = A.TrN_TrNId AND D.TrR_FaTyp = 301
                        LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp";
			}
		}

		protected override string MandatoryFilter
		{
			get
			{
				return
					"TrN_TypDokumentu = 322";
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
			// Base fields come first; AddIfNotContains skips duplicates.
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
			fields.AddIfNotContains("TrR_FaId");
			fields.AddIfNotContains("TrN_Korekta");
			fields.AddIfNotContains("TrN_MagZrdId");
			fields.AddIfNotContains("TrN_PreDekId");
			fields.AddIfNotContains("TrN_RycID");
			fields.AddIfNotContains("TrN_KPRID");
		}

		/// <summary>
		/// Builds an SQL scalar subquery over the codes linked to the current document with
		/// DKV7_ParentTyp = 1. FOR XML PATH('') concatenates each code prefixed with '; ', and
		/// STUFF then removes the first two characters. For example, codes A and B give '; A; B',
		/// which becomes 'A; B'. With no linked codes the result is NULL.
		/// </summary>
		internal static string KodyJPKV7()
		{
			return "(SELECT STUFF((SELECT '; ' + KV7_Kod FROM CDN.DokKodyJPKV7 JOIN CDN.KodyJPKV7 ON DKV7_KV7ID = KV7_KV7ID"
				 + " WHERE DKV7_ParentTyp = 1 AND DKV7_ParentID = TrN_TrNID FOR XML PATH('')) , 1, 2, ''))";
		}
	}
}
