/*
 * Saves, loads and clears GlobalSettings per operator, with a nullable operatorId. Message
 * settings can be cleared apart from the rest.
 */
namespace Optima.Common.View.WinForms.Settings.Global
{
    public interface IGlobalSettingsRepository
    {
        void Save(GlobalSettings globalSettings, int? operatorId);
        GlobalSettings Load(int? operatorId);
        void ClearSettingsByOperator(int? operatorId, GlobalSettings globalSettings);
        void ClearMessageSettingsByOperator(int? operatorId, GlobalSettings globalSettings);
    }
}
