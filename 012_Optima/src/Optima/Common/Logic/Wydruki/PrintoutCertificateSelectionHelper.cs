using System;
using System.Security.Cryptography.X509Certificates;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.Logic.Helpers
{
    /// <summary>
    /// Ustala odcisk palca certyfikatu, którym zostanie podpisany plik z wynikiem wydruku.
    /// Written from its callers (PrintoutSigner, WykonywaczWydrukuDedykowany_Crystal_NET_105).
    /// </summary>
    public class PrintoutCertificateSelectionHelper
    {
        private readonly Wydruk printout;

        public PrintoutCertificateSelectionHelper(Wydruk printout)
        {
            this.printout = printout;
        }

        /// <summary>
        /// Zwraca podany odcisk, gdy certyfikat o tym odcisku jest w osobistym magazynie użytkownika; w przeciwnym
        /// razie pusty odcisk, po którym FileDigitalSign.Sign pokazuje okno wyboru certyfikatu.
        /// </summary>
        public string EnsureThumbprintChosen(string thumbprint)
        {
            if (string.IsNullOrWhiteSpace(thumbprint))
                return string.Empty;
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                return store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false).Count > 0 ? thumbprint : string.Empty;
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                return string.Empty;
            }
            finally
            {
                store.Close();
            }
        }
    }
}
