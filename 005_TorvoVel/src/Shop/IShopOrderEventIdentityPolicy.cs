/*
 * Two policy flags: deduplicating order events by code and persisting single-variant ids on
 * import.
 */
namespace TorvoVel.Shop;

public interface IShopOrderEventIdentityPolicy
{
    bool DeduplicateOrderEventsByCode { get; }
}

public interface IShopSingleVariantImportIdentityPolicy
{
    bool PersistSingleVariantIdOnImport { get; }
}
