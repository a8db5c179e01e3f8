/*
 * Right is 0 and Bottom is 1, while None is int.MaxValue, far from both.
 */
namespace Optima.Common.View.WinForms.Sublists
{
    public enum SublistButtonPosition
    {
        Right,
        Bottom,
        None = 2147483647
    }
}
