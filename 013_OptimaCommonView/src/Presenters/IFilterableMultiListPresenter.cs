/*
 * Multi-list presenter that returns the IFilterableListDataProvider for a given list context id.
 */
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.DataAccess;

namespace Optima.Common.View.Presenters {
	public interface IFilterableMultiListPresenter : IMultiListPresenter {
		IFilterableListDataProvider GetDataProviderForFiltering(int listContextId);
	}
}
