/*
 * Extends ILookupView with a write-only IListDataProvider, three events around loading it, a
 * loaded flag, and calls to refresh or unload it.
 */
using System;
using Optima.Common.DataAccess;

namespace Optima.Common.View.Lookups {
	public interface IProviderLookupView : ILookupView
	{
		event EventHandler<LookupProviderLoadingEventArgs> DataProviderLoading;
		event EventHandler DataProviderLoaded;
		event EventHandler AfterDataProviderLoaded;

		IListDataProvider DataProvider { set; }
		bool IsDataProviderLoaded { get; }

		void RefreshData();

		void UnloadDataProvider();
	}
}
