/*
 * Exposes a read-only TypAndId. IBZdEdycjaView, IBZdListaView and ICustomerRelatedItemsClient all
 * extend this interface.
 */
using Optima.Common.Helpers;

namespace Optima.Common.View.Logistyka
{
	public interface ICustomerId
	{
		TypAndId CustomerId { get; }
	}
}
