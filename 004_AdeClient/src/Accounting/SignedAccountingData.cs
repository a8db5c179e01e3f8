/*
 * Wraps a compressed binary container in an AccountingData element and protects it with an
 * enveloped XML digital signature. WriteXml first lets the base class write the BinaryContainer
 * child, then signs the element with the certificate given to SetSigningCertificate and appends
 * the Signature to the document's root element. ReadXml runs verify on each child before handing
 * it to the base reader. verify checks the signature value, builds a certificate chain that also
 * accepts two configured root certificates, and checks that a reference points at #AccountingData.
 * The shared signingCert field therefore holds the signer's certificate after a successful read
 * and null after a failed one.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using AdeClient;
using Serialization;

namespace Accounting
{
    class SignedAccountingData : CompressedBinaryContainer
    {
        /// <summary>
        /// Serves as the key source when writing; after ReadXml it holds the certificate taken from
        /// the signature's KeyInfo if every check passed, and null otherwise.
        /// </summary>
        private X509Certificate2 signingCert;

        public override void WriteXml(XmlNode node)
        {
            XmlDocument doc = (node.NodeType == XmlNodeType.Document) ? (XmlDocument)node : node.OwnerDocument;

            XmlElement accountingData = doc.CreateElement("AccountingData");
            node.AppendChild(accountingData);

            // The Id value must match the reference URI #AccountingData that sign uses and verify
            // looks for.
            XmlAttribute id = doc.CreateAttribute("Id");
            id.Value = "AccountingData";
            accountingData.Attributes.Append(id);

            // The content has to be written before signing, because the digest covers the element
            // as it stands when ComputeSignature runs.
            base.WriteXml(accountingData);
            sign(accountingData);
        }

        public override void ReadXml(XmlNode node)
        {
            if (node.Name != "AccountingData")
                return;

            // Each child is verified before it is loaded. base.ReadXml takes it only if it is a
            // BinaryContainer, and the outcome of verify is kept only in signingCert.
            foreach (XmlNode child in node.ChildNodes)
            {
                verify(child);
                base.ReadXml(child);
            }
        }

        public void SetSigningCertificate(X509Certificate2 value)
        {
            signingCert = value;
        }

        public X509Certificate2 GetSigningCertificate()
        {
            return signingCert;
        }

        private void sign(XmlNode node)
        {
            XmlDocument doc = (node.NodeType == XmlNodeType.Document) ? (XmlDocument)node : node.OwnerDocument;

            // The private key comes from signingCert, so SetSigningCertificate must be called
            // before WriteXml.
            if (signingCert == null)
                throw new ArgumentNullException("signingCert == null");

            SignedXml signedXml = new SignedXml(doc);
            signedXml.SigningKey = signingCert.GetRSAPrivateKey();

            Reference reference = new Reference();
            reference.Uri = "#AccountingData";

            KeyInfo keyInfo = new KeyInfo();
            // The signer's certificate is embedded in KeyInfo so that verify can rebuild it from
            // the signature alone.
            keyInfo.AddClause(new KeyInfoX509Data(signingCert));
            signedXml.KeyInfo = keyInfo;

            // The enveloped transform leaves the Signature element out of the digest, since that
            // element is added to the document only after the digest is taken.
            XmlDsigEnvelopedSignatureTransform envelopedTransform = new XmlDsigEnvelopedSignatureTransform();
            reference.AddTransform(envelopedTransform);
            signedXml.AddReference(reference);

            signedXml.ComputeSignature();
            GC.Collect();

            XmlElement signature = signedXml.GetXml();
            // The signature goes under the document's root element rather than under node; verify
            // finds it by tag name anywhere in the document.
            doc.DocumentElement.AppendChild(doc.ImportNode(signature, true));
        }

        /// <summary>
        /// Reads a base64 DER certificate from configuration under configKey, and an empty value
        /// adds nothing. The certificate reaches chain building through ExtraStore, and its
        /// thumbprint is remembered so that an untrusted-root result can be accepted for it.
        /// </summary>
        private void addRootCertificate(string configKey, X509ChainPolicy policy, List<string> trustedThumbprints)
        {
            string encoded = new Config().GetValue(configKey);
            if (encoded.Length == 0)
                return;

            X509Certificate2 rootCert = new X509Certificate2(Convert.FromBase64String(encoded));
            trustedThumbprints.Add(rootCert.Thumbprint);
            policy.ExtraStore.Add(rootCert);
        }

        private void verify(XmlNode node)
        {
            XmlDocument doc = (node.NodeType == XmlNodeType.Document) ? (XmlDocument)node : node.OwnerDocument;

            SignedXml signedXml = new SignedXml(doc);
            // The first Signature element in the document is the one loaded, whichever child node
            // was passed in.
            XmlNodeList signatures = doc.GetElementsByTagName("Signature");
            signedXml.LoadXml((XmlElement)signatures[0]);

            // The InnerText of KeyInfo is the base64 certificate written by the KeyInfoX509Data
            // clause in sign.
            string keyData = signedXml.Signature.KeyInfo.GetXml().InnerText;
            X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(keyData));
            // Passing true checks only the signature value against the public key of cert; whether
            // the certificate is trusted is decided by the chain below.
            bool signatureValid = signedXml.CheckSignature(cert, true);

            List<string> trustedThumbprints = new List<string>();
            X509ChainPolicy policy = new X509ChainPolicy();
            // No revocation status is looked up while the chain is built.
            policy.RevocationMode = X509RevocationMode.NoCheck;
            addRootCertificate("Communication.RootCA_Release", policy, trustedThumbprints);
            addRootCertificate("Communication.RootCA_Debug", policy, trustedThumbprints);

            X509Chain chain = new X509Chain();
            chain.ChainPolicy = policy;
            bool chainValid = chain.Build(cert);
            // A failed build is still accepted when the chain ends at one of the configured roots
            // and UntrustedRoot is the only status reported. For example, a chain to a configured
            // root that is not in the machine store yields only UntrustedRoot and passes, while an
            // expired certificate adds NotTimeValid and fails.
            if (!chainValid && chain.ChainElements.Count > 0)
            {
                X509ChainElement root = chain.ChainElements[chain.ChainElements.Count - 1];
                if (trustedThumbprints.Contains(root.Certificate.Thumbprint))
                {
                    chainValid = true;
                    foreach (X509ChainStatus status in chain.ChainStatus)
                    {
                        if (status.Status != X509ChainStatusFlags.UntrustedRoot)
                            chainValid = false;
                    }
                }
            }

            bool referenceValid = false;
            // The signature must cover #AccountingData; without this check a valid signature over
            // another reference would pass.
            foreach (Reference reference in signedXml.Signature.SignedInfo.References)
            {
                if (reference.Uri == "#AccountingData")
                    referenceValid = true;
            }

            Console.WriteLine("sign: " + signatureValid.ToString());
            Console.WriteLine("vrfy: " + chainValid.ToString());
            Console.WriteLine("rfrc: " + referenceValid.ToString());
            Console.WriteLine(cert.FriendlyName);
            foreach (X509ChainStatus status in chain.ChainStatus)
                Console.WriteLine("status: " + status.StatusInformation);

            // All three checks must pass for signingCert to become the signer's certificate; any
            // failure clears it, and callers read the outcome through GetSigningCertificate.
            if (signatureValid & chainValid & referenceValid)
            {
                signingCert = cert;
                return;
            }
            signingCert = null;
        }
    }
}
