/*
 * An editing state that replaces the tree list's context menu with the custom node, column or
 * footer menus. It does this through the UseCustomPopupMenu event of OpTreeListBase. The
 * constructor subscribes only when the handler's tree list is that type.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Handler;
using static DevExpress.XtraTreeList.Handler.TreeListHandler;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure.Menu;
using System;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure.States;

public class OpEditingState : EditingState
{
    public OpEditingState(TreeListHandler handler) : base(handler)
    {
        if (base.TreeList is OpTreeListBase tlb)
            tlb.UseCustomPopupMenu += new EventHandler<PopupMenuShowingEventArgs>(this.TreeList_UseCustomPopupMenu);
    }

    /// <summary>
    /// The menu is chosen from the hit test in order: node area, then column header, then footer. A
    /// later match replaces an earlier one, so a footer hit wins over a column or node hit. When a
    /// hit test exists but nothing matches, e.Menu is set to null. When there is no hit test,
    /// e.Menu is left untouched.
    /// </summary>
    protected virtual void TreeList_UseCustomPopupMenu(object sender, PopupMenuShowingEventArgs e)
    {
        TreeListMenu treeListMenu = null;

        var ht = e.HitInfo?.HitTest;
        if (ht != null)
        {
            if (base.IsHitTestNodeArea(ht.HitInfoType) || ht.HitInfoType == HitInfoType.EditButton || ht.HitInfoType == HitInfoType.NodeImage)
            {
                treeListMenu = new OpTreeListNodeMenu(base.TreeList);
                treeListMenu.Init(ht.Node);
            }
            // Column and footer menus are created only when the matching OptionsMenu switch is on.
            // The node menu has no such switch.
            if (base.TreeList.OptionsMenu.EnableColumnMenu)
            {
                if (ht.HitInfoType == HitInfoType.Column || ht.HitInfoType == HitInfoType.ColumnEdge)
                {
                    treeListMenu = new OpTreeListColumnMenu(base.TreeList);
                    treeListMenu.Init(ht.ColumnInfo.Column);
                }
            }
            if (base.TreeList.OptionsMenu.EnableFooterMenu && ht.FooterItem != null)
            {
                treeListMenu = new OpTreeListFooterMenu(base.TreeList);
                treeListMenu.Init(ht);
            }

            e.Menu = treeListMenu;
        }
    }
}
