/*
 * Kinds of list presentation a visibility item can refer to: grid, sub grid, banded grid or tree.
 */
namespace Optima.Common.View.WinForms.Settings.Additional
{
    public enum ViewTypeVisibilityItem
    {
        Grid,
        SubGrid,
        BandedGrid,
        Tree
    }
}
