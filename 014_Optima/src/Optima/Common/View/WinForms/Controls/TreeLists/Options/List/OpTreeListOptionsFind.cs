/*
 * Find options for the list tree, adding no members to the base type; the constructor hands the
 * OpTreeList it serves to the base constructor.
 */
namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.List;

public class OpTreeListOptionsFind : OpTreeListOptionsFindBase
{
    #region __INSTANCE__ ====================================================================================
    public OpTreeListOptionsFind(OpTreeList treeList) : base(treeList) { }
    #endregion __INSTANCE__ =================================================================================
}
