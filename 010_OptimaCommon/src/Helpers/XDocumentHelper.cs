/*
 * Reads and writes values in XML files through XPath. The readers load the file, select the first
 * matching element and return its text or an attribute, falling back to an empty string.
 * ModifyNodes loads a file and walks each xpath one segment at a time through WriteValueToXmlFile.
 * That method uses GetOrCreateXmlElement to find or build every segment, including an optional
 * [@attr='value'] predicate, then sets the leaf text, after which the file is saved.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Optima.Common.ViewResources;
using System.Transactions;

namespace Optima.Common.Helpers
{
    /// <summary>
    /// Helper class that allows difficult extractions and modifications on XDocument
    /// </summary>
    public class XDocumentHelper
    {
        /// <summary>
        /// Get value from xml file
        /// </summary>
        /// <param name="xmlFilePath">Xml file path</param>
        /// <param name="settingXPath">Setting XPath</param>
        public string GetValue(string xmlFilePath, string settingXPath)
        {
            // The file is loaded on every call; nothing is cached between reads.
            XDocument currentConfig = XDocument.Load(xmlFilePath);
            return GetValue(currentConfig, settingXPath);
        }
        /// <summary>
        /// Get value from xml file
        /// </summary>
        /// <param name="xmlFilePath">Xml file path</param>
        /// <param name="settingXPath">Setting XPath</param>
        /// <param name="attrName">Attribute name</param>
        public string GetAttrValue(string xmlFilePath, string settingXPath, string attrName)
        {
            XDocument currentConfig = XDocument.Load(xmlFilePath);
            return GetAttrValue(currentConfig, settingXPath, attrName);
        }

        /// <summary>
        /// Get value from xml node
        /// </summary>
        /// <param name="configXml">Xml node</param>
        /// <param name="settingXPath">Setting XPath</param>
        /// <param name="attrName">Attribute name</param>
        public string GetAttrValue(XNode configXml, string settingXPath, string attrName)
        {
            string result = string.Empty;

            // Only the first element matching the XPath is read.
            XElement element = configXml.XPathSelectElement(settingXPath);
            if (element != null)
            {
                XAttribute attr = element.Attribute(attrName);
                if (attr != null)
                {
                    result = attr.Value;
                }
            }

            // The result is empty both when the element is missing and when the attribute is
            // missing, so an absent attribute looks the same as one with an empty value.
            return result;
        }

        /// <summary>
        /// Get value from xml node
        /// </summary>
        /// <param name="configXml">Xml node</param>
        /// <param name="settingXPath">Setting XPath</param>
        public string GetValue(XNode configXml, string settingXPath)
        {
            string result = string.Empty;

            XElement element = configXml.XPathSelectElement(settingXPath);
            if (element != null)
            {
                result = element.Value;
            }

            return result;
        }

        /// <summary>
        /// Retrieves or creates new child element.
        /// </summary>
        /// <param name="parent">Parent element.</param>
        /// <param name="childName">Child name.</param>
        /// <returns>Instance of <see cref="XElement"/> representing child element.</returns>
        public XElement GetOrCreateXmlElement(XContainer parent, string childName)
        {
            return GetOrCreateXmlElement(parent, childName, false);
        }

        public XElement GetOrCreateXmlElement(XContainer parent, string childName, bool addSerializeAsAttribute)
        {
            // An existing match is returned untouched, so addSerializeAsAttribute affects only
            // newly created elements.
            XElement child = parent.XPathSelectElement(childName);
            if (child == null)
            {
                string elementName = childName;
                string attributeName = string.Empty;
                string attributeValue = string.Empty;
                int attributeStartIndex = childName.IndexOf("[");
                // A predicate segment is split into the element name before '[' and the attribute
                // parsed by FindAttribute; without '[' the whole segment is the element name.
                if (attributeStartIndex > -1)
                {
                    elementName = childName.Sub(0, attributeStartIndex);
                    attributeName = FindAttribute(childName, attributeStartIndex, out attributeValue);
                }
                child = new XElement(elementName);
                // A predicate with no parsable attribute still creates the element, just without
                // attributes. serializeAs="String" is added only alongside a parsed attribute.
                if (!attributeName.IsNullOrEmpty())
                {
                    XAttribute attr = new XAttribute(attributeName, attributeValue);
                    child.Add(attr);
                    if (addSerializeAsAttribute)
                    {
                        attr = new XAttribute("serializeAs", "String");
                        child.Add(attr);
                    }
                }
                parent.Add(child);
            }
            return child;
        }

        private string FindAttribute(string elementName, int startIndex, out string attributeValue)
        {
            attributeValue = string.Empty;
            int attrNameStartIndex = elementName.IndexOf("@", startIndex);
            // A missing '@' or '=' yields an empty attribute name, and the value stays empty.
            if (attrNameStartIndex == -1)
                return string.Empty;

            int attrNameEndIndex = elementName.IndexOf("=", attrNameStartIndex);
            if (attrNameEndIndex == -1)
                return string.Empty;

            string attributeName = elementName.Sub(attrNameStartIndex + 1, attrNameEndIndex - attrNameStartIndex - 1);

            int attrValueEndIndex = elementName.IndexOf("]", attrNameEndIndex);
            // Without a closing ']' the name is still returned, but the value is empty.
            if (attrValueEndIndex > -1)
            {
                attributeValue = elementName.Sub(attrNameEndIndex + 2, attrValueEndIndex - attrNameEndIndex - 3);
            }

            return attributeName;
        }

        /// <summary>
        /// Updates setting or creates new one if it doesn't exist.
        /// </summary>
        /// <param name="xmlFileName">Settings file name.</param>
        /// <param name="nodesAndValuesToChange">Settings (xpath) and values to change.</param>
        public void ModifyNodes(string xmlFileName, System.Collections.Generic.Dictionary<string, string> nodesAndValuesToChange)
        {
            ModifyNodes(xmlFileName, nodesAndValuesToChange, false);
        }

        public void ModifyNodes(string xmlFileName, System.Collections.Generic.Dictionary<string, string> nodesAndValuesToChange, bool addSerializeAsAttribute)
        {
            // The document is saved only after every pair has been applied, so an exception while
            // writing leaves the file unchanged.
            using (TransactionScope transaction = new TransactionScope())
            {
                // Open document
                XDocument configXml = XDocument.Load(xmlFileName);

                // Change values
                foreach (var nodeAndValueToChange in nodesAndValuesToChange)
                    WriteValueToXmlFile(configXml, nodeAndValueToChange.Key, nodeAndValueToChange.Value, addSerializeAsAttribute);

                // Save file
                configXml.Save(xmlFileName);

                // Commit transaction
                // Don't place anything between this line and save file. 
                transaction.Complete();
            }
        }

        private void WriteValueToXmlFile(XContainer parent, string settingXPath, string valueToSet, bool addSerializeAsAttribute)
        {
            // Splits off only the first segment. "configuration/appSettings/add[@key='X']" gives
            // "configuration" and the remainder, which the recursive call splits again. A '/'
            // inside a predicate value is also treated as a separator.
            string[] settingNames = settingXPath.Split(new char[] { '/' }, 2);
            // An empty xpath throws ApplicationException with a localized message.
            if (settingNames.Length == 0 || String.IsNullOrEmpty(settingXPath))
                throw new ApplicationException(CommonResources.XDocumentHelper_WriteValueToXmlFile_Invalid_xpath);
            string nodeName = settingNames[0];

            XDocumentHelper XDocumentHelper = new XDocumentHelper();
            // Each segment is found or created under the current parent, so missing ancestors are
            // built on the way down.
            var currentElement = XDocumentHelper.GetOrCreateXmlElement(parent, nodeName, addSerializeAsAttribute);

            if (settingNames.Length > 1)
                WriteValueToXmlFile(currentElement, settingNames[1], valueToSet, addSerializeAsAttribute);
            else
            {
                // SetValue replaces the leaf's content with the text, and a null value is written
                // as an empty string.
                if (currentElement != null)
                    currentElement.SetValue(valueToSet ?? string.Empty);
            }
        }
    }
}
