// Stands in for DevExpress.XtraGrid.Views.Grid.Drawing: the grid view's painter the code subclasses (drawing is left to the DataGridView).
using System.Drawing;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid.Drawing
{
    public class GridPainter : BaseViewPainter
    {
        public GridPainter(GridView view) : base(view) { }
        public new GridView View => (GridView)base.View;
        protected virtual void DrawColumnCore(GridViewDrawArgs e, GridColumnInfoArgs ci) { }
    }

    /// <summary>What a grid painter draws with.</summary>
    public class GridViewDrawArgs : ViewDrawArgs
    {
        public GridViewDrawArgs(DevExpress.Utils.Drawing.GraphicsCache cache, GridView view) : base(cache, view) { View = view; }
        public DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo ViewInfo => View?.ViewInfo;
        public GridView View { get; }
    }
}
