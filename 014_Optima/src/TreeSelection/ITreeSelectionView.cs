/*
 * Tree selection contract in which SaveSelection pairs with the flagged RestoreSelection, while
 * GetSelectionInfo returns a snapshot for the other overload.
 */
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.Common;

namespace TreeSelection;

internal interface ITreeSelectionView
{
	bool HasSelectedItems { get; }

	int SelectedItemsCount { get; }

	/// <summary>
	/// pAllIfNoSelected covers the empty-selection case, as the same flag does in
	/// ICheckboxGridView.
	/// </summary>
	object[] GetSelectedItems(bool pAllIfNoSelected);

	bool InvertedSelectionMode { get; }

	void Select(TreeListNode node);

	void SelectAll();

	void UnselectAll();

	void ResetSelection();

	void SaveSelection();

	void RestoreSelection(bool pIndividually, bool pIgnoreErrors);

	TreeSelectionInfo GetSelectionInfo();

	void RestoreSelection(TreeSelectionInfo pSelectionInfo);
}
