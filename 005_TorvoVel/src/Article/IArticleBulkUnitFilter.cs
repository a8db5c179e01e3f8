/*
 * Bulk-unit filter by code, article id and EAN, each value paired with its own IsSpecified flag.
 */
using TorvoVel.Infrastructure.DataFilter;

namespace TorvoVel.Article
{
    public interface IArticleBulkUnitFilter : IDataFilterSpecification
    {
        string Code { get; set; }

        bool CodeIsSpecified { get; set; }
        int ArticleId { get; set; }
        bool ArticleIdIsSpecified { get; set; }

        string EAN { get; set; }
        bool EANIsSpecified { get; set; }
    }
}
