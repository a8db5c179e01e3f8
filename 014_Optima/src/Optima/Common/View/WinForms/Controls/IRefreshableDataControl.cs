namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// Interfejs umożliwiajacy odświeżanie danych w kontrolkach, które lazy load czyli ładują
	/// dane z BO dopiero wtedy gdy są wyświetlane lub menaty aby je wyświetlić.
	/// </summary>
	public interface IRefreshableDataControl
	{
		/// <summary>
		/// Reloads data for controls that load on demand, when they are shown.
		/// </summary>
		void RefreshData();
	}
}
