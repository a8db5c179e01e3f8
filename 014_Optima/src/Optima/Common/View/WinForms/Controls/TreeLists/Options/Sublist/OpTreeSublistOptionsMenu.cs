/*
 * Menu options for the sublist tree, adding no members to the base type; the alias above binds the
 * base name to a type in another namespace.
 */
using OpTreeListOptionsMenuBase = Priteno.Common.View.WinForms.Controls.TreeLists.Options.OpTreeListOptionsMenuBase;
namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.Sublist;

public class OpTreeSublistOptionsMenu : OpTreeListOptionsMenuBase
{
    #region __INSTANCE__ ====================================================================================
    public OpTreeSublistOptionsMenu() : base() { }
    #endregion __INSTANCE__ =================================================================================
}
