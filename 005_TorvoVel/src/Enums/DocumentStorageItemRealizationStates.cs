/*
 * Item realization states numbered 0 to 4, from Unrealized up to Realized, with Unrealized as the
 * default.
 */
namespace TorvoVel.Enums
{
    public enum DocumentStorageItemRealizationStates
    {
        DocumentStorageItemUnrealized,
        DocumentStorageItemPartlyCollected,
        DocumentStorageItemCollected,
        DocumentStorageItemPartlyRealized,
        DocumentStorageItemRealized
    }
}
