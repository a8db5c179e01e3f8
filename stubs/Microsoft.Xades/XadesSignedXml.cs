// Stands in for Microsoft.Xades.XadesSignedXml (the XAdES library's signed-XML class). Its caller (012 KSeFServiceCIV.
// SignXadesXmlFileKSeF) adds no XAdES qualifying properties, so the enveloped XML-DSig signature of SignedXml is the whole work.
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Microsoft.Xades
{
    public class XadesSignedXml : SignedXml
    {
        public XadesSignedXml(XmlDocument document) : base(document)
        {
        }
    }
}
