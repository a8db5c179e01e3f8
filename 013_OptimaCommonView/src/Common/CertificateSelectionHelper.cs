/*
 * Shows the certificate-choice view as a modal dialog and returns the signing certificate the user
 * picked, or null. Both public overloads go through one private method. That method creates the
 * view through the factory, copies over only the non-null texts and the optional certificate list,
 * shows the view and disposes of it afterwards.
 */
using System.Security.Cryptography.X509Certificates;
using Optima.Common.Logic.Certificates;
using Optima.Common.Logic.Messages;
using System.Collections.Generic;

namespace Optima.Common.View.Common
{
    public class CertificateSelectionHelper
    {
        private readonly IViewFactory viewFactory;

        public CertificateSelectionHelper(IViewFactory viewFactory)
        {
            this.viewFactory = viewFactory;
        }

        /// <summary>
        /// Uses the factory exposed by the given view instead of taking one directly.
        /// </summary>
        public CertificateSelectionHelper(ICreationalView creationalView)
        {
            this.viewFactory = creationalView.ViewFactory;
        }

        public SigningCertificate SelectCertificate(string title, string headerText, string description)
        {
            return ShowCertificateDialog(title, headerText, description, null);
        }

        public SigningCertificate SelectCertificate(string title, string headerText, string description, List<X509Certificate2> x509ToShow)
        {
            return ShowCertificateDialog(title, headerText, description, x509ToShow);
        }

        private SigningCertificate ShowCertificateDialog(string title, string headerText, string description, List<X509Certificate2> x509ToShow = null)
        {
            // A new view is created on each call, and the using block disposes of it even when
            // ShowDialog throws.
            using (IWyborCertyfikatuView view = (IWyborCertyfikatuView) viewFactory.CreateView(ViewId.WyborCertyfikatu))
            {
                // A null text leaves whatever the view already holds in that property.
                if (title != null)
                {
                    view.Title = title;
                }
                if (headerText != null)
                {
                    view.HeaderText = headerText;
                }
                if (description != null)
                {
                    view.Description = description;
                }

                if (x509ToShow != null)
                {
                    view.ExternalSourceX509Certificates = x509ToShow;
                }

                // Null comes back both when the dialog ends with any result other than OK and when
                // OK is pressed with no certificate set.
                return (view.ShowDialog() == ViewResult.OK && view.Certificate != null) ? view.Certificate : null;
            }
        }
    }
}
