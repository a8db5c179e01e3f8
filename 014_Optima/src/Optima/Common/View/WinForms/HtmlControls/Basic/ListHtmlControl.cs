/*
 * Renders a collection of child controls as an ordered list, an unordered list or a plain div. For
 * ol and ul, each child is wrapped in an li that carries ListElementCssClasses. For Div, the
 * children's markup is concatenated inside one div with no li wrappers. Children are added through
 * Add, which returns the list so calls can be chained.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Basic
{
    using System;
    using System.Collections.Generic;

    public class ListHtmlControl : BaseStylizedHtmlControl
    {
        protected HtmlListType listType;
        protected List<Interfaces.IHtmlControl> listElements;

        public ListHtmlControl(HtmlListType listType, List<Interfaces.IHtmlControl> listElements)
        {
            this.listType = listType;
            // The given list is kept by reference, so later Add calls also change the caller's
            // list.
            this.listElements = listElements;
        }

        public ListHtmlControl(HtmlListType listType)
        {
            this.listType = listType;
            this.listElements = new List<Interfaces.IHtmlControl>();
        }

        public override string Html
        {
            get
            {
               
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Div is handled separately because its children are not list items, so
                // ListElementCssClasses has no effect here.
                if (listType == HtmlListType.Div)
                {
                    sb.Append("<div "+StyleAttributes+">");
                    foreach (Interfaces.IHtmlControl element in listElements)
                    {
                        sb.Append(element.Html);
                    }
                    sb.Append("</div>");
                }
                else
                {
                    sb.Append("<" + ListTag + " " + StyleAttributes + ">");
                    foreach (Interfaces.IHtmlControl element in listElements)
                    {
                        // Ordered with children a and b and no styles gives <ol ><li >a</li><li
                        // >b</li></ol>.
                        sb.Append("<li " + ListElementStyleAttributes + ">");
                        sb.Append(element.Html);
                        sb.Append("</li>");
                    }
                    sb.Append("</" + ListTag + ">");
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Exposed as a read-only collection; additions go through Add.
        /// </summary>
        public virtual IReadOnlyCollection<Interfaces.IHtmlControl> ListElements => listElements;

        public string ListElementCssClasses { get; set; }

        protected virtual string ListElementStyleAttributes

        {
            get
            {
                string cssClassAttribute = !string.IsNullOrEmpty(ListElementCssClasses) ? "class=\"" + ListElementCssClasses + "\"" : "";
                return (cssClassAttribute ?? "" ).Trim();
            }
        }

        protected string ListTag
        {
            get
            {
                switch (listType)
                {
                    case HtmlListType.Ordered:
                        return "ol";
                    case HtmlListType.Unordered:
                        return "ul";
                    case HtmlListType.Div:
                        return "div";
                    default:
                        // An unknown list type throws here, which surfaces when Html is built for
                        // a non-Div list.
                        throw new ArgumentException();
                }
            }
        }

        /// <summary>
        /// Virtual so that subclasses can intercept additions; returns this so calls can be
        /// chained.
        /// </summary>
        public virtual ListHtmlControl Add(Interfaces.IHtmlControl newListElement)
        {
            listElements.Add(newListElement);
            return this;
        }
    }
}
