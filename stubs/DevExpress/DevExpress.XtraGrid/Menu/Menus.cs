// Stands in for DevExpress.XtraGrid.Menu: the grid view's context menus (DXPopupMenu shown over the grid).
using System;
using System.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Menu
{
    public class GridViewMenu : DXPopupMenu
    {
        public GridViewMenu(GridView view) { View = view; }
        public GridView View { get; }
        public GridMenuType MenuType { get; protected set; } = GridMenuType.User;
        /// <summary>Shows the menu at a point of the grid.</summary>
        public virtual void Show(Point pos)
        {
            if (View?.GridControl != null) ShowPopup(View.GridControl, pos);
        }
        public virtual void Init(object info) { Items.Clear(); CreateItems(); }
        /// <summary>
        /// Empty in this stub, so Init leaves the column, footer and group panel menus with no
        /// items, unlike DevExpress, which fills them with its standard commands.
        /// </summary>
        protected virtual void CreateItems() { }
    }

    /// <summary>The images of the grid's menus (blank placeholders of menu size).</summary>
    public static class GridMenuImages
    {
        private static DevExpress.Utils.ImageCollection column;
        public static DevExpress.Utils.ImageCollection Column
        {
            get
            {
                if (column != null) return column;
                column = new DevExpress.Utils.ImageCollection();
                for (int i = 0; i < 8; i++) column.AddImage(new Bitmap(16, 16));
                return column;
            }
        }
    }

    public class GridViewColumnMenu : GridViewMenu
    {
        public GridViewColumnMenu(GridView view) : base(view) { MenuType = GridMenuType.Column; }
    }

    public class GridViewFooterMenu : GridViewMenu
    {
        public GridViewFooterMenu(GridView view) : base(view) { MenuType = GridMenuType.Summary; }
    }

    public class GridViewGroupPanelMenu : GridViewMenu
    {
        public GridViewGroupPanelMenu(GridView view) : base(view) { MenuType = GridMenuType.Group; }
    }
}
