/*
 * Counterpart of IApplicable for the common view contract that carries ribbon item settings.
 */
using Optima.Common.View.WinForms.Settings.Customization;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    public interface IApplicableCommonView
    {
        void Apply(ICustomizableCommonView commonView);
    }
}
