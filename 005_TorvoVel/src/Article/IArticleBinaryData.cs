/*
 * Article identification with its binary data, URLs and an optional binary-data id.
 */
using TorvoVel.BinaryData;
using System.Collections.Generic;

namespace TorvoVel.Article
{
    public interface IArticleBinaryData :IArticleIdentification
    {
        List<IBinaryData> BinaryDataList { get; set; }

        int? Id { get; set; }

        int? BinnaryDataId { get; set; }

        List<IBinaryDataUrl> BinaryDataUrlList { get; set; }
    }
}
