using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;

namespace Sign.Xades.Common
{
	/// <summary>
	/// What an XML-DSig signature is made with: the certificate (with its private key), the form of the signature,
	/// the digest of the references, and what is signed (the enveloped node's URI, or the name of the data object and
	/// the elements it wraps).
	/// </summary>
	internal class XmlDsigSignParameters
	{
		public X509Certificate2 SignatureCertificate { get; set; }

		public XmlDsigSignatureFormat SignatureFormat { get; set; }

		/// <summary>Digest method of every reference; SHA-256 unless set.</summary>
		public string DigestMethod { get; set; } = SignedXml.XmlDsigSHA256Url;

		/// <summary>Enveloped form: URI of the signed node; empty (or null) for the whole document.</summary>
		public string XPathNodeToSign { get; set; }

		/// <summary>Enveloping form: Id of the data object, referenced as "#name".</summary>
		public string DocumentReferenceName { get; set; }

		/// <summary>Enveloping form: the elements wrapped in the data object; empty for the root.</summary>
		public string DocumentElementName { get; set; }
	}
}
