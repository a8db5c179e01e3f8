/*
 * Default-settings persister that also reports whether restoring its settings failed.
 */
namespace Optima.Common.View.WinForms.Settings.View
{
    public interface IInformAboutSettingsRestoreResult : IPersistDefaultSettings
    {
        bool RestoreSettingsFail { get; }
    }
}
