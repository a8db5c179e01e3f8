namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// Rozszerza IListControl o dodatkowe właściwości pozwalające lepiej kontrolować
	/// funkcjonalność kasowania przycisków i pozycji w menu.
	/// </summary>
	public interface IListControlEx : IListControl
	{
		/// <summary>
		/// When true, deleting stays available even where the normal enabling rules would turn it
		/// off.
		/// </summary>
		bool DeletingAlwaysEnabled { get; set; }
	}
}
