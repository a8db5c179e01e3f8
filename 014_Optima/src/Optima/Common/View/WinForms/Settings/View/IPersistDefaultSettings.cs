/*
 * Control that saves and loads its default settings through IControlSettings, with a persistence
 * mode choosing how.
 */
namespace Optima.Common.View.WinForms.Settings.View
{
    public interface IPersistDefaultSettings
    {
        ControlSettingPersistenceMode PersistenceMode { get; set; }
        void SaveDefaultSettings(IControlSettings settings);
        void LoadDefaultSettings(IControlSettings settings);
    }
}
