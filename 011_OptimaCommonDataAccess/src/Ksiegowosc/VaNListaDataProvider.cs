/*
 * Defines the column list and SQL for a grid of VAT register entries. The constructor registers
 * plain columns and computed SQL expressions under aliases. From supplies the joined tables that
 * those expressions depend on. Several expressions read columns that exist only because of those
 * joins: _Metoda from F, I.DKV7_DKV7ID from the I/J join, and KnT_PodatekVAT from H. The static
 * expression builders are internal so that VaNListaVat7DataProvider can reuse them. SellMode can
 * be set after construction to rebuild the export-kind labels.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Ksiegowosc
{
	public class VaNListaDataProvider : ListDataProviderBaseWithSubqueryExpressions
	{
		public VaNListaDataProvider(IDataContext dataContext) : base(dataContext) {

			KeyField = "VaN_VaNId";
       		// podstawowa
			AddFields("VaN_Lp", "VaN_DataZap", "VaN_Dokument", "VaN_KntNazwa1", "VaN_KntNazwa2", "VaN_KntNazwa3", "VaN_RazemNettoDoVAT", "VaN_RazemVATDoVAT", "VaN_RazemBruttoDoVAT", 
				"VaN_IdentKsieg", "VaN_Kategoria", "VaN_Typ", "VaN_RokMies", "VaN_DeklRokMies", "VaN_Rozliczono", "VaN_TrnID", "VaN_TS_Export", "VaN_Wewnetrzna", "VaN_Rodzaj", "VaN_KpRID", 
				"VaN_RycID", "VaN_DekID", "VaN_Rejestr", "VaN_PodID", "VaN_PodmiotTyp", "VaN_FplID", "VaN_KatID", "VaN_DataWys", "VaN_RazemBruttoWal", "VaN_RazemNetto", "VaN_RazemVAT", "VaN_RazemBrutto",
				"VaN_DataOpe", "VaN_Waluta", "VaN_KntNipE", "VaN_KntNipKraj", "VaN_Pesel", "Pod_Kod", "Kat_KodSzczegol", "VaN_NettoWal", "VaN_VATWal", "VaN_Zaplacono", "Zak_Symbol", "KnT_PodatekVAT", "VaN_KodKrajuOSS",
				"VaN_NrKSeF", "VaN_KSeFDataPrzyjecia", "VaN_AutomaticBookingStatus");

			// expresje
			AddExpression("case when VaN_Export <> 10 AND van_metodakasowa = 0  AND (SELECT TOP 1 _Metoda from CDN.MetodyRozliczaniaVat() where _Okres <= YEAR(VaN_DataWys)*100 + MONTH(VaN_DataWys) ORDER BY _Okres DESC) = 1 then VaN_DataObowiazkuPodatkowego else NULL end", "VaN_DataObowiazkuPodatkowego");
			// The tax-date expressions pick the settlement method from CDN.MetodyRozliczaniaVat()
			// through their own subquery keyed on VaN_DataWys. They do not use the F join, which
			// is keyed on VaN_DataZap.
			AddExpression("case when van_metodakasowa = 0 and VaN_Typ=1 AND (SELECT TOP 1 _Metoda from CDN.MetodyRozliczaniaVat() where _Okres <= YEAR(VaN_DataWys)*100 + MONTH(VaN_DataWys) ORDER BY _Okres DESC) = 1 then VaN_DataPrawaOdliczenia else NULL end", "VaN_DataPrawaOdliczenia");
			// In SQL, AND binds tighter than OR, so the test reads ((_Metoda = 1 AND MetodaKasowa
			// = 1) OR _Metoda = 2) and there is no FP code row in I. Otherwise the declaration
			// period is shown as YYYY-MM, so 202305 becomes '2023-05'. Entries with
			// VaN_RozliczacVAT7 other than 1 get the localized No.
			AddExpression("case VaN_RozliczacVAT7 when 1 then case when (_Metoda = 1 AND VaN_MetodaKasowa = 1 OR _Metoda = 2) AND I.DKV7_DKV7ID IS NULL then CDN.Va7RokMiesiacMax(Van_VAnid) else SUBSTRING(CAST(VaN_DeklRokMies AS VARCHAR(6)), 1, 4) + '-' +  SUBSTRING(CAST(VaN_DeklRokMies AS VARCHAR(6)), 5, 2) end else '" + Optima.Common.DataAccess.Properties.Resources.YesNoString_No + "' end", "expVat7");
			AddExpression("case VaN_Wewnetrzna when 1 then '" + Optima.Common.DataAccess.Properties.Resources.YesNoString_Yes + "' else '" + Optima.Common.DataAccess.Properties.Resources.YesNoString_No + "' end", "expVaN_Wewnetrzna");
			AddExpression(RozliczonoExpression("VaN"), "sEkrRozliczono");
			AddExpression("CDN.Waluta(VaN_Waluta)", "VaN_WalutaEx");
			AddExpression("CASE WHEN VaN_RozliczacVatUE=0 THEN '" + Optima.Common.DataAccess.Properties.Resources.YesNoString_No + "' ELSE '" + Optima.Common.DataAccess.Properties.Resources.YesNoString_Yes + "' END", "RozliczacVatUE");
			// str() pads numbers with spaces, so ltrim/rtrim are needed. Quarter 2 and year 2023
			// give '2 ' + the Kwartal resource + ' 2023'.
			AddExpression("CASE WHEN VaN_RozliczacOSS<>0 and VaN_Export=10 THEN rtrim(ltrim(str(VaN_KwartalOSS))) + ' " + Optima.Common.DataAccess.Properties.Resources.Kwartal + " ' + rtrim(ltrim(str(VaN_RokOSS))) ELSE '" + Optima.Common.DataAccess.Properties.Resources.Nie_dotyczy + "' END", "RozliczacOSS");
			AddExpression("CASE WHEN VaN_PreDekId IS NULL THEN '' ELSE '" + Optima.Common.DataAccess.Properties.Resources.YesNoString_Yes + "' END", "VaN_PRED");
			// Strips hyphens so that the NIP can be searched and compared without separators.
			AddExpression("REPLACE(VaN_KntNipE, '-', '')", "VaN_KntNip");
			AddExpression("CDN.RejestrVatOdliczenia(VaN_Typ, VaN_VaNID)", "VaN_Odliczenia");
			AddExpression("CDN.Platnik(VaN_VaNID, 2)", "PlatnikAlias");
			AddExpression(LimitMetodyKasowejExpression(), "LimitMetodyKasowej");
			AddExpression("CASE VaN_Finalny WHEN 1 THEN '-' ELSE CASE VaN_PodatekVAT WHEN 0 THEN '" + Optima.Common.DataAccess.Properties.Resources.YesNoString_No + "' ELSE '" + Optima.Common.DataAccess.Properties.Resources.YesNoString_Yes + "' END END", "PodatekVAT");
			AddExpression("CASE WHEN KnT_PodatekVAT<>VaN_PodatekVat THEN '" + Optima.Common.DataAccess.Properties.Resources.Roznica + "' ELSE '" + Optima.Common.DataAccess.Properties.Resources.OK + "' END", "RoznicaVATCzynny");
			AddExpression("CASE VaN_SplitPay WHEN 1 THEN '" + Optima.Common.DataAccess.Properties.Resources.YesNoString_Yes + "' ELSE '" + Optima.Common.DataAccess.Properties.Resources.YesNoString_No + "' END", "MPP");
			AddExpression(OcrExpression(), "OCR");
			AddExpression(KodyJPKV7(), "KodyJPKV7");
			AddExpression("CASE WHEN VaN_Export = 10 THEN VaN_KodKrajuOSS ELSE '' END", "KodKrajuOSS");
			AddExpression("CDN.NazwaFirmy(VaN_KntNazwa1, VaN_KntNazwa2, VaN_KntNazwa3)", "KontrahentNazwa");
			AddExpression("case when isNull(VAN_PitKasowy,0) <> 0 then '" + Optima.Common.DataAccess.Properties.Resources.YesNoString_Yes + "' else '' end", "PitKasowy");
			
			// Sets the initial export labels using the sell-side texts. The SellMode setter calls
			// the same method again with its new value.
			SetExportExpression(true);
		}

		protected override string From
		{
			get	{
				return "CDN.VatNag A LEFT OUTER JOIN CDN.FormyPlatnosci B ON A.VAN_Fplid = B.FPL_Fplid " +
					"LEFT OUTER JOIN CDN.Kategorie C ON A.VAN_Katid = C.KAT_Katid " +
					"LEFT OUTER JOIN CDN.PodmiotyView E ON A.VaN_PodID=E.Pod_PodID AND A.VaN_PodmiotTyp=E.Pod_PodmiotTyp "+
					"LEFT OUTER JOIN CDN.MetodyRozliczaniaVAT() AS F ON F._Okres = (SELECT TOP 1 _Okres FROM CDN.MetodyRozliczaniaVAT() temp WHERE temp._Okres <= YEAR(VaN_DataZap)*100 + MONTH(VaN_DataZap) ORDER BY _Okres Desc) " +
					"LEFT OUTER JOIN CDN.Zaklady G ON G.Zak_ZakID = A.VaN_ZakID " +
					"LEFT OUTER JOIN CDN.Kontrahenci H ON H.KnT_KnTID = A.VaN_PodID AND H.KnT_PodmiotTyp = 1 " +
					"LEFT OUTER JOIN(CDN.DokKodyJPKV7 I " +
					"join CDN.KodyJPKV7 J on (I.DKV7_KV7ID = J.KV7_KV7ID and J.KV7_Kod= 'FP')) " +
					"on (A.VaN_VaNID = I.DKV7_ParentID and I.DKV7_ParentTyp = 2) ";
			}
		}
		/// <summary>
		/// Registers expVaN_Export again under the same alias with the labels for the chosen side.
		/// </summary>
		public bool SellMode {set {	SetExportExpression(value); } }

		/// <summary>
		/// Only export codes 1, 3 and 4 change with sellMode. Code 8 maps to Export4Nab. Code 7 and
		/// any unlisted code fall through to the else branch and get Export7.
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		void SetExportExpression(bool sellMode)
		{
			AddExpression(string.Format("case VaN_Export when 0 then '{0}' when 1 then '{1}' when 2 then '{2}' when 3 then '{3}' when 4 then '{4}' when 5 then '{5}' when 6 then '{6}' when 8 then '{7}' when 9 then '{8}' when 10 then '{9}' when 11 then '{10}' else '{11}' end", 
												Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.Export0, sellMode ? Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.Export1 : Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.Export1Buy, Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.Export2, sellMode ? Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.Export3 : Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.Export3Buy, sellMode ? Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.Export4 : Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.Export4Buy, Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.Export5, Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.Export6, Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.Export4Nab, Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.Export8, Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.Export9, Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.Export10, Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.Export7), "expVaN_Export");
		}
		/// <summary>
		/// Builds a flags string from the given column prefix. The first flag is F when a TrnID
		/// exists, otherwise P when Rozliczono=2, otherwise empty. Then comes E or a space, then W
		/// (Rodzaj 1), M (Rodzaj 2) or a space. LTRIM removes only leading spaces. With TrnID set,
		/// no export and Rodzaj 1, the result is 'F W'. With nothing set and Rodzaj 2, ' M' becomes
		/// 'M'.
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		internal static string RozliczonoExpression(string prefix) { return string.Format("LTRIM( CASE WHEN {0}_TrnID IS NOT NULL THEN 'F' ELSE CASE WHEN {0}_Rozliczono=2 THEN 'P' ELSE '' END END + CASE WHEN {0}_TS_Export IS NOT NULL THEN 'E' ELSE ' ' END + CASE {0}_Rodzaj WHEN 1 THEN 'W' WHEN 2 THEN 'M' ELSE ' ' END )", prefix); }
		/// <summary>
		/// Trace of the expression: if RozliczacVat7 is not 1, the result is NieDotyczy. Cash
		/// method with period method 1 gives BezLimitu. Export codes outside 0 and 5 give
		/// ZasadyOgolne. Among codes 0 and 5: Typ 1 gives BezLimitu; an entry date before the fixed
		/// cutoff gives Limit90; otherwise a non-final entry with PodatekVAT not 0 gives BezLimitu,
		/// and anything else gives Limit180.
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		internal static string LimitMetodyKasowejExpression(){ return string.Format("CASE VaN_RozliczacVat7 WHEN 1 THEN CASE WHEN VaN_MetodaKasowa = 1  AND (SELECT TOP 1 _Metoda from CDN.MetodyRozliczaniaVat() where _Okres <= YEAR(VaN_DataWys)*100 + MONTH(VaN_DataWys) ORDER BY _Okres DESC) = 1 THEN '{0}' ELSE CASE WHEN VaN_Export IN (0, 5) THEN CASE VaN_Typ WHEN 1 THEN '{0}' ELSE CASE WHEN VaN_DataZap < CONVERT(DATETIME, '2013-01-01', 120) THEN '{1}' ELSE CASE WHEN VaN_Finalny=0 THEN CASE VaN_PodatekVAT WHEN 0 THEN '{2}' ELSE '{0}' END ELSE '{2}' END END END ELSE '{3}' END END ELSE '{4}' END", Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.MetodaKasowaBezLimitu, Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.MetodaKasowaLimit90, Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.MetodaKasowaLimit180, Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.MetodaKasowaZasadyOgolne, Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources.MetodaKasowaNieDotyczy); }
		/// <summary>
		/// Counts the OCR attributes on the entry. Exactly 2 gives '*'. Exactly 1 returns that
		/// attribute's text. Zero, or three or more, gives '-'.
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		internal static string OcrExpression() { return "CASE (SELECT COUNT(DeA_DeaID) FROM CDN.DokAtrybuty LEFT OUTER JOIN CDN.DefAtrybuty ON DAt_DeAID = DeA_DeAID WHERE DAt_VaNID = VaN_VaNID AND DeA_Kod = 'OCR') WHEN 2 THEN '*' WHEN 1 THEN (SELECT DAt_WartoscTxt FROM CDN.DokAtrybuty LEFT OUTER JOIN CDN.DefAtrybuty ON DAt_DeAID = DeA_DeAID WHERE DAt_VaNID = VaN_VaNID AND DeA_Kod = 'OCR') ELSE '-' END"; }
		/// <summary>
		/// FOR XML PATH('') concatenates '; ' + code for each linked code row, and STUFF cuts off
		/// the first two characters. Codes X and Y produce '; X; Y', which becomes 'X; Y'. With no
		/// rows the result is NULL.
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		internal static string KodyJPKV7() { return "(SELECT STUFF((SELECT '; ' + KV7_Kod FROM CDN.DokKodyJPKV7 JOIN CDN.KodyJPKV7 ON DKV7_KV7ID = KV7_KV7ID WHERE DKV7_ParentTyp = 2 AND DKV7_ParentID = VaN_VaNID FOR XML PATH('')) , 1, 2, ''))"; }

		/// <summary>
		/// Forces these columns into every query, even when the grid does not show them.
		/// AddIfNotContains keeps each name from being added twice.
		/// </summary>
		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains("VaN_DekID");
			fields.AddIfNotContains("VaN_KPRID");
			fields.AddIfNotContains("VaN_RycID");
			fields.AddIfNotContains("VaN_Dokument");
			fields.AddIfNotContains("VaN_Pesel");
			fields.AddIfNotContains("VaN_Zaplacono");
			fields.AddIfNotContains("VaN_RazemBruttoDoVAT");
			fields.AddIfNotContains("VaN_TS_Export");
			fields.AddIfNotContains("VaN_TrnID");
			fields.AddIfNotContains("VaN_Wewnetrzna");
			fields.AddIfNotContains("VaN_AutomaticBookingStatus");
		}
	}

}
