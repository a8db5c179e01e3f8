/*
 * Exposes a base ViewSettingsCollection, next to the operator collection of IViewSettings.
 */
using Optima.Common.View.WinForms.Settings.ViewStorage;

namespace Optima.Common.View.WinForms.Settings
{
    public interface ILegacyViewSettings
    {
        ViewSettingsCollection Base { get; }
    }
}
