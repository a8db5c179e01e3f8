/*
 * Holds the certificate, thumbprint, certificate name and token used to sign in to KSeF, and reads
 * or writes them through the shared configuration store. The constructor loads the token through
 * TokenHelper and loads the thumbprint and name from configuration. GenerateToken lets the user
 * pick a certificate and persists its thumbprint and friendly name. The private helpers resolve an
 * X509 certificate either from the picked certificate or from the saved thumbprint.
 * EnsureValidToken and ShowConfiguration hand the wider setup to a configuration dialog built from
 * the view factory.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Optima.Common.Logic;
using Optima.Common.Logic.Certificates;
using Optima.Common.View.Common;
using Optima.Common.View.KSeF;
using System.Security.Cryptography.X509Certificates;
using Optima.Common.Logic.Log;
using Optima.Common.View.Properties;

namespace Optima.Common.View.DokumentyKSeF.AuthenticateService
{
    public class KSeFAuthenticateService : IKSeFAuthenticateService
    {
        /// <summary>
        /// Kind of certificate used for authentication; the constructor starts every instance at
        /// selfSigned.
        /// </summary>
        public enum CertificateTypeEnum
        {
            /// <summary>
            /// Certyfikat z hash kanikaln
            /// </summary>
            selfSigned,

            /// <summary>
            /// Certyfikat Ksef xml
            /// </summary>
            ksef
        }
        private readonly CertificateSelectionHelper certificateSelectionHelper;

        /// <summary>
        /// Certificate picked by the user in this session; it stays null until a selection
        /// succeeds, and it is preferred over the saved thumbprint when an X509 certificate is
        /// resolved.
        /// </summary>
        private SigningCertificate certificate;
        public SigningCertificate Certificate
        {
            get
            {
                return certificate;
            }
            set
            {
                this.certificate = value;
            }
        }

        /// <summary>
        /// Comes from the KSeFCertificate setting or from the last picked certificate; the
        /// certificate lookup reads the backing field directly.
        /// </summary>
        private string thumbprint;

        public string Thumbprint
        {
            get
            {
                return thumbprint;
            }
            set
            {
                this.thumbprint = value;
            }
        }

        private string certificateName;

        /// <summary>
        /// Nazwa certyfikatu przekazywana przy logowaniu HashUnsigned lub IdCertificateName. Odwzorowuje displayName w pliku konfiguracyjnym programu
        /// </summary>
        public string CertificateName
        {
            get
            {
                return certificateName;
            }
            set
            {
                this.certificateName = value;
            }
        }

        private string token;

        public string Token
        {
            get
            {
                return token;
            }
            set
            {
                this.token = value;
            }
        }

        private string tokenReferenceNumber;

        public string TokenReferenceNumber
        {
            get
            {
                return tokenReferenceNumber;
            }
            set
            {
                this.tokenReferenceNumber = value;
            }
        }

        private CertificateTypeEnum certificateType;
        public CertificateTypeEnum CertificateType
        {
            get
            {
                return certificateType;
            }
            set
            {
                this.certificateType = value;
            }
        }


        private ILog log;

        public ILog Log
        {
            set { log = value; }

            get { return log; }
        }

        private readonly IViewFactory _viewFactory;

        /// <summary>
        /// Obsuga procesu pobierania tokenu
        /// </summary>
        /// <param name="viewFactory"></param>
        public KSeFAuthenticateService(IViewFactory viewFactory, ILog Log = null)
        {
            // The token arrives already decrypted, for the current KSeFTrybPracy mode; the
            // reference number starts empty and is not loaded from configuration.
            Token = TokenHelper.ReadTokenFromConfig();

            TokenReferenceNumber = string.Empty;
            this.certificateSelectionHelper = new CertificateSelectionHelper(viewFactory);
            Certificate = null;
            CertificateType = CertificateTypeEnum.selfSigned;
            Thumbprint = OptimaContext.Instance.ConfigAccess.GetValue("KSeFCertificate");
            CertificateName = OptimaContext.Instance.ConfigAccess.GetValue("KSeFCertificateName");
            _viewFactory = viewFactory;
        }

        /// <summary>
        /// Shows the selection dialog through the main-thread invoker and reads Certificate after
        /// the call returns. On success the thumbprint is kept in memory and written to
        /// KSeFCertificate. When the user picks nothing it returns false and leaves the previous
        /// thumbprint in place.
        /// </summary>
        private bool SelectCertifiacteForAuthenticate()
        {
            OptimaContext.Instance.MainThreadInvoker.Invoke(new Action(() =>
            {
                this.Certificate = certificateSelectionHelper.SelectCertificate("Wybór certyfikatu", "Wybór certyfikatu", "Wybór certyfikatu");
            }));

            if (Certificate != null)
            {
                Thumbprint = Certificate.Thumbprint;
                OptimaContext.Instance.ConfigAccess.SetValue("KSeFCertificate", Certificate.Thumbprint);
            }


            return Certificate != null;
        }

        private X509Certificate2 GetCertificateByThumbprint(string thumbprint)
        {
            // Searches only the current user's personal store, opened read-only. validOnly is
            // false, so expired certificates still match, but certificates without a private key
            // are dropped. The first remaining match wins, and null comes back when none is left.
            using (X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadOnly);
                var certs = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false)
                                              .OfType<X509Certificate2>()
                                              .Where(cert => cert.HasPrivateKey)
                                              .ToArray();

                if (certs.Length == 0)
                    return null;

                return certs[0];
            }
        }

        /// <summary>
        /// Resolution order is the picked certificate first, then a store lookup by the saved
        /// thumbprint; with neither, the result is null.
        /// </summary>
        private X509Certificate2 GetX509Certifictate()
        {
            if (Certificate != null)
                return Certificate.Get509Certificate2();

            if (string.IsNullOrEmpty(thumbprint))
                return null;

            return GetCertificateByThumbprint(thumbprint);
        }

        private void RefreshConfiguration()
        {
            Thumbprint = OptimaContext.Instance.ConfigAccess.GetValue("KSeFCertificate");
            CertificateName = OptimaContext.Instance.ConfigAccess.GetValue("KSeFCertificateName");
            Token = TokenHelper.ReadTokenFromConfig();
            // Without a saved thumbprint the in-memory token is emptied, so a token is never held
            // here without a certificate; the stored setting itself is not cleared.
            if (string.IsNullOrEmpty(Thumbprint))
            {
                Token = string.Empty;
            }
        }

        private void SaveToken(string token, string referenceNumber)
        {
            TokenHelper.SaveTokenToConfig(token, referenceNumber);
        }

        private bool IsProductionMode()
        {
            // True only when KSeFTrybPracy equals 2.
            return OptimaContext.Instance.ConfigAccess.GetIntValue("KSeFTrybPracy") == 2;
        }

        /// <summary>
        /// Pobiera token i certyfikat i zapisuje do konfiguracji
        /// </summary>
        /// <returns></returns>
        public bool GenerateToken()
        {
            // On success both thumbprint and friendly name are persisted, so a new instance or
            // RefreshConfiguration finds the same certificate through KSeFCertificate and
            // KSeFCertificateName.
            bool result = SelectCertifiacteForAuthenticate();
            if (result)
            {
                OptimaContext.Instance.ConfigAccess.SetValue("KSeFCertificate", Certificate.Thumbprint);
                OptimaContext.Instance.ConfigAccess.SetValue("KSeFCertificateName", Certificate.FriendlyName);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Uniewanienie tokennu KSeF - trwae usunicie
        /// </summary>
        /// <returns></returns>
        public bool RevokeToken()
        {

            bool result = false;

            string token = TokenHelper.ReadTokenFromConfig();

            return result;

        }

        /// <summary>
        /// Pozwala przeprowadzi procedur konfigurowania/generowania Tokena oraz inne czynnoci kadorazowo przed uyciem integracji
        /// </summary>
        /// <param name="forceFullConfiguration"></param>
        public async Task EnsureValidToken(bool forceFullConfiguration = false)
        {
            // Delegates entirely to ShowConfiguration and passes the flag through.
            await ShowConfiguration(forceFullConfiguration);
        }

        /// <summary>
        /// Pokazuje konfigurator sesji
        /// </summary>
        /// <param name="forceFullConfiguration"></param>
        /// <returns></returns>
        public async Task ShowConfiguration(bool forceFullConfiguration = false)
        {
            // Without a view factory the dialog cannot be built, so the call completes without
            // doing anything.
            if (_viewFactory != null)
            {
                KSeFCertificateConfig config = new KSeFCertificateConfig(_viewFactory, forceFullConfiguration);
                await config.Show();
            }
        }
    }
}
