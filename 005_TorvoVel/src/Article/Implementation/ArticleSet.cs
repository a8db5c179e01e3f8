/*
 * Business object for a set of an article, with its code, name, default flag, produce quantity and
 * unit, plus the items it contains. The Code, Name, IsDefault and ProduceQuantity setters mark the
 * object modified only when the new value differs from the stored one, and then store it. The ids
 * and ForeignId are plain properties that never mark it.
 */
using TorvoVel.Main.Implementation;
using System.Collections.Generic;

namespace TorvoVel.Article.Implementation
{
    public class ArticleSet : WelbelioBusinessObject, IArticleSet
    {
        public int Id { get; set; }

        public int ArticleId { get; set; }

        private string _code;
        public string Code
        {
            get
            {
                return this._code;
            }
            set
            {
                // Strings compare by value here, so assigning an equal code, or null over null,
                // leaves the entity state as it was.
                if (this._code != value)
                {
                    this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "Code");
                }

                this._code = value;
            }
        }

        public int? ForeignId { get; set; }

        private string _name;
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if (this._name != value)
                {
                    this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "Name");
                }

                this._name = value;
            }
        }

        private bool _isDefault;
        public bool IsDefault
        {
            get
            {
                return this._isDefault;
            }
            set
            {
                if (this._isDefault != value)
                {
                    this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "IsDefault");
                }

                this._isDefault = value;
            }
        }

        private decimal _produceQuantity;
        public decimal ProduceQuantity
        {
            get
            {
                return this._produceQuantity;
            }
            set
            {
                if (this._produceQuantity != value)
                {
                    this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "ProduceQuantity");
                }

                this._produceQuantity = value;
            }
        }

        public int? ArticleUnitId { get; set; }

        public int? SourceId { get; set; }

        /// <summary>
        /// Starts as an empty list, so items can be added right away; adding or removing items does
        /// not change this object's entity state.
        /// </summary>
        public IList<IArticleSetItem> ArticleSetItems { get; set; } = new List<IArticleSetItem>();
    }
}
