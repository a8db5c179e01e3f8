/*
 * Print options for the list tree, adding no members to the base type; the parameterless
 * constructor only calls the base constructor.
 */
namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.List;

public class OpTreeListOptionsPrint : OpTreeListOptionsPrintBase
{
    #region __INSTANCE__ ====================================================================================
    public OpTreeListOptionsPrint() : base() { }
    #endregion __INSTANCE__ ================================================================================
}
