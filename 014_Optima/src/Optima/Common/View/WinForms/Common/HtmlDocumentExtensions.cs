/*
 * Chainable HtmlAgilityPack helpers that find elements by id and then replace their inner HTML,
 * hide them with an inline style, or add a CSS class, plus serialization of the document to a
 * string. Each mutator returns the same document so calls can be chained.
 */
using HtmlAgilityPack;
using System.Collections.Generic;
using System.IO;

namespace Optima.Common.View.WinForms.Common
{
    public static class HtmlDocumentExtensions
    {
        public static HtmlDocument InsertText(this HtmlDocument htmlDocument, string elementId, string text)
        {
            // When no element has this id, the node is null and the assignment below throws, so
            // callers must pass ids that exist; the id sits inside a single-quoted XPath literal.
            HtmlNode htmlElement = htmlDocument.DocumentNode.SelectSingleNode("//*[@id='" + elementId + "']");
            // The text is set as inner HTML, so any markup in it is parsed rather than shown
            // literally.
            htmlElement.InnerHtml = text;
            return htmlDocument;
        }

        public static HtmlDocument InsertText(this HtmlDocument htmlDocument, IDictionary<string, string> elementIdToText)
        {
            foreach (var elementId in elementIdToText.Keys)
            {
                htmlDocument.InsertText(elementId, elementIdToText[elementId]);
            }
            return htmlDocument;
        }

        public static HtmlDocument HideElementById(this HtmlDocument htmlDocument, string elementId)
        {
            var element = htmlDocument.DocumentNode.SelectSingleNode("//*[@id='" + elementId + "']");
            // Replaces the whole style attribute, dropping any inline styles the element had.
            element.SetAttributeValue("style", "display: none");
            return htmlDocument;
        }

        public static HtmlDocument AddClass(this HtmlDocument htmlDocument, string elementId, string className)
        {
            var element = htmlDocument.GetElementbyId(elementId);
            element.AddClass(className);
            return htmlDocument;
        }

        public static string ToHtmlString(this HtmlDocument htmlDocument)
        {
            using (var s = new StringWriter())
            {
                htmlDocument.Save(s);
                return s.ToString();
            }
        }
    }
}
