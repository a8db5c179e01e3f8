using Optima.Common.DataAccess.Helper;
using static Optima.Common.DataAccess.Helper.AllItem;

using Optima.Common.DataAccess;
namespace Optima.Common.DataAccess.Slowniki.Lookups
{
	/// <summary>
	/// Lista kategorii dla LookupEdit.
	/// </summary>
	public class KatListaDataProviderForLookup : AllItemDataProvider
	{
		#region Fields

		/// <summary>
		/// Rows sort by general code, then level, then detail code.
		/// </summary>
		private readonly string[] _defaultSorting = new []
            {
                /* Uwaga!!
                 * Nie można sortować po dodawanej w trybie dostępu do dot-a Desktop(!!) kolumnie Kat_Ordinal1.
                 * */
                    "Kat_KodOgolny",
                    "Kat_Poziom",
                    "Kat_KodSzczegol"
             };
		#endregion


		#region Constructors

		public KatListaDataProviderForLookup(IDataContext dataContext)
            : base(dataContext)
		{
			// Kat_KodSzczegol must stay among the fields, since it carries the "all" item value.
			this.KeyField = "Kat_KatId";
			// dodajemy potrzebne nazwy kolumn z bazy
			this.AddFields(new[] {"Kat_Opis","Kat_KodSzczegol","Kat_KodOgolny","Kat_Poziom"});
		}

		#endregion


		#region Properties

        protected override string From
		{
			get
			{
				return "CDN.Kategorie A";
			}
		}

		/// <summary>
		/// Zwraca domyślne kolumny do sortowania.
		/// </summary>
        protected override string[] DefaultSorting
		{
			// Returns the shared array, so callers must not modify it.
			get
			{
				/* Uwaga!!
				 * Nie można sortować po dodawanej w trybie dostępu do dot-a Desktop(!!) kolumnie Kat_Ordinal1.
				 * */
				return this._defaultSorting;
			}
		}

        protected override AllItemGenders AllItemGender
        {
            get { return AllItemGenders.NonMasculine; }
        }

        protected override string AllItemValueField
        {
            // The "all" item is shown in the detail code column.
            get { return "Kat_KodSzczegol"; }
        }

	    #endregion
	}
}
