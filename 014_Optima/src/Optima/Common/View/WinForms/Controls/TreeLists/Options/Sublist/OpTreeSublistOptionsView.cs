/*
 * View options for the sublist tree, adding no members to the base type; the constructor hands the
 * OpTreeSublist it serves to the base constructor.
 */
namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.Sublist;

public class OpTreeSublistOptionsView : OpTreeListOptionsViewBase
{
    #region __INSTANCE__ ====================================================================================
    public OpTreeSublistOptionsView(OpTreeSublist treeList) : base(treeList) { }
    #endregion __INSTANCE__ =================================================================================
}
