/*
 * Lets the user pick a certificate from a list and returns its thumbprint, or an empty string when
 * nothing is picked. The view factory lives in a static field. Creating an instance with a
 * factory, or setting ViewFactory, therefore changes what every later static SelectCertificate
 * call uses.
 */
using Optima.Common.View.Common;
using Optima.Common.View.Properties;

namespace Optima.Common.View.DokumentyKSeF
{
    public class KSeFCertificateService
    {
        private static string thumbprint;

        static IViewFactory _viewFactory;

        public KSeFCertificateService() { }

        public KSeFCertificateService(IViewFactory _viewFactory)
        {
            ViewFactory = _viewFactory;
        }

        public IViewFactory ViewFactory
        {
            get { return _viewFactory; }
            set { _viewFactory = value; }
        }

        public static string SelectCertificate()
        {
            thumbprint = string.Empty;
            var certificateSelectionHelper = new CertificateSelectionHelper(_viewFactory);
            var result = certificateSelectionHelper.SelectCertificate(
                null, 
                Properties.Resources.Wybierz_certyfikat_z_listy,
                Properties.Resources.Wybierz_certyfikat_podpis_KSeF
                );
            if (result != null)
                thumbprint = result.Thumbprint;

            return thumbprint;
        }
    }
}
