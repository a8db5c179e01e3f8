/*
 * Main-view customization: applies additional settings taken from a repository and can withdraw
 * customization settings already applied.
 */
using Optima.Common.View.WinForms.Settings.Additional;

namespace Optima.Common.View.WinForms.Settings.Customization
{
    public interface ICustomizableMainView : ICustomizableCommonView
    {
        void WithdrawCustomizationSettings();

        void ApplyAdditionalSettings(IAdditionalSettingsRepository repository);
    }
}
