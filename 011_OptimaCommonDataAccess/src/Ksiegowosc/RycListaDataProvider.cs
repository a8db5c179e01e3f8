/*
 * Lists rows of CDN.Ryczalt keyed by RYC_RYCId. The eleven revenue columns are plain fields, and
 * three SQL expressions are added on top: their total, an entry-state letter and a column number.
 * The column number comes from GetKolumnyZPrzychodem, which asks AppendWyrazenie for one CASE
 * branch per revenue column and entry-date range. The aggregate overrides count, min, max and sum
 * the total only over rows not marked RYC_Skreslony = 1.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Ksiegowosc
{
	public class RycListaDataProvider : ListDataProviderBase
	{
		public RycListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = "RYC_RYCId";

			AddFields(new[]
				{
					"RYC_Lp",
					"RYC_DataWpi",
					"RYC_DataPrz",
					"RYC_Dokument",
					"RYC_Kategoria",
					"RYC_Bufor",
					"RYC_Skreslony",
					"RYC_Przychod1",
					"RYC_Przychod2",
					"RYC_Przychod3",
					"RYC_Przychod4",
					"RYC_Przychod5",
					"RYC_Przychod6",
					"RYC_Przychod7",
					"RYC_Przychod8",
					"RYC_Przychod9",
					"RYC_Przychod10",
					"RYC_Przychod11",
					"RYC_RokMies",
					"RYC_NrKSeF",
					"RYC_KntNipE",
					"RYC_KntNipKraj"
				});

			// RYC_Przychod is the plain sum of the eleven columns, and the aggregate overrides
			// below work on this alias.
			AddExpression("RYC_Przychod1 + RYC_Przychod2 + RYC_Przychod3 + RYC_Przychod4 + RYC_Przychod5 + RYC_Przychod6 + RYC_Przychod7 + RYC_Przychod8 + RYC_Przychod9 + RYC_Przychod10 + RYC_Przychod11", "RYC_Przychod");

			// Branches are tested in order, so a row with both flags equal to 1 gets 'B'. Anything
			// else, NULL flags included, gets 'Z'.
			AddExpression(@"
                            case
                              when RYC_Bufor = 1 then 'B'
                              when RYC_Skreslony = 1 then 'S'
                              else 'Z' 
                            end
                            ", "StanZapisu");

			AddExpression(GetKolumnyZPrzychodem(), "NumerKolumny");
		}

		/// <summary>
		/// The names are in number order, with index i holding RYC_Przychod(i+1). AppendWyrazenie
		/// relies on this when it compares i + 1 with its przychod argument.
		/// </summary>
		private static readonly string[] przychodyNames = new[]
				{
					"RYC_Przychod1",
					"RYC_Przychod2",
					"RYC_Przychod3",
					"RYC_Przychod4",
					"RYC_Przychod5",
					"RYC_Przychod6",
					"RYC_Przychod7",
					"RYC_Przychod8",
					"RYC_Przychod9",
					"RYC_Przychod10",
					"RYC_Przychod11"
				};

		/// <summary>
		/// Zwraca wyrażenie definiujące kolumny w których jest podana kwota:
		/// </summary>
		/// <returns>wyrażenie definiujące kolumny w których jest podana kwota</returns>
		private string GetKolumnyZPrzychodem()
		{
			// The four groups use non-overlapping RYC_DataWpi ranges, and no column number repeats
			// within a group. A row therefore matches at most the one branch for its only non-zero
			// column. For example, in the first range a row whose only non-zero amount is
			// RYC_Przychod4 gets '5'. In the second range that same row has no branch and falls to
			// ELSE '*', as do rows with no non-zero amount, two or more non-zero amounts, or a
			// NULL amount. Branches passed an empty nrKolumny return an empty string.
			var sb = new System.Text.StringBuilder(6000);

			sb.Append("CASE ");

			AppendWyrazenie(sb, "RYC_DataWpi < '20210101'", 1, "7");
			AppendWyrazenie(sb, "RYC_DataWpi < '20210101'", 2, "8");
			AppendWyrazenie(sb, "RYC_DataWpi < '20210101'", 3, "9");
			AppendWyrazenie(sb, "RYC_DataWpi < '20210101'", 4, "5");
			AppendWyrazenie(sb, "RYC_DataWpi < '20210101'", 5, "6");
			AppendWyrazenie(sb, "RYC_DataWpi < '20210101'", 6, "11");
			AppendWyrazenie(sb, "RYC_DataWpi < '20210101'", 7, "");
			AppendWyrazenie(sb, "RYC_DataWpi < '20210101'", 8, "");

			AppendWyrazenie(sb, "RYC_DataWpi >= '20210101' AND RYC_DataWpi < '20220101'", 1, "9");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20210101' AND RYC_DataWpi < '20220101'", 2, "10");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20210101' AND RYC_DataWpi < '20220101'", 3, "11");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20210101' AND RYC_DataWpi < '20220101'", 5, "5");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20210101' AND RYC_DataWpi < '20220101'", 6, "8");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20210101' AND RYC_DataWpi < '20220101'", 7, "");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20210101' AND RYC_DataWpi < '20220101'", 8, "7");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20210101' AND RYC_DataWpi < '20220101'", 9, "6");

			AppendWyrazenie(sb, "RYC_DataWpi >= '20220101' AND RYC_DataWpi < '20260101'", 5, "5");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20220101' AND RYC_DataWpi < '20260101'", 9, "6");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20220101' AND RYC_DataWpi < '20260101'", 11, "7");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20220101' AND RYC_DataWpi < '20260101'", 8, "8");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20220101' AND RYC_DataWpi < '20260101'", 10, "9");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20220101' AND RYC_DataWpi < '20260101'", 6, "10");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20220101' AND RYC_DataWpi < '20260101'", 1, "11");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20220101' AND RYC_DataWpi < '20260101'", 2, "12");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20220101' AND RYC_DataWpi < '20260101'", 3, "13");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20220101' AND RYC_DataWpi < '20260101'", 7, "");

			AppendWyrazenie(sb, "RYC_DataWpi >= '20260101'", 5, "7");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20260101'", 9, "8");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20260101'", 11, "9");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20260101'", 8, "10");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20260101'", 10, "11");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20260101'", 6, "12");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20260101'", 1, "13");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20260101'", 2, "14");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20260101'", 3, "15");
			AppendWyrazenie(sb, "RYC_DataWpi >= '20260101'", 7, "");

			sb.Append("ELSE '*' END");

			return sb.ToString();
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);

			// StanZapisu and the two flags it reads are loaded whatever the caller chose, as is
			// RYC_DataWpi, which the NumerKolumny expression tests.
			fields.AddIfNotContains("StanZapisu");
			fields.AddIfNotContains("RYC_Bufor");
			fields.AddIfNotContains("RYC_Skreslony");
			fields.AddIfNotContains("RYC_DataWpi");
		}

		/// <summary>
		/// Appends one branch of the form WHEN arg AND ... THEN 'nrKolumny', in which only the
		/// column numbered przychod is tested with &lt;&gt; 0. For przychod 2 and nrKolumny "8",
		/// the tests read RYC_Przychod1 = 0 AND RYC_Przychod2 &lt;&gt; 0 AND RYC_Przychod3 = 0 and
		/// so on up to RYC_Przychod11 = 0, followed by THEN '8'. arg is inserted unchanged and must
		/// be a complete SQL condition.
		/// </summary>
		private void AppendWyrazenie(System.Text.StringBuilder sb, string arg, int przychod, string nrKolumny)
		{
			sb.Append("WHEN ");
			sb.Append(arg);
			sb.Append(" AND ");

			for (int i = 0; i < przychodyNames.Length; i++)
			{
				if (i > 0)
				{
					sb.Append(" AND ");
				}
				sb.Append(przychodyNames[i]);
				sb.Append(i + 1 == przychod ? " <> 0" : " = 0");
			}

			sb.Append(" THEN '");
			sb.Append(nrKolumny);
			sb.Append("' ");
		}


		public override SummaryExpression GetCustomCountExpression(string fieldName)
		{
			// The name comparison ignores case, so RYC_Przychod matches too. The CASE has no ELSE,
			// so struck-out rows, and rows whose flag is NULL, give NULL, which COUNT skips. Any
			// other field name goes to the base implementation.
			if (string.Equals(fieldName, "Ryc_Przychod", System.StringComparison.OrdinalIgnoreCase))
			{
				return new SummaryExpression(
					"COUNT(CASE WHEN RYC_Skreslony <> 1 THEN Ryc_Przychod END)",
					new[] { "Ryc_Przychod" });
			}

			return base.GetCustomCountExpression(fieldName);
		}

		public override SummaryExpression GetCustomMinExpression(string fieldName)
		{
			// This applies the same filter as the count, so rows marked RYC_Skreslony = 1 are left
			// out of the minimum.
			if (string.Equals(fieldName, "Ryc_Przychod", System.StringComparison.OrdinalIgnoreCase))
			{
				return new SummaryExpression(
					"MIN(CASE WHEN RYC_Skreslony <> 1 THEN Ryc_Przychod END)",
					new[] { "Ryc_Przychod" });
			}

			return base.GetCustomMinExpression(fieldName);
		}

		public override SummaryExpression GetCustomMaxExpression(string fieldName)
		{
			// Struck-out rows are left out of the maximum in the same way.
			if (string.Equals(fieldName, "Ryc_Przychod", System.StringComparison.OrdinalIgnoreCase))
			{
				return new SummaryExpression(
					"MAX(CASE WHEN RYC_Skreslony <> 1 THEN Ryc_Przychod END)",
					new[] { "Ryc_Przychod" });
			}

			return base.GetCustomMaxExpression(fieldName);
		}

		public override SummaryExpression GetCustomSumExpression(string fieldName)
		{
			// SUM totals only rows not marked RYC_Skreslony = 1, so 100 plus a struck-out 40 sums
			// to 100.
			if (string.Equals(fieldName, "Ryc_Przychod", System.StringComparison.OrdinalIgnoreCase))
			{
				return new SummaryExpression(
					"SUM(CASE WHEN RYC_Skreslony <> 1 THEN Ryc_Przychod END)",
					new[] { "Ryc_Przychod" });
			}

			return base.GetCustomSumExpression(fieldName);
		}


		protected override string From
		{
			get { return "CDN.Ryczalt A"; }
		}
	}
}
