/*
 * Decides whether a server certificate chains to the root certificate loaded from IbExRootCert,
 * building an X509Chain with that root in its extra store.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace RestApiClient
{
    internal static class CertificateValidator
    {
        private static X509Certificate2 GetRootCert()
        {
            return new X509Certificate2(Convert.FromBase64String(IbExRootCert.Cert), IbExRootCert.Password);
        }

        public static bool Validate(X509Certificate2 client)
        {
            X509Chain chain = new X509Chain();
            X509Certificate2 authCert = GetRootCert();

            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck; 
            chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;
            chain.ChainPolicy.ExtraStore.Add(authCert);

            bool built = chain.Build(client);

            // Build alone is not enough because unknown authorities are allowed, so the root's
            // thumbprint must also appear among the chain elements.
            return built && chain.ChainElements.Cast<X509ChainElement>().Any(x => x.Certificate.Thumbprint == authCert.Thumbprint);
        }
    }
}
