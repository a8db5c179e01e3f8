/*
 * Signs a small declaration with the two signature builders and checks the results with the
 * framework's SignedXml, as a receiver would. NewCertificate loads a certificate and its private
 * key from an embedded resource. Load parses XML with whitespace kept, and Verify checks the first
 * Signature element against the certificate alone. An enveloped signature keeps Deklaracja as the
 * root, while an enveloping one puts Signature at the root with the data inside it. The enveloping
 * builder refuses parameters that lack a reference name.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using ObjectSigning;
using Sign.Xades.Common;
using Xunit;

namespace OptimaCommon.Tests
{
    /// <summary>
    /// XML-DSig signatures of the signature builders, checked as a receiver checks them.
    /// </summary>
    public class SigningTests
    {
        private const string Document = "<Deklaracja><Naglowek><KodFormularza>VAT-7</KodFormularza></Naglowek><Pozycje><P_10>1234.56</P_10></Pozycje></Deklaracja>";

        /// <summary>A test signer's certificate with its private key (signer.pfx, embedded in the tests).</summary>
        private static X509Certificate2 NewCertificate()
        {
            using (var stream = typeof(SigningTests).Assembly.GetManifestResourceStream("signer.pfx"))
            using (var bytes = new System.IO.MemoryStream())
            {
                stream.CopyTo(bytes);
                return new X509Certificate2(bytes.ToArray(), "test", X509KeyStorageFlags.Exportable);
            }
        }

        private static XmlDocument Load(string xml)
        {
            // Whitespace is kept because any change to it between signing and checking would alter
            // the digests of the signed content.
            var document = new XmlDocument { PreserveWhitespace = true };
            document.LoadXml(xml);
            return document;
        }

        private static bool Verify(XmlDocument signed, X509Certificate2 certificate)
        {
            var signedXml = new SignedXml(signed);
            // Only the first Signature element in the XML-DSig namespace is loaded.
            signedXml.LoadXml((XmlElement)signed.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            // With true, only the signature is checked against this certificate's key and no
            // certificate chain is built, so a self-made test certificate is enough.
            return signedXml.CheckSignature(certificate, true);
        }

        [Fact]
        public void EnvelopedSignatureVerifiesAndBreaksOnChange()
        {
            X509Certificate2 certificate = NewCertificate();
            XmlDocument signed = new EnvelopedSignatureBuilder().Sign(Load(Document), new XmlDsigSignParameters
            {
                SignatureCertificate = certificate,
                SignatureFormat = XmlDsigSignatureFormat.Enveloped
            });

            Assert.Equal("Deklaracja", signed.DocumentElement.Name);
            // Re-parsing OuterXml checks the serialised text a receiver would get, not the
            // in-memory document.
            Assert.True(Verify(Load(signed.OuterXml), certificate));

            // Changing one digit of P_10 inside the signed content must break the reference
            // digest.
            string tampered = signed.OuterXml.Replace("1234.56", "1234.57");
            Assert.False(Verify(Load(tampered), certificate));
        }

        [Fact]
        public void EnvelopingSignatureCarriesTheDataObject()
        {
            X509Certificate2 certificate = NewCertificate();
            XmlDocument signed = new DataObjectSignatureBuilder().Sign(Load(Document), new XmlDsigSignParameters
            {
                SignatureCertificate = certificate,
                SignatureFormat = XmlDsigSignatureFormat.Enveloping,
                DocumentReferenceName = "Dane"
            });

            Assert.Equal("Signature", signed.DocumentElement.LocalName);
            // A single P_10 shows the data was embedded exactly once inside the signature.
            Assert.Equal(1, signed.GetElementsByTagName("P_10").Count);
            Assert.True(Verify(Load(signed.OuterXml), certificate));
        }

        [Fact]
        public void EnvelopingSignatureNeedsAReferenceName()
        {
            // Only the certificate is set, with no format and no reference name, and the builder
            // must throw InvalidParameterException.
            Assert.Throws<InvalidParameterException>(() => new DataObjectSignatureBuilder().Sign(Load(Document), new XmlDsigSignParameters
            {
                SignatureCertificate = NewCertificate()
            }));
        }
    }
}
