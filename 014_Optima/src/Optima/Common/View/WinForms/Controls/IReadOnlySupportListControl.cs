namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// Interfejs dla kontrolek (listy) na których można włączyć opcję tzw pgląd, czyli możliwość
	/// uruchomienia pop-up wyświetlającego wybrany wpis w trybie read only.
	///
	/// 2014-11-04 -    Wykorzystywane w Optima-Select na listach
	///                 firm i kontrahentów.
	/// </summary>
	public interface IReadOnlySupportListControl : IReadOnlySupport
	{
		/// <summary>
		/// Allows the read-only preview popup even when the list itself is read-only.
		/// </summary>
		bool EnablePreviewWhenReadOnly { get; set; }
	}
}
