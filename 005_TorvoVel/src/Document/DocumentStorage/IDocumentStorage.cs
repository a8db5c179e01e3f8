/*
 * Storage document made of the header members plus a settable list of its items.
 */
using System.Collections.Generic;

namespace TorvoVel.Document.DocumentStorage
{
    public interface IDocumentStorage : IDocumentStorageHeader
    {
        List<IDocumentStorageItem> DocumentItems { get; set; }
    }
}
