using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Optima.Common.Helpers
{
    /// <summary>
    /// Provides extension methods for <see cref="XDocument"/> class.
    /// </summary>
    public static class XDocumentExtensions
    {
        /// <summary>
        /// Converts given <see cref="XDocument"/> to <see cref="XmlDocument"/>.
        /// </summary>
        /// <param name="xDocument"><see cref="XDocument"/> to convert.</param>
        /// <returns>Converted <see cref="XmlDocument"/>.</returns>
        public static XmlDocument ToXmlDocument(this XDocument xDocument)
        {
            var xmlDocument = new XmlDocument();
            using (var xmlReader = xDocument.CreateReader())
            {
                xmlDocument.Load(xmlReader);
            }
            return xmlDocument;
        }

        /// <summary>
        /// Sets the "value" attribute of the first element matching the XPath. A null document, a
        /// missing element or a missing attribute leaves the document unchanged, and nothing is
        /// created.
        /// </summary>
        public static void ChangeAtrValue(this XDocument xDocument, string path, string newValue)
        {
            if (xDocument == null)
                return;
            
            var xElement = xDocument.XPathSelectElement(path);
            if (xElement == null)
                return;
            
            var xAttribute = xElement.Attribute("value");
            if (xAttribute != null)
                xAttribute.Value = newValue;
        }
    }
}
