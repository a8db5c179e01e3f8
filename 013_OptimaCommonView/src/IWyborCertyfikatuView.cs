using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Optima.Common.Logic.Certificates;

namespace Optima.Common.View
{
    public interface IWyborCertyfikatuView : IPresentableView, ICreationalView
    {
        /// <summary>
        /// Certificate chosen by the user; it is read only after the dialog closes.
        /// </summary>
        SigningCertificate Certificate { get;}
        string Title { get; set; }
        string HeaderText { get; set; }
        string Description { get; set; }
        bool CanChangeFriendlyName { get; set; }
        /// <summary>
        /// Certificates from outside the system store that are offered in the list as well.
        /// </summary>
        List<X509Certificate2> ExternalSourceX509Certificates { get; set; }
        /// <summary>
        /// Where the offered certificates come from (the view picks the external or the store list by it).
        /// </summary>
        Optima.Common.Enums.CertificatesSource CertificatesSource { get; }
    }
}
