/*
 * Exposes the inputs for drawing merged cells and updates a printing brick from a grid cell.
 */
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;

namespace MergedCells;

internal interface IMergedCellsView
{
	bool AllowProcessMergedInfo { get; }

	GridViewInfo ViewViewInfo { get; }

	Color LineColor { get; }

	void UpdateMergedStatus(GridCellInfo info, VisualBrick brick);
}
