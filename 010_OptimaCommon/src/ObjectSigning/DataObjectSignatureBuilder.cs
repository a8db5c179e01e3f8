/*
 * Builds an enveloping signature, where the content to sign is placed in a ds:Object inside the
 * signature and the reference digests that object by its Id. AddDataReference sets up the
 * reference and the object; AdjustSignedInfo picks the canonicalization.
 */
using System.Security.Cryptography.Xml;
using Sign.Xades.Common;
using ObjectSigning;
using System.Xml;

namespace ObjectSigning
{
    [System.ComponentModel.Localizable(false)]
    internal class DataObjectSignatureBuilder : SignatureBuilderBase
    {
        protected override void AddDataReference(SignedXmlWrapper signedXml, XmlDocument document, XmlDsigSignParameters parameters)
        {
            if (signedXml == null)
            {
                throw new InvalidParameterException("Signed Xml cannot be null");
            }
            if (document == null)
            {
                throw new InvalidParameterException("Xml document cannot be null");
            }
            if (document.DocumentElement == null)
            {
                throw new InvalidParameterException("Xml document must have root element");
            }
            if (string.IsNullOrEmpty(parameters.DocumentReferenceName))
            {
                throw new InvalidParameterException("You must set document reference name");
            }            
           
            // The "#" fragment points at the DataObject below, since both use
            // DocumentReferenceName as the Id. The check above keeps the fragment from being
            // empty.
            Reference  reference = new Reference("#" + parameters.DocumentReferenceName);
            signedXml.ApplyDigestMethod(reference);
            signedXml.AddReference(reference);

            DataObject dataObj1 = new DataObject();
            dataObj1.Id = parameters.DocumentReferenceName;
            dataObj1.MimeType = "text/xml";
            
            // With no element name, the list holds only the root element. Otherwise it holds every
            // descendant element with that tag name, so "Item" selects all Item elements under the
            // root.
            XmlNodeList nodeList = string.IsNullOrEmpty(parameters.DocumentElementName) ? 
                document.DocumentElement.SelectNodes(".") :
                document.DocumentElement.GetElementsByTagName(parameters.DocumentElementName);
            dataObj1.Data = nodeList;
            signedXml.AddObject(dataObj1);
        }

        protected override void AdjustSignedInfo(SignedXml signedXml)
        {
            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigCanonicalizationWithCommentsUrl;
        }
    }
}
