/*
 * Builds a collection of X509 certificates from password-protected payloads and releases their
 * resources on Dispose. The constructor loads every payload and refuses duplicates. It stores the
 * collection only after all of them have loaded. GetCertificates then exposes that collection, and
 * Dispose resets each certificate in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Dalnerix.SSO.Client;
using Dalnerix.SSO.Client.Exceptions.SSO;
using Common.Logging;

namespace AutoLogonTokens
{
    internal class CertificateStore : IDisposable
    {
        /// <summary>
        ///     The log.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(SSOClient));

        /// <summary>
        ///     The certificates.
        /// </summary>
        private X509Certificate2Collection certificates;

        /// <summary>
        ///     Gets certificates.
        /// </summary>
        public X509Certificate2Collection GetCertificates()
        {
            return this.certificates;
        }

        /// <summary>
        ///     Sets certificates.
        /// </summary>
        private void SetCertificates(X509Certificate2Collection value)
        {
            this.certificates = value;
        }

        /// <summary>
        /// Loads the certificates and rejects duplicates.
        /// </summary>
        /// <param name="certInfoCollection">
        /// The certificate data with passwords.
        /// </param>
        public CertificateStore(IEnumerable<SecurePayload> certInfoCollection)
        {
            var certs = new X509Certificate2Collection();

            try
            {
                foreach (SecurePayload certInfo in certInfoCollection)
                {
                    // MachineKeySet puts any private key in the machine key store rather than in
                    // the current user's profile.
                    X509Certificate2 oCertificate2 = new X509Certificate2(
                        certInfo.Data, 
                        certInfo.Password, 
                        X509KeyStorageFlags.MachineKeySet);

                    // A certificate counts as a duplicate if its serial number or its thumbprint
                    // equals that of any certificate already accepted, so a repeated payload
                    // aborts the whole load.
                    if (certs.Cast<X509Certificate2>().Any(c => c.SerialNumber == oCertificate2.SerialNumber || c.Thumbprint == oCertificate2.Thumbprint))
                    {
                        throw new CertificateConfigurationException(
                            Messages.CertificateConfigurationText());
                    }

                    certs.Add(oCertificate2);
                }

                this.SetCertificates(certs);
            }
            catch (CryptographicException ce)
            {
                // Unreadable data or a wrong password surfaces as a CryptographicException, which
                // is logged and replaced by a CertificateConfigurationException with a different
                // message; the duplicate exception thrown above is not caught here.
                Log.Error(ce);
                throw new CertificateConfigurationException(
                    Messages.GetTextDTwo());
            }

        }

        #region Implementation of IDisposable

        /// <summary>
        /// Resets the loaded certificates.
        /// </summary>
        public void Dispose()
        {
            foreach (X509Certificate2 x509Certificate2 in this.GetCertificates())
            {
                // Reset releases each certificate's underlying resources; the collection still
                // holds the emptied objects afterwards.
                x509Certificate2.Reset();
            }
        }

        #endregion

    }
}
