/*
 * Holds layout for the advanced banded grid view and implements ICellAppearanceUpdater, so outside
 * code can run the protected base cell-appearance update for one cell.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using ICellAppearanceUpdater = CellAppearance.ICellAppearanceUpdater;
namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    public class OpAdvBandedGridViewInfo : AdvBandedGridViewInfo, ICellAppearanceUpdater
    {
        public OpAdvBandedGridViewInfo(OpAdvBandedGridView gridView) : base(gridView)
        {
        }
        
        /// <summary>
        /// As an explicit implementation, this is reachable only through the interface; it passes
        /// true for both flags and a null appearance to the base method.
        /// </summary>
        void ICellAppearanceUpdater.InternalUpdateCellAppearanceCore(GridCellInfo cell)
        {
            UpdateCellAppearanceCore(cell, true, true, (AppearanceObjectEx)null);
        }
    }
}
