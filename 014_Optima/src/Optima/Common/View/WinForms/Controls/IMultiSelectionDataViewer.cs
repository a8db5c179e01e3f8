namespace Optima.Common.View.WinForms.Controls
{
	public interface IMultiSelectionDataViewer : ISelectionDataViewer
	{
		/// <summary>
		/// Gets the selected row handles.
		/// </summary>
		int[] SelectedRows { get; }

		/// <summary>
		/// Check this before GetSelectedKeys or GetSelectedItems to avoid handling an empty array.
		/// </summary>
		bool HasSelectedItems { get; }

		/// <summary>
		/// When true, the stored rows mean "everything except these", so SelectedRows must be read
		/// with the mode in mind.
		/// </summary>
		bool InvertedSelectionMode { get; set; }

		/// <summary>
		/// Adds the row to selection.
		/// </summary>
		void AddRowToSelection(int row);

		/// <summary>
		/// Adds the rows to selection.
		/// </summary>
		void AddRowsToSelection(int[] rows);

		/// <summary>
		/// Removes the rows from selection.
		/// </summary>
		void RemoveRowsFromSelection(int[] rows);

		/// <summary>
		/// Clears the selection.
		/// </summary>
		void ClearRowSelection();

		/// <summary>
		/// Selects the all rows.
		/// </summary>
		void SelectAllRows();

		/// <summary>
		/// Gets the selected keys.
		/// </summary>
		object[] GetSelectedKeys();

		/// <summary>
		/// Gets the selected keys (optionally sorted).
		/// </summary>
		object[] GetSelectedKeys(bool sort);

		/// <summary>
		/// Gets the selected items.
		/// </summary>
		object[] GetSelectedItems();

		/// <summary>
		/// Gets the selected items (optionally sorted).
		/// </summary>
		object[] GetSelectedItems(bool sort);
	}
}
