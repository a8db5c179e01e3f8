/*
 * Clipboard options for the list tree, adding no members to the base type; the parameterless
 * constructor does nothing beyond calling the base constructor.
 */
namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.List;

public class OpTreeListOptionsClipboard : OpTreeListOptionsClipboardBase
{
    #region __INSTANCE__ ====================================================================================
    public OpTreeListOptionsClipboard() : base() { }
    #endregion __INSTANCE__ ================================================================================
}
