/*
 * Finds an unbound list control for customization by its customization name.
 */
namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
    public interface ICustomizableUnboundListView : ICustomizableListView
    {
        ICustomizableUnboundListControl GetCustomizableUnboundListControl(string customizationName);
    }
}
