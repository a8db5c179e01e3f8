/*
 * Layout options for the sublist tree, adding no members to the base type; the parameterless
 * constructor does nothing beyond calling the base constructor.
 */
using DevExpress.XtraTreeList;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.Sublist;

public class OpTreeSublistOptionsLayout : OpTreeListOptionsLayoutBase
{
    #region __INSTANCE__ ====================================================================================
    public OpTreeSublistOptionsLayout() : base() { }
    #endregion __INSTANCE__ =================================================================================
}
