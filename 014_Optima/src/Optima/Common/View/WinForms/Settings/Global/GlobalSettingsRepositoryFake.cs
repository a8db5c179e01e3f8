/*
 * Repository that does nothing: saves and clears are ignored, and every Load returns a new empty
 * GlobalSettings whatever operator id is passed, so nothing carries over between calls.
 */
namespace Optima.Common.View.WinForms.Settings.Global
{
    public class GlobalSettingsRepositoryFake : IGlobalSettingsRepository
    {
        public void Save(GlobalSettings globalSettings, int? operatorId)
        {
        }

        public GlobalSettings Load(int? operatorId)
        {
            return new GlobalSettings();
        }

        public void ClearSettingsByOperator(int? operatorId, GlobalSettings globalSettings)
        {
        }

        public void ClearMessageSettingsByOperator(int? operatorId, GlobalSettings globalSettings)
        {
        }
    }
}
