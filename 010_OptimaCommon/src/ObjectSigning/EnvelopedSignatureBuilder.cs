/*
 * Builds an enveloped signature, where the signature sits inside the signed document.
 * AddEnvelopedReference sets up its single reference. BuildSignedDocument copies the source root
 * into a new document, drops every ds:Signature element, appends the signing info and puts back
 * the saved "Reference-1" element.
 */
using System;
using System.Security.Cryptography.Xml;
using Sign.Xades.Common;
using ObjectSigning;
using System.Xml;

namespace ObjectSigning
{
    [System.ComponentModel.Localizable(false)]
    internal class EnvelopedSignatureBuilder : SignatureBuilderBase
    {
        protected override void AddEnvelopedReference(SignedXmlWrapper signedXml, XmlDocument document, XmlDsigSignParameters parameters)
        {
            if (signedXml == null)
            {
                throw new InvalidParameterException("Signed Xml cannot be null");
            }
            if (parameters.XPathNodeToSign == null)
            {
                // A null path becomes "", which in XMLDSig refers to the whole containing
                // document.
                parameters.XPathNodeToSign = "";
            }
            Reference reference = new Reference { Uri = parameters.XPathNodeToSign };
            signedXml.ApplyDigestMethod(reference);
            // The enveloped-signature transform strips the signature element before digesting, so
            // inserting the signature later leaves the digest unchanged.
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signedXml.AddReference(reference);
        }

        internal override XmlDocument BuildSignedDocument(XmlDocument baseDocument, XmlElement signinginfo)
        {
            XmlDocument document = new XmlDocument();
            document.PreserveWhitespace = true;

            XmlElement documentroot = baseDocument.DocumentElement;
            if (documentroot != null)
            {
                // The deep import copies the whole tree, so baseDocument itself is not modified.
                var primaryDataImported = (XmlElement)document.ImportNode(documentroot, true);
                document.AppendChild(primaryDataImported);
            }

            XmlElement root = document.DocumentElement;

            //remove the signature element
            XmlNodeList signatureList = document.DocumentElement.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#");
            

            // The copy is taken now because the match may sit inside a Signature element that is
            // removed below.
            XmlElement reference = XmlHelpers.XmlHelper.FindElementByAttribute(document.DocumentElement, "Id", "Reference-1");
            //import the reference before removing the signature node.
            XmlNode referenceImported = null;
            if (reference != null)
            {
                referenceImported = document.ImportNode(reference, true);

            }
            if (signatureList.Count > 0)
            {
                // The list is live, so removing nodes from the end keeps the remaining indexes
                // valid.
                for (int i = signatureList.Count - 1; i >= 0; i--)
                {
                    XmlNode node = signatureList[i];
                    if (node.ParentNode != null) node.ParentNode.RemoveChild(node);
                }
            }

            // append signing infos to the document element
            if (root != null)
            {
                var signingInfoImported = (XmlElement)document.ImportNode(signinginfo, true);
                root.AppendChild(signingInfoImported);
            }

            if (referenceImported != null)
            {
                // The search is repeated after appending, so it may find a copy inside the new
                // signing info. That element is replaced by the saved copy, which becomes its
                // parent's last child.
                reference = XmlHelpers.XmlHelper.FindElementByAttribute(document.DocumentElement, "Id", "Reference-1");
                var referenceCloneParent = reference != null ? reference.ParentNode : null;
                if (referenceCloneParent != null)
                {
                    referenceCloneParent.RemoveChild(reference);
                    referenceCloneParent.AppendChild(referenceImported);
                }
            }

            //add the xmldecalration
            var declaration = document.CreateXmlDeclaration("1.0", "UTF-8", null);
            // If there is no root element, the declaration is appended instead.
            document.InsertBefore(declaration, document.DocumentElement);

            return document;
        }
    }
}
