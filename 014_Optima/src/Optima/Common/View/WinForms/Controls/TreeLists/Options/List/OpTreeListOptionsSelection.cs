/*
 * Selection options for the list tree, adding no members to the base type; the alias picks the
 * base type from another namespace, and the constructor passes the OpTreeList to it.
 */
using OpTreeListOptionsSelectionBase = Priteno.Common.View.WinForms.Controls.TreeLists.Options.OpTreeListOptionsSelectionBase;
namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.List;

public class OpTreeListOptionsSelection : OpTreeListOptionsSelectionBase
{
    #region __INSTANCE__ ====================================================================================
    public OpTreeListOptionsSelection(OpTreeList treeList) : base(treeList) { }
    #endregion __INSTANCE__ ================================================================================
}
