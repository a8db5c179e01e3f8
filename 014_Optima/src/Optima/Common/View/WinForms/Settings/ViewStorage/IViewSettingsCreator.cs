/*
 * Factory for an IViewSettingsPersistedCollections instance.
 */
namespace Optima.Common.View.WinForms.Settings.ViewStorage
{
    public interface IViewSettingsCreator
    {
        IViewSettingsPersistedCollections CreateIViewSettings();
    }
}
