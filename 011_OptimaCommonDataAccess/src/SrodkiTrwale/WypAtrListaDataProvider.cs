/*
 * Lists equipment attribute values from WyposazenieAtrybutyView. Each row is joined to its item
 * and category, and to the responsible person and place of use valid on the current working date.
 * The constructor registers a display form of the value, and AtrybutAsDecimal can swap in a
 * numeric form under the same alias. From rebuilds its join text on every read.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.SrodkiTrwale
{
	public class WypAtrListaDataProvider : ListDataProviderBase
	{
		public WypAtrListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = Cdn.series.WyAV_WyAVId;
			AddFields(Cdn.series.WyAV_Lp, Cdn.series.WyAV_Nazwa, Cdn.series.WyAV_NrInwent,
				Cdn.series.WyAV_DataZak, Cdn.series.WyAV_Ilosc, Cdn.series.WyAV_JednostkaMiary, Cdn.series.WyAV_WartoscZakup,
				Cdn.series.WyAV_AtrybutKod, Cdn.series.WyAV_SrAId,
				Cdn.series.WyAV_DeAId, Cdn.series.WyAV_WypID, Cdn.series.WyAV_AtrybutNazwa, Cdn.series.WyAV_AtrybutWartosc,
				Cdn.series.WyAV_AtrybutFormat, Cdn.series.WyAV_DataLikw, Cdn.series.WyAV_PrcNazwisko,
				Cdn.series.WyAV_NumerKPR, Cdn.series.Kat_KodSzczegol, Cdn.series.WyAV_Kategoria, Cdn.series.WyAV_Likwidacja,
				Cdn.series.WyAV_DokumentNr, Cdn.series.WyAV_Stan,
				Cdn.series.WyOO_PrcImieNazwisko, Cdn.series.WyMU_Nazwa);

			// Format 2 is shown through decimal(20,4). Format 4 is an integer shifted by 36163 and
			// shown as a yyyy-mm-dd date, or as '' when 0. Other formats pass through unchanged.
			AddExpression("CASE WHEN WyAV_AtrybutFormat=2 then CONVERT(varchar(20), CONVERT(decimal(20,4), WyAV_AtrybutWartosc)) WHEN WyAV_AtrybutFormat=4 THEN (CASE WHEN WyAV_AtrybutWartosc = 0 THEN '' ELSE CONVERT(VARCHAR(10), CONVERT(DATETIME, CONVERT(INT, WyAV_AtrybutWartosc)-36163, 120), 120) END) ELSE WyAV_AtrybutWartosc END", "AtrybutWartosc");
		}

		protected override string From
		{
			get
			{
				// Taken from the global variables on each read, so the date windows follow the
				// current working date.
				string today = Context.OptimaAccess.GlobalVariables.Today.ToSql(DataContext.ServerType);
				string defMin = DateTimeExtensions.DefaultMinValue.ToSql(DataContext.ServerType);
				string defMax = DateTimeExtensions.DefaultMaxValue.ToSql(DataContext.ServerType);
				// Person and place rows join only when today lies inside their range, with NULL
				// bounds opened by the defaults. An item with no matching row still appears with
				// NULL names, and one with several matching rows appears once per match.
				return Cdn.tables.WyposazenieAtrybutyView + " A "
									+ "JOIN " + Cdn.tables.Wyposazenie + " B ON B.Wyp_WypID=A.WyAV_WypID "
									+ "LEFT OUTER JOIN " + Cdn.tables.Kategorie + " C ON C.Kat_KatID = A.WyAV_KatID "
									+ "LEFT OUTER JOIN cdn.WyposazenieOsobyOdpowiedzialne O ON O.WyOO_WypID = B.Wyp_WypID AND " + today + " BETWEEN IsNull(O.WyOO_DataOd, " + defMin + ") AND IsNull(O.WyOO_DataDo, " + defMax + ") "
									+ "LEFT OUTER JOIN cdn.WyposazenieMiejscaUzytkowania M ON M.WyMU_WypID = B.Wyp_WypID AND " + today + " BETWEEN IsNull(M.WyMU_DataOd, " + defMin + ") AND IsNull(M.WyMU_DataDo, " + defMax + ")";
			}
		}

		protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			// Item ID and state are appended, plus the format and raw value that feed the
			// AtrybutWartosc expression.
			fields.Add(Cdn.series.WyAV_WypID);
			fields.Add(Cdn.series.WyAV_Stan);
			fields.Add(Cdn.series.WyAV_AtrybutFormat);
			fields.Add(Cdn.series.WyAV_AtrybutWartosc);
		}


		/// <summary>
		/// Starts false, matching the constructor's display expression, so the setter acts only on
		/// an actual change.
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
					// When true, numeric text has commas turned into dots and becomes
					// DECIMAL(15,4): '3' gives 3.0000, and non-numeric text gives 0.0000. When
					// false, the constructor's display expression is used again.
					string fieldTxt = atrybutAsDecimal ? "(CAST(CASE ISNUMERIC(WyAV_AtrybutWartosc) WHEN 1 THEN REPLACE(WyAV_AtrybutWartosc, ',', '.') ELSE '0.00' END AS DECIMAL(15,4)))"
						: "CASE WHEN WyAV_AtrybutFormat=2 then CONVERT(varchar(20), CONVERT(decimal(20,4), WyAV_AtrybutWartosc)) WHEN WyAV_AtrybutFormat=4 THEN (CASE WHEN WyAV_AtrybutWartosc = 0 THEN '' ELSE CONVERT(VARCHAR(10), CONVERT(DATETIME, CONVERT(INT, WyAV_AtrybutWartosc)-36163, 120), 120) END) ELSE WyAV_AtrybutWartosc END";
					// Registered under the alias AtrybutWartosc, the same alias the constructor
					// uses.
					AddExpression(fieldTxt, "AtrybutWartosc");
				}
			}
		}

		protected override IFilterBuilder CreateKeyFilter(object value)
		{
			// Builds an equality filter on WyAV_WyAVId.
			return DataContext.Where.Equals(KeyField, value);
		}
	}
}
