/*
 * Builds XML documents where XAdES-namespace elements created without a prefix receive the prefix
 * xades.
 */
using System.Xml;

namespace Xades.Xml
{
    internal class XadesDocument : XmlDocument
    {
        public override XmlElement CreateElement(string prefix, string localName, string namespaceURI) {
            // Explicit prefixes stay; any namespace beginning with this URI qualifies.
            if (namespaceURI.StartsWith("http://uri.etsi.org/01903/v1.3.2#") && string.IsNullOrEmpty(prefix))
            {
                prefix = "xades";
            }
            
            return base.CreateElement(prefix, localName, namespaceURI);
        }
    }
}
