/*
 * Two modes with the separate bit values 1 and 2.
 */
namespace Optima.Common.View.WinForms.Sublists
{
    public enum UpDownMode
    {
        CheckSortOrder = 0x0001,
        DisableSorting = 0x0002
    }
}
