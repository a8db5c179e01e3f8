/*
 * Wraps a BinaryContainer payload in an AccountingData element with Id="AccountingData" and signs
 * it with an enveloped XML-DSig signature whose KeyInfo embeds the signing certificate. Reading
 * works in reverse, once for each child of AccountingData. The document's signature is checked
 * against that embedded certificate, the certificate's chain is built against root CAs taken from
 * configuration, and the reference target is checked before the payload is loaded.
 * SigningCertificate must be set before writing, and after reading it is non-null only when all
 * three checks passed.
 */
using System;
using System.Xml;
using System.Xml.Schema;

using ZIPMODLib;

using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Collections.Generic;
using System.Text;

namespace AdeClient
{
	class AccountingInformation : BinaryContainer
	{
		private X509Certificate2 signingCert = null;

		#region serialization

		public override void WriteXml(XmlNode node)
		{
			XmlDocument xmlDoc = node.NodeType == XmlNodeType.Document ? (XmlDocument)node : node.OwnerDocument;
			XmlElement containerElement = xmlDoc.CreateElement("AccountingData");
			node.AppendChild(containerElement);

			XmlAttribute accountingDataAttribute = xmlDoc.CreateAttribute("Id");
			accountingDataAttribute.Value = "AccountingData";
			containerElement.Attributes.Append(accountingDataAttribute);

			// The payload must be in the element before sign runs, because the digest covers
			// whatever the Id-referenced element holds at that moment.
			base.WriteXml(containerElement);
			sign(containerElement);
		}

		public override void ReadXml(XmlNode root)
		{
			if (root.Name != "AccountingData")
				return;

			foreach (XmlNode rootNode in root.ChildNodes)
			{
				verify(rootNode);
				base.ReadXml(rootNode);
			}
		}

		#endregion

		#region properties

		public X509Certificate2 SigningCertificate
		{
			get { return signingCert; }
			set { signingCert = value; }
		}

		#endregion

		#region signature-related methods

		private void sign(XmlNode node)
		{
			XmlDocument xmlDoc = node.NodeType == XmlNodeType.Document ? (XmlDocument)node : node.OwnerDocument;

			if (signingCert == null)
				throw new System.ArgumentNullException("signingCert == null");

			SignedXml signedXml = new SignedXml(xmlDoc);
			// PrivateKey is null for a certificate without an attached key, so the certificate
			// used for writing must carry its private key.
			signedXml.SigningKey = signingCert.PrivateKey;
			Reference references = new Reference();
			references.Uri = "#AccountingData";
			KeyInfo keyInfo = new KeyInfo();
			keyInfo.AddClause(new KeyInfoX509Data(signingCert));
			signedXml.KeyInfo = keyInfo;

			// The signature is appended under the document element; when AccountingData is that
			// root, this transform keeps the signature itself out of the digest.
			XmlDsigEnvelopedSignatureTransform transform = new XmlDsigEnvelopedSignatureTransform();
			references.AddTransform(transform);
			signedXml.AddReference(references);
			signedXml.ComputeSignature();
			GC.Collect();

			XmlElement signature = signedXml.GetXml();
			xmlDoc.DocumentElement.AppendChild(xmlDoc.ImportNode(signature, true));
		}

		private void addCertToPolicy(string keyname, X509ChainPolicy policy, List<string> thumbprints)
		{
			Config c = new Config();
			string v = c.GetValue(keyname);
			// An empty setting adds nothing, so with neither root CA key set the thumbprint list
			// stays empty and verify never accepts a chain.
			if (v.Length == 0)
				return;

			X509Certificate2 cc = null;
			if (v.Length > 0)
			{
				cc = new X509Certificate2(Convert.FromBase64String(v));
				string ccth = cc.Thumbprint;
				policy.ExtraStore.Add(cc);
				thumbprints.Add(ccth);
			}
		}

		private void verify(XmlNode node)
		{
			XmlDocument xmlDoc = node.NodeType == XmlNodeType.Document ? (XmlDocument)node : node.OwnerDocument;

			SignedXml signedXml = new SignedXml(xmlDoc);
			XmlNodeList nodeList = xmlDoc.GetElementsByTagName("Signature");
			// Only the first Signature element in the whole document is loaded, whichever node was
			// passed in.
			signedXml.LoadXml((XmlElement)nodeList[0]);

			// Create an X509 certificate and initialize with a base64 string from the KeyInfoX509Data element.
			XmlElement keyInfo = signedXml.Signature.KeyInfo.GetXml();
			string keyType = keyInfo.FirstChild.Name;
			string certBase64String = keyInfo.InnerText;

			X509Certificate2 x509 = new X509Certificate2(Encoding.ASCII.GetBytes(certBase64String));

			// There is no error handling here! Things are left to throw an exception.
			bool vfSign = signedXml.CheckSignature(x509, true);

			// CheckSignature with true checks only the signature, so the certificate is judged
			// here by building its chain with the configured roots in ExtraStore and revocation
			// checks turned off.
			List<string> rootCAThumbprints = new List<string>();
			// hackish way of accepting the root CA's too
			X509ChainPolicy chainPolicy = new X509ChainPolicy();
			chainPolicy.RevocationMode = X509RevocationMode.NoCheck;
			addCertToPolicy("Communication.RootCA_Release", chainPolicy, rootCAThumbprints);
			addCertToPolicy("Communication.RootCA_Debug", chainPolicy, rootCAThumbprints);

			X509Chain chain = new X509Chain();
			chain.ChainPolicy = chainPolicy;
			chain.Build(x509);

			bool vfChain = false;
			if (chain.ChainElements.Count > 0)
			{
				X509ChainElement rootElement = chain.ChainElements[chain.ChainElements.Count - 1];
				// The last chain element is the root, so a leaf → intermediate → configured root
				// chain passes only if that root's thumbprint was collected above.
				vfChain = rootCAThumbprints.Contains(rootElement.Certificate.Thumbprint);
			}

			foreach (X509ChainStatus cst in chain.ChainStatus)
			{
				// UntrustedRoot is tolerated because the configured roots sit only in ExtraStore,
				// not in the machine's trusted store; any other flag, such as an expired
				// certificate, clears the result.
				if (cst.Status != X509ChainStatusFlags.NoError && cst.Status != X509ChainStatusFlags.UntrustedRoot)
				{
					vfChain = false;
				}
			}

			bool vfReference = false;
			foreach (Reference r in signedXml.Signature.SignedInfo.References)
				if (r.Uri == "#AccountingData")
					vfReference = true;

			Console.WriteLine("sign: " + vfSign);
			Console.WriteLine("vrfy: " + vfChain);
			Console.WriteLine("rfrc: " + vfReference);

			Console.WriteLine(x509.FriendlyName);
			foreach (X509ChainStatus cs in chain.ChainStatus)
			{
				Console.WriteLine("status: " + cs.StatusInformation);
			}

			if (vfSign && vfChain && vfReference)
			{
				signingCert = x509;
			}
			else
			{
				signingCert = null;
			}
		}

		#endregion
	}
}
