/*
 * The two display modes a view can take, normal and full screen.
 */
namespace Optima.Common.View.WinForms
{
    public enum DisplayMode
    {
        Normal,
        FullScreen
    }
}
