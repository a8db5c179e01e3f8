namespace Optima.Common.View.WinForms.Controls
{
	public interface IListItemManipulationDataViewer
	{
		/// <summary>
		/// Mirrors IListControl so list behaviour can be delegated to the viewer.
		/// </summary>
		bool IsEmpty { get; }

		int ItemCount { get; }

		int SelectedItemCount { get; }

		bool ReadOnly { get; set; }

		/// <summary>
		/// Whether accepting an item, by Enter or double-click, is possible right now.
		/// </summary>
		bool CanAcceptItem { get; }

		/// <summary>
		/// Whether the viewer uses the Enter key itself instead of passing it on.
		/// </summary>
		bool CanProcessEnterKey { get; }

		bool AddingEnabled { get; set; }

		bool AddingSerialEnabled { get; set; }

		bool EditingEnabled { get; set; }

		bool CloningEnabled { get; set; }

		bool DeletingEnabled { get; set; }

		bool SelectionEnabled { get; set; }

		bool MultiSelectionEnabled { get; set; }

		bool PreviewEnabled { get; set; }

		/// <summary>
		/// Determines if list allows sorting (currently DataViewer list only).
		///
		/// 2015-02-23: Dodałem zmianę właściwości w trakcie działania programu - da się ustawić poza constructorem.
		/// </summary>
		bool SortingEnabled { get; set; }

		/// <summary>
		/// Same wrap and current-item rules as in IListControl.
		/// </summary>
		object NextItem(bool cyclic, bool setAsCurrent);

		object PreviousItem(bool cyclic, bool setAsCurrent);
	}
}
