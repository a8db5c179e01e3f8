/*
 * Single-provider counterpart of the multi-list view. The same three customization members are
 * plain properties with no context id, and it joins the provider list and modification-disable
 * contracts.
 */
using Optima.Common.DataAccess;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings.Additional;

namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
    public interface ICustomizableProviderListView : ICustomizableListView, IProviderListView, IModificationDisable
    {
        bool AllowProviderCustomization { get; }

        ICustomizableListControl CustomizableListControl { get; }

        ICustomizableListDataProvider DataProviderForCustomization { get; }
    }
}
