// Stands in for SecureBlackbox's SBMessages unit: the PKCS#7 (CMS) signer, over System.Security.Cryptography.Pkcs.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using SBCustomCertStorage;

namespace SBMessages
{
    public class TElMessageSigner
    {
        /// <summary>SecureBlackbox's algorithm id of SHA-256.</summary>
        private const int SB_ALGORITHM_DGST_SHA256 = 28932;

        public TElCustomCertStorage CertStorage { get; set; }

        public DateTime SigningTime { get; set; }

        public int HashAlgorithm { get; set; }

        public bool IncludeCertificates { get; set; }

        public bool IncludeChain { get; set; }

        /// <summary>
        /// Signs count bytes of the input with the first certificate of CertStorage that has a private key and
        /// writes the CMS SignedData (detached: without the content). Returns 0, or a non-zero error code.
        /// </summary>
        public int Sign(Stream input, Stream output, bool detached, long count)
        {
            X509Certificate2 signerCertificate = null;
            for (int i = 0; CertStorage != null && i < CertStorage.Count; i++)
            {
                X509Certificate2 certificate = CertStorage.get_Certificates(i).Certificate;
                if (certificate != null && certificate.HasPrivateKey)
                {
                    signerCertificate = certificate;
                    break;
                }
            }
            if (signerCertificate == null)
                return 1;

            byte[] content = new byte[count];
            int read = 0, n;
            while (read < count && (n = input.Read(content, read, (int)(count - read))) > 0)
                read += n;
            if (read < count)
                return 2;

            CmsSigner signer = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, signerCertificate);
            signer.DigestAlgorithm = HashAlgorithm == SB_ALGORITHM_DGST_SHA256 ? new Oid("2.16.840.1.101.3.4.2.1") : new Oid("1.3.14.3.2.26");
            signer.IncludeOption = !IncludeCertificates ? X509IncludeOption.None : IncludeChain ? X509IncludeOption.WholeChain : X509IncludeOption.EndCertOnly;
            signer.SignedAttributes.Add(new Pkcs9SigningTime(SigningTime));
            SignedCms cms = new SignedCms(new ContentInfo(content), detached);
            try
            {
                cms.ComputeSignature(signer, true);
            }
            catch (CryptographicException)
            {
                return 3;
            }
            byte[] signed = cms.Encode();
            output.Write(signed, 0, signed.Length);
            return 0;
        }
    }
}
