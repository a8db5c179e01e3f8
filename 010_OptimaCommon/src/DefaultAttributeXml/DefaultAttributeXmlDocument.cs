using System.Xml;
using DefaultAttributeXml;

namespace DefaultAttributeXml
{
    class DefaultAttributeXmlDocument : XmlDocument
    {
        /// <summary>
        /// manage document with "" prefix for default namespace
        /// </summary>
        protected override XmlAttribute CreateDefaultAttribute(string prefix,
                        string localName, string namespaceURI)
        {
            // Attributes defaulted from a DTD or schema are built through the same CreateAttribute
            // path as attributes written in the source.
            return CreateAttribute(prefix, localName, namespaceURI);
        }
    }
}
