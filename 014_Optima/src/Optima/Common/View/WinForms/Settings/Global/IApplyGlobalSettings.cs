/*
 * Implemented by controls that take their values from a GlobalSettings object.
 */
namespace Optima.Common.View.WinForms.Settings.Global
{
    public interface IApplyGlobalSettings
    {
        void ApplyGlobalSettings(GlobalSettings globalViewSettings);
    }
}
