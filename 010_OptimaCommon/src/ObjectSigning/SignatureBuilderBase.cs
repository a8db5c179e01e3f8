using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Sign.Xades.Common;

namespace ObjectSigning
{
	/// <summary>
	/// Builds an XML-DSig signature (RSA with SHA-256) of a document with the certificate of the parameters, its
	/// public certificate in KeyInfo. A subclass adds its references (enveloped: the document; enveloping: a data
	/// object) and may adjust SignedInfo; BuildSignedDocument puts the signature where the form wants it.
	/// </summary>
	internal abstract class SignatureBuilderBase
	{
		public XmlDocument Sign(XmlDocument document, XmlDsigSignParameters parameters)
		{
			if (document == null)
			{
				throw new InvalidParameterException("Xml document cannot be null");
			}
			if (parameters == null || parameters.SignatureCertificate == null)
			{
				throw new InvalidParameterException("You must set the signature certificate");
			}
			RSA key = parameters.SignatureCertificate.GetRSAPrivateKey();
			if (key == null)
			{
				throw new InvalidParameterException("The signature certificate has no RSA private key");
			}

			var signedXml = new SignedXmlWrapper(document, parameters);
			signedXml.SigningKey = key;
			signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA256Url;
			var keyInfo = new KeyInfo();
			keyInfo.AddClause(new KeyInfoX509Data(parameters.SignatureCertificate));
			signedXml.KeyInfo = keyInfo;

			AddEnvelopedReference(signedXml, document, parameters);
			AddDataReference(signedXml, document, parameters);
			AdjustSignedInfo(signedXml);

			signedXml.ComputeSignature();
			return BuildSignedDocument(document, signedXml.GetXml());
		}

		protected virtual void AddEnvelopedReference(SignedXmlWrapper signedXml, XmlDocument document, XmlDsigSignParameters parameters)
		{
		}

		protected virtual void AddDataReference(SignedXmlWrapper signedXml, XmlDocument document, XmlDsigSignParameters parameters)
		{
		}

		/// <summary>
		/// Last change to SignedInfo before the signature is computed.
		/// </summary>
		protected virtual void AdjustSignedInfo(SignedXml signedXml)
		{
		}

		/// <summary>
		/// The signature element is the document (it holds the signed data itself).
		/// </summary>
		internal virtual XmlDocument BuildSignedDocument(XmlDocument baseDocument, XmlElement signinginfo)
		{
			var document = new XmlDocument { PreserveWhitespace = true };
			document.AppendChild(document.ImportNode(signinginfo, true));
			return document;
		}
	}
}
