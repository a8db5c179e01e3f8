/*
 * Loads XSD text from a file or a string into an XmlDocument and reads the values and
 * documentation of a named enumeration simpleType.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Optima.Common.Logic.Xsd {
    class XsdSchemaHelper {
        public static XmlDocument LoadXsdDocument(string filePath) {
            XmlDocument xsdDoc = new System.Xml.XmlDocument();
            // With no resolver, external references in the file are not fetched during loading.
            xsdDoc.XmlResolver = null;
            xsdDoc.Load(filePath);
            return xsdDoc;
        }

        public static XmlDocument GenerateSchema(string data) {
            var xsdDoc = new XmlDocument();
            xsdDoc.XmlResolver = null;
            xsdDoc.LoadXml(data);
            return xsdDoc;
        }

        public static List<(string Value, string Annotation)> GetSimpleTypeEnumeration(XmlDocument xsdDoc, string name) {
            var enumerationValues = new List<(string Value, string Annotation)>();

            // Create an XmlNamespaceManager for namespace resolution
            var nsManager = new XmlNamespaceManager(xsdDoc.NameTable);
            // XPath matches by namespace URI, so schemas that use xs: or any other prefix for this
            // namespace are still found.
            nsManager.AddNamespace("xsd", "http://www.w3.org/2001/XMLSchema");

            // Find the full simpleType node using XPath
            XmlNode simpleTypeNode = null;
            foreach (XmlNode node in xsdDoc.SelectNodes("//xsd:simpleType", nsManager)) {
                // Only the first simpleType anywhere in the document whose name equals the
                // argument is used. A null name matches name="", and an unnamed simpleType never
                // matches; with no match, an empty list is returned.
                if (node.Attributes?["name"]?.Value == (name ?? string.Empty)) {
                    simpleTypeNode = node;
                    break;
                }
            }

            if (simpleTypeNode != null) {
                // Traverse all enumeration children
                XmlNodeList enumerationNodes = simpleTypeNode.SelectNodes(".//xsd:enumeration", nsManager);

                foreach (XmlNode enumerationNode in enumerationNodes) {
                    // A missing value or documentation becomes an empty string. Only the first
                    // documentation under a direct annotation child is read.
                    var value = enumerationNode.Attributes["value"]?.InnerText ?? string.Empty;
                    var annotation = enumerationNode.SelectSingleNode("xsd:annotation/xsd:documentation", nsManager)?.InnerText ?? string.Empty;
                    enumerationValues.Add((value, annotation));
                }
            }

            return enumerationValues;
        }
    }

}
