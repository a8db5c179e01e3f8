using System.Security.Cryptography.Xml;
using System.Xml;
using Sign.Xades.Common;

namespace ObjectSigning
{
	/// <summary>
	/// SignedXml over the document being signed, carrying the parameters its references take.
	/// </summary>
	internal class SignedXmlWrapper : SignedXml
	{
		private readonly XmlDsigSignParameters _parameters;

		public SignedXmlWrapper(XmlDocument document, XmlDsigSignParameters parameters) : base(document)
		{
			_parameters = parameters;
		}

		/// <summary>
		/// Prepares a reference before it is added: its digest method is the parameters' one.
		/// </summary>
		public void ApplyDigestMethod(Reference reference)
		{
			reference.DigestMethod = _parameters.DigestMethod;
		}
	}
}
