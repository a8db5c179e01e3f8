/*
 * Provider list presenter over several lists keyed by an int list context id. It sets up filter
 * handlers, gives a data source per context, takes notifications for active list, load and
 * creation, and exposes UserID.
 */
using Optima.Common.DataAccess;

namespace Optima.Common.View.Presenters {
	public interface IMultiListPresenter : IProviderListPresenter {
		void InitDefaultFilterHandler(IFilterHandlerView filterView);
		void InitFilterHandler(int listContextId, IFilterHandlerView filterView);
		IListDataProvider GetDataSource(int listContextId);
		void OnActiveListChanged();
		void OnDataLoaded();
		void OnDataCreated();
		int UserID { get; }
	}
}
