/*
 * Five read-only ribbon switches with opposite naming: two Hide... and three Show.... Check the
 * name before deciding what true means.
 */
using Optima.Common.Helpers;

namespace Optima.Common.View.Logistyka
{
	public interface ICustomerRelatedItemsClient : ICustomerId
	{
		bool HideCrmItemsRibbonButtons { get; }

		bool HideHaMagItemsRibbonButtons { get; }

		bool ShowObdItemsRibbonButtons { get; }

		bool ShowKntRabatyItemsRibbonButtons { get; }

		bool ShowZleceniaSrwItemsRibbonButtons { get; }
	}
}
