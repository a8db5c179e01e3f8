/*
 * Provider lookup that names its data provider by Type and sets it up through
 * InitializeDataProvider(IDataContext) and LoadInitializedDataProvider.
 */
using System;
using Optima.Common.DataAccess;

namespace Optima.Common.View.Lookups
{
	public interface IAutoInitializedProviderLookupView : IProviderLookupView, ILookupView, IBaseLookupView, ISessionView, ILockSupportView, IProceduralView, IView, IDisposable
	{
		Type DataProviderType { get; set; }

		void InitializeDataProvider(IDataContext dataContext);

		void LoadInitializedDataProvider();
	}
}
