/*
 * Editing state of the tree list handler that swaps the context menu for the project's own menus.
 * The constructor attaches TreeList_UseCustomPopupMenu to the UseCustomPopupMenu event, but only
 * when the tree list is an OpTreeListBase. The handler then builds a node, column or footer menu
 * from the hit test and returns it through the event arguments.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes.Operations;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure
{
    /// <summary>
    /// Reprezentuje stan treelisty dopuszczający edycję wartości w komórkach kolumn - współpracuje z klasą OpTreeListBase
    /// </summary>
    public class OpEditingState : TreeListHandler.EditingState
    {
        public OpEditingState(TreeListHandler handler) : base(handler)
        {
            OpTreeListBase tl = base.TreeList as OpTreeListBase;
            if (tl != null)
            {
                tl.UseCustomPopupMenu += TreeList_UseCustomPopupMenu;
            }
        }


        protected virtual void TreeList_UseCustomPopupMenu(object sender, PopupMenuShowingEventArgs e)
        {
            // The checks run in order and each match overwrites menu, so a footer item wins over a
            // column header, which wins over the node area. When nothing matches, e.Menu is set to
            // null.
            TreeListMenu menu = null;
            TreeListHitTest ht = e.HitInfo?.HitTest;
            if (ht != null)
            {
                if (IsHitTestNodeArea(ht.HitInfoType) || ht.HitInfoType == HitInfoType.FooterCell || ht.HitInfoType == HitInfoType.Grid)
                {
                    menu = new OpTreeListNodeMenu(base.TreeList);
                    menu.Init(ht.Node);
                }
                if (base.TreeList.OptionsMenu.EnableColumnMenu)
                {
                    if (ht.HitInfoType == HitInfoType.Column || ht.HitInfoType == HitInfoType.ColumnButton)
                    {
                        menu = new OpTreeListColumnMenu(base.TreeList);
                        menu.Init(ht.ColumnInfo.Column);
                    }
                }
                if (base.TreeList.OptionsMenu.EnableFooterMenu && ht.FooterItem != null)
                {
                    menu = new OpTreeListFooterMenu(base.TreeList);
                    menu.Init(ht);
                }
                e.Menu = menu;
            }
        }
    }
}
