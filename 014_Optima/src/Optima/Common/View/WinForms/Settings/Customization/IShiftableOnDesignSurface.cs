/*
 * Lets a control have its resizing locked or unlocked on a design surface.
 */
namespace Optima.Common.View.WinForms.Settings.Customization
{
    public interface IShiftableOnDesignSurface
    {
        void SetResizeLocked(bool lockedResize);
    }
}
