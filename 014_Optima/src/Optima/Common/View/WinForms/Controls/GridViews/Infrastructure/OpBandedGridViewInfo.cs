/*
 * Makes banded grid editors at least OpGridBaseViewInfo.MinimalEditorHeight tall. It also exposes
 * the base UpdateCellAppearanceCore through ICellAppearanceUpdater, so code holding that interface
 * can refresh one cell's appearance.
 */
using ICellAppearanceUpdater = CellAppearance.ICellAppearanceUpdater;
namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    public class OpBandedGridViewInfo : DevExpress.XtraGrid.Views.BandedGrid.ViewInfo.BandedGridViewInfo, ICellAppearanceUpdater
    {
        public OpBandedGridViewInfo(OpBandedGridView gridView)
        : base((DevExpress.XtraGrid.Views.BandedGrid.BandedGridView) gridView)
        {}

        public override int CalcMinEditorHeight(DevExpress.Utils.AppearanceObject[] styles)
        {
            // The larger height wins: a base height below the minimum is raised to it, and a
            // taller base height is kept.
            return System.Math.Max(OpGridBaseViewInfo.MinimalEditorHeight, base.CalcMinEditorHeight(styles));
        }

        void ICellAppearanceUpdater.InternalUpdateCellAppearanceCore(DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo cell)
        {
            UpdateCellAppearanceCore(cell, true, true, null);
        }
    }
}
