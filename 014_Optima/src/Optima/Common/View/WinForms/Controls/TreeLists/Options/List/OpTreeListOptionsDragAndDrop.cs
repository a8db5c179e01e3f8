/*
 * Drag-and-drop options for the list tree, adding no members to the base type; the parameterless
 * constructor does nothing beyond calling the base constructor.
 */
namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.List;

public class OpTreeListOptionsDragAndDrop : OpTreeListOptionsDragAndDropBase
{
    #region __INSTANCE__ ====================================================================================
    public OpTreeListOptionsDragAndDrop() : base() { }
    #endregion __INSTANCE__ ================================================================================
}
