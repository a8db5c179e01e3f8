/*
 * Holds IViewSettings per ViewId and saves them per operator, with a nullable operatorId. Clearing
 * can cover all views or one view, and one variant does not consider the cache. GetPersistedValue
 * reads one stored value by name, flagged as a control value or not.
 */
namespace Optima.Common.View.WinForms.Settings.View
{
    public interface IViewSettingsRepository
    {
        void Add(ViewId viewId, IViewSettings viewSettings);
        IViewSettings Find(ViewId viewId, int? operatorId);
        void Save(ViewId viewSettings, int? operatorId);
        void SaveAll(int? operatorId);
        void ClearControlSettingsByOperator(int? operatorId);
        void Clear();
        void ClearControlSettingsByOperator(int? getLoggedOperatorId, ViewId viewId);
        void ClearControlSettingsByOperatorWithoutConsideringCache(int? operatorId);
        string GetPersistedValue(int operatorId, ViewId viewId, string name, bool isControlValue);
    }
}
