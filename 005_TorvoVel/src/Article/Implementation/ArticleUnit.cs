/*
 * Describes one unit of measure for an article: code, id, name, a default flag, a nominator and
 * denominator, a rounding value and a position. It is a plain property bag with no validation, so
 * a null or zero Denominator is stored as given.
 */
namespace TorvoVel.Article.Implementation
{
    public class ArticleUnit : IArticleUnit
    {
        #region IArticleUnit Members

        public string Code
        {
            get;
            set;
        }

        public int Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public bool? IsDefault
        {
            get;
            set;
        }

        public decimal? Nominator
        {
            get;
            set;
        }

        public int? Denominator
        {
            get;
            set;
        }

        public int? UnitRounding
        {
            get;
            set;
        }

        public int Position
        {
            get;
            set;
        }

        #endregion

    }
}
