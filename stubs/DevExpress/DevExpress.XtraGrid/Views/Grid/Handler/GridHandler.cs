// Stands in for DevExpress.XtraGrid.Views.Grid.Handler: the grid view's input handler and row navigator.
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid.Handler
{
    public partial class GridHandler : BaseViewHandler
    {
        private GridRowNavigator rowNavigator;
        public GridHandler(GridView gridView) : base(gridView) { }
        public new GridView View => (GridView)base.View;
        public GridRowNavigator RowNavigator => rowNavigator ?? (rowNavigator = CreateRowNavigator());
        protected virtual GridRowNavigator CreateRowNavigator() => new GridRegularRowNavigator(this);
        protected virtual DevExpress.XtraGrid.Menu.GridViewFooterMenu CreateGridViewFooterMenu(GridView gridView) => new DevExpress.XtraGrid.Menu.GridViewFooterMenu(gridView);
        protected virtual DevExpress.XtraGrid.Dragging.GridDragManager CreateDragManager() => new DevExpress.XtraGrid.Dragging.GridDragManager(View);
        protected internal override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled) RowNavigator.OnKeyDown(e);
        }
    }

    /// <summary>Moves the focused row on navigation keys.</summary>
    public partial class GridRowNavigator
    {
        public GridRowNavigator(GridHandler handler) { Handler = handler; }
        public GridHandler Handler { get; }
        public GridView View => Handler.View;
        public virtual bool OnKeyDown(KeyEventArgs e) => false;
    }

    public class GridRegularRowNavigator : GridRowNavigator
    {
        public GridRegularRowNavigator(GridHandler handler) : base(handler) { }
        /// <summary>
        /// In this stub only Ctrl+Home and Ctrl+End move the focused row, unlike the DevExpress
        /// grid, which also moves the focused row on the arrow and page keys.
        /// </summary>
        public override bool OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Home when e.Control: View.MoveFirst(); return true;
                case Keys.End when e.Control: View.MoveLast(); return true;
            }
            return false;
        }
    }
}
