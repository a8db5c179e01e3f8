/*
 * Lists equipment items with their category and the responsible person and place of use valid on
 * the current working date. The join text is rebuilt on each read of From, and rows sort by
 * ordinal unless another order is given.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.SrodkiTrwale
{
	public class WypListaDataProvider : ListDataProviderBase
	{
		public WypListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = Cdn.series.Wyp_WypId;
			AddFields(
				Cdn.series.Wyp_Lp, Cdn.series.Wyp_Nazwa, Cdn.series.Wyp_NrInwent,
				Cdn.series.Wyp_KodKreskowy, Cdn.series.Wyp_DataZak, Cdn.series.Wyp_Ilosc, Cdn.series.Wyp_JednostkaMiary, Cdn.series.Wyp_WartoscZakup, 
				Cdn.series.Wyp_Stan, Cdn.series.Wyp_PrcNazwisko, Cdn.series.Kat_KodSzczegol, Cdn.series.Wyp_Kategoria,
				Cdn.series.Wyp_DataLikw, Cdn.series.Wyp_Likwidacja, Cdn.series.Wyp_DokumentNr, Cdn.series.Wyp_NumerKPR, Cdn.series.Wyp_Opis,
				Cdn.series.WyOO_PrcImieNazwisko, Cdn.series.WyMU_Nazwa);
		}

		protected override string From
		{
			get
			{
				// The current working date and the default bounds become SQL literals for the
				// server type in use.
				string today = Context.OptimaAccess.GlobalVariables.Today.ToSql(DataContext.ServerType);
				string defMin = DateTimeExtensions.DefaultMinValue.ToSql(DataContext.ServerType);
				string defMax = DateTimeExtensions.DefaultMaxValue.ToSql(DataContext.ServerType);
				// Outer joins keep items that lack a category, person or place. Person and place
				// rows count only while today lies between their dates, with NULL bounds treated
				// as open. Several rows covering today would repeat the item once per row.
				return Cdn.tables.Wyposazenie + " A LEFT OUTER JOIN "
					+ Cdn.tables.Kategorie + " B ON B.Kat_KatID = A.Wyp_KatID "
					+ "LEFT OUTER JOIN cdn.WyposazenieOsobyOdpowiedzialne O ON O.WyOO_WypID = A.Wyp_WypID AND " + today + " BETWEEN IsNull(O.WyOO_DataOd, " + defMin + ") AND IsNull(O.WyOO_DataDo, " + defMax + ") "
					+ "LEFT OUTER JOIN cdn.WyposazenieMiejscaUzytkowania M ON M.WyMU_WypID = A.Wyp_WypID AND " + today + " BETWEEN IsNull(M.WyMU_DataOd, " + defMin + ") AND IsNull(M.WyMU_DataDo, " + defMax + ")";
			}
		}

		/// <summary>
		/// The default order uses the ordinal alone.
		/// </summary>
		private readonly string[] defaultSorting = new[] { Cdn.series.Wyp_Lp };
		protected override string[] DefaultSorting
		{
			get { return defaultSorting; }
		}

		protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			// State is appended to the required list after the base entries.
			fields.Add(Cdn.series.Wyp_Stan);
		}
	}
}
