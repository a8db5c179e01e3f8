// Stands in for DevExpress.XtraTreeList.Menu: the tree's context menus (DXPopupMenu shown over the tree).
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList.Localization;

namespace DevExpress.XtraTreeList.Menu
{
    public enum TreeListMenuType { User, Column, Summary, RowSummary, Node, AutoFilter }

    public class TreeListMenu : DXPopupMenu
    {
        public TreeListMenu(TreeList treeList) { TreeList = treeList; }
        public TreeList TreeList { get; }
        public virtual TreeListMenuType MenuType => TreeListMenuType.User;
        /// <summary>Fills the menu for the object under the mouse.</summary>
        public virtual void Init(TreeListHitInfo hitInfo) { HitInfo = hitInfo; Items.Clear(); CreateItems(); }
        public void Init(TreeListHitTest hitTest) => Init(new TreeListHitInfo { HitInfoType = hitTest?.HitInfoType ?? HitInfoType.None, Node = hitTest?.Node, Column = hitTest?.Column, MousePoint = hitTest?.MousePoint ?? System.Drawing.Point.Empty });
        public void Init(DevExpress.XtraTreeList.Nodes.TreeListNode node) => Init(new TreeListHitInfo { HitInfoType = HitInfoType.Cell, Node = node });
        public void Init(DevExpress.XtraTreeList.Columns.TreeListColumn column) => Init(new TreeListHitInfo { HitInfoType = HitInfoType.Column, Column = column });
        /// <summary>The node the menu was opened on.</summary>
        public DevExpress.XtraTreeList.Nodes.TreeListNode Node => HitInfo?.Node;
        public TreeListHitInfo HitInfo { get; private set; }
        protected virtual void CreateItems() { }
        /// <summary>A menu item with the localized text of the id (the id is the item's tag).</summary>
        protected DXMenuItem CreateMenuItem(DevExpress.XtraTreeList.Localization.TreeListStringId id, System.Drawing.Image image) => CreateMenuItem(id, image, false, true);
        protected DXMenuItem CreateMenuItem(DevExpress.XtraTreeList.Localization.TreeListStringId id, System.Drawing.Image image, bool beginGroup, bool enabled) =>
            new DXMenuItem(DevExpress.XtraTreeList.Localization.TreeListLocalizer.Active.GetLocalizedString(id), null, image) { Tag = id, BeginGroup = beginGroup, Enabled = enabled };
        public void Show(System.Drawing.Point pt) => ShowPopup(TreeList, pt);
    }

    public class TreeListNodeMenu : TreeListMenu
    {
        public TreeListNodeMenu(TreeList treeList) : base(treeList) { }
        public override TreeListMenuType MenuType => TreeListMenuType.Node;
    }

    public class TreeListColumnMenu : TreeListMenu
    {
        public TreeListColumnMenu(TreeList treeList) : base(treeList) { }
        /// <summary>The column the menu was opened on.</summary>
        public DevExpress.XtraTreeList.Columns.TreeListColumn Column => HitInfo?.Column;
        /// <summary>Sort ascending/descending, best fit of the column and of all columns (each item's tag is its string id).</summary>
        protected override void CreateItems()
        {
            // The stub's column menu has only these four items, while the DevExpress column header
            // menu also offers others, such as opening the column chooser.
            foreach (var id in new[] { TreeListStringId.MenuColumnSortAscending, TreeListStringId.MenuColumnSortDescending, TreeListStringId.MenuColumnBestFit, TreeListStringId.MenuColumnBestFitAllColumns })
            {
                var item = CreateMenuItem(id, null, id == TreeListStringId.MenuColumnBestFit, id == TreeListStringId.MenuColumnBestFitAllColumns || Column != null);
                item.Click += OnMenuItemClick;
                Items.Add(item);
            }
        }
        protected virtual void OnMenuItemClick(object sender, System.EventArgs e)
        {
            var id = (sender as DXMenuItem)?.Tag as TreeListStringId?;
            if (id == TreeListStringId.MenuColumnSortAscending && Column != null) Column.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            else if (id == TreeListStringId.MenuColumnSortDescending && Column != null) Column.SortOrder = System.Windows.Forms.SortOrder.Descending;
            else if (id == TreeListStringId.MenuColumnBestFit) Column?.BestFit();
            else if (id == TreeListStringId.MenuColumnBestFitAllColumns) TreeList?.BestFitColumns();
        }
        public override TreeListMenuType MenuType => TreeListMenuType.Column;
    }

    public class TreeListFooterMenu : TreeListMenu
    {
        public TreeListFooterMenu(TreeList treeList) : base(treeList) { }
        public override TreeListMenuType MenuType => TreeListMenuType.Summary;
    }
}
