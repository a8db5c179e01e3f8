/*
 * A column-pressed state that saves the horizontal scroll position through
 * ScrollInfo.SaveHScrollPos before letting the base apply the new sort order to the clicked
 * column.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Handler;
using static DevExpress.XtraTreeList.Handler.TreeListHandler;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure.States;

public class OpServerModeColumnPressedState : OpColumnPressedState
{
    public OpServerModeColumnPressedState(TreeListHandler handler)
        : base(handler)
    {
    }

    protected OpTreeListBase TreeList
    {
        get { return base.TreeList as OpTreeListBase; }
    }


    protected override void SetSortOrder(TreeListColumn column)
    {
        TreeList.ScrollInfo.SaveHScrollPos();
        base.SetSortOrder(column);
    }
}
