/*
 * Resolves a tracking order number from a given number.
 */
namespace TorvoVel.Shop;

public interface IShopWaybillOrderNumberResolver
{
    string ResolveTrackingOrderNumber( string number );
}
