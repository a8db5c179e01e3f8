using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Optima.Common.Logic.Certificates;
using Optima.Common.Logic.Helpers;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Prezenter okna wyboru certyfikatu do podpisu cyfrowego (014 WyborCertyfikatuView): certyfikaty z magazynu
    /// bieżącego użytkownika, zmiana ich nazwy przyjaznej. Written from its view.
    /// </summary>
    public class WyborCertyfikatuPresenter : Presenter<IWyborCertyfikatuView>
    {
        public WyborCertyfikatuPresenter(IWyborCertyfikatuView view)
            : base(view)
        {
            CertificateHelper = new CertificateHelper(Context);
        }

        public CertificateHelper CertificateHelper { get; }

        /// <summary>Wszystkie certyfikaty magazynu, także nieważne: okno pokazuje datę ważności każdego.</summary>
        public IEnumerable<X509Certificate2> GetCertificates()
        {
            return CertificateHelper.GetCertificates(false);
        }

        /// <summary>Zmienia nazwę przyjazną certyfikatu (zapisywaną w certyfikacie z magazynu).</summary>
        public void ChangeCertificateFriendlyName(SigningCertificate certificate, string friendlyName)
        {
            certificate.FriendlyName = friendlyName;
        }
    }
}
