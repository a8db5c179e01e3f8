/*
 * Extends the grid facade with a checkbox column that can be attached and detached, and with
 * checkbox-based row selection queries.
 */
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using GridViewContracts;

namespace CheckboxGrid;

internal interface ICheckboxGridView : IGridViewFacade
{
	GridColumn CheckboxColumn { get; }

	bool CheckboxMultiSelectColumnExists { get; }

	bool IsInvertedSelectionMode { get; }

	bool IsCheckboxMultiSelect { get; }

	void AttachCheckBoxColumn();

	void DetachCheckBoxColumn();

	/// <summary>
	/// Returns DevExpress row handles, not data indices, and the flag covers the case where no row
	/// is selected.
	/// </summary>
	IList<int> GetSelectedRowHandles(bool pAllIfNoSelected);

	void InvertCurrentRowCheckboxSelection();

	bool IsCheckboxColumn(GridColumn column);
}
