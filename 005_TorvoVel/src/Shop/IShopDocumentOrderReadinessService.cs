/*
 * Classifies a journaled shop order as ready for import, deferred or skipped, given when it was
 * first observed.
 */
using TorvoVel.Integration.ShopErp;
using System;

namespace TorvoVel.Shop;

public enum ShopDocumentOrderReadiness
{
    Ready,
    Deferred,
    Skipped
}

public interface IShopDocumentOrderReadinessService
{
    ShopDocumentOrderReadinessResult GetDocumentOrderForImport(
        IShopErpIntegrationSiteJournalOrders siteJournalOrder,
        DateTimeOffset firstObservedUtc);
}
