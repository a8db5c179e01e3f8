/*
 * Helpers that walk up the DevExpress HTML element tree through ParentElement, starting at the
 * element itself.
 */
namespace Optima.Common.View.WinForms.Helpers
{
    using DevExpress.Utils.Html;

    public static class DxHtmlElementExtensions
    {
        public static string GetClosestAncestorNonEmptyId(this DxHtmlElement htmlElement)
        {
            DxHtmlElement element = htmlElement;
            while (string.IsNullOrEmpty(element.Id) && element.ParentElement != null)
            {
                element = element.ParentElement;
            }
            // When no element up to the root has an Id, the root's null or empty Id is returned.
            return element.Id;
        }

        public static DxHtmlElement FindAncestorById(this DxHtmlElement htmlElement, string id)
        {
            DxHtmlElement element = htmlElement;
            do
            {
                if (element.Id == id)
                    return element;
                element = element.ParentElement;
            } while (element != null);
            // Null means neither the element nor any of its ancestors has the given Id.
            return null;
        }
    }
}
