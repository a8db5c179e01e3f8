/*
 * Behavior options for an OpTreeList that start out with sorting by the first column when nothing
 * is sorted and with filtering switched on, and declare true as the default of both settings.
 */
using System.ComponentModel;

using OpTreeListOptionsBehaviorBase = Priteno.Common.View.WinForms.Controls.TreeLists.Options.OpTreeListOptionsBehaviorBase;
namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.List;

public class OpTreeListOptionsBehavior : OpTreeListOptionsBehaviorBase
{
    #region __INSTANCE__ ====================================================================================
    public OpTreeListOptionsBehavior(OpTreeList treeList) : base(treeList)
    {
        // These two values must stay in step with the DefaultValue(true) attributes below, because
        // designers treat a value equal to DefaultValue as unchanged and do not serialize it.
        base.SortByFirstColumnWhenNoSorting = true;
        base.EnableFiltering = true;
    }
    #endregion __INSTANCE__ =================================================================================
    [DefaultValue(true)]
    public override bool SortByFirstColumnWhenNoSorting { get => base.SortByFirstColumnWhenNoSorting; set => base.SortByFirstColumnWhenNoSorting = value; }

    [DefaultValue(true)]
    public override bool EnableFiltering { get => base.EnableFiltering; set => base.EnableFiltering = value; }
}
