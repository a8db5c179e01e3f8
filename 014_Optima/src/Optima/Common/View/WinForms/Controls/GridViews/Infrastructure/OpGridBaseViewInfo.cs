using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ICellAppearanceUpdater = CellAppearance.ICellAppearanceUpdater;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    /// <summary>
    /// View info shared by the Op grid views (list, lookup list, sublist): editors in cells are
    /// never lower than MinimalEditorHeight (the floor the banded view info applies too), and cell
    /// appearance can be updated from outside through ICellAppearanceUpdater.
    /// </summary>
    public class OpGridBaseViewInfo : GridViewInfo, ICellAppearanceUpdater
    {
        /// <summary>Lowest editor height in a grid cell, in pixels.</summary>
        public const int MinimalEditorHeight = 20;

        public OpGridBaseViewInfo(GridView view)
            : base(view)
        {
        }

        public override int CalcMinEditorHeight(DevExpress.Utils.AppearanceObject[] styles)
        {
            return System.Math.Max(MinimalEditorHeight, base.CalcMinEditorHeight(styles));
        }

        void ICellAppearanceUpdater.InternalUpdateCellAppearanceCore(GridCellInfo cell)
        {
            UpdateCellAppearanceCore(cell, true, true, null);
        }
    }
}
