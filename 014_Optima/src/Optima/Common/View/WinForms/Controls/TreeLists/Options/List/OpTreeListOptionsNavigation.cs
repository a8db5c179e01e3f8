/*
 * Navigation options for the list tree, adding no members to the base type; the parameterless
 * constructor does nothing beyond calling the base constructor.
 */
using DevExpress.XtraTreeList;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.List;

public class OpTreeListOptionsNavigation : OpTreeListOptionsNavigationBase
{
    #region __INSTANCE__ ====================================================================================
    public OpTreeListOptionsNavigation() : base() { }
    #endregion __INSTANCE__ =================================================================================
}
