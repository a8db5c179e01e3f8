/*
 * Business object for one line of an article set: which article, how much of it, in which unit,
 * with its code and name. ArticleId, Quantity and ArticleCode mark the object modified only when
 * the value actually changes. ArticleName and the id properties never mark it.
 */
using TorvoVel.Main.Implementation;

namespace TorvoVel.Article.Implementation
{
    public class ArticleSetItem : WelbelioBusinessObject, IArticleSetItem
    {
        public int Id { get; set; }
        public int? ForeignId { get; set; }
        /// <summary>
        /// ArticleSetId links the item to its set; nothing here checks that it matches an existing
        /// ArticleSet Id.
        /// </summary>
        public int ArticleSetId { get; set; }

        private int _articleId;
        public int ArticleId
        {
            get
            {
                return this._articleId;
            }
            set
            {
                if (this._articleId != value)
                {
                    this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "ArticleId");
                }

                this._articleId = value;
            }
        }

        private decimal _quantity;
        public decimal Quantity
        {
            get
            {
                return this._quantity;
            }
            set
            {
                // Decimal equality ignores scale, so setting 2.0 over 2.00 counts as no change and
                // leaves the state alone.
                if (this._quantity != value)
                {
                    this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "Quantity");
                }

                this._quantity = value;
            }
        }

        public int? ArticleUnitId { get; set; }
        public int? SourceId { get; set; }

        private string _articleCode;
        public string ArticleCode
        {
            get
            {
                return this._articleCode;
            }
            set
            {
                if (this._articleCode != value)
                {
                    this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "ArticleCode");
                }

                this._articleCode = value;
            }
        }

        public string ArticleName { get; set; }
    }
}
