/*
 * Provider list view that also exposes its data provider as a filterable one.
 */
using Optima.Common.DataAccess;
using Optima.Common.View;

namespace Optima.Common.View.WinForms.Filters
{
	public interface IFilterableProviderListView : IProviderListView,
		IProviderListViewBase
	{
		IFilterableListDataProvider FilterableListDataProvider { get; }
	}
}
