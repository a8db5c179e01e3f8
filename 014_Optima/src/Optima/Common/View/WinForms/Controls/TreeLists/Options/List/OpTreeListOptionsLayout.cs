/*
 * Layout options for the list tree, adding no members to the base type; the parameterless
 * constructor does nothing beyond calling the base constructor.
 */
using DevExpress.XtraTreeList;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.List;

public class OpTreeListOptionsLayout : OpTreeListOptionsLayoutBase
{
    #region __INSTANCE__ ====================================================================================
    public OpTreeListOptionsLayout() : base() { }
    #endregion __INSTANCE__ =================================================================================
}
