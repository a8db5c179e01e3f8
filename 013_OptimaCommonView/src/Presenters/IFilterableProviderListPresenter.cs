/*
 * Single-list counterpart exposing its filterable data provider as a read-only property.
 */
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.DataAccess;

namespace Optima.Common.View.Presenters {
	public interface IFilterableProviderListPresenter : IProviderListPresenter {
		IFilterableListDataProvider FilterableListDataProvider { get; }
	}
}
