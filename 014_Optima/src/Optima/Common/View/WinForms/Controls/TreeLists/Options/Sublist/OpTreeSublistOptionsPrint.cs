/*
 * Print options for the sublist tree, adding no members to the base type; the parameterless
 * constructor does nothing beyond calling the base constructor.
 */
namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.Sublist;

public class OpTreeSublistOptionsPrint : OpTreeListOptionsPrintBase
{
    #region __INSTANCE__ ====================================================================================
    public OpTreeSublistOptionsPrint() : base() { }
    #endregion __INSTANCE__ =================================================================================
}
