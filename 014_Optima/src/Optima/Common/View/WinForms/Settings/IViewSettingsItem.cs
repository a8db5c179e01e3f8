/*
 * Loads and saves an item's settings through a ViewSettingsHelper.
 */
namespace Optima.Common.View.WinForms.Settings
{
    public interface IViewSettingsItem
    {
        void LoadViewSettings(ViewSettingsHelper vsh);
        void SaveViewSettings(ViewSettingsHelper vsh);
    }
}
