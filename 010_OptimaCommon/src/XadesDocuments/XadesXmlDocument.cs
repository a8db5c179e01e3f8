/*
 * Makes the document give the "xades" prefix to elements created in the namespace tested below
 * when no prefix is given.
 */
namespace XadesDocuments
{
    using System;
    using System.Xml;

    internal class XadesXmlDocument : XmlDocument
    {
        public override XmlElement CreateElement(string prefix, string localName, string namespaceURI)
        {
            // StartsWith also matches longer URIs beginning with this string, and a caller's
            // non-empty prefix is kept.
            if (namespaceURI != null && namespaceURI.StartsWith("http://uri.etsi.org/01903/v1.3.2#") && string.IsNullOrEmpty(prefix))
            {
                prefix = "xades";
            }
            return base.CreateElement(prefix, localName, namespaceURI);
        }
    }
}
