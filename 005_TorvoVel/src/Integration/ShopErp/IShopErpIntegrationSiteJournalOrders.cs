/*
 * IShopErpIntegrationSiteJournalOrders has an empty body and imposes no required members.
 */
namespace TorvoVel.Integration.ShopErp
{
    public interface IShopErpIntegrationSiteJournalOrders
    {
    }
}
