/*
 * Adds to a selection viewer the top-row position, the page size, conversion between visible index
 * and row handle, and a lock and unlock pair for keeping selection.
 */
using Optima.Common.View.WinForms.Controls;

namespace RowSelection;

internal interface IRowSelectionViewer : ISelectionDataViewer
{
	int TopRowIndex { get; set; }

	int PageRowCount { get; }

	void LockSelectionKeep();

	void UnlockSelectionKeep();

	int GetVisibleRowHandle(int pIndex);

	int GetVisibleIndex(int pRowHandle);

	bool IsDataRow(int visibleIndex);
}
