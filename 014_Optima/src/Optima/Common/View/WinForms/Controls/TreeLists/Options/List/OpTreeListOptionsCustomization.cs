/*
 * Customization options for the list tree, adding no members to the base type; the parameterless
 * constructor does nothing beyond calling the base constructor.
 */
namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.List;

public class OpTreeListOptionsCustomization : OpTreeListOptionsCustomizationBase
{
    #region __INSTANCE__ ====================================================================================
    public OpTreeListOptionsCustomization() : base() { }
    #endregion __INSTANCE__ =================================================================================
}
