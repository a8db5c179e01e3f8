namespace Optima.Common.View.WinForms.Settings.SettingItems
{
	/// <summary>
	/// Reprezentacja wszystkich list wystpujcych na formie.
	/// </summary>
	public class SettingListControlName :
		 SettingItemCollectionName<SettingListViewName>
	{
		/// <summary>
		/// Przywraca stan pocztkowy.
		/// </summary>
		public void RevertValues()
		{
			// Reverts every list view on the form; an empty collection changes nothing.
			foreach (SettingListViewName item in this.Collection)
				item.RevertValues();
		}
	}
}
