/*
 * Single-list counterpart: a read-only customization flag and the ICustomizableListDataProvider to
 * customize.
 */
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.DataAccess;

namespace Optima.Common.View.Presenters {
	public interface ICustomizableProviderListPresenter : IProviderListPresenter {
		bool AllowProviderCustomization { get; }
		ICustomizableListDataProvider DataProviderForCustomization { get; }
	}
}
