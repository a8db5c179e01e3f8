/*
 * Offers one call that clears control settings.
 */
namespace Optima.Common.View.WinForms.Settings.View
{
    public interface ISettingsResetable
    {
        void ClearAllControlSettings();
    }
}
