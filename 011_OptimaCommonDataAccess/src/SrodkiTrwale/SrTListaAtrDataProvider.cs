/*
 * Lists fixed-asset attribute values from TrwaleAtrybutyView. Each row is joined to its asset and
 * category, to the plant, and to the responsible person and place of use valid on the current
 * working date. The constructor registers a display form of the attribute value, and
 * AtrybutAsDecimal can swap in a numeric form under the same alias. The From getter rebuilds the
 * join text, with today's date, each time it is read.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.SrodkiTrwale
{
	public class SrTListaAtrDataProvider : ListDataProviderBase
	{
		public SrTListaAtrDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = Cdn.series.SrAV_SrAVID;
			AddFields(Cdn.series.SrAV_Lp, Cdn.series.SrAV_Nazwa, Cdn.series.SrAV_NrInwent,
				Cdn.series.SrAV_KRST, Cdn.series.SrAV_DataPrz, Cdn.series.SrAV_DataLikw, Cdn.series.SrAV_WartoscBilan,
				Cdn.series.SrAV_AtrybutKod, Cdn.series.SrAV_AtrybutWartosc,
				Cdn.series.SrAV_SrAID, Cdn.series.SrAV_SrTID, Cdn.series.SrAV_AtrybutFormat, Cdn.series.SrAV_AtrybutNazwa,
				Cdn.series.SrAV_Typ, Cdn.series.SrAV_Grupa,
				Cdn.series.SrAV_Stan, Cdn.series.SrAV_DeAID, Cdn.series.SrAV_WypID,
				Cdn.series.SrT_SrTID, Cdn.series.Kat_KodOgolny, Cdn.series.SrAV_Kategoria, Cdn.series.SrT_WZestawie,
				Cdn.series.SrT_WBudowie, Cdn.series.SrOO_PrcImieNazwisko,
				Cdn.series.SrMU_Nazwa, Cdn.series.Zak_Symbol);

			// Format 2 values are rendered as text through decimal(20,4). Format 4 values are
			// integers shifted by 36163, turned into a date and cut to the first ten characters of
			// style 120 (yyyy-mm-dd); a stored 0 shows as an empty string. Any other format passes
			// through unchanged.
			AddExpression("CASE WHEN SrAV_AtrybutFormat=2 then CONVERT(varchar(20), CONVERT(decimal(20,4), SrAV_AtrybutWartosc)) WHEN SrAV_AtrybutFormat=4 THEN (CASE WHEN SrAV_AtrybutWartosc = 0 THEN '' ELSE CONVERT(VARCHAR(10), CONVERT(DATETIME, CONVERT(INT, SrAV_AtrybutWartosc)-36163, 120), 120) END) ELSE SrAV_AtrybutWartosc END", "AtrybutWartosc");
			// The acceptance date is shown only when SrT_WBudowie is 0; otherwise the column is
			// NULL.
			AddExpression("CASE WHEN SrT_WBudowie=0 THEN SrAV_DataPrz ELSE null END", "exprDataPrz");
		}

		protected override string From
		{
			get
			{
				// Read from the global variables on every call, so the date windows below follow
				// the current working date.
				string today = Context.OptimaAccess.GlobalVariables.Today.ToSql(DataContext.ServerType);
				string defMin = DateTimeExtensions.DefaultMinValue.ToSql(DataContext.ServerType);
				string defMax = DateTimeExtensions.DefaultMaxValue.ToSql(DataContext.ServerType);
				// A responsible-person or place-of-use row matches only when today falls inside
				// its date range. A NULL bound is replaced by the default minimum or maximum date,
				// so open ranges match. Because these are outer joins, an asset without such a row
				// still appears with NULL names, and an asset with several matching rows appears
				// once per match.
				return Cdn.tables.TrwaleAtrybutyView + " A "
									+ "JOIN " + Cdn.tables.Trwale + " B ON B.SrT_SrTID=A.SrAV_SrTID "
									+ "LEFT OUTER JOIN " + Cdn.tables.Kategorie + " C ON C.Kat_KatID = A.SrAV_KatID "
									+ "LEFT OUTER JOIN cdn.TrwaleOsobyOdpowiedzialne O ON O.SrOO_SrTID = B.SrT_SrTID AND " + today + " BETWEEN IsNull(O.SrOO_DataOd, " + defMin + ") AND IsNull(O.SrOO_DataDo, " + defMax + ") "
									+ "LEFT OUTER JOIN cdn.TrwaleMiejscaUzytkowania M ON M.SrMU_SrTID = B.SrT_SrTID AND " + today + " BETWEEN IsNull(M.SrMU_DataOd, " + defMin + ") AND IsNull(M.SrMU_DataDo, " + defMax + ") "
									+ "LEFT OUTER JOIN " + Cdn.tables.Zaklady + " Z ON Z.Zak_ZakID = A.SrAV_ZakID";
			}
		}

		protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			// Asset ID and state are appended, together with the format and raw value that feed
			// the AtrybutWartosc expression.
			fields.Add(Cdn.series.SrAV_SrTID);
			fields.Add(Cdn.series.SrAV_Stan);
			fields.Add(Cdn.series.SrAV_AtrybutFormat);
			fields.Add(Cdn.series.SrAV_AtrybutWartosc);
		}


		/// <summary>
		/// Starts false, which matches the display expression the constructor registers, so the
		/// setter acts only on a real change.
		/// </summary>
		private bool atrybutAsDecimal;
		public bool AtrybutAsDecimal
		{
			get
			{
				return atrybutAsDecimal;
			}
			set
			{
				if (atrybutAsDecimal != value)
				{
					atrybutAsDecimal = value;
					// When true, a value that passes ISNUMERIC has commas turned into dots and is
					// cast to DECIMAL(15,4): '12.5' gives 12.5000, and a non-numeric value such as
					// 'abc' gives 0.0000. When false, the same display expression as in the
					// constructor is used.
					string fieldTxt = atrybutAsDecimal
						? "(CAST(CASE ISNUMERIC(SrAV_AtrybutWartosc) WHEN 1 THEN REPLACE(SrAV_AtrybutWartosc, ',', '.') ELSE '0.00' END AS DECIMAL(15,4)))"
						: "CASE WHEN SrAV_AtrybutFormat=2 then CONVERT(varchar(20), CONVERT(decimal(20,4), SrAV_AtrybutWartosc)) WHEN SrAV_AtrybutFormat=4 THEN (CASE WHEN SrAV_AtrybutWartosc = 0 THEN '' ELSE CONVERT(VARCHAR(10), CONVERT(DATETIME, CONVERT(INT, SrAV_AtrybutWartosc)-36163, 120), 120) END) ELSE SrAV_AtrybutWartosc END";
					// Registered under the alias AtrybutWartosc, the same alias the constructor
					// uses.
					AddExpression(fieldTxt, "AtrybutWartosc");
				}
			}
		}

		protected override IFilterBuilder CreateKeyFilter(object value)
		{
			// Builds an equality filter on SrAV_SrAVID.
			return DataContext.Where.Equals(KeyField, value);
		}
	}
}
