// Stands in for DevExpress.XtraGrid.Dragging.GridDragManager: the grid view's column drag state (no drag painting).
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Dragging
{
    public class GridDragManager
    {
        public GridDragManager(GridView view) { View = view; }
        public GridView View { get; }
        /// <summary>Ends a column drag (the DataGridView reorders columns itself).</summary>
        protected virtual void EndDragColumnCore(DevExpress.XtraGrid.Columns.GridColumn col) { }
    }
}
