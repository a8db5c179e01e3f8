/*
 * System command ids for window actions. ContextMenuMaximize equals Max (0xF030), while
 * Customization is 600 and None is -1, outside the 0xF0xx range.
 */
namespace Optima.Common.View.WinForms.WinApi
{
    public enum WindowAction
    {
        Min = 0xF020,
        Max = 0xF030,
        Norm = 0xF120,
        Close = 0xF060,
        Resize = 0xF008,
        DoubleClick = 0xF032,
        ContextMenuMaximize = 0xF030,
        Customization = 600,
        None = -1
    }
}
