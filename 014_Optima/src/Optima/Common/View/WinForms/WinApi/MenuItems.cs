/*
 * Windows system menu command ids for maximize, restore, and next or previous window.
 */
namespace Optima.Common.View.WinForms.WinApi
{
    public enum MenuItems
    {
        ScMaximize = 0x0000F030,
        ScRestore = 0x0000F120,
        ScNextWindow = 0x0000F040,
        ScPrevWindow = 0x0000F050
    }
}
