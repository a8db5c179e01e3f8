/*
 * Selection options for the sublist tree, adding no members to the base type; the alias picks the
 * base type from another namespace, and the constructor passes the OpTreeSublist to it.
 */
using OpTreeListOptionsSelectionBase = Priteno.Common.View.WinForms.Controls.TreeLists.Options.OpTreeListOptionsSelectionBase;
namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.Sublist;

public class OpTreeSublistOptionsSelection : OpTreeListOptionsSelectionBase
{
    #region __INSTANCE__ ====================================================================================
    public OpTreeSublistOptionsSelection(OpTreeSublist treeList) : base(treeList) { }
    #endregion __INSTANCE__ ================================================================================
}
