using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure.Menu
{
    /// <summary>
    /// The list views' footer (summary) menu, bound to the given view (declared nowhere in the sources; written from
    /// OpGridBaseViewHandler.CreateGridViewFooterMenu as OpTreeListFooterMenu stands for the tree lists).
    /// </summary>
    public class OpGridViewFooterMenu : GridViewFooterMenu
    {
        public OpGridViewFooterMenu(GridView view) : base(view)
        {
        }
    }
}
