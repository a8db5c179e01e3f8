/*
 * Combines item, header and article identification members in one type without adding any.
 */
using TorvoVel.Article;

namespace TorvoVel.Document.DocumentStorage
{
    public interface IDocumentStorageItemExtended : IDocumentStorageItem, IDocumentStorageHeader, IArticleIdentification
    {
    }
}
