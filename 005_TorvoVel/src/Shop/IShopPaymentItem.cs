/*
 * Empty interface for shop payment items; it requires no members.
 */
namespace TorvoVel.Shop
{
    public interface IShopPaymentItem
    {
    }
}
