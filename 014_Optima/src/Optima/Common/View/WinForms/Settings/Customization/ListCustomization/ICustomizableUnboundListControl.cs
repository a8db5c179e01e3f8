/*
 * Unbound list control open to customization. It reports whether unbound customization is
 * possible, the element type, and whether data and a data source are ready.
 * CreateCustomizableUnboundListDataProvider takes a data context, and the provider property
 * exposes the result.
 */
using System;
using Optima.Common.DataAccess;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings.Additional;

namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
    public interface ICustomizableUnboundListControl : IColumnChoice, IRefreshableDataControl, ICustomizableListControl, IOriginalCollectionDataControl
    {
        bool CanCustomizeUnbound { get; }
        Type CustomizableElementType { get; }
        bool DataReadyForCustomization { get; }
        void CreateCustomizableUnboundListDataProvider(IDataContext dataContext);

        ICustomizableUnboundListDataProvider CustomizableUnboundListDataProvider { get; }

        void UpdateUserColumnsUnboundTypes();

        bool DataSourceSet { get; }
    }
}
