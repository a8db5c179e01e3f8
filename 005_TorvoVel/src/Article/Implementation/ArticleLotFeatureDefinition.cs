/*
 * Business object that defines a lot feature for an article, states whether the feature is
 * required and displayed, and may hold a value and a lot id.
 */
using TorvoVel.Main.Implementation;
using System;

namespace TorvoVel.Article.Implementation
{
    [Serializable]
    public class ArticleLotFeatureDefinition : WelbelioBusinessObject, IArticleLotFeatureDefinition
    {
        /// <summary>
        /// Id, ArticleId, Value and ArticleLotId are plain properties, so setting them does not
        /// mark the object modified.
        /// </summary>
        public int? Id { get; set; }

        public int? ArticleId { get; set; }

        private string _code;
        public string Code
        {
            get
            {
                return this._code;
            }
            set
            {
                // Every assignment marks the object Modified for this property, even when the new
                // value equals the old one, and it does so before the field changes.
                this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "Code");
                this._code = value;
            }
        }

        private bool _isRequired;
        public bool IsRequired
        {
            get
            {
                return this._isRequired;
            }
            set
            {
                this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "IsRequired");
                this._isRequired = value;
            }
        }

        private bool _isDisplayed;
        public bool IsDisplayed
        {
            get
            {
                return this._isDisplayed;
            }
            set
            {
                this.SetEntityState(WelbelioBusinessObject.EntityStateType.Modified, "IsDisplayed");
                this._isDisplayed = value;
            }
        }

        public string Value { get; set; }

        public int? ArticleLotId { get; set; }
    }
}
