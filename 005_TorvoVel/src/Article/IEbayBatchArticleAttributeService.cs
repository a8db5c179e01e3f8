/*
 * Contract to save a list of article attributes under a category start path.
 */
using System.Collections.Generic;

namespace TorvoVel.Article;

public interface IEbayBatchArticleAttributeService
{
    void SaveEbayBatch(
        List<IArticleAttributeClass> attributes,
        string categoryStartPath,
        int? categoryIntegrationId = null );
}
