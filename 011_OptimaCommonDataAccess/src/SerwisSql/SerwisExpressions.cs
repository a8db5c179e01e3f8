/*
 * Static helpers that return SQL expression fragments over SrZ_ columns, for use in service order
 * queries.
 */
using System.ComponentModel;
using Optima.Common.DataAccess.Logistyka.Resources;
using Optima.Common.Helpers;

namespace SerwisSql
{
	[Localizable(false)]
	internal class SerwisExpressions
	{
		#region Pola
		static internal string StanCaseExpression()
		{
			// Maps SrZ_Stan values 0, 1 and 2 to localized labels. Any other value yields NULL,
			// because the CASE has no ELSE.
			return string.Format("CASE SrZ_Stan WHEN {0} THEN '{1}' " +
													"WHEN {2} THEN '{3}' " +
													"WHEN {4} THEN '{5}' END", 0, SerwisResources.StanPrzyjete,
													1, SerwisResources.StanWrealizacji,
													2, SerwisResources.StanZrealizowane);
		}

		static internal string KontrahentKod
		{
			get { return "cdn.KodPodmiotu(SrZ_PodmiotTyp, SrZ_PodmiotId)"; }
		}

		static internal string KontrahentNazwa
		{
			// The three trimmed name parts are always joined with single spaces, even when a part
			// is empty.
			get { return "LTRIM(SrZ_PodNazwa1) + SPACE(1) + LTRIM(SrZ_PodNazwa2) + SPACE(1) + LTRIM(SrZ_PodNazwa3)"; }
		}

		static internal string KontrahentUlica
		{
			// '/' and the unit number are added only when SrZ_PodNrLokalu has length, so 'Polna',
			// '5', '3' gives 'Polna 5/3'.
			get { return "SrZ_PodUlica  + SPACE(1) + SrZ_PodNrDomu  + CASE Len(SrZ_PodNrLokalu) WHEN  0 THEN '' ELSE '/' + SrZ_PodNrLokalu END"; }
		}

		static internal string OdbiorcaKod
		{
			get { return "cdn.KodPodmiotu(SrZ_OdbiorcaTyp, SrZ_OdbId)"; }
		}

		static internal string OdbiorcaNazwaExpression()
		{
			// Built the same way as KontrahentNazwa, from the recipient columns.
			return "LTRIM(SrZ_OdbNazwa1) + SPACE(1) + LTRIM(SrZ_OdbNazwa2) + SPACE(1) + LTRIM(SrZ_OdbNazwa3)";
		}

		static internal string OdbiorcaUlica
		{
			// Same street, house and unit pattern as KontrahentUlica, using the recipient columns.
			get { return "SrZ_OdbUlica  + SPACE(1) + SrZ_OdbNrDomu  + CASE Len(SrZ_OdbNrLokalu) WHEN  0 THEN '' ELSE '/' + SrZ_OdbNrLokalu END"; }
		}

		static public string RzeczywistyCzasRealizacji
		{
			get { return "SrZ_CzasRealizacjiCzynnosci"; }
		}

		static public string PlanowanyCzasRealizacji
		{
			get { return "cdn.TotalMinutes(SrZ_CzasRealizacji)"; }
		}

		internal static string WalutaExpression(string waluta)
		{
			// An empty SrZ_Waluta is replaced by the given currency, which ToSql turns into a SQL
			// value.
			return "CASE SrZ_Waluta WHEN '' THEN " + waluta.ToSql() + " ELSE SrZ_Waluta END";
		}

		#endregion
	}
}
