/*
 * One-method contract that updates a grid cell's appearance from its DevExpress GridCellInfo.
 */
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace CellAppearance;

internal interface ICellAppearanceUpdater
{
	void InternalUpdateCellAppearanceCore(GridCellInfo info);
}
