/*
 * Loads XML documents, typically XSD, from a file or from a string with external resolution turned
 * off. It also reads the values and documentation texts of a named xsd:simpleType enumeration.
 */
using System.Collections.Generic;
using System.Xml;
using System;

namespace XmlSchemaTools
{
    class XmlSchemaHelper
    {
        /// <summary>
        /// Odczytaj dokument z pliku
        /// </summary>
        /// <param name="path">Ścieżka do pliku</param>
        public static XmlDocument LoadDocument(string path)
        {
            XmlDocument xsdXml = new XmlDocument();
            // With XmlResolver set to null, external resources referenced by the document are not
            // fetched during Load.
            xsdXml.XmlResolver = null;
            xsdXml.Load(path);
            return xsdXml;
        }

        /// <summary>
        /// Odczytaj dokument z tekstu XML
        /// </summary>
        /// <param name="xml">Treść dokumentu</param>
        public static XmlDocument ParseDocument(string xml)
        {
            XmlDocument xsdXml = new XmlDocument();
            xsdXml.XmlResolver = null;
            xsdXml.LoadXml(xml);
            return xsdXml;
        }

        /// <summary>
        /// Pobierz wartości wyliczenia i ich opisy
        /// </summary>
        /// <param name="doc">Dokument XSD</param>
        /// <param name="nodeIdSuffix">Nazwa typu prostego</param>
        public static List<(string Value, string Description)> ReadEnumeration(XmlDocument doc, string nodeIdSuffix)
        {
            var result = new List<(string Value, string Description)>();

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("xsd", "http://www.w3.org/2001/XMLSchema");

            // Only the first simpleType with exactly this name, anywhere in the document, is used.
            // An unknown name returns an empty list.
            XmlNode node = doc.SelectSingleNode($"//xsd:simpleType[@name='{nodeIdSuffix}']", nsmgr);
            if (node != null)
            {
                // The ".//" path also finds enumerations nested at any depth inside the type, and
                // returns them in document order.
                foreach (XmlNode enumeration in node.SelectNodes(".//xsd:enumeration", nsmgr))
                {
                    // A missing value or documentation becomes an empty string, so every
                    // enumeration yields exactly one entry. For example, <xsd:enumeration
                    // value="1"/> gives ("1", "").
                    var value = enumeration.Attributes["value"]?.InnerText ?? String.Empty;
                    var description = enumeration.SelectSingleNode("xsd:annotation/xsd:documentation", nsmgr)?.InnerText ?? String.Empty;

                    result.Add((value, description));
                }
            }

            return result;
        }
    }
}
