/*
 * Bulk unit of an article: code, name, EAN and decimal base-unit quantity, linked by ArticleId.
 */
using TorvoVel.Main;

namespace TorvoVel.Article
{
    public interface IArticleBulkUnit : IWelbelioBusinessObject
    {
        int Id { get; set; }

        string Code { get; set; }

        string Name { get; set; }

        string EAN { get; set; }

        decimal QuantityBaseUnit { get; set; }

        int ArticleId { get; set; }
    }
}
