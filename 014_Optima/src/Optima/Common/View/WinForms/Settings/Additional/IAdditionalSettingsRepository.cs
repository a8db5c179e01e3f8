/*
 * Stores additional settings per ViewId and reads one persisted setting value for a given view,
 * setting kind and operator.
 */
namespace Optima.Common.View.WinForms.Settings.Additional
{
    public interface IAdditionalSettingsRepository
    {
        void Add(ViewId id, AdditionalSettings item);
        AdditionalSettings Find(ViewId id);
        void Clear();
        string GetPersistedValue(ViewId viewId, CustomSettingId settingId, int operatorId);
    }
}
