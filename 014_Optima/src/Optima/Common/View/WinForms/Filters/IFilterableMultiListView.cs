/*
 * Multi-list view that hands out a filterable data provider for each list context id.
 */
using Optima.Common.DataAccess;
using Optima.Common.View;

namespace Optima.Common.View.WinForms.Filters
{
	public interface IFilterableMultiListView : IMultiListView, IProviderListViewBase
	{
		IFilterableListDataProvider GetDataProviderForFiltering(int listContextId);
	}
}
