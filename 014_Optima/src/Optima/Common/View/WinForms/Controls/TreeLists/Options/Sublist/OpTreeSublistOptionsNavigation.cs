/*
 * Navigation options for the sublist tree, adding no members to the base type; the parameterless
 * constructor only calls the base constructor.
 */
namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.Sublist;

public class OpTreeSublistOptionsNavigation : OpTreeListOptionsNavigationBase
{
    #region __INSTANCE__ ====================================================================================
    public OpTreeSublistOptionsNavigation() : base() { }
    #endregion __INSTANCE__ =================================================================================
}
