/*
 * Reads elements, their text and their inner markup from an XElement, returning an empty string or
 * null when nothing matches.
 */
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Optima.Common.Helpers
{
    public class XHelper
    {
        /// <summary>
        /// Get value from xml 
        /// </summary>
        /// <param name="settingXPath">Setting XPath</param>
        public string GetValue(XElement xmlElement, string settingXPath)
        {
            string result = string.Empty;

            XElement element = xmlElement.XPathSelectElement(settingXPath);
            if (element != null)
            {
                result = element.Value;
            }

            return result;
        }

        public string GetElementValue(XElement xmlElement, string settingXPath)
        {
            string result = string.Empty;

            // Unlike GetValue, this looks up a direct child by name, not by an XPath expression.
            XElement element = xmlElement.Element(settingXPath);
            if (element != null)
            {
                result = element.Value;
            }

            return result;
        }

        public XElement GetElement(XElement xmlElement, string settingXPath)
        {
            // A null element or an empty path returns null without evaluating XPath.
            if(xmlElement != null && !string.IsNullOrEmpty(settingXPath))
                return xmlElement.XPathSelectElement(settingXPath);

            return null;
        }

        public string GetInnerXml(XElement xmlElement)
        {
            XmlReader reader = xmlElement.CreateReader();
            reader.MoveToContent();
            // Returns the markup of the element's children without its own start and end tags.
            return reader.ReadInnerXml();
        }
    }
}
