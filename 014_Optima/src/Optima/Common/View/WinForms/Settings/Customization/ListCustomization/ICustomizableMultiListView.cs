/*
 * Customizable view holding several lists, each addressed by an integer list context id. The id
 * selects whether provider customization is allowed, the customizable list control, and the data
 * provider used for customization. The view also joins the multi-list and modification-disable
 * contracts.
 */
using Optima.Common.DataAccess;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings.Additional;

namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
    public interface
        ICustomizableMultiListView : ICustomizableListView, IMultiListView, IModificationDisable
    {
        bool GetAllowProviderCustomization(int listContextId);
        ICustomizableListControl GetCustomizableListControl(int listContextId);
        ICustomizableListDataProvider GetDataProviderForCustomization(int listContextId);
    }
}
