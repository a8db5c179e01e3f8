
/*
 * ArticleNorm with an added priority byte, an optional row id and an optional quantity at the
 * location.
 */
namespace TorvoVel.Article.Implementation
{
    public class ArticleNormPriority : ArticleNorm, IArticleNormPriority
    {
        public byte Priority { get; set; }
        public int? RowId { get; set; }
        public decimal? LocationQuantity { get; set; }
    }
}
