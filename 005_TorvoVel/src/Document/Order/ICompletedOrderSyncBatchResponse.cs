/*
 * Extends an order list response with completed and UTC sync cut-offs and a more-pages flag.
 */
using System;

namespace TorvoVel.Document.Order;

public interface ICompletedOrderSyncBatchResponse : IGetDocumentOrderListResponse
{
    DateTime CompletedThrough { get; }

    DateTime SyncThroughUtc { get; }

    bool HasMore { get; }
}
