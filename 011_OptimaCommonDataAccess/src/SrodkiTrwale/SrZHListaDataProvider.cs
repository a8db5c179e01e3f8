/*
 * Lists the dated history entries of a single fixed asset: period, KRST, both rates and JPK
 * write-off frequency. The asset is chosen through SrtId, which the mandatory filter reads each
 * time it is built, so SrtId must be set before querying.
 */
using Optima.Common.DataAccess.Querying;
using Optima.Common.Enums;
using Optima.Common.Helpers;
namespace Optima.Common.DataAccess.SrodkiTrwale
{
	public class SrZHListaDataProvider : ListDataProviderBase
	{
		public SrZHListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = Cdn.series.SrZH_SrZHId;
			AddFields(Cdn.series.SrZH_DataOd, Cdn.series.SrZH_DataDo, Cdn.series.SrZH_KRST, Cdn.series.SrZH_Stawka, Cdn.series.SrZH_StawkaBil, Cdn.series.SrZH_JpkCzestotliwoscOdpisu);

			// Each WHEN pairs a frequency enum value with a resource text wrapped in single
			// quotes. A code outside the seven listed has no ELSE and gives NULL.
			AddExpression(
					"CASE SrZH_JpkCzestotliwoscOdpisu " +
						string.Format("WHEN {0} THEN '{1}' ", (int)SrodekTrwalyJpkCzestotliwoscOdpisu.Miesieczny, Properties.Resources.CzestotliwoscOdpisuMiesieczny) +
						string.Format("WHEN {0} THEN '{1}' ", (int)SrodekTrwalyJpkCzestotliwoscOdpisu.Kwartalny, Properties.Resources.CzestotliwoscOdpisuKwartalny) +
						string.Format("WHEN {0} THEN '{1}' ", (int)SrodekTrwalyJpkCzestotliwoscOdpisu.Roczny, Properties.Resources.CzestotliwoscOdpisuRoczny) +
						string.Format("WHEN {0} THEN '{1}' ", (int)SrodekTrwalyJpkCzestotliwoscOdpisu.Jednorazowy, Properties.Resources.CzestotliwoscOdpisuJednorazowy) +
						string.Format("WHEN {0} THEN '{1}' ", (int)SrodekTrwalyJpkCzestotliwoscOdpisu.Sezonowa, Properties.Resources.CzestotliwoscOdpisuSezonowa) +
						string.Format("WHEN {0} THEN '{1}' ", (int)SrodekTrwalyJpkCzestotliwoscOdpisu.Inna, Properties.Resources.CzestotliwoscOdpisuInna) +
						string.Format("WHEN {0} THEN '{1}' ", (int)SrodekTrwalyJpkCzestotliwoscOdpisu.Brak, Properties.Resources.CzestotliwoscOdpisuBrak) +
					"END", "exprJpkCzestotliwoscOdpisu");
		}
		/// <summary>
		/// Defaults to 0, so until it is set the filter compares SrZH_SrTID with 0.
		/// </summary>
		private int srtId;
		public int SrtId
		{
			get { return srtId; }
			set { srtId = value; }
		}

		protected override string From
		{
			get
			{
				// The outer join keeps history rows even when no matching Trwale row exists.
				return Cdn.tables.TrwaleZapisyHist + " A"
						+ " LEFT OUTER JOIN " + Cdn.tables.Trwale + " B ON B.SrT_SrTID = A.SrZH_SrTID ";
			}
		}

		protected override string MandatoryFilter
		{
			// Built on every read from the current SrtId. For example, 42 gives the column named
			// by Cdn.series.SrZH_SrTID, then " = 42".
			get { return Cdn.series.SrZH_SrTID + " = " + SrtId.ToString(); }
		}
	}
}
