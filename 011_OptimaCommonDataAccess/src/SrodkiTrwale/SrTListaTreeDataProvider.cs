/*
 * Lists fixed assets as a tree in which an asset recorded as a part sits under its set.
 * TreeDataProviderBase gets the asset ID as key and the set ID from TrwaleCzesci as parent.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.SrodkiTrwale
{
	public class SrTListaTreeDataProvider : TreeDataProviderBase
	{
		public SrTListaTreeDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			KeyField = Cdn.series.SrT_SrTID;
			// The parent comes from the part row joined on SrTC_CzescID = SrT_SrTID. An asset that
			// is not a part has no such row, so its parent is NULL.
			ParentKeyField = Cdn.series.SrTC_ZestawID;
			AddFields(Cdn.series.SrT_Lp, Cdn.series.SrT_NrInwent, Cdn.series.SrT_KRST,
				Cdn.series.SrT_Rodzaj, Cdn.series.SrT_WZestawie, Cdn.series.SrT_WBudowie, Cdn.series.SrT_DataPrz, Cdn.series.SrT_DataLikw,
				Cdn.series.SrT_WartoscBilan, Cdn.series.SrT_Stan, Cdn.series.SrT_VaNID, Cdn.series.SrT_Nazwa, Cdn.series.SrT_WartoscKoszt, Cdn.series.SrT_DataZak, 
				Cdn.series.SrT_Typ, Cdn.series.SrT_Grupa, Cdn.series.Kat_KodOgolny, Cdn.series.SrT_Kategoria, Cdn.series.SrTC_ZestawID);
		}

		private bool tylkoCzesci;
		public bool TylkoCzesci
		{
			get { return tylkoCzesci; }
			set { tylkoCzesci = value; }
		}

		protected override string From
		{
			// Both joins are outer, so assets without a part row or a category are still listed.
			get { return Cdn.tables.Trwale + " LEFT OUTER JOIN CDN.TrwaleCzesci ON SrTC_CzescID = SrT_SrTID LEFT OUTER JOIN CDN.Kategorie ON Kat_KatID = SrT_KatID"; }
		}

		protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			// Kind and state are added to the required list only when not already present.
			fields.AddIfNotContains(Cdn.series.SrT_Rodzaj);
			fields.AddIfNotContains(Cdn.series.SrT_Stan);
		}
	}
}
