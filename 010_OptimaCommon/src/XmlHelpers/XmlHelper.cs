using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace XmlHelpers
{
    /// <summary>
    /// This class has all the xml and xades util methods
    /// </summary>
    static class XmlHelper
    {
        /// <summary>
        /// Creates the element with the given baseName and name space.
        /// </summary>
        /// <param name="document">the document that will contain the element</param>
        /// <param name="qualifiedName">the element name</param>
        /// <param name="namespaceURI">the namespace of the element</param>
        /// <param name="parent">the parent element</param>
        /// <returns>the created element</returns>
        public static XmlElement AppendNamespacedElement(XmlDocument document, string qualifiedName, string namespaceURI, XmlElement parent)
        {
            // The xades and ds prefixes are forced for their namespaces, so callers may pass bare
            // names. Any other namespace keeps the prefix given in qualifiedName.
            XmlElement result = document.CreateElement(qualifiedName, namespaceURI);
            if (namespaceURI == "http://uri.etsi.org/01903/v1.3.2#")
            {
                result.Prefix = "xades";
            }
            if (namespaceURI == "http://www.w3.org/2000/09/xmldsig#")
            {
                result.Prefix = "ds";
            }
            parent.AppendChild(result);
            return result;
        }

        /// <summary>
        /// Creates an element without a name space
        /// </summary>
        /// <param name="document">the document that will contain the element</param>
        /// <param name="qualifiedName">the element name</param>
        /// <param name="parent">the parent element</param>
        /// <returns>the created element</returns>
        public static XmlElement AppendElement(XmlDocument document, string qualifiedName, XmlElement parent)
        {
            // An empty namespace puts the element in no namespace. Under a parent with a default
            // namespace, it is written with xmlns="".
            return AppendNamespacedElement(document, qualifiedName, string.Empty, parent);
        }

        /// <summary>
        /// Creates an element with a given text value
        /// </summary>
        /// <param name="document">the document that will contain the element</param>
        /// <param name="qualifiedName">the element name</param>
        /// <param name="value">the value to add</param>
        /// <param name="namespaceURI">the namespace of the element</param>
        /// <param name="parent">the parent element</param>
        /// <returns>the created element</returns>
        public static XmlElement AppendElementWithText(XmlDocument document, string qualifiedName, string value, string namespaceURI, XmlElement parent)
        {
            XmlElement result = AppendNamespacedElement(document, qualifiedName, namespaceURI, parent);
            // InnerText replaces any existing children and escapes markup characters in the value.
            result.InnerText = value;
            return result;
        }

        /// <summary>
        /// Creates an element with a given attribute
        /// </summary>
        /// <param name="document">the document that will contain the element</param>
        /// <param name="qualifiedName">the element name</param>
        /// <param name="attr">the attribute name</param>
        /// <param name="value">the attribute value</param>
        /// <param name="namespaceURI">the element namespace</param>
        /// <param name="parent">the parent element</param>
        /// <returns>the created element</returns>
        public static XmlElement AppendElementWithAttribute(XmlDocument document, string qualifiedName, string attr, string value, string namespaceURI, XmlElement parent)
        {
            XmlElement result = AppendNamespacedElement(document, qualifiedName, namespaceURI, parent);
            result.SetAttribute(attr, value);
            return result;
        }

        /// <summary>
        /// Gets a date in the xml format yyyy-MM-ddTHH:mm:ssZ
        /// </summary>
        /// <param name="date">the date to transform in string</param>
        /// <returns>a string with the date in xml format yyyy-MM-ddTHH:mm:ssZ</returns>
        [System.ComponentModel.Localizable(false)]
        public static string FormatUtcTimestamp(DateTime date)
        {
            // No time-zone conversion is done, so callers must pass a UTC value or the trailing Z
            // is wrong. Fractional seconds are dropped, the year is padded to four digits and the
            // other parts to two.
            return date.Year.ToString("0000") + "-" + date.Month.ToString("00") + "-" + date.Day.ToString("00") + "T" + date.Hour.ToString("00") + ":" + date.Minute.ToString("00") + ":" + date.Second.ToString("00") + "Z";
        }

        /// <summary>
        /// Gets the current date
        /// </summary>
        /// <returns>a string with the current date in universal time.</returns>
        public static string GetUtcTimestamp()
        {
            // Converted here because FormatUtcTimestamp writes the components as given.
            DateTime dateTime = DateTime.Now.ToUniversalTime();
            return FormatUtcTimestamp(dateTime);
        }

        /// <summary>
        /// Searches fo an element with the specified attribute name and value.
        /// </summary>
        /// <param name="nodeList">the node list to search</param>
        /// <param name="attr">the attribute to find</param>
        /// <param name="value">the vallue of the attribute</param>
        /// <returns>the element if found, null if not.</returns>
        public static XmlElement FindElementInList(XmlNodeList nodeList, string attr, string value)
        {
            if (nodeList.Count == 0)
            {
                return null;
            }

            foreach (XmlNode node in nodeList)
            {
                XmlElement descendElement = FindElementByAttribute(node, attr, value);
                if (descendElement != null)
                {
                    return descendElement;
                }
            }
            return null;
        }

        /// <summary>
        /// The node itself is tested before its descendants. Values compare ordinally and
        /// case-sensitively. The attribute is looked up by qualified name, so "Id" does not match
        /// "ID" or a prefixed attribute.
        /// </summary>
        public static XmlElement FindElementByAttribute(XmlNode node, string attr, string value)
        {
            string nodeAttrValue = GetNodeAttributeValue(node, attr);
            if (nodeAttrValue != null && nodeAttrValue.Equals(value))
            {
                return (XmlElement)node;
            }
            return FindElementInList(node.ChildNodes, attr, value);
        }
        private static string GetNodeAttributeValue(XmlNode xmlNode, string attrName)
        {
            // Nodes other than elements, such as text or comments, have no attribute collection
            // and never match.
            XmlAttributeCollection attrs = xmlNode.Attributes;
            if (attrs != null)
            {
                XmlAttribute xmlAttribute = attrs[attrName];
                if (xmlAttribute != null)
                {
                    return xmlAttribute.Value;
                }
            }
            return null;
        }


        /// <summary>
        /// Searches for an element in the current element child nodes 
        /// based on a condition on the element.
        /// </summary>
        /// <param name="element">the parent element to search</param>
        /// <param name="predicate">the condition to test on the element</param>
        /// <returns>the element if found, null if not.</returns>
        public static XmlElement FindChildElement(XmlElement element, Predicate<XmlElement> predicate)
        {
            // Only direct children are examined, and nodes other than elements are skipped.
            // Returns the first match, or null.
            foreach (object o in element.ChildNodes)
            {
                if (o is XmlElement)
                {
                    XmlElement childElement = (XmlElement)o;
                    if (predicate(childElement))
                    {
                        return childElement;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Searches for elements in the current element child nodes 
        /// based on a condition on the element.
        /// </summary>
        /// <param name="element">the element to search</param>
        /// <param name="predicate">the condition to test on the element</param>
        /// <returns>a list of found elements, empty if not found.</returns>
        public static List<XmlElement> FilterChildElements(XmlElement element, Predicate<XmlElement> predicate)
        {
            // Direct children only, in document order. The list is empty when nothing matches.
            List<XmlElement> result = new List<XmlElement>();
            foreach (object o in element.ChildNodes)
            {
                if (o is XmlElement)
                {
                    XmlElement childElement = (XmlElement)o;
                    if (predicate(childElement))
                    {
                        result.Add(childElement);
                    }
                }
            }
            return result;
        }

        /// <summary>
        ///  Recursively searches for elements based on the name tree given as parameter
        /// </summary>
        /// <param name="element">the element to search</param>
        /// <param name="nameTree">the elements tree</param>
        /// <returns>all the elements that satisfy the recursive search condition</returns>
        public static List<XmlElement> SelectElementsByPath(XmlElement element, string nameTree)
        {
            // Each step of the path is a local name matched against direct children, ignoring
            // namespaces. Example: "A/B/C" returns the C children of the B children of the A
            // children of element. An empty path returns an empty list, and so do paths with a
            // leading or trailing slash.
            List<XmlElement> result = new List<XmlElement>();
            if (string.IsNullOrEmpty(nameTree))
            {
                return result;
            }

            if (!nameTree.Contains("/"))
            {
                return FilterChildElements(element, child => nameTree.Equals(child.LocalName));
            }
            
            string firstElement = nameTree.Split(new char[] { '/' })[0];
            
            List<XmlElement> firstElements = FilterChildElements(element, child => firstElement.Equals(child.LocalName));
            if (firstElements.Count == 0)
            {
                return result;
            }
            foreach (XmlElement e in firstElements)
            {
                // Drops the first step and its slash, so "A/B/C" continues as "B/C".
                result.AddRange(SelectElementsByPath(e, nameTree.Substring(firstElement.Length + 1)));
            }
            return result;
        }


        /// <summary>
        /// Loads a document based on given path.
        /// </summary>
        /// <param name="path">The document path</param>
        /// <returns>the document loadaded</returns>
        public static XmlDocument LoadXmlFromUri(string path)
        {
            // Load the xml file in to the DOM parser
            XmlDocument doc = new XmlDocument();
            using (XmlTextReader reader = new XmlTextReader(path))
            {
                // With no resolver, external DTDs and entities are not fetched. PreserveWhitespace
                // stays false here, so insignificant whitespace is dropped on load.
                reader.XmlResolver = null;
                doc.Load(reader);
            }
            return doc;
        }

        /// <summary>
        /// The attribute is looked up by qualified name. Returns null when it is absent.
        /// </summary>
        public static string GetAttributeValueOrNull(XmlElement qualifyingPropertiesReceived, string Id)
        {
            XmlAttribute id = qualifyingPropertiesReceived.Attributes[Id];
            if (id != null)
            {
                return id.Value;
            }
            else return null;
        }


        [System.ComponentModel.Localizable(false)]
        public static string SchemaDtdUrl = "http://www.w3.org/2001/XMLSchema.dtd";
        /// <summary>
        /// Re-parses the element's outer XML as a standalone document with whitespace preserved.
        /// DTDs are parsed, and the given resolver decides whether external resources are fetched.
        /// baseUri anchors relative references.
        /// </summary>
        public static XmlDocument CloneElementAsDocument(XmlElement elem, XmlResolver resolver, string baseUri)
        {
            if (elem == null)
                throw new ArgumentNullException("elem");
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            using (TextReader tr = new StringReader(elem.OuterXml))
            {
                var settings = new XmlReaderSettings();
                settings.XmlResolver = resolver;
                settings.DtdProcessing = DtdProcessing.Parse;
                XmlReader reader = XmlReader.Create(tr, settings, baseUri);
                doc.Load(reader);
            }
            return doc;
        }
    }
}
