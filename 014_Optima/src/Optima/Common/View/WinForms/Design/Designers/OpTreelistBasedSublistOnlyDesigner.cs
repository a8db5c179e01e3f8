namespace Optima.Common.View.WinForms.Design.Designers
{
    /// <summary>
    /// Design-time designer of OpTreeListSublistOnlyControl: the tree-list sublist designer, for
    /// the variant without its own toolbar.
    /// </summary>
    public class OpTreelistBasedSublistOnlyDesigner : OpTreelistBasedSublistDesigner
    {
    }
}
