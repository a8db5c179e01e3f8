/*
 * Presenter side of the pair, exposing only a read-only OptimaContext named Context.
 */
using Optima.Common.Logic;

namespace Optima.Common.View.Logistyka
{
	public interface ICustomerRelatedItemsPresenter
	{
		OptimaContext Context { get; }
	}
}
