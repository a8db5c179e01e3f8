/*
 * Resolves order status ids by name and sets a target status id against an expected current one.
 */
using TorvoVel.Exception;

namespace TorvoVel.Shop;

public interface IShopDocumentOrderStatusRetryService
{
    string ResolveDocumentOrderStatusId(string statusName, string documentOrderNumber);

    void SetDocumentOrderStatusIfCurrent(
        int documentOrderId,
        string expectedCurrentStatusId,
        string targetStatusId,
        string documentOrderNumber);
}
