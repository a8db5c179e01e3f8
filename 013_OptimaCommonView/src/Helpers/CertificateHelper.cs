using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Optima.Common.Enums;

namespace Optima.Common.Logic.Helpers
{
    /// <summary>
    /// Certyfikaty do podpisu cyfrowego z osobistego magazynu certyfikatów bieżącego użytkownika (okno wyboru
    /// certyfikatu, CertHelper). Written from its callers (WyborCertyfikatuPresenter/View, CertHelper).
    /// </summary>
    public class CertificateHelper
    {
        private readonly OptimaContext context;

        public CertificateHelper(OptimaContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Zwraca certyfikaty z magazynu "My" bieżącego użytkownika; przy <paramref name="validOnly"/> tylko te,
        /// które są ważne w tej chwili.
        /// </summary>
        public List<X509Certificate2> GetCertificates(bool validOnly)
        {
            using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2Collection certificates = store.Certificates;
                if (validOnly)
                    certificates = certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false);
                return certificates.Cast<X509Certificate2>().ToList();
            }
        }

        /// <summary>
        /// Pokazuje systemowe okno szczegółów certyfikatu o podanym odcisku: z listy zewnętrznej, gdy certyfikaty
        /// pochodzą spoza magazynu systemowego, inaczej z magazynu bieżącego użytkownika. Certyfikatu, którego nie
        /// ma, nie pokazuje. saveExchangeFiles/exchangeAndLogFilesFolder: where a certificate source that is read
        /// through an exchange (the card) logs it; a supplied list and the store are read without one.
        /// </summary>
        public void DisplayCertificateDetails(string thumbprint, IntPtr hwndParent, CertificatesSource source,
            List<X509Certificate2> externalCertificates, int saveExchangeFiles, string exchangeAndLogFilesFolder)
        {
            X509Certificate2 certificate = source != CertificatesSource.WindowsStore && externalCertificates != null
                ? externalCertificates.FirstOrDefault(c => string.Equals(c.Thumbprint, thumbprint, StringComparison.OrdinalIgnoreCase))
                : Optima.Common.Logic.KSeF.KSeFCredencialHelper.LoadFromStore(thumbprint);
            if (certificate != null)
                X509Certificate2UI.DisplayCertificate(certificate, hwndParent);
        }
    }
}
