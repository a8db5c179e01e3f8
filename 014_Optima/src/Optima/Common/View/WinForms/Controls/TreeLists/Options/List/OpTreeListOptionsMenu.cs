/*
 * Menu options for the list tree, adding no members to the base type; the alias above binds the
 * base name to a type in another namespace.
 */
using OpTreeListOptionsMenuBase = Priteno.Common.View.WinForms.Controls.TreeLists.Options.OpTreeListOptionsMenuBase;
namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.List;

public class OpTreeListOptionsMenu : OpTreeListOptionsMenuBase
{
    #region __INSTANCE__ ====================================================================================
    public OpTreeListOptionsMenu() : base() { }
    #endregion __INSTANCE__ ================================================================================
}
