/*
 * Describes a list of CDN.TraNag rows limited to TrN_TypDokumentu = 302, with seller and recipient
 * names and codes, foreign-currency totals, status columns and an amount-due figure. The
 * constructor registers the key, the columns and the SQL expressions. These include the DoZaplaty
 * subquery, whose bank-restriction rule depends on the license and login mode in Context, and the
 * KSeF status label expression. The overrides supply the joins, the fixed filter, the default
 * order and the summary filter, and UpdateRequiredFields names the columns that are always
 * fetched. The currency column is added separately: set SystemCurrencySymbol, then call
 * UpdateExpression.
 */
using System;
using System.Collections.Generic;

using Optima.Common.Helpers;

using Optima.Common.DataAccess.Properties;
using Optima.Common.Licensing;

namespace Optima.Common.DataAccess.Handel
{
	public class FaListaDataProvider : HaMagListaDataProvider
	{
		private static readonly string[] c_defaultSorting = new[] { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };
		private static readonly SummaryFilter _summaryFilter = new SummaryFilter("Trn_Anulowany = 0", "Trn_Anulowany");
		/// <summary>
		/// Read only when UpdateExpression runs, and its value is copied into the SQL text at that
		/// point, so later changes have no effect until UpdateExpression is called again.
		/// </summary>
		public string SystemCurrencySymbol = string.Empty;

		public FaListaDataProvider(IDataContext dataContext) : base(dataContext)
		{
			KeyField = "TrN_TrNId";
			AddFields("TrN_NumerPelny", "TrN_DataDok", "TrN_DataOpe", "TrN_Termin", "TrN_PodNazwa1",
				"TrN_PodNazwa2", "TrN_PodNazwa3", "TrN_OdbNazwa1", "TrN_OdbNazwa2", "TrN_OdbNazwa3",
				"TrN_PodMiasto", "TrN_Opis", "TrN_RazemNetto", "TrN_RazemBrutto", "TrN_RazemVAT",
				"TrN_RazemNettoWal", "TrN_RazemBruttoWal", "TrN_RazemVATWal",
				"TrN_Bufor", "TrN_VaNId", "TrN_Fiskalna", "TrN_Rodzaj", "TrN_DekId", "TrN_TS_Export",
				"TrN_StatusString", "TrN_IsNId", "TrN_FiskalnaErr", "TrN_TypNB", "TrN_OFFPrawoDoAnulowania",
				"TrN_Waluta", "TrN_DabId", "TrN_TypDokumentu", "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany",
				"TrN_Waluta", "TrN_PodUlica", "TrN_PodAdres2", "TrN_Korekta", "TrN_FaId", "TrN_PodmiotTyp",
				"TrN_PodId", "TrN_KatID", "TrN_MagZrdId", "Kat_KodSzczegol", "Kat_KodOgolny", "Mag_Symbol",
				"TrN_ZwrID", "TrN_Fiskalna", "TrN_FiskalnaErr", "TrN_PreDekId", "TrN_StatusInt",
				"TrN_PAFACzesciowe",
				"Mag_Typ", "Trn_Sent", "TrN_TS_Wydr", "TrN_TS_EMail", "TrN_TS_Zatw", "TrN_eSklepPaczkomatKodPaczki",
				"TrN_Export", "TrN_PodNipE", "TrN_PodNipKraj",
				"TrN_RycID", "TrN_KPRID", "TrN_FPlId", "TrN_PlatnikTyp", "TrN_PlatnikID", "TrN_DataWys", "Trn_DokumentDostawy",
				"TrN_KSeFStatusId", "TrN_NrKSeF", "TrN_KSeFDataPrzyjecia");
			AddExpression("Pod.Pod_Kod", "Knt_PodKod");
			// Odb is the second PodmiotyView join in From, matched on the recipient id and the
			// recipient type.
			AddExpression("Odb.Pod_Kod", "Knt_OdbKod");
			AddExpression("Trn_PodNazwa1 + SPACE(SIGN(LEN(Trn_PodNazwa2))) + Trn_PodNazwa2 + SPACE(SIGN(LEN(Trn_PodNazwa3))) + Trn_PodNazwa3", "Trn_PodNazwa");
			// Uses the same single-space joining as the seller name, applied to the recipient name
			// parts.
			AddExpression("Trn_OdbNazwa1 + SPACE(SIGN(LEN(Trn_OdbNazwa2))) + Trn_OdbNazwa2 + SPACE(SIGN(LEN(Trn_OdbNazwa3))) + Trn_OdbNazwa3", "Trn_OdbNazwa");
			AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
			AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
			AddExpression("case when TrN_OpeEMailNazwisko = '' then TrN_OpeEMailKod else TrN_OpeEMailNazwisko end", "TrN_OpeEMailNazwisko");
			AddExpression("REPLACE(TrN_PodNipE, '-', '')", "TrN_PodNip");
			AddExpression(KodyJPKV7(), "KodyJPKV7");

			string bnkBlokadaSql;
			// With the DeklaracjaVAT license, or in read-only mode with the Detal module, an
			// operator's restriction row hides an account's events only when every listed flag is
			// 1. Otherwise any restriction row for the operator hides them.
			if (Context.LicenseManager.HasLicense(License.DeklaracjaVAT) ||
					(Context.LoginData.ReadOnlyMode && Context.LoginData.CurrentModules.Contains(Module.Detal)))
			{
				bnkBlokadaSql = string.Format("NOT EXISTS (SELECT * FROM cdn.BnkRachZakazy WHERE BRZ_BRaID = bnkzadl.BZd_BRaID AND BRZ_OpeID = {0} AND " +
						"BRZ_RachL = 1 AND BRZ_RachP = 1 AND BRZ_RachZ = 1 AND BRZ_RachR = 1 AND BRZ_RachU = 1 AND " +
						"BRZ_RapD = 1 AND BRZ_RapP = 1 AND BRZ_RapZ = 1 AND BRZ_RapU = 1 AND " +
						"BRZ_ZdarzD = 1 AND BRZ_ZdarzP = 1 AND BRZ_ZdarzZ = 1 AND BRZ_ZdarzU = 1 AND " +
						"BRZ_ZapD = 1 AND BRZ_ZapP = 1 AND BRZ_ZapZ = 1 AND BRZ_ZapU = 1)", Context.LoginData.OperatorId);
			}
			else
			{
				// The operator id is written into the SQL text, so the expression is fixed to the
				// operator logged in when the provider is built.
				bnkBlokadaSql = string.Format("NOT EXISTS (SELECT * FROM cdn.BnkRachZakazy WHERE BRZ_BRaID = bnkzadl.BZd_BRaID AND BRZ_OpeID = {0})", Context.LoginData.OperatorId);
			}

			// Sums direction times (system amount minus settled system amount) over settled events
			// (Bzd_Rozliczono = 1) of document type 1 that point at this document. For example,
			// direction 1 with amounts 100 and 40 adds 60, and direction -1 subtracts 60. IsNull
			// turns the no-row case into 0.
			AddExpression(
				"(SELECT IsNull(sum(bzd_kierunek * BZd_KwotaSys - bzd_kierunek * bzd_kwotarozsys), 0) " +
				"FROM cdn.BnkZdarzenia bnkzadl WHERE bnkzadl.Bzd_Rozliczono= 1 " +
					" AND bnkzadl.BZd_DokumentTyp = 1 AND bnkzadl.BZd_DokumentID = A.TrN_TrNId " +
					" AND " + bnkBlokadaSql + ")", "DoZaplaty");

			UzupelnijPropertiesSql();
		}

		protected override string From
		{
			get
			{
				// There is no TraNagRelacje join; TrN_FaId is read from TraNag itself. The seller
				// and recipient views are outer joined on both id and subject type, so documents
				// without a match still appear.
				return
					@"CDN.TraNag A 
                    LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.TrN_KatID 
                    LEFT OUTER JOIN CDN.Magazyny C ON C.Mag_MagId = A.TrN_MagZrdId 
                    LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp
                    LEFT OUTER JOIN CDN.PodmiotyView Odb ON Odb.Pod_PodId = A.TrN_OdbId AND A.Trn_OdbiorcaTyp = Odb.Pod_PodmiotTyp";
			}
		}

		protected override string MandatoryFilter
		{
			get
			{
				return
					"TrN_TypDokumentu = 302";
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

		/// <summary>
		/// Maps TrN_KSeFStatusId values 0 to 10 to resource texts passed through ToSql. Any other
		/// value, including NULL, shows the text used for 6; for example, 3 gives the KSeF_Awaria
		/// text.
		/// </summary>
		private void UzupelnijPropertiesSql()
		{
			AddExpression(string.Format(
				  @"case TrN_KSeFStatusId
				when 0 then {0}
				when 1 then {1}
				when 2 then {2}
				when 3 then {3}
				when 4 then {4}
				when 5 then {5}
				when 6 then {6}
				when 7 then {7}
				when 8 then {8}
				when 9 then {9}
				when 10 then {10}
				else {6} end",
							Resources.KSeF_Niewyslano.ToSql(),
							Resources.KSeF_Wyslano.ToSql(),
							Resources.KSeF_WyslanoUPO.ToSql(),
							Resources.KSeF_Awaria.ToSql(),
							Resources.KSeF_NieDotyczy.ToSql(),
							Resources.KSeF_Odrzucono.ToSql(),
							Resources.KSeF_PozaSystemem.ToSql(),
							Resources.KSeF_Offline24.ToSql(),
							Resources.KSeF_Offline.ToSql(),
							Resources.KSeF_AwariaKSeF.ToSql(),
							Resources.KSeF_AwariaCalkowita.ToSql()), "TrN_KSeFStatusIdName");
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			// Base fields come first; AddIfNotContains skips names already in the list.
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains("TrN_ZwrID");
			fields.AddIfNotContains("TrN_Rodzaj");
			fields.AddIfNotContains("TrN_Bufor");
			fields.AddIfNotContains("TrN_TypNB");
			fields.AddIfNotContains("TrN_VaNId");
			fields.AddIfNotContains("TrN_DekId");
			fields.AddIfNotContains("TrN_Fiskalna");
			fields.AddIfNotContains("TrN_FiskalnaErr");
			fields.AddIfNotContains("TrN_IsNId");
			fields.AddIfNotContains("TrN_DabId");
			fields.AddIfNotContains("TrN_TS_Export");
			fields.AddIfNotContains("TrN_Korekta");
			fields.AddIfNotContains("TrN_RazemNetto");
			fields.AddIfNotContains("TrN_RazemBrutto");
			fields.AddIfNotContains("TrN_Anulowany");
			fields.AddIfNotContains("TrN_NumerNr");
			fields.AddIfNotContains("TrN_NumerString");
			fields.AddIfNotContains("TRN_Offprawodoanulowania");
			fields.AddIfNotContains("TrN_FaId");
			fields.AddIfNotContains("TrN_PreDekId");
			fields.AddIfNotContains("TrN_PodmiotTyp");
			fields.AddIfNotContains("TrN_PodId");
			fields.AddIfNotContains("TrN_StatusInt");
			fields.AddIfNotContains("TrN_PAFACzesciowe");
			fields.AddIfNotContains("Mag_Typ");
			fields.AddIfNotContains("TrN_MagZrdId");
			fields.AddIfNotContains("TrN_Sent");
			fields.AddIfNotContains("TrN_eSklepPaczkomatKodPaczki");
			fields.AddIfNotContains("TrN_Export");
			fields.AddIfNotContains("TrN_RycID");
			fields.AddIfNotContains("TrN_KPRID");
			fields.AddIfNotContains("Trn_DokumentDostawy");
			fields.AddIfNotContains("TrN_KSeFStatusId");
		}

		/// <summary>
		/// Replaces the TrN_Waluta column with an expression that shows SystemCurrencySymbol,
		/// converted by DataContext.FieldValueConverter, whenever the stored currency is NULL or
		/// empty.
		/// </summary>
		private void ListaPlatnosci_SelectedIndexChangedSqlExpression()
		{
			AddExpression(string.Format("CASE WHEN ISNULL(TrN_Waluta, '') = '' THEN {0} ELSE TrN_Waluta END", DataContext.FieldValueConverter.ConvertValue(SystemCurrencySymbol, false)), "TrN_Waluta");
		}

		public void UpdateExpression()
		{
			// Wraps the expression change between BeginSchemaUpdate and EndSchemaUpdate(false),
			// called in that order.
			BeginSchemaUpdate();
			ListaPlatnosci_SelectedIndexChangedSqlExpression();
			EndSchemaUpdate(false);
		}

		/// <summary>
		/// Builds the same subquery as FWSListaDataProvider.KodyJPKV7: the '; '-joined codes linked
		/// to this document with the leading separator removed, or NULL when there are none.
		/// </summary>
		internal static string KodyJPKV7()
		{
			return "(SELECT STUFF((SELECT '; ' + KV7_Kod FROM CDN.DokKodyJPKV7 JOIN CDN.KodyJPKV7 ON DKV7_KV7ID = KV7_KV7ID"
				 + " WHERE DKV7_ParentTyp = 1 AND DKV7_ParentID = TrN_TrNID FOR XML PATH('')) , 1, 2, ''))";
		}
	}
}
