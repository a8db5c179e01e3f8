/*
 * Lists contractors joined to their KntOdbiorcy rows as a detail list, keyed by Odb_OdbID and
 * related to the owning contractor through Odb_KntOdbID.
 */
using System.ComponentModel;
using Optima.Common.DataAccess;

namespace Optima.Common.DataAccess.Slowniki
{
	/// <summary>
	/// Klasa pobierająca listę kontrahentów będących odbiorcami.
	/// </summary>
	public class KntOdbiorcyDataProvider : 	ListDataProviderBase,
											IDetailListDataProvider
	{
		public KntOdbiorcyDataProvider(IDataContext dataContext) : base(dataContext)
		{
			KeyField = "Odb_OdbID";

			AddFields(
				"Odb_KntOdbID",
				"Odb_OdbKntID",
				"Knt_Kod",
				"Knt_Nazwa1"
				);
		}

		/// <summary>
		/// Źródło danych dla wszystkich pól listy
		/// </summary>
		protected override string From
		{
			// The left join keeps contractors that have no KntOdbiorcy row, leaving their Odb_
			// columns NULL.
			get { return "CDN.Kontrahenci A LEFT OUTER JOIN CDN.KntOdbiorcy B ON A.KNT_Kntid = B.ODB_Odbkntid"; }
		}

		#region Implementacja interfejsu IDetailListDataProvider

		[Localizable(false)]
		public string RelationKey
		{
			get { return "Odb_KntOdbID"; }
		}

		#endregion
	}
}
