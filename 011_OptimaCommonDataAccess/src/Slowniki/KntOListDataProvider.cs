/*
 * Lists the persons stored in KntOsoby as a detail list, keyed by KnO_KnOId, with RelationKey
 * KnO_KntId linking each person to its contractor.
 */
using System.ComponentModel;
using Optima.Common.DataAccess;

namespace Optima.Common.DataAccess.Slowniki
{
	/// <summary>
	/// Klasa pobierająca listę osób kontrahenta.
	/// </summary>
	public class KntOListDataProvider : ListDataProviderBase,
										IDetailListDataProvider
	{
		public KntOListDataProvider(IDataContext dataContext) : base(dataContext) 
		{
			KeyField = "KnO_KnOId";

			AddFields(
				"KnO_Nazwisko", 
				"KnO_Tytul", 
				"KnO_Ulica", 
				"KnO_Telefon", 
				"KnO_GSM", 
				"KnO_Email", 
				"KnO_KntId"
				);
		}

		/// <summary>
		/// Źródło danych dla wszystkich pól listy
		/// </summary>
		protected override string From
		{
			get { return "CDN.KntOsoby A"; }
		}

		#region Implementacja interfejsu IDetailListDataProvider

		/// <summary>
		/// Names the column that holds the parent contractor id, which is also among the fetched
		/// fields.
		/// </summary>
		[Localizable(false)]
		public string RelationKey
		{
			get { return "KnO_KntId"; }
		}

		#endregion
	}
}
