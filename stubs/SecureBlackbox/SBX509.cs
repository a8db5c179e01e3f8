// Stands in for SecureBlackbox's SBX509 unit: an X.509 certificate, over X509Certificate2.
using System.Security.Cryptography.X509Certificates;

namespace SBX509
{
    public class TElX509Certificate
    {
        public TElX509Certificate()
        {
        }

        public TElX509Certificate(X509Certificate2 certificate)
        {
            Certificate = certificate;
        }

        /// <summary>The certificate under this one (null for a blank one).</summary>
        public X509Certificate2 Certificate { get; internal set; }

        /// <summary>DER bytes.</summary>
        public byte[] CertificateBinary
        {
            get { return Certificate == null ? new byte[0] : Certificate.RawData; }
        }

        public bool PrivateKeyExists
        {
            get { return Certificate != null && Certificate.HasPrivateKey; }
        }

        /// <summary>Whether the key usage lets the certificate sign (no key-usage extension: any use).</summary>
        public bool CanSign
        {
            get
            {
                if (Certificate == null)
                    return false;
                foreach (X509Extension extension in Certificate.Extensions)
                {
                    X509KeyUsageExtension usage = extension as X509KeyUsageExtension;
                    if (usage != null)
                        return (usage.KeyUsages & (X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.NonRepudiation)) != 0;
                }
                return true;
            }
        }
    }
}
