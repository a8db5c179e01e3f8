/*
 * Exposes a read-only ICustomDetailsDataProvider for presenters that supply custom details.
 */
using Optima.Common.DataAccess;

namespace Optima.Common.View.Presenters {
	public interface ICustomDetailsProviderListPresenter {
		ICustomDetailsDataProvider CustomDetailsDataProvider { get; }
	}
}
