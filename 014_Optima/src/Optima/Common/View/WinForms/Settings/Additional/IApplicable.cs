/*
 * Applies something, chosen by the implementer, to a customizable view passed in by the caller.
 */
using Optima.Common.View.WinForms.Settings.Customization;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    public interface IApplicable
    {
        void Apply(ICustomizableView customizableView);
    }
}
