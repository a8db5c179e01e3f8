/*
 * An incremental search state that always searches in the first sorted column. When
 * IgnoreStartNode is false, it restarts the search from the first root node. It hooks the same
 * custom popup menu selection as the other states, and relies on the tree list being an
 * OpTreeListBase through the TreeList property that hides the base one.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Handler;
using static DevExpress.XtraTreeList.Handler.TreeListHandler;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Menu;
using Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure.Menu;
using System;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure.States;

public class OpIncrementalSearchState : IncrementalSearchState
{
    public OpIncrementalSearchState(TreeListHandler handler)
        : base(handler)
    {
        TreeList.UseCustomPopupMenu += new EventHandler<PopupMenuShowingEventArgs>(TreeList_UseCustomPopupMenu);
    }


    /// <summary>
    /// With no sorted column the search is refused and returns false. Otherwise focus moves to sort
    /// column 0 first, so that the base search compares text in that column.
    /// </summary>
    protected override bool DoIncrementalSearch(string text)
    {
        if (TreeList.SortedColumnCount == 0)
            return false;
        TreeList.FocusedColumn = TreeList.GetSortColumn(0);
        return base.DoIncrementalSearch(text);
    }

    /// <summary>
    /// Two specific Control-modified key combinations are reported as handled even when the base
    /// search did not handle them.
    /// </summary>
    protected override bool DoIncrementalSearchKeyDown(KeyEventArgs e)
    {
        bool result = base.DoIncrementalSearchKeyDown(e);
        if (result == false)
        {
            if (e.KeyData == (Keys.Back | Keys.Space | Keys.Control) || e.KeyData == (Keys.RButton | Keys.MButton | Keys.Space | Keys.Control))
            {
                return true;
            }
        }
        return result;
    }

    protected override TreeListNode FindNode(FindNodeArgs e)
    {
        e = GetFindNodeParameters(e);
        return base.FindNode(e);
    }

    /// <summary>
    /// A search that does not ignore its start node is rebuilt to begin at
    /// TreeList.Nodes.FirstNode, keeping the column, text, loop and direction. A search that skips
    /// its start node, such as find next, keeps its arguments unchanged.
    /// </summary>
    protected FindNodeArgs GetFindNodeParameters(FindNodeArgs e)
    {
        if (!e.IgnoreStartNode)
            return new FindNodeArgs(TreeList.Nodes.FirstNode, e.Column, e.Text, e.IgnoreStartNode, e.AllowLoop, e.Down);

        return e;
    }

    /// <summary>
    /// Same choice as in the other states: node, then column, then footer, with the last match kept
    /// and e.Menu set to null when nothing matches.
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
            if (this.TreeList.OptionsMenu.EnableColumnMenu)
            {
                if (ht.HitInfoType == HitInfoType.Column || ht.HitInfoType == HitInfoType.ColumnEdge)
                {
                    treeListMenu = new OpTreeListColumnMenu(base.TreeList);
                    treeListMenu.Init(ht.ColumnInfo.Column);
                }
            }

            if (this.TreeList.OptionsMenu.EnableFooterMenu && ht.FooterItem != null)
            {
                treeListMenu = new OpTreeListFooterMenu(base.TreeList);
                treeListMenu.Init(ht);
            }

            e.Menu = treeListMenu;
        }
    }

    protected OpTreeListBase TreeList
    {
        get { return base.TreeList as OpTreeListBase; }
    }
}
