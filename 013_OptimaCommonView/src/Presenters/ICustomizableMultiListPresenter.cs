/*
 * Multi-list presenter that, per list context id, reports whether provider customization is
 * allowed and returns that provider.
 */
using Optima.Common.DataAccess;
namespace Optima.Common.View.Presenters {
	public interface ICustomizableMultiListPresenter : IMultiListPresenter {
		bool GetAllowProviderCustomization(int listContextId);
		ICustomizableListDataProvider GetDataProviderForCustomization(int listContextId);
	}
}
