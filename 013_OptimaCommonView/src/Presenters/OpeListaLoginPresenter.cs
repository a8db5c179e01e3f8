using System;
using System.Data;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Common;
using Optima.Common.Helpers;

namespace Optima.Common.View.Presenters
{
	/// <summary>
	/// Prezenter widoku wyboru użytkowników.
	/// </summary>
	public class OpeListaLoginPresenter : ProviderListPresenter<IOpeListaLoginView>
	{
		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="view"> Widok, dla którego jest tworzony prezenter.</param>
		public OpeListaLoginPresenter(IOpeListaLoginView view) : base(view) { }

		#region Implementacja IMultiListPresenter members

		public override void AcceptItem()
		{
			// A missing current row is left to the base AcceptItem; a DBNull Ope_Kod still makes
			// the cast throw.
			if (View.CurrentRow != null)
				View.SelectedOperatorName = (string)View.CurrentRow["Ope_Kod"];
			base.AcceptItem();
		}

		#endregion

		/// <summary>
		/// Metoda, która tworzy nową instancję źródła danych, gdy bieżący odwołuje się do aktywnej listy.
		/// </summary>
		protected override IListDataProvider CreateDataProvider()
		{
			return new OpeListaDataProvider(DataContext);
		}

		/// <summary>
		/// Zwraca wyrażenie filtru początkowego zwracane przez bieżące strategie.
		/// </summary>
		protected override string CustomFilter
		{
			get
			{
				// An id of 0 turns off the exclusion. Otherwise operators listed in CDN.BazZakazy
				// for that database id are hidden.
				string notProhibitedFilter = View.ExcludeItemsProhibitedForBazId == 0 ? string.Empty : DataContext.Where.NotIn("Ope_OpeId", DataContext.Query.Select("BZa_OpeID").From("CDN.BazZakazy").Where(DataContext.Where.Equals("BZa_BazID", View.ExcludeItemsProhibitedForBazId))).ToString();
				string excludeInactiveFilter = View.ShowInactiveItems ? string.Empty : DataContext.Where.Equals("Ope_Nieaktywny", 0).ToString();
				if (notProhibitedFilter.IsNullOrEmpty())
					return excludeInactiveFilter;
				// Each part may be empty. AND is used only when both exist.
				return excludeInactiveFilter.IsNullOrEmpty() ? notProhibitedFilter : DataContext.Where.Condition(notProhibitedFilter).And.Condition(excludeInactiveFilter).ToString();
			}
		}

		/// <summary>
		/// Obsługuje proces uruchomienia wykonania procedury w widoku.
		/// </summary>
		internal override void AfterLoad()
		{
			base.AfterLoad();
            if (!string.IsNullOrEmpty(View.SelectedOperatorName))
            {
                // The converted value is used as a LIKE pattern with '%' appended, so this is a
                // prefix match on Ope_Kod.
                string filter = string.Format("Ope_Kod LIKE {0}", DataContext.FieldValueConverter.ConvertValue(View.SelectedOperatorName));
                filter = DataContext.QueryStringHelper.Concat(filter, "'%'");
                // Runs after base.AfterLoad, when DataProvider is expected to exist. A null
                // provider would throw here.
                var foundKey = this.DataProvider.GetFirstMatchingKey(filter, new string[] { "Ope_Kod" });
                if (foundKey != null)
                    View.SetCurrentItem(foundKey);
            }
		}

        protected override bool CheckLicences
        {
            get
            {
                // Licences and permissions are always both checked or both skipped, driven by one
                // view flag.
                return View.CheckLicencesAndPermissions;
            }
        }
        protected override bool CheckPermissions
        {
            get
            {
                return View.CheckLicencesAndPermissions;
            }
        }

	}
}
