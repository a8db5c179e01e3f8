/*
 * Saves article binary data, creates new instances, and deletes entries by filter.
 */
using TorvoVel.BinaryData;

namespace TorvoVel.Article
{
    public interface IArticleBinaryDataService
    {
        void Save(IArticleBinaryData articleBinaryData);

        IArticleBinaryData GetNewArticleBinaryData();

        void DeleteArticleBinaryData(IBinaryDataFilter filter);
    }
}
