/*
 * Windows menu flag values. MfByCommand and MfEnabled both equal 0, so the two cannot be told
 * apart by value.
 */
namespace Optima.Common.View.WinForms.WinApi
{
    public enum MenuItemsOptins
    {
        MfByCommand = 0x00000000,
        MfEnabled = 0x00000000,
        MfGrayed = 0x00000001,
        MfDisabled = 0x00000002,
        GetHiWord = 0x00010000
    }
}
