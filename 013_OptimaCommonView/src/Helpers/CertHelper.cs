/*
 * Resolves a certificate thumbprint. It keeps a given thumbprint when CertificateHelper lists a
 * certificate with exactly that value, and otherwise asks the user to choose one in a selection
 * dialog built from the view factory. CheckOrSelectCertificate chains the other two methods: it
 * checks first and falls back to selection.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Optima.Common.Logic;
using Optima.Common.Logic.Helpers;
using Optima.Common.View.Common;

namespace Optima.Common.View.Helpers
{
    public class CertHelper
    {
        private OptimaContext _optimaContext;
        private IViewFactory _viewFactory;

        public CertHelper(OptimaContext _optimaContext, IViewFactory _viewFactory)
        {
            this._optimaContext = _optimaContext;
            this._viewFactory = _viewFactory;
        }

        /// <summary>
        /// Returns the passed thumbprint unchanged when it is non-empty and found. Otherwise it
        /// returns the dialog result, which is null when no certificate comes back.
        /// </summary>
        public string CheckOrSelectCertificate(string title, string headerText, string description, string _thumbprinToCheckt)
        {
            string thumbprint = _thumbprinToCheckt;
            if (string.IsNullOrEmpty(thumbprint) || !CheckCertificateExists(thumbprint))
                thumbprint = SelectCertificate(title, headerText, description);
            return thumbprint;
        }

        public bool CheckCertificateExists(string _thumbprint)
        {
            // The certificate list is fetched before the empty check. The match is plain string
            // equality, so it is case-sensitive and exact.
            IEnumerable<X509Certificate2> certs = new CertificateHelper(_optimaContext).GetCertificates(false);
            if (!string.IsNullOrEmpty(_thumbprint))
            {
                foreach (X509Certificate2 item in certs)
                {
                    if (item.Thumbprint == _thumbprint)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public string SelectCertificate(string title, string headerText, string description)
        {
            CertificateSelectionHelper helper = new CertificateSelectionHelper(_viewFactory);
            var newCert = helper.SelectCertificate(title, headerText, description);
            // The null-conditional operator turns an empty selection into a null result instead of
            // an exception.
            return newCert?.Thumbprint;
        }
    }
}
