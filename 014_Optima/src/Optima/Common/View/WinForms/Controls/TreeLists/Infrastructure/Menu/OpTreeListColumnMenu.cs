/*
 * A column header menu for the tree list that relabels the two best-fit items with resource
 * captions. It handles the sort ascending and sort descending items itself through the tree list's
 * UpdateSortInfo. Every other item click goes to the base menu.
 */
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Menu;
using Optima.Common.View.WinForms.ViewResources;
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors.Repository;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure.Menu;

public class OpTreeListColumnMenu : TreeListColumnMenu
{
    public OpTreeListColumnMenu(TreeList treeList) : base(treeList) { }

    /// <summary>
    /// Returns null when the base column is not an OpTreeListColumn, and the sort handlers below
    /// check for that.
    /// </summary>
    public new OpTreeListColumn Column
    {
        get { return base.Column as OpTreeListColumn; }
    }
    public new OpTreeListBase TreeList
    {
        get { return base.TreeList as OpTreeListBase; }
    }

    /// <summary>
    /// Builds the standard items first and then matches them by their TreeListStringId tag, so
    /// items with a null tag keep their default captions.
    /// </summary>
    protected override void CreateItems()
    {
        base.CreateItems();

        foreach (DXMenuItem menuItem in Items)
        {
            if (menuItem.Tag != null)
            {
                if (menuItem.Tag.Equals(TreeListStringId.BestFitMenu))
                    menuItem.Caption = OpTreeListResources.BestFit;
                else if (menuItem.Tag.Equals(TreeListStringId.BestFitAllColumns))
                    menuItem.Caption = OpTreeListResources.BestFitAllColumns;
            }
        }
    }

    /// <summary>
    /// The two sort items are routed to UpdateSortInfo with an explicit SortOrder and then return,
    /// so the base handler never sees them. If Column is null, such a click does nothing at all.
    /// Items whose tag is not a TreeListStringId, and all other ids, fall through to
    /// base.OnMenuItemClick.
    /// </summary>
    protected override void OnMenuItemClick(object sender, System.EventArgs e)
    {
        DXMenuItem item = sender as DXMenuItem;
        if (item.Tag is TreeListStringId)
        {
            if ((TreeListStringId)item.Tag == TreeListStringId.SortAscending)
            {
                if (Column != null)
                    TreeList.UpdateSortInfo(Column, SortOrder.Ascending);
                return;
            }
            else if ((TreeListStringId)item.Tag == TreeListStringId.SortDescending)
            {
                if (Column != null)
                    TreeList.UpdateSortInfo(Column, SortOrder.Descending);
                return;
            }
        }
        base.OnMenuItemClick(sender, e);
    }
}
